// Added for the job processor: the sign-in forms its job-handler host calls.
using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Results;

namespace Autodesk.DataManagement.Client.Framework.Vault.Library
{
    public static partial class ConnectionManager
    {
        public static LogInResult LogIn(string server, string vault, string userName, string password, AuthenticationFlags flags)
        {
            return LogIn(server, vault, userName, password, flags, null);
        }

        /// <summary>Sign-in with an online account; no account service is rebuilt, so it is always refused.</summary>
        public static LogInResult LogIn(string server, string vault, IAutodeskAccount account, AuthenticationFlags flags)
        {
            LogInResult result = new LogInResult();
            result.Exception = new NotSupportedException("Sign-in with an online account is not available.");
            return result;
        }
    }
}

namespace Autodesk.DataManagement.Client.Framework.Vault.Results
{
    public partial class LogInResult
    {
        public Exception Exception { get; internal set; }
    }
}
