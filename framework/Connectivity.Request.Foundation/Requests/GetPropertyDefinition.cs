/*
 * Reads every property definition of every class and keeps the first whose system name matches. It
 * wraps that match in the client's PropertyDefinition, or returns null when none matches.
 */
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary> Reads the server's property definition of one system name; null when the server has none. </summary>
    public class GetPropertyDefinition : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_systemName;

        public GetPropertyDefinition(Connection connection, string systemName)
        {
            m_connection = connection;
            m_systemName = systemName;
        }

        public PropertyDefinition Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // Both filters are null, so the whole definition list is fetched even though only one
            // entry is wanted.
            PropDef def = m_connection.WebServiceManager.PropertyService.GetPropertyDefinitionInfosByEntityClassId(null, null)
                .Select(i => i.PropDef).FirstOrDefault(d => d.SysName == m_systemName);
            // The server's raw definition is kept inside the result, next to its id, names and
            // converted data type.
            Result = def == null ? null : new PropertyDefinition(def.Id, def, def.SysName, def.DispName, PropertyDefinition.ToDataType(def.Typ));
        }
    }
}
