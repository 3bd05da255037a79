namespace Connectivity.Explorer.Item
{
    /// <summary> The layout of item search results in the advanced search: the item master's columns. </summary>
    public class AdvancedItemSearchGridState : ItemMasterGridState
    {
    }
}
