/*
 * Reads and enforces the Vault working folder for the current connection. GetWorkingFolder looks
 * up the folder mapped to the vault root, and IsFileInWorkingFolder tests a local path against it
 * through the injected IFileSystem. The server-force methods ask the server whether a working
 * folder is enforced and where, then apply it to the current working folder. Each server-force
 * method runs its own request, so SetServerForceWorkingFolder queries the enforcement flag twice.
 */
using System.Collections.Generic;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Request.Document.Request.KnowledgeVault;
using Connectivity.Request.Runtime;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    [ActiveClass(typeof(IVaultWorkingFolder))]
    public class VaultWorkingFolder : IVaultWorkingFolder
    {        
        /// <summary>
        /// The vault root path whose mapping is returned as the working folder.
        /// </summary>
        private const string VAULTROOTPATH = "$";
        private IFileSystem _fileSystem = null;

        public VaultWorkingFolder(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public string GetWorkingFolder()
        {            
            return CurrentWorkingFolder.Instance.Retrieve(ConnectionManager.Instance.Connection, VAULTROOTPATH);
        }

        public Dictionary<string, string> GetCustomWorkingFolderMappings()
        {
            return CurrentWorkingFolder.Instance.GetCopyOfAllMappings(ConnectionManager.Instance.Connection);
        }

        public bool IsFileInWorkingFolder(string localFilePath)
        {
            // A null or empty path counts as outside, without querying the working folder.
            if (string.IsNullOrEmpty(localFilePath))
                return false;

            string workingFolder = GetWorkingFolder();

            if (_fileSystem.IsContainedByFolder(localFilePath, workingFolder))
                return true;

            return false;
        }

        public void SetServerForceWorkingFolder()
        {
            if (!IsServerForceWorkingFolder())
                return;

            VaultExplorerAppBase.Instance.CurrentWorkingFolder.Enforce(ConnectionManager.Instance.Connection, GetServerForceWorkingFolder());
        }

        public bool IsServerForceWorkingFolder()
        {
            var request = new GetEnforceWorkingFolder(ConnectionManager.Instance.Connection);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        public string GetServerForceWorkingFolder()
        {
            // When the server does not enforce a folder, the location request is skipped and an
            // empty string is returned.
            if (!IsServerForceWorkingFolder())
                return string.Empty;

            var request = new GetRequiredWorkingFolderLocation(ConnectionManager.Instance.Connection);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }
    }
}
