/*
 * Finds an item category by its system name. It runs a request for every category available to the
 * "ITEM" entity class on the current connection, then searches the result in memory.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Requests;

namespace Connectivity.Explorer.Item.Admin
{
    public class ItemCategories
    {
        public static EntityCategory GetCategoryBySystemName(string catSystemName)
        {
            GetAvailableCategories req = new GetAvailableCategories(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, "ITEM");
            Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(req);
            EntityCategory cat = null;
            
            // Find returns the first category whose SystemName equals the argument exactly
            // (ordinal, case-sensitive), or null if none matches. Each call asks the server again;
            // nothing is cached.
            cat = req.Result.Find(delegate(EntityCategory c)
                    {
                        return c.SystemName.Equals(catSystemName);
                    }
            );

            return cat;
        }
    }
}
