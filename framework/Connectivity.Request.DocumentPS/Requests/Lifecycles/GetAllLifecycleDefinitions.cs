/*
 * Hands the connection to LifecycleServices, whose list of definitions becomes the result
 * unchanged; this request adds no filtering or mapping.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.DocumentPS.Requests.Lifecycles
{
    /// <summary> Reads every lifecycle definition, with its states, from the server. </summary>
    public class GetAllLifecycleDefinitions : CommonRequest<List<LifecycleDefinition>>
    {
        /// <summary>
        /// This is the only input; no definition ids are given, so the whole set is read.
        /// </summary>
        private readonly Connection m_connection;

        public GetAllLifecycleDefinitions(Connection connection)
        {
            m_connection = connection;
        }

        public override void Execute(RequestContext context)
        {
            Result = LifecycleServices.Instance.GetAllLifecycleDefinitions(m_connection);
        }
    }
}
