/*
 * Asks the server which products it supports, over the given connection; Result stays null until
 * Execute runs and then holds them as a list.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Vault.Request.Information
{
    /// <summary> Asks the server which products (editions) it runs. </summary>
    public class GetSupportedProducts : RequestBase
    {
        private readonly Connection m_connection;

        public GetSupportedProducts(Connection connection)
        {
            m_connection = connection;
        }

        public List<Product> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // The service's array is copied into a fresh list, so later changes to Result don't
            // reach the array.
            Result = new List<Product>(m_connection.WebServiceManager.InformationService.GetSupportedProducts());
        }
    }
}
