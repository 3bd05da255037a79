/*
 * Reads the enabled categories of one class and picks the first one flagged as default. The result
 * is null when the server returns no array or no default.
 */
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests.Categories
{
    /// <summary> Reads the default category of an entity class (e.g. "ITEM"); null when it has none. </summary>
    public class GetDefaultCategory : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_entityClassId;

        public GetDefaultCategory(Connection connection, string entityClassId)
        {
            m_connection = connection;
            m_entityClassId = entityClassId;
        }

        public EntityCategory Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // The true flag reads enabled categories only, so a disabled default is not found and
            // the result is null.
            Cat[] cats = m_connection.WebServiceManager.CategoryService.GetCategoriesByEntityClassId(m_entityClassId, true);
            Cat dflt = cats == null ? null : cats.FirstOrDefault(c => c.IsDflt);
            // No class is passed when building the result, so the returned category carries none.
            Result = dflt == null ? null : CategoryRequestUtils.ToEntityCategory(dflt, null);
        }
    }
}
