/*
 * Makes a category the default of its class with one server call that sends only the new default's
 * id.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests.Categories
{
    /// <summary> Makes a category its entity class's default; the old default stops being one. </summary>
    public class SetDefaultCategory : RequestBase
    {
        private readonly Connection m_connection;
        private readonly EntityCategory m_newDefault;
        private readonly EntityCategory m_oldDefault;

        public SetDefaultCategory(Connection connection, EntityCategory newDefault, EntityCategory oldDefault)
        {
            m_connection = connection;
            m_newDefault = newDefault;
            m_oldDefault = oldDefault;
        }

        public override void Execute(RequestContext context)
        {
            // A single call is made for the new default. No separate call is made for the previous
            // default.
            m_connection.WebServiceManager.CategoryService.SetDefaultCategory(m_newDefault.ID);
        }
    }
}
