using System;
using System.IO;
using Connectivity.Common.Vault.Interfaces;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    public partial class VaultApplicationPlugin
    {
        /// <summary> The dashboard plug-in, made by type name; its assembly lies beside the program of the editions that offer it. </summary>
        private const string DupSearchDashboardProxyType = "Connectivity.Explorer.Analytics.DupSearchDashboardProxy, Connectivity.Explorer.Analytics";

        /// <summary> Adds the "Vault" group with the folder tree; it becomes the active group when asked. </summary>
        public static void AddVaultGroup(ExplorerNavBarControl navBarControl, bool activate)
        {
            InitializeNavBar(navBarControl);
            if (!activate)
                return;
            foreach (ExplorerNavBarControl.Group group in EnumerateGroups(navBarControl))
            {
                if (group.Name == "VaultGroup")
                    navBarControl.ActiveGroup = group;
            }
        }

        /// <summary>
        /// Adds the duplicate-search group showing the dashboard page of the application's
        /// DuplicateSearchDashboardUrl; without the dashboard plug-in or a page address there is no group.
        /// </summary>
        public static void AddDupSearchDashboardGroup(ExplorerNavBarControl navBarControl)
        {
            string url = ExplorerApp.Instance == null ? null : ExplorerApp.Instance.DuplicateSearchDashboardUrl;
            Type proxyType = Type.GetType(DupSearchDashboardProxyType, false);
            if (string.IsNullOrEmpty(url) || proxyType == null)
                return;
            IDupSearchDashboardProxy proxy = (IDupSearchDashboardProxy)Activator.CreateInstance(proxyType);
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
                url = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, url)).AbsoluteUri;
            proxy.SetDupSearchDashboardUrl(url);
            if (ExplorerApp.Application != null && ExplorerApp.Application.ExplorerForm != null && ExplorerApp.Application.ExplorerForm.IsHandleCreated)
                proxy.SetApplicationHandle(ExplorerApp.Application.ExplorerForm.Handle);
            IExplorerControl control = proxy.GetDupSearchDashboardControl() as IExplorerControl;
            if (control == null)
                return;
            ExplorerNavBarControl.Group group = navBarControl.AddGroup("DupSearchDashboardGroup", "Duplicate Search", null);
            group.AddPanel("DupSearchDashboardPanel", control, string.Empty, int.MaxValue, 75);
        }

        /// <summary> Adds the group of custom objects when a plug-in registered their type (a tree of the kinds of custom objects). </summary>
        public static void AddCustomEntitiesToNavBar(ExplorerNavBarControl navBarControl)
        {
            IExplorerObjectType customEntityType = ExplorerApp.Application.ExplorerTypeManager[typeof(CustomEntityMaster)];
            if (customEntityType == null || customEntityType.TreenodeProvider == null)
                return;
            ExplorerNavBarControl.Group group = navBarControl.AddGroup("CustomEntitiesGroup", "Custom Objects", null);
            ExplorerTreeView tree = new ExplorerTreeView(customEntityType.TreenodeProvider);
            tree.ShowPropertiesForSelection = true;
            group.AddPanel("CustomEntitiesTreePanel", tree, string.Empty, int.MaxValue, 75);
        }

        private static System.Collections.Generic.IEnumerable<ExplorerNavBarControl.Group> EnumerateGroups(ExplorerNavBarControl navBarControl)
        {
            System.Collections.IEnumerator groups = navBarControl.Groups;
            while (groups.MoveNext())
            {
                DevExpress.XtraNavBar.NavBarGroup navBarGroup = groups.Current as DevExpress.XtraNavBar.NavBarGroup;
                ExplorerNavBarControl.Group group = navBarGroup == null ? null : navBarGroup.Tag as ExplorerNavBarControl.Group;
                if (group != null)
                    yield return group;
            }
        }
    }
}
