using System;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// The vault's switches for items and change orders: whether each is enabled, whether users
    /// may override that, and whether an assign may link one file to several items.
    /// </summary>
    public class ItemAndCOEnable
    {
        public bool ItemEnable { get; set; }
        public bool ItemOverride { get; set; }
        public bool AssignItemEnable { get; set; }
        public bool ChangeOrderEnable { get; set; }
        public bool ChangeOrderOverride { get; set; }
        public bool ItemAssignDuplicatesEnabled { get; set; }
        public bool ItemAssignDuplicatesOverride { get; set; }
    }

    /// <summary> Which BOM row details an assign/update carries from the design to the item BOM. </summary>
    public enum ItemAssignBhv
    {
        None = 0,
        ExistingBomRowDetails = 1,
        AllBomRowDetails = 2,
    }

    /// <summary> Which files may be assigned to items: any, only the latest version, only files without a BOM. </summary>
    [Flags]
    public enum ItemAssignRestric
    {
        eBaseState = 0,
        eLatestVersion = 1,
        eNonBomsOnly = 2,
    }
}
