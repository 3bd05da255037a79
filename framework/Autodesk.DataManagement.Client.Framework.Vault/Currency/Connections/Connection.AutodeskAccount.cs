namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public partial class Connection
    {
        /// <summary> Whether the connection signed in with an online account; this framework signs in with vault or Windows users only. </summary>
        public bool IsAutodeskAuthenticatedConnection
        {
            get { return false; }
        }
    }
}
