namespace Connectivity.Services.Document
{
    using System.Collections.Generic;
    using System.Linq;
    using Connectivity.Proxies.Document;
    using Connection = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection;

    /// <summary> The latest versions of files named by any of their version ids, under the job's connection. </summary>
    public sealed partial class Files
    {
        public List<File> GetLatestFilesByIds(Connection connection, long[] fileIds)
        {
            UseConnection(connection);
            Proxies.Document.DocumentServiceProxy.File[] versions = DocumentServiceMethods.GetFilesByIds(m_proxyInfo.SecurityContext, fileIds);
            return GetLatestFilesByMasterIds(versions.Select(v => v.MasterId).Distinct().ToArray());
        }
    }
}
