/*
 * Creates a category for an entity class on the server from a name, a color packed as an ARGB
 * integer and a description. When asked, it makes the new category the class default. The result
 * is returned as a client category.
 */
using System.Drawing;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests.Categories
{
    /// <summary> Adds a category to an entity class; made the class's default when asked (or when it is the class's first). </summary>
    public class AddCategory : RequestBase
    {
        private readonly Connection m_connection;
        private readonly EntityClass m_entityClass;
        private readonly string m_name;
        private readonly Color m_color;
        private readonly string m_description;
        private readonly bool m_isDefault;
        private readonly bool m_isEnabled;

        public AddCategory(Connection connection, EntityClass entityClass, string name, Color color, string description, bool isDefault, bool isEnabled)
        {
            m_connection = connection;
            m_entityClass = entityClass;
            m_name = name;
            m_color = color;
            m_description = description;
            m_isDefault = isDefault;
            m_isEnabled = isEnabled;
        }

        public EntityCategory Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            var service = m_connection.WebServiceManager.CategoryService;
            // ToArgb packs alpha, red, green and blue into one int; for example, Color.Red becomes
            // -65536 (0xFFFF0000). ToEntityCategory unpacks it again with Color.FromArgb.
            var cat = service.AddCategory(m_entityClass.Id, m_name, m_color.ToArgb(), m_description);
            // The extra call is skipped when the server already marked the new category as
            // default. Otherwise the local copy is flagged too, so Result shows the default
            // without a second read.
            if (m_isDefault && !cat.IsDflt)
            {
                service.SetDefaultCategory(cat.Id);
                cat.IsDflt = true;
            }
            // Passing m_entityClass keeps the caller's class object instead of the placeholder the
            // converter would build from the id.
            Result = CategoryRequestUtils.ToEntityCategory(cat, m_entityClass);
            // This only overrides the enabled value set on the client object; no server call here
            // stores it.
            Result.IsEnabled = m_isEnabled;
        }
    }
}
