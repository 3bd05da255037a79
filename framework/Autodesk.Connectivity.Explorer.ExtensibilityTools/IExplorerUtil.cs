namespace Autodesk.Connectivity.Explorer.ExtensibilityTools
{
    /// <summary>The explorer's utility functions as extensions and their scripts get them.</summary>
    public interface IExplorerUtil
    {
    }
}
