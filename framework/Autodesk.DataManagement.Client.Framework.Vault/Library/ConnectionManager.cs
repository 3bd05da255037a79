using System;
using System.Web.Services.Protocols;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Results;

namespace Autodesk.DataManagement.Client.Framework.Vault.Library
{
    /// <summary>Opens and closes connections to the vault.</summary>
    public static partial class ConnectionManager
    {
        /// <summary>Signs in with a user name and password; a refused sign-in gives a failed result with the server's message.</summary>
        public static LogInResult LogIn(string server, string vault, string userName, string password, AuthenticationFlags flags, Func<string, bool> progressCallback)
        {
            LogInResult result = new LogInResult();
            try
            {
                WebServiceManager manager = new WebServiceManager(new UserPasswordCredentials(server, vault, userName, password));
                result.Connection = new Connection(manager, vault, manager.UserId, userName, server);
                result.Success = true;
            }
            catch (SoapException e)
            {
                result.ErrorMessages.Add(LogInResult.LogInErrors.ServerError, e.Message);
            }
            return result;
        }

        public static event EventHandler<Currency.Connections.ConnectionEventArgs> ConnectionReleased;

        /// <summary>Signs the connection out; true once it is.</summary>
        public static bool LogOut(Connection connection)
        {
            connection.WebServiceManager.Dispose();
            EventHandler<Currency.Connections.ConnectionEventArgs> handler = ConnectionReleased;
            if (handler != null)
                handler(connection, new Currency.Connections.ConnectionEventArgs(connection));
            return true;
        }
    }
}
