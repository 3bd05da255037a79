using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Results
{
    /// <summary>The outcome of a sign-in: the connection, or the reasons it was refused.</summary>
    public partial class LogInResult
    {
        public enum LogInErrors
        {
            ServerError,
        }

        public bool Success { get; internal set; }
        public Connection Connection { get; internal set; }
        public Dictionary<LogInErrors, string> ErrorMessages { get; private set; } = new Dictionary<LogInErrors, string>();
    }
}
