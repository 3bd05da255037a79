using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary>
    /// Checks out the latest version of a file to this machine and local path, downloading it into
    /// the download folder; the result is the checked-out file.
    /// </summary>
    public class CheckoutLatestFileVersion : RequestBase
    {
        private readonly Connection m_connection;
        private readonly global::Connectivity.Services.Document.File m_file;
        private readonly global::Connectivity.Services.Document.Folder m_folder;
        private readonly string m_machineName;
        private readonly string m_localSpec;
        private readonly string m_comment;
        private readonly string m_downloadPath;

        public CheckoutLatestFileVersion(Connection connection, global::Connectivity.Services.Document.File file, global::Connectivity.Services.Document.Folder parentFolder,
            string machineName, string localSpec, string comment, string downloadPath, bool allowSyncWithRemoteSite)
        {
            m_connection = connection;
            m_file = file;
            m_folder = parentFolder;
            m_machineName = machineName;
            m_localSpec = localSpec;
            m_comment = comment;
            m_downloadPath = downloadPath;
            AllowSyncWithRemoteSite = allowSyncWithRemoteSite;
        }

        /// <summary> Whether a file kept at another site may be synchronized here first (the stand-in server has one site). </summary>
        public bool AllowSyncWithRemoteSite { get; private set; }

        public global::Connectivity.Services.Document.File Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            FileVersion version = DocServices.Instance.CheckoutLatestFileVersion(m_folder, m_file, m_machineName, m_localSpec, m_comment, m_downloadPath, null);
            Result = version == null ? null : version.File;
        }
    }
}
