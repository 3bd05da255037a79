/*
 * Writes a category's name, colour and description back to the server. It then rebuilds the
 * category from the server's reply, keeping the input's class and enabled flag.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests.Categories
{
    /// <summary> Saves a category's name, colour and description; the result is the category as the server holds it. </summary>
    public class UpdateCategory : RequestBase
    {
        private readonly Connection m_connection;
        private readonly EntityCategory m_category;

        public UpdateCategory(Connection connection, EntityCategory category)
        {
            m_connection = connection;
            m_category = category;
        }

        public EntityCategory Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // The colour travels as an ARGB int. For example, opaque blue is 0xFF0000FF.
            var cat = m_connection.WebServiceManager.CategoryService.UpdateCategory(m_category.ID, m_category.Name, m_category.Color.ToArgb(), m_category.Description);
            Result = CategoryRequestUtils.ToEntityCategory(cat, m_category.AssociatedEntityClass);
            // The update call sends no enabled flag, so the value is carried over from the input
            // category.
            Result.IsEnabled = m_category.IsEnabled;
        }
    }
}
