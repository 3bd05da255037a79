namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    /// <summary> The colour schemes of the client windows. </summary>
    public enum Theme
    {
        Default,
        Blue,
        Desert,
        Dark,
        DarkTheme = Dark,
        LightTheme = Default,
        SystemTheme = Default,
    }
}
