namespace Connectivity.Explorer.Document
{
    /// <summary> The message of the file commands when objects of the selection are gone. </summary>
    public partial class Resource
    {
        public static string itemsLostFromSelectionSet { get { return "Some of the selected objects are no longer available. Refresh the view and select them again."; } }
    }
}
