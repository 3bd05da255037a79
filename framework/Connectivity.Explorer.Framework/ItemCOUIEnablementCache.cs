namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Whether the items and change-order user interface is enabled for the signed-in vault: the
    /// plug-ins that provide them set it when they load; until then both are off.
    /// </summary>
    public class ItemCOUIEnablementCache
    {
        private static readonly ItemCOUIEnablementCache s_instance = new ItemCOUIEnablementCache();

        public static ItemCOUIEnablementCache Instance
        {
            get { return s_instance; }
        }

        public bool ItemEnabled { get; set; }

        public bool COEnabled { get; set; }
    }
}
