namespace Autodesk.DataManagement.Addin.Vault.Configuration
{
    /// <summary> The colour theme of the add-in's ribbon and dialogs; the other names stand for the same two. </summary>
    public enum UITheme
    {
        Light = 0,
        Dark = 1,
        LightTheme = Light,
        DarkTheme = Dark,
        QuartzLite = Light,
        QuartzDark = Dark,
    }
}
