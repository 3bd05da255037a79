/*
 * Registers the configuration folder beside the installed assembly and a message-box service with
 * the service locator at startup, then builds the config reader that both menu methods use. Log-on
 * and log-off set and clear the shared vault connection. Command sites and hidden commands both
 * come from that reader, so they need OnStartup to have run first; otherwise the reader field is
 * still null. Detail tabs and custom entity handlers return null.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Connectivity.Explorer.Extensibility;
using Common;
using Common.Vault;
using myMenu.Config;
using CommandSite = Autodesk.Connectivity.Explorer.Extensibility.CommandSite;

[assembly: AssemblyCompany("Example")]
[assembly: AssemblyProduct("ExplorerExtension")]

namespace ExplorerExtension
{
    /// <summary>
    /// An explorer extension whose commands are the data-standard menus of its DataStandard folder;
    /// each command runs its PowerShell script.
    /// </summary>
    public class MenuExtension : IExplorerExtension
    {
        private IConfigReader m_configReader;

        public void OnStartup(IApplication application)
        {
            // CodeBase: the folder the extension was installed in, also when its assembly runs from a shadow copy.
            string assemblyPath = new System.Uri(typeof(MenuExtension).Assembly.CodeBase).LocalPath;
            string folder = Path.Combine(Path.GetDirectoryName(assemblyPath), "DataStandard");
            ServiceLocator.Instance.Register<IVdsConfigurationPath>(new VdsConfigurationPath(folder));
            IMessageBoxService messageBoxService = new MessageBoxService();
            ServiceLocator.Instance.Register<IMessageBoxService>(messageBoxService);
            // The same message-box service object registered above is handed to the menu XML
            // reader, so both use one instance.
            m_configReader = new XmlConfigReader(new ContextMenuXmlReader(new SettingsGetter(), messageBoxService));
        }

        public void OnShutdown(IApplication application)
        {
        }

        public void OnLogOn(IApplication application)
        {
            VaultServices.Instance.VaultConnection = application.Connection;
        }

        public void OnLogOff(IApplication application)
        {
            VaultServices.Instance.VaultConnection = null;
        }

        public IEnumerable<CommandSite> CommandSites()
        {
            // ToList runs the site conversion once here, rather than each time the host enumerates
            // the result.
            return m_configReader.GetSitesAndCommandsFromMenuConfig().Select(site => site.AsVaultCommandSite()).ToList();
        }

        public IEnumerable<DetailPaneTab> DetailTabs()
        {
            return null;
        }

        public IEnumerable<string> HiddenCommands()
        {
            return m_configReader.GetCommandsToHideFromMenuConfig();
        }

        public IEnumerable<CustomEntityHandler> CustomEntityHandlers()
        {
            return null;
        }
    }
}
