namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public partial class Connection
    {
        /// <summary> How the connection signed in; the sign-ins of this framework are standard ones. </summary>
        public AuthenticationFlags AuthenticationFlags { get; internal set; }

        /// <summary> Signed in read-only, without a user of its own. </summary>
        public bool IsAnonymousConnection
        {
            get { return (AuthenticationFlags & AuthenticationFlags.ReadOnly) != 0; }
        }

        public bool IsWindowsAuthenticatedConnection
        {
            get { return (AuthenticationFlags & AuthenticationFlags.WindowsAuthentication) != 0; }
        }
    }
}
