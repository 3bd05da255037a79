/*
 * Replaces a category's assigned property definitions with the given ids in one server call.
 * Whatever ids the server held before are not merged in.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests.Categories
{
    /// <summary> Sets the complete list of property definitions assigned to a category. </summary>
    public class SetCategoryPropertyDefinitions : RequestBase
    {
        private readonly Connection m_connection;
        private readonly EntityCategory m_category;
        private readonly List<long> m_propertyDefinitionIds;

        public SetCategoryPropertyDefinitions(Connection connection, EntityCategory category, List<long> propertyDefinitionIds)
        {
            m_connection = connection;
            m_category = category;
            m_propertyDefinitionIds = propertyDefinitionIds;
        }

        public override void Execute(RequestContext context)
        {
            // The list is sent as it stands, so an empty list sends an empty array. A null list
            // throws here, before the server is called.
            m_connection.WebServiceManager.CategoryService.SetPropertyDefinitionIdsOfCategory(m_category.ID, m_propertyDefinitionIds.ToArray());
        }
    }
}
