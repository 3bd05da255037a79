using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.Item
{
    /// <summary> Who may change an item's lifecycle state outside a change order. </summary>
    public enum RestrictLifecycleChange
    {
        /// <summary> Anyone may. </summary>
        Never,
        /// <summary> Only administrators may. </summary>
        NonAdministrators,
        /// <summary> No one may. </summary>
        Always,
    }

    /// <summary>
    /// The item settings the client keeps between server reads: read again for the parts named
    /// when refreshed (the lifecycle lockdown is a vault option, unset meaning Never).
    /// </summary>
    public class ItemServiceCache
    {
        public const string RestrictLifecycleChangeOption = "ItemRestrictLifecycleChangeToChangeOrder";

        [Flags]
        public enum ItemServiceCacheRefreshFlags
        {
            None = 0,
            CategorySettings = 1,
            LifeCycleChangeLockdown = 2,
            ItemLifeCycleDef = 4,
        }

        public RestrictLifecycleChange RestrictLifeCycleStateChangeToChangeOrder { get; private set; }

        public void Refresh(Connection connection, ItemServiceCacheRefreshFlags flags)
        {
            // The category settings (the category prompt) are read from the server on each use.
            if ((flags & (ItemServiceCacheRefreshFlags.LifeCycleChangeLockdown | ItemServiceCacheRefreshFlags.CategorySettings | ItemServiceCacheRefreshFlags.ItemLifeCycleDef)) != 0)
            {
                RestrictLifecycleChange restrict;
                string value = connection.WebServiceManager.KnowledgeVaultService.GetVaultOption(RestrictLifecycleChangeOption);
                RestrictLifeCycleStateChangeToChangeOrder = Enum.TryParse(value, out restrict) ? restrict : RestrictLifecycleChange.Never;
            }
        }
    }

    public partial class ItemServices
    {
        private readonly ItemServiceCache m_cache = new ItemServiceCache();

        public ItemServiceCache Cache
        {
            get { return m_cache; }
        }
    }
}
