namespace Autodesk.Connectivity.Explorer.Extensibility
{
    /// <summary>A place in the explorer: an entity type and its full name (a path or number).</summary>
    public class LocationContext
    {
        public LocationContext(SelectionTypeId selectionTypeId, string fullName)
        {
            SelectionTypeId = selectionTypeId;
            FullName = fullName;
        }

        public SelectionTypeId SelectionTypeId { get; private set; }
        public string FullName { get; private set; }
    }
}
