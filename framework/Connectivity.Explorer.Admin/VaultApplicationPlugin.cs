using System.Collections;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Admin
{
    /// <summary>
    /// The administration plug-in that the Professional edition requires: its pages are the ones
    /// the plug-ins and the edition register with AdminToolTabControl.TabManager, so it adds no
    /// types or pages of its own. Internal: it is only loaded by its type string.
    /// </summary>
    internal class VaultApplicationPlugin : IVaultApplicationBasePlugin
    {
        public void Initialize()
        {
        }

        public ArrayList ExplorerObjectTypes
        {
            get { return null; }
        }

        public ArrayList NavigationItems
        {
            get { return null; }
        }

        public ArrayList AdministrationTabs
        {
            get { return null; }
        }

        public void LoadComplete()
        {
        }

        public void Uninitialize()
        {
        }
    }
}
