namespace Connectivity.Request.Document
{
    /// <summary> The messages of the document requests' results. </summary>
    public static class Resource
    {
        public static string editPropertyNoChangesNecessaryMessage { get { return "No changes were necessary."; } }
    }
}
