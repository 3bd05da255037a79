/*
 * Downloads one file version through FileUtils, using the request context, and then reports
 * success. If a connection was supplied, it also builds a Vault framework acquisition result
 * marked Success from the version converted to that framework's file iteration. The resolving
 * constructor in the other part of this partial class forces overwrite on and fills
 * m_resolveSettings; this constructor leaves the settings null.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary>
    /// Downloads a file version to a local path (replacing a read-only copy there when asked to
    /// overwrite; else an existing file is kept).
    /// </summary>
    public partial class DownloadFileVersion : RequestBase
    {
        private readonly Connection m_connection;
        private readonly FileVersion m_fileVersion;
        private readonly string m_localPath;
        private readonly bool m_overwrite;
        /// <summary>
        /// Null unless the resolving constructor set it; it is handed to FileUtils as it stands.
        /// </summary>
        private readonly FileResolutionSettings m_resolveSettings;

        public DownloadFileVersion(Connection connection, FileVersion fileVersion, string localPath, bool overwrite)
        {
            m_connection = connection;
            m_fileVersion = fileVersion;
            m_localPath = localPath;
            m_overwrite = overwrite;
        }

        /// <summary> True once the version has been downloaded. </summary>
        public bool Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // Result becomes true only after this call returns, so an exception from the download
            // leaves it false and propagates.
            new FileUtils(context).DownloadFileVersion(m_fileVersion, m_localPath, m_overwrite, m_resolveSettings);
            Result = true;
            // With no connection, FileAcquisitionResult stays null, since the conversion to a
            // framework entity needs the connection.
            if (m_connection != null)
                FileAcquisitionResult = new Autodesk.DataManagement.Client.Framework.Vault.Results.FileAcquisitionResult(
                    (Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration)m_fileVersion.ConvertToVdfIEntity(m_connection),
                    Autodesk.DataManagement.Client.Framework.Vault.Results.FileAcquisitionResult.AcquisitionStatus.Success);
        }
    }
}
