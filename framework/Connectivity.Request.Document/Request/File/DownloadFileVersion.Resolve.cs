using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    public partial class DownloadFileVersion
    {
        /// <summary>
        /// Downloads the version over what is at the path, resolving its references with the
        /// settings; the outcome is read from FileAcquisitionResult.
        /// </summary>
        public DownloadFileVersion(Connection connection, FileVersion fileVersion, string localPath, bool releaseBiased, FileResolutionSettings fileResolutionSettings)
            : this(connection, fileVersion, localPath, true)
        {
            ReleaseBiased = releaseBiased;
            m_resolveSettings = fileResolutionSettings;
        }

        public bool ReleaseBiased { get; private set; }

        public Autodesk.DataManagement.Client.Framework.Vault.Results.FileAcquisitionResult FileAcquisitionResult { get; private set; }
    }
}
