namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The vault's switches for the items and change-order user interface as the admin page edits
    /// them: whether items, assigning items and change orders are on, whether users may override
    /// that, and whether an assign may link one file to several items.
    /// </summary>
    public class ItemCOUIEnablement
    {
        public ItemCOUIEnablement()
        {
        }

        public ItemCOUIEnablement(ItemCOUIEnablement source)
        {
            ItemEnabled = source.ItemEnabled;
            AllowItemOverride = source.AllowItemOverride;
            AssignItemEnabled = source.AssignItemEnabled;
            COEnabled = source.COEnabled;
            AllowCOOverride = source.AllowCOOverride;
            ItemAssignDuplicatesEnabled = source.ItemAssignDuplicatesEnabled;
            AllowItemAssignDuplicatesOverride = source.AllowItemAssignDuplicatesOverride;
        }

        public bool ItemEnabled { get; set; }
        public bool AllowItemOverride { get; set; }
        public bool AssignItemEnabled { get; set; }
        public bool COEnabled { get; set; }
        public bool AllowCOOverride { get; set; }
        public bool ItemAssignDuplicatesEnabled { get; set; }
        public bool AllowItemAssignDuplicatesOverride { get; set; }

        public override bool Equals(object obj)
        {
            ItemCOUIEnablement other = obj as ItemCOUIEnablement;
            return other != null
                && other.ItemEnabled == ItemEnabled
                && other.AllowItemOverride == AllowItemOverride
                && other.AssignItemEnabled == AssignItemEnabled
                && other.COEnabled == COEnabled
                && other.AllowCOOverride == AllowCOOverride
                && other.ItemAssignDuplicatesEnabled == ItemAssignDuplicatesEnabled
                && other.AllowItemAssignDuplicatesOverride == AllowItemAssignDuplicatesOverride;
        }

        public override int GetHashCode()
        {
            return (ItemEnabled ? 1 : 0) | (AssignItemEnabled ? 2 : 0) | (COEnabled ? 4 : 0) | (ItemAssignDuplicatesEnabled ? 8 : 0);
        }
    }
}
