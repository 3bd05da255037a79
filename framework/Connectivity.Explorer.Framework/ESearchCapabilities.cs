namespace Connectivity.Explorer.Framework
{
    /// <summary> What a search provider can search in: entities (a master view) or folders. </summary>
    public enum ESearchCapabilities
    {
        Entities,
        Folders,
    }
}
