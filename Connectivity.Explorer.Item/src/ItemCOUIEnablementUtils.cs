/*
 * Reads the item and change-order enablement settings from the server, turns them into the UI-side
 * ItemCOUIEnablement model and stores that in the shared ItemCOUIEnablementCache. Update goes the
 * other way: it writes a UI model to the server and then refreshes the cache from the values it
 * sent. GetServerState also probes whether the user can reach change-order services by running a
 * small property-definition query and recording the result in the cache. The two private
 * converters copy the same seven settings in opposite directions, so a new setting has to be added
 * to both.
 */
using System;

using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Services.Item;
using Connectivity.Application.VaultBase;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.Item
{
    public static class ItemCOUIEnablementUtils
    {
        public static void GetServerState(bool persistState)
        {
            ItemAndCOEnable serverState = ItemServices.Instance.GetEnablementConfiguration(ConnectionManager.Instance.Connection);
            ItemCOUIEnablementCache.Instance.UpdateCache(GetItemCOUIEnablement(serverState), persistState);

            // Access is assumed first. Only the specific service error checked below turns it off,
            // and any other exception from the probe leaves it true.
            ItemCOUIEnablementCache.Instance.UserHasChangeOrderAccess = true;
            try
            {
                // Ask the server if user has permided services.
                // Since we do not have a dedicated API to test permission,
                // We are calling existing. We will use the lightest method that works least data.
                var propDef = Connectivity.Request.Foundation.Proxies.PropertyServiceMethods.FindEntityClassPropertyDefinitionsBySystemNames(
                    ConnectionManager.Instance.Connection, new string[] { "Number" }, "CO");
            }
            catch (Autodesk.Connectivity.WebServices.VaultServiceErrorException vse)
            {
                // Only error code 303 clears the flag. Other VaultServiceErrorException codes are
                // caught here and ignored.
                if ((vse.ErrorCode == 303))
                {
                    // user has no change order permission.
                    ItemCOUIEnablementCache.Instance.UserHasChangeOrderAccess = false;
                }
            }
            catch (Exception)
            {
            }
        }

        public static void Update(ItemCOUIEnablement itemCOUIEnablement)
        {
            // The UI model is converted before the call. If SetEnablementConfiguration throws, the
            // cache below is not touched and keeps its previous values.
            ItemAndCOEnable serverState = UpdateServerState(itemCOUIEnablement);
            ItemServices.Instance.SetEnablementConfiguration(ConnectionManager.Instance.Connection, serverState);
            // The cache is rebuilt from the values just sent rather than reread from the server.
            // It is not persisted (false), unlike GetServerState, where the caller chooses.
            ItemCOUIEnablementCache.Instance.UpdateCache(GetItemCOUIEnablement(serverState), false);
        }
 	
        /// <summary>
        /// Copies the settings field by field, and a few names change on the way: ItemOverride
        /// becomes AllowItemOverride and ChangeOrderOverride becomes AllowCOOverride.
        /// </summary>
        private static ItemCOUIEnablement GetItemCOUIEnablement(ItemAndCOEnable serverState)
        {
            var cOUIEmabl = new ItemCOUIEnablement();
            cOUIEmabl.ItemEnabled = serverState.ItemEnable;
            cOUIEmabl.AssignItemEnabled = serverState.AssignItemEnable;
            cOUIEmabl.AllowItemOverride = serverState.ItemOverride;
            cOUIEmabl.COEnabled = serverState.ChangeOrderEnable;
            cOUIEmabl.AllowCOOverride = serverState.ChangeOrderOverride;
            cOUIEmabl.ItemAssignDuplicatesEnabled = serverState.ItemAssignDuplicatesEnabled;
            cOUIEmabl.AllowItemAssignDuplicatesOverride = serverState.ItemAssignDuplicatesOverride;
            return cOUIEmabl;
        }

        private static ItemAndCOEnable UpdateServerState(ItemCOUIEnablement itemCOUIEnablement)
        {
            var serverState = new Connectivity.Services.Item.ItemAndCOEnable();
            serverState.ItemEnable = itemCOUIEnablement.ItemEnabled;
            serverState.AssignItemEnable = itemCOUIEnablement.AssignItemEnabled;
            serverState.ItemOverride = itemCOUIEnablement.AllowItemOverride;
            serverState.ChangeOrderEnable = itemCOUIEnablement.COEnabled;
            serverState.ChangeOrderOverride = itemCOUIEnablement.AllowCOOverride;
            serverState.ItemAssignDuplicatesEnabled = itemCOUIEnablement.ItemAssignDuplicatesEnabled;
            serverState.ItemAssignDuplicatesOverride = itemCOUIEnablement.AllowItemAssignDuplicatesOverride;
            return serverState;
        }
    }
}
