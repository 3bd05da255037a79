using System;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Request.Foundation.Proxies
{
    /// <summary> The property service's calls as the request layer makes them, on a connection. </summary>
    public static class PropertyServiceMethods
    {
        /// <summary> The definitions of the entity class whose system names are given (in the server's order). </summary>
        public static PropDefInfo[] FindEntityClassPropertyDefinitionsBySystemNames(Connection connection, string[] systemNames, string entityClassId)
        {
            return (connection.WebServiceManager.PropertyService.GetPropertyDefinitionInfosByEntityClassId(entityClassId, null) ?? new PropDefInfo[0])
                .Where(info => info.PropDef != null && systemNames.Contains(info.PropDef.SysName, StringComparer.OrdinalIgnoreCase)).ToArray();
        }
    }
}
