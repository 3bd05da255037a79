/*
 * Asks the server once for the categories of every class. Each category is filed under the
 * EntityClass built from its class id, and the category's list for that class is created the first
 * time the class is seen.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests.Categories
{
    /// <summary> Reads every category of the vault, grouped by the entity class it belongs to. </summary>
    public class GetAvailableEntityAndCategoryAssociations : RequestBase
    {
        private readonly Connection m_connection;

        public GetAvailableEntityAndCategoryAssociations(Connection connection)
        {
            m_connection = connection;
        }

        public Dictionary<EntityClass, List<EntityCategory>> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = new Dictionary<EntityClass, List<EntityCategory>>();
            // A null class id asks for every class. The false flag, the same argument
            // GetAvailableCategories fills from EnabledOnly, means disabled categories are read
            // too.
            foreach (Cat cat in m_connection.WebServiceManager.CategoryService.GetCategoriesByEntityClassId(null, false))
            {
                EntityClass entityClass = CategoryRequestUtils.ToEntityClass(cat.EntClassId);
                List<EntityCategory> categories;
                // Grouping relies on ToEntityClass giving equal keys for the same class id,
                // because the dictionary matches keys by Equals.
                if (!Result.TryGetValue(entityClass, out categories))
                {
                    categories = new List<EntityCategory>();
                    Result.Add(entityClass, categories);
                }
                categories.Add(CategoryRequestUtils.ToEntityCategory(cat, entityClass));
            }
        }
    }
}
