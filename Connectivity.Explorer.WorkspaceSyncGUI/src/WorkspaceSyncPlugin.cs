using System.Collections;
using System.Reflection;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.WorkspaceSync
{
    /// <summary>
    /// The workspace sync plug-in the explorer client loads by name: adds the sync and quick sync
    /// commands (from its command configuration) to the application's menus.
    /// </summary>
    public class WorkspaceSyncPlugin : IVaultApplicationBasePlugin
    {
        public void Initialize()
        {
            VaultExplorerAppBase.Instance.CommandConfiguration.LoadResourceConfiguration(Assembly.GetExecutingAssembly(),
                "Connectivity.Explorer.WorkspaceSyncGUI.WorkspaceSyncCommandConfiguration.xml");
        }

        public ArrayList ExplorerObjectTypes
        {
            get { return new ArrayList(); }
        }

        public ArrayList NavigationItems
        {
            get { return new ArrayList(); }
        }

        public ArrayList AdministrationTabs
        {
            get { return new ArrayList(); }
        }

        public void LoadComplete()
        {
        }

        public void Uninitialize()
        {
        }
    }
}
