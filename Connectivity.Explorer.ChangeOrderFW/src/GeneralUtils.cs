/*
 * Looks up file versions for a list of ids and returns their files, each with a pin flag, grouped
 * under one fixed key.
 */
using System.Collections.Generic;



using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class GeneralUtils
    {
        /// <summary> The vault-status cell values of change orders: released (approved, closed, cancelled), checked out for edit, neither. </summary>
        public const string VAULT_STATUS_GOLD_LOCK = "GoldLock";
        public const string VAULT_STATUS_SILVER_LOCK = "SilverLock";
        public const string VAULT_STATUS_BLANK_CELL = "";

        /// <summary>
        /// attachedFileIds must not be null, since ToArray is called on it directly. The outer
        /// dictionary always has one entry, keyed "default". When the list is empty, no service
        /// call is made and the inner dictionary is empty. Each file is keyed by its version's File
        /// object, and the indexer assignment overwrites a repeated key instead of throwing.
        /// </summary>
        public static Dictionary<string, Dictionary<File, bool>> GetPinnedFilesByFileIds(List<long> attachedFileIds)
        {
            Dictionary<string, Dictionary<File, bool>> customObjectPinnedFiles = new Dictionary<string, Dictionary<File, bool>>();
            Dictionary<File, bool> fileAndPinPair = new Dictionary<File, bool>();
            string customObjectId = "default";
            List<FileVersion> fileVersionList = new List<FileVersion>();
            long[] ids = attachedFileIds.ToArray();
            if (ids != null && ids.Length != 0)
            {
                fileVersionList = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, ids);
            }

            for (int i = 0; i < fileVersionList.Count; i++)
            {
                FileVersion fileversion = fileVersionList[i];

                // The pin flag is always passed as false, so every value in the result is false.
                FileVersionAndPin fileVersionAndPin = new FileVersionAndPin(fileversion, false);

                fileAndPinPair[fileVersionAndPin.File.File] = fileVersionAndPin.IsPinned;
        
            }

            customObjectPinnedFiles[customObjectId] = fileAndPinPair;
            
            return customObjectPinnedFiles;
        }
    }
}
