using System.IO;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Vault
{
    /// <summary>
    /// Saves the vault's AutoCAD block-attribute filter configuration to a local file, where the
    /// AutoCAD property readers look for it; a vault without one leaves the file as it is.
    /// </summary>
    public class DownloadAcadBlockAttributeConfiguration : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_localPath;

        public DownloadAcadBlockAttributeConfiguration(Connection connection, string localPath)
        {
            m_connection = connection;
            m_localPath = localPath;
        }

        public override void Execute(RequestContext context)
        {
            string xml = m_connection.WebServiceManager.DocumentService.GetFilterConfigXml();
            if (string.IsNullOrEmpty(xml))
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(m_localPath));
            File.WriteAllText(m_localPath, xml);
        }
    }
}
