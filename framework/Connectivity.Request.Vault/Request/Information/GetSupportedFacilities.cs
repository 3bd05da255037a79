/*
 * Asks the server which facilities it supports, over the given connection; the request is built,
 * Execute is run, and then Result holds the list.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Vault.Request.Information
{
    /// <summary> The optional facilities the server offers (such as a model-server integration). </summary>
    public class GetSupportedFacilities : RequestBase
    {
        private readonly Connection m_connection;

        public GetSupportedFacilities(Connection connection)
        {
            m_connection = connection;
        }

        public List<Facility> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // Copies the returned array into a new list that callers may change; a null array
            // would make the List constructor throw.
            Result = new List<Facility>(m_connection.WebServiceManager.InformationService.GetSupportedFacilities());
        }
    }
}
