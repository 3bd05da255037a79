namespace JALVIREX.Administration.SettingsConsole.ViewModels
{
    /// <summary>The console's theme, and its help: its product name and the topic it opens.</summary>
    internal static class GlobalConstants
    {
        public static readonly string UITheme = JALVIREX.Common.Utils.GlobalConstants.UITheme;
        public const string HelpProductName = "JALVIREX";
        public const string HelpId = "SettingsConsole";
    }
}
