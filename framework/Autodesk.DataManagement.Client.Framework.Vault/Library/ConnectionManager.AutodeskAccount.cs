using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Results;

namespace Autodesk.DataManagement.Client.Framework.Vault.Library
{
    public static partial class ConnectionManager
    {
        /// <summary> Sign-in with an online account, with a progress callback; no account service is rebuilt, so it is always refused. </summary>
        public static LogInResult LogIn(string server, string vault, IAutodeskAccount account, AuthenticationFlags flags, Func<object, object, bool> progressCallback)
        {
            return LogIn(server, vault, account, flags);
        }
    }
}
