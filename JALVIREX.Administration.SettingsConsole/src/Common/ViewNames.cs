namespace JALVIREX.Administration.SettingsConsole.Common
{
    /// <summary>The views the console creates by name.</summary>
    internal static class ViewNames
    {
        public const string AboutBoxView = "JALVIREX.Administration.SettingsConsole.Views.AboutBoxView";
    }
}
