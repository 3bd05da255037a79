/*
 * Reads every custom object definition from the server and turns each into a CustomEntitySubtype,
 * in the order the server returns them. A caller builds the request with a connection, runs
 * Execute, then reads Result.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Vault.Request.Information
{
    /// <summary> Reads the custom object kinds defined on the server. </summary>
    public class GetCustomEntitySubtypes : RequestBase
    {
        private readonly Connection m_connection;

        public GetCustomEntitySubtypes(Connection connection)
        {
            m_connection = connection;
        }

        /// <summary>
        /// Null until Execute has run.
        /// </summary>
        public List<CustomEntitySubtype> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // Icon bytes are decoded through a MemoryStream; a definition without icon bytes gets
            // a null Icon.
            Result = m_connection.WebServiceManager.CustomEntityService.GetAllCustomEntityDefinitions()
                .Select(d => new CustomEntitySubtype(d.Id, d.Name, d.DispName)
                {
                    PluralDisplayName = d.DispNamePlural,
                    Icon = d.Icon == null ? null : new Icon(new MemoryStream(d.Icon))
                }).ToList();
        }
    }
}
