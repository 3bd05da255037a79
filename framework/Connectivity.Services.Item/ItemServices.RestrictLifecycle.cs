/*
 * Translates the item lifecycle lockdown between the server's RestrictLifecycleChange values and a
 * local enum stored by name in a vault option under the cache's key; both methods map the same
 * three cases one to one.
 */
using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    public partial class ItemServices
    {
        /// <summary> The item lifecycle lockdown in the server's terms (never, always, all but administrators). </summary>
        public WS.RestrictLifecycleChange GetRestrictLifeCycleStateChangeToChangeOrder(Connection connection)
        {
            RestrictLifecycleChange restrict;
            string value = connection.WebServiceManager.KnowledgeVaultService.GetVaultOption(ItemServiceCache.RestrictLifecycleChangeOption);
            // An absent or unparsable option fails Enum.TryParse and counts as Never, so a vault
            // that never stored it reports NONE.
            if (!Enum.TryParse(value, out restrict))
                restrict = RestrictLifecycleChange.Never;
            switch (restrict)
            {
                case RestrictLifecycleChange.Always:
                    return WS.RestrictLifecycleChange.ALWAYS_RESTRICT;
                case RestrictLifecycleChange.NonAdministrators:
                    return WS.RestrictLifecycleChange.ADMIN_RESTRICT_ACK;
                default:
                    // A numeric string that parses but matches neither named case also lands here.
                    return WS.RestrictLifecycleChange.NONE;
            }
        }

        /// <summary> Stores the item lifecycle lockdown; the cache reads it again when refreshed. </summary>
        public void SetRestrictLifeCycleStateChangeToChangeOrder(Connection connection, WS.RestrictLifecycleChange setting)
        {
            // Any server value other than ALWAYS_RESTRICT and ADMIN_RESTRICT_ACK is stored as
            // Never.
            RestrictLifecycleChange restrict = setting == WS.RestrictLifecycleChange.ALWAYS_RESTRICT ? RestrictLifecycleChange.Always
                : setting == WS.RestrictLifecycleChange.ADMIN_RESTRICT_ACK ? RestrictLifecycleChange.NonAdministrators
                : RestrictLifecycleChange.Never;
            // Stores the enum name, such as NonAdministrators, which the getter's Enum.TryParse
            // reads back.
            connection.WebServiceManager.KnowledgeVaultService.SetVaultOption(ItemServiceCache.RestrictLifecycleChangeOption, restrict.ToString());
        }
    }
}
