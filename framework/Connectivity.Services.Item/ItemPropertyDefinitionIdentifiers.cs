namespace Connectivity.Services.Item
{
    /// <summary> The display names of the BOM row's own columns (quantity, order, position, ...) and of the item's file columns. </summary>
    public static class ItemPropertyDefinitionIdentifiers
    {
        public const string PROP_ITEM_QTY_NAME = "Quantity";
        public const string PROP_ITEM_DETAILID_NAME = "Detail ID";
        public const string PROP_ITEM_LATEST_OBSOLETE_NAME = "Latest/Obsolete";
        public const string PROP_ITEM_INCLUDED_NAME = "Included";
        public const string PROP_ITEM_BOMORDER_NAME = "BOM Order";
        public const string PROP_ITEM_POSITIONNUMBER_NAME = "Position Number";
        public const string PROP_ITEM_ASSOCFILENAME_NAME = "File Name";
        public const string PROP_ITEM_ASSOCFILEVERSION_NAME = "File Version";
    }
}
