using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary>
    /// Maps the property names of old templates (a definition's display or system name) to the
    /// system names of the server's definitions. The result is keyed by the upper-case name; a
    /// name with no definition maps to an empty string.
    /// </summary>
    public class ConvertPropertyTriplicatesToSystemNames : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<string> m_names;

        public ConvertPropertyTriplicatesToSystemNames(Connection connection, List<string> names)
        {
            m_connection = connection;
            m_names = names;
        }

        public Dictionary<string, string> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            PropDef[] defs = m_connection.WebServiceManager.PropertyService.GetPropertyDefinitionInfosByEntityClassId(null, null).Select(i => i.PropDef).ToArray();
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string name in m_names)
            {
                string key = name.ToUpper();
                if (result.ContainsKey(key))
                    continue;
                PropDef def = defs.FirstOrDefault(d => string.Equals(d.SysName, name, StringComparison.OrdinalIgnoreCase))
                    ?? defs.FirstOrDefault(d => string.Equals(d.DispName, name, StringComparison.OrdinalIgnoreCase));
                result.Add(key, def == null ? string.Empty : def.SysName);
            }
            Result = result;
        }
    }
}
