namespace JALVIREX.Administration.SettingsConsole.Common
{
    /// <summary>Saves a changed provider; false when it was not saved (the change is then undone).</summary>
    internal delegate bool UpdateProviderInfoEventHandler(object sender);
}
