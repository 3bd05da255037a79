extern alias server;

using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Addin.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using File = server::Autodesk.Connectivity.WebServices.File;

namespace Autodesk.DataManagement.Addin.Vault
{
    /// <summary>
    /// The add-in framework's data controller for the document server: holds the signed-in
    /// connection, maps local paths into the vault through the working-folder mapping of the system
    /// options, and works out the status of local files against their latest versions, kept per
    /// file until refreshed.
    /// </summary>
    public partial class DataController : IDataController
    {
        private readonly Dictionary<string, IFileStatus> m_statuses = new Dictionary<string, IFileStatus>(StringComparer.OrdinalIgnoreCase);

        public Autodesk.DataManagement.Addin.Framework.Configuration.Options SystemOptions { get; set; }

        public Connection Connection { get; private set; }

        private object m_lastUsedConnectInfo;

        /// <summary> What signed in the connection; before any sign-in, the remembered sign-in. </summary>
        public object LastUsedConnectInfo
        {
            get { return m_lastUsedConnectInfo ?? VdfExtension.Preferenes.GetConnectionInfo(Autodesk.DataManagement.Addin.Framework.Entry.Preferences); }
            private set { m_lastUsedConnectInfo = value; }
        }

        public event EventHandler<Autodesk.DataManagement.Addin.Framework.Services.SingleEventArg<FileOperation>> FileStatusChanged;

        public bool IsConnected
        {
            get { return Connection != null; }
        }

        /// <summary> Takes over a signed-in connection; connectInfo is what signed it in. </summary>
        public void Connect(Connection connection, object connectInfo)
        {
            Disconnect(true);
            Connection = connection;
            LastUsedConnectInfo = connectInfo;
        }

        public void Disconnect(bool silent)
        {
            m_statuses.Clear();
            if (Connection == null)
                return;
            ConnectionManager.LogOut(Connection);
            Connection = null;
        }

        public void RefreshSession(IFile file, IDocument doc)
        {
            m_statuses.Remove(file.FullPathName);
        }

        public IList<IFileIcon> GetAllFileIcons()
        {
            return FileIcon.All;
        }

        /// <summary> The vault path ("$/...") of a local file, or null where no working folder maps it. </summary>
        public string ComputeVaultPath(string localPath)
        {
            if (SystemOptions == null || SystemOptions.WorkingFolderMapping == null)
                return null;
            return SystemOptions.WorkingFolderMapping.MapToDestination(localPath);
        }

        /// <summary> The statuses of the files in their order; refresh reads again those already known. </summary>
        public IList<IFileStatus> GetFileStatus(IList<IFile> files, bool refresh, IDocument doc)
        {
            List<IFile> toRead = files.Where(f => refresh || !m_statuses.ContainsKey(f.FullPathName)).ToList();
            string[] vaultPaths = toRead.Select(f => ComputeVaultPath(f.FullPathName)).ToArray();
            File[] vaultFiles = IsConnected && vaultPaths.Any(p => p != null)
                ? Connection.WebServiceManager.DocumentService.FindLatestFilesByPaths(vaultPaths.Select(p => p ?? string.Empty).ToArray())
                : new File[toRead.Count];
            for (int i = 0; i < toRead.Count; i++)
                m_statuses[toRead[i].FullPathName] = new FileStatus(toRead[i], StatusOf(toRead[i], vaultPaths[i] == null ? null : vaultFiles[i]));
            return files.Select(f => m_statuses[f.FullPathName]).ToList();
        }

        private FileIcon.Status StatusOf(IFile file, File vaultFile)
        {
            if (vaultFile == null)
                return FileIcon.Status.NotInVault;
            if (vaultFile.CheckedOut)
                return vaultFile.CkOutUserId == Connection.UserID ? FileIcon.Status.CheckedOutToMe : FileIcon.Status.CheckedOutToOther;
            return SameContent(file, vaultFile) ? FileIcon.Status.UpToDate : FileIcon.Status.LocallyModified;
        }

        private bool SameContent(IFile file, File vaultFile)
        {
            if (!file.Exists || file.Size != vaultFile.FileSize)
                return false;
            byte[] content;
            Connection.WebServiceManager.DocumentService.DownloadFile(vaultFile.Id, true, out content);
            return content.SequenceEqual(System.IO.File.ReadAllBytes(file.FullPathName));
        }
    }
}
