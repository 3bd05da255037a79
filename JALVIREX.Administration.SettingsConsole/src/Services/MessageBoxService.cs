/*
 * Reuses the presentation framework's message box service unchanged under this application's
 * namespace.
 */
namespace JALVIREX.Administration.SettingsConsole.Services
{
    public class MessageBoxService : PresentationFramework.Services.MessageBoxService
    {
    }
}
