namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// A custom object shown in its properties window; the window's tab pages are registered
    /// (TabManager) under this type.
    /// </summary>
    public interface ICustomEntityProperty
    {
    }
}
