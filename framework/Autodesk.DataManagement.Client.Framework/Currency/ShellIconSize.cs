namespace Autodesk.DataManagement.Client.Framework.Currency
{
    /// <summary> The size of an entity's icon. </summary>
    public enum ShellIconSize
    {
        Small,
        Large
    }
}
