/*
 * Adds a new category on the server and, when a source category is given, copies the source's
 * property definition ids onto it in a second call before building the result. The category goes
 * into the class passed in, or into the source's own class when none is passed. The result is
 * built from the category the server returns and that class. Its enabled flag comes from the
 * constructor, since the add call sends no such flag.
 */
using System.Drawing;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests.Categories
{
    /// <summary> Adds a category with the given name, colour and description that takes over the source category's assigned property definitions. </summary>
    public class CopyCategory : RequestBase
    {
        private readonly Connection m_connection;
        private readonly EntityCategory m_source;
        private readonly EntityClass m_entityClass;
        private readonly string m_name;
        private readonly Color m_color;
        private readonly string m_description;
        private readonly bool m_isEnabled;

        public CopyCategory(Connection connection, EntityCategory source, EntityClass entityClass, string name, Color color, string description, bool isEnabled)
        {
            m_connection = connection;
            m_source = source;
            m_entityClass = entityClass;
            m_name = name;
            m_color = color;
            m_description = description;
            m_isEnabled = isEnabled;
        }

        public EntityCategory Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            var service = m_connection.WebServiceManager.CategoryService;
            // A null class falls back to the source's class, so by default the copy stays in the
            // same class as the source.
            EntityClass entityClass = m_entityClass ?? m_source.AssociatedEntityClass;
            // ToArgb packs alpha, red, green and blue into one int. For example, opaque red gives
            // 0xFFFF0000, which is -65536.
            var cat = service.AddCategory(entityClass.Id, m_name, m_color.ToArgb(), m_description);
            // Reads the source's definition ids and writes them unchanged onto the new category's
            // id. A null source skips this copy.
            if (m_source != null)
                service.SetPropertyDefinitionIdsOfCategory(cat.Id, service.GetPropertyDefinitionIdsByCategoryId(m_source.ID));
            Result = CategoryRequestUtils.ToEntityCategory(cat, entityClass);
            Result.IsEnabled = m_isEnabled;
        }
    }
}
