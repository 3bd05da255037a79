namespace JALVIREX.Administration.SettingsConsole.Common
{
    /// <summary>The state of a provider as shown in the console.</summary>
    public enum ProviderStatus
    {
        Unknown,
        Enabled,
        Disabled,
    }
}
