namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public partial class Connection
    {
        /// <summary> The same for every connection of one user to one vault on one server. </summary>
        public string IdentityKey
        {
            get { return string.Join("|", Server, Vault, UserName).ToUpperInvariant(); }
        }
    }
}
