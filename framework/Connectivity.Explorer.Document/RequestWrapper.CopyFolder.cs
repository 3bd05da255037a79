using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Document.Request;
using Connectivity.Request.Document.Request.Acls;
using Connectivity.Request.Document.Request.Folder;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;
using Connectivity.Common.Enum;
using Folder = Connectivity.Services.Document.Folder;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Explorer.Document
{
    /// <summary> The folder requests of the copy-folder-structure command. </summary>
    public static partial class RequestWrapper
    {
        private static readonly char[] s_illegalFolderNameChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        /// <summary> The folder's parent as the server holds it (the root for the root). </summary>
        public static Folder GetParentFolderRequestWrapper(Folder folder)
        {
            Folder root = GetRootFolderRequestWrapper();
            string parentPath = folder.FullNameWithoutSelf;
            return parentPath == root.FullName ? root : root.GetFolderByPath(parentPath);
        }

        /// <summary> The sub-folders of the folder (all below it when recursing). </summary>
        public static List<Folder> GetFoldersRequestWrapper(Folder folder, bool recurse)
        {
            return Run(new GetFolders(VaultUtils.Connection, folder, recurse)).Result;
        }

        /// <summary> Whether a folder of the vault path exists. </summary>
        public static bool FolderPathExistsRequestWrapper(string path)
        {
            return VaultUtils.Connection.WebServiceManager.DocumentService.FindFoldersByPaths(new[] { path })
                .Any(f => f != null && f.Id > 0);
        }

        /// <summary>
        /// Checks a new folder name: the name trimmed is the final name; it must not be blank,
        /// hold a character a path cannot hold, or be longer than the length allowed.
        /// </summary>
        public static ValidateNameResultData ValidateFolderNameWithMaxLengthRequestWrapper(string name, int maxLength)
        {
            string finalName = (name ?? string.Empty).Trim();
            ValidateNameErrorCode code = ValidateNameErrorCode.NoError;
            if (string.IsNullOrEmpty(name))
                code = ValidateNameErrorCode.BlankName;
            else if (finalName.Length == 0)
                code = ValidateNameErrorCode.BlankFinalName;
            else if (finalName.IndexOfAny(s_illegalFolderNameChars) >= 0)
                code = ValidateNameErrorCode.IllegalCharacters;
            else if (finalName.Length > maxLength)
                code = ValidateNameErrorCode.MaxLengthExceeded;
            return new ValidateNameResultData(code, finalName);
        }

        /// <summary> The access control lists of the folders. </summary>
        public static EntAclSets GetEntityAclSetsRequestWrapper(params Folder[] folders)
        {
            return Run(new GetEntityAclSets(VaultUtils.Connection, folders.Select(f => f.Id).ToArray())).Result;
        }

        /// <summary> The property definitions of an entity class ("FLDR", ...). </summary>
        public static List<PropertyDefinition> GetPropertyDefinitions(string entityClassId)
        {
            return Run(new GetPropertyDefinitions(VaultUtils.Connection, entityClassId)).Result.Values.ToList();
        }

        /// <summary> Writes property values of a folder, as far as the server takes them. </summary>
        public static void UpdateFolderProperties(Folder folder, Dictionary<PropertyDefinition, object> values)
        {
            Run(new Connectivity.Request.DocumentPS.Requests.Folder.UpdateFolderProperties(VaultUtils.Connection, folder, values));
        }
    }
}
