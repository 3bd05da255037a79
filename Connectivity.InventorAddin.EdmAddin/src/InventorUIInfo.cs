/*
 * Extends the read-only UI builder in two ways. Ribbon definition also calls
 * DefineRibbonButtonsInOtherTabs after the vault tabs, and the basic id_TabVault tab carries a
 * file status panel beside the shared access panel. The upgrade tab and the seven ribbon locations
 * match the base class, and building, caching and theming are inherited unchanged.
 */
#region Usings

using System.Collections.Generic;
using Connectivity.InventorAddin.EdmAddin.UI;

#endregion

namespace Connectivity.InventorAddin.EdmAddin
{
    public class InventorUIInfo : InventorReadOnlyUIInfo
    {
        public InventorUIInfo(Inventor.Application inventorApp, string clientId) : base(inventorApp, clientId)
        {
        }

        protected override void DefineRibbons()
        {
            // Tabs are defined first, then the buttons placed in other tabs.
            DefineVaultTabs();
            DefineRibbonButtonsInOtherTabs();
        }

        /// <summary>
        /// Unlike the base version, the basic tab gets CreateFileStatusPanel while the upgrade tab
        /// gets CreateFileStatusPayForPanel. Both tabs start hidden, the upgrade one through its
        /// initializer.
        /// </summary>
        protected override void DefineVaultTabs()
        {
            RibbonPanel accessRibbonPanel = CreateAccessPanel();

            ElementId vaultTab = ElementId.id_TabVault;
            var vaultRibbonTab = new RibbonTab(vaultTab)
            {
                DisplayName = Resource.RibbonVaultTabName, 
                ShortcutKey = GetShortcutKey(vaultTab),
            };
            vaultRibbonTab.Visible = false;
            vaultRibbonTab.Add(accessRibbonPanel);
            vaultRibbonTab.Add(CreateFileStatusPanel());

            ElementId vaultTabUpgrade = ElementId.id_TabVault_Upgrade;
            var vaultRibbonTabForUpgrade = new RibbonTab(vaultTabUpgrade)
            {
                DisplayName = Resource.RibbonVaultTabName, 
                ShortcutKey = GetShortcutKey(vaultTabUpgrade),
                Visible = false
            };

            vaultRibbonTabForUpgrade.Add(accessRibbonPanel);
            vaultRibbonTabForUpgrade.Add(CreateFileStatusPayForPanel());
            vaultRibbonTabForUpgrade.Add(CreateVaultControlPanel());
            vaultRibbonTabForUpgrade.Add(CreateFindPanel());
            vaultRibbonTabForUpgrade.Add(CreateDataStandardPanel());

            // Both tabs share one list, so every ribbon location below builds the two tabs in this
            // order.
            var tabsToBeAdded = new List<UIElement>();
            tabsToBeAdded.Add(vaultRibbonTab);
            tabsToBeAdded.Add(vaultRibbonTabForUpgrade);

            _ribbonsWhereVaultTabExists.Add(
                CreateElementLocationInfo(tabsToBeAdded, "ZeroDoc/id_AddInsTab", true));
            _ribbonsWhereVaultTabExists.Add(
                CreateElementLocationInfo(tabsToBeAdded, "Part/id_AddInsTab", true));
            _ribbonsWhereVaultTabExists.Add(
                CreateElementLocationInfo(tabsToBeAdded, "Assembly/id_AddInsTab", true));
            _ribbonsWhereVaultTabExists.Add(
                CreateElementLocationInfo(tabsToBeAdded, "Drawing/id_AddInsTab", true));
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(tabsToBeAdded,
                "Presentation/id_AddInsTab", true));
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(tabsToBeAdded,
                "iFeatures/id_AddInsTab", true));
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(tabsToBeAdded,
                "UnknownDocument/id_OnlineTab", true));
        }
    }
}
