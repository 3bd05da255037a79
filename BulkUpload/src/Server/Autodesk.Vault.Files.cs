/*
 * Wraps Vault web-service File records in SvrFile objects, so callers use static methods that pass
 * checkout, checkin, add, lookup, undo-checkout and download requests to VaultDocServicesGateWay
 * and wrap whatever File comes back. Each instance holds the single File given to its constructor.
 * Every property reads straight from that object, and CheckedOut is the only one that can be set.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;


namespace BulkUpload.Server
{
    /// <summary>
    /// This is a wrapper class for the Autodesk.Connectivity.Webservices.File class.
    /// </summary>

    public class SvrFile
    {
        // member field
        private File m_vaultFile;
    
        public SvrFile( File vaultFile )
        {
            // The reference is stored as given with no null check, so a null File only fails
            // later, when a property is read.
            m_vaultFile = vaultFile;
        }

        public static SvrFile CheckoutFile(long folderId,
            long fileMasterId,
            string machine,
            string localPath,
            string comment,
            bool download)
        {
            // All arguments are forwarded unchanged, and the returned wrapper holds whatever File
            // record the gateway sends back for the checkout.
            return new SvrFile(VaultDocServicesGateWay.CheckoutFile(folderId,
                fileMasterId,
                machine,
                localPath,
                comment,
                download));
        }

        public static SvrFile CheckinFile(long fileMasterId,
            string comment,
            bool keepCheckedOut,
            string fullPathFileName,
            FileAssocParam[] fileAssociations,
            BOM bomData,
            string newFileName,
            bool hidden)
        {
            return new SvrFile(VaultDocServicesGateWay.CheckinFile(fileMasterId,
                comment,
                keepCheckedOut,
                fullPathFileName,
                fileAssociations,
                bomData,
                newFileName,
                hidden));
        }

        public static SvrFile AddFile(long folderId,
            string fileName,
            string comment,
            bool hidden)
        {
            // This convenience overload calls the full AddFile with an empty association array, a
            // null BOM and FileClassification.None, so only the folder, name, comment and hidden
            // flag vary.
            return AddFile(folderId,
            fileName,
            comment,
            new FileAssocParam[] { },
            null,
            hidden,
            FileClassification.None);
        }

        public static SvrFile AddFile(long folderId,
            string fileName,
            string comment,
            IEnumerable<FileAssocParam> fileAssociations,
            BOM bom,
            bool hidden,
            FileClassification fileClassification)
        {
            return new SvrFile(VaultDocServicesGateWay.AddFile(folderId,
                fileName,
                comment,
                fileAssociations,
                bom,
                hidden,
                fileClassification));
        }

        // static methods
        public static List<SvrFile> GetLatestFilesByFolderId(long folderId)
        {
            // The result depends on what the gateway returns. A null array gives null, an empty
            // array gives an empty list, and otherwise there is one wrapper per File in the same
            // order. Callers must check for null, unlike SvrFolder.GetFoldersByParentId, which
            // always returns a list.
            File[] m_svrFiles = VaultDocServicesGateWay.GetLatestFilesByFolderId(folderId);

            List<SvrFile> m_aFiles = new List<SvrFile>();

            if (m_svrFiles != null)
            {
                foreach (File svrFile in m_svrFiles)
                {
                    SvrFile aFile = new SvrFile(svrFile);
                    m_aFiles.Add(aFile);
                }
                return m_aFiles;
            }

            return null;            
        }

        public static SvrFile GetLatestFileByMasterId(long masterId)
        {
            return new SvrFile(VaultDocServicesGateWay.GetLatestFileByMasterId(masterId));
        }

        public static SvrFile UndoCheckoutFile( long fileMasterId, string downloadPath )
        {
            return new SvrFile(VaultDocServicesGateWay.UndoCheckoutFile(fileMasterId, downloadPath));
        }

        /// <summary>
        /// This takes a file Id rather than a master Id, and a full local path that includes the
        /// file name.
        /// </summary>
        public static void DownloadFile(long fileId, string downloadPathWithFilename)
        {
            VaultDocServicesGateWay.DownloadFile(fileId, downloadPathWithFilename);
        }

        public static SvrFile GetFileById(long fileId)
        {
            return new SvrFile(VaultDocServicesGateWay.GetFileById(fileId));
        }

        public static SvrFile[] FindLatestFilesByPaths(string[] filePaths)
        {
            File[] files = VaultDocServicesGateWay.FindLatestFilesByPaths(filePaths);
            // The output array keeps the gateway array's length and order, one wrapper per
            // element. files.Length is read without a guard, so a null array throws
            // NullReferenceException here.
            SvrFile[] svrFiles = new SvrFile[files.Length];
            for (int i = 0; i < files.Length; i++)
            {
                svrFiles[i] = new SvrFile(files[i]);
            }
            return svrFiles;
        }

        // properties
        public long MasterId
        {
            get { return m_vaultFile.MasterId; }
        }

        public string Name
        {
            get { return m_vaultFile.Name; }
        }

        public long CreateUserId
        {
            get { return m_vaultFile.CreateUserId; }
        }

        public long CheckedOutUserId
        {
            get { return m_vaultFile.CkOutUserId; }
        }

        public long Id
        {
            get { return m_vaultFile.Id; }
        }

        public bool CheckedOut
        {
            get { return m_vaultFile.CheckedOut; }
            // This changes only the wrapped File object in memory; no gateway call is made here.
            set { m_vaultFile.CheckedOut = value; }
        }

        public string CkOutMach
        {
            get { return m_vaultFile.CkOutMach; }
        }

        public long FileSize
        {
            get { return m_vaultFile.FileSize; }
         }
     }
}
