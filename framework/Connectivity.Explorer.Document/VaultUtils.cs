/*
 * Gives the document code the signed-in connection and its document web service; Connection is
 * asked of the explorer anew on each read.
 */
using System;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> The signed-in connection's services. </summary>
    public static partial class VaultUtils
    {
        public static Connection Connection
        {
            get { return ExplorerApp.Application.GetVdfConnection(); }
        }

        public static DocumentService DocumentService
        {
            get
            {
                Connection connection = Connection;
                // With no connection no one is signed in, so this throws instead of returning null
                // to the caller.
                if (connection == null)
                    throw new InvalidOperationException("Not signed in.");
                return connection.WebServiceManager.DocumentService;
            }
        }
    }
}
