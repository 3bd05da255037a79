namespace Connectivity.Explorer.Document
{
    /// <summary> The name of the item property set and object type. </summary>
    public partial class Resource
    {
        public static string IDS_ITEMS { get { return "Items"; } }
    }
}
