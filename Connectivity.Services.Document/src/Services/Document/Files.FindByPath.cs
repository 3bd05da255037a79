namespace Connectivity.Services.Document
{
    using Connection = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection;

    /// <summary> The path lookup of a file under a given connection. </summary>
    public sealed partial class Files
    {
        /// <summary> The latest file at the vault path, under the connection's session. </summary>
        public File FindFilebyPath(Connection connection, string filepath)
        {
            UseConnection(connection);
            return FindFilebyPath(filepath);
        }
    }
}
