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

        /// <summary> Set once a change-order search of the signed-in user succeeded (the user may read change orders). </summary>
        public bool UserHasChangeOrderAccess { get; set; }

        public bool AllowItemOverride { get; set; }

        public bool AssignItemEnabled { get; set; }

        public bool AllowCOOverride { get; set; }

        public bool ItemAssignDuplicatesEnabled { get; set; }

        public bool AllowItemAssignDuplicatesOverride { get; set; }

        /// <summary> Whether an assign links a file that several items match to the first of them. </summary>
        public bool AutoAssignFirstDuplicateItem { get; set; }

        /// <summary> Reads the settings from the server again (set by the items plug-in; the flag keeps the read state). </summary>
        public System.Action<bool> RefreshCache { get; set; }
    }
}
