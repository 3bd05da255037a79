using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Results
{
    public partial class LogInResult
    {
        public LogInResult()
        {
        }

        /// <summary> A successful sign-in made elsewhere (a dialog): its connection and password. </summary>
        public LogInResult(Connection connection, string password)
        {
            Success = true;
            Connection = connection;
            Password = password;
        }

        /// <summary> The password the sign-in used, where it was typed in a dialog. </summary>
        public string Password { get; private set; }
    }
}
