/*
 * Sends one delete call for the category's id and reads the array of entity ids the server
 * returns. An empty array counts as success. Each returned id becomes one Restriction naming the
 * category, and any returned id makes Success false. DeleteCategoryResult always holds a list,
 * empty when nothing blocked the delete.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Foundation.Requests.Categories
{
    /// <summary> Deletes a category; a category still in use is kept, and each user of it comes back as a restriction. </summary>
    public class DeleteCategory : RequestBase
    {
        private readonly Connection m_connection;
        private readonly EntityCategory m_category;

        public DeleteCategory(Connection connection, EntityCategory category)
        {
            m_connection = connection;
            m_category = category;
        }

        public DeleteCategoryResult Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            Result = new DeleteCategoryResult();
            // Each id in the returned array is treated as an entity still using the category. For
            // example, the ids 12 and 40 give two restrictions and Success false.
            long[] users = m_connection.WebServiceManager.CategoryService.DeleteCategory(m_category.ID);
            foreach (long user in users)
                Result.Restrictions.Add(new Restriction(m_category.Name, "The category is used by entity " + user + ".", false));
            Result.Success = users.Length == 0;
        }
    }

    public class DeleteCategoryResult
    {
        public DeleteCategoryResult()
        {
            // The list is created here, so callers can read Restrictions without a null check,
            // even after a successful delete.
            Restrictions = new List<Restriction>();
        }

        public bool Success { get; set; }

        public List<Restriction> Restrictions { get; private set; }
    }
}
