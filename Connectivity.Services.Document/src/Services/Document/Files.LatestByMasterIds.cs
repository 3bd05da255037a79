namespace Connectivity.Services.Document
{
    using System.Collections.Generic;
    using Connection = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection;

    /// <summary> The latest versions of files by master id, under the given connection. </summary>
    public sealed partial class Files
    {
        public List<File> GetLatestFilesByMasterIds(Connection connection, long[] masterIds)
        {
            UseConnection(connection);
            return GetLatestFilesByMasterIds(masterIds);
        }
    }
}
