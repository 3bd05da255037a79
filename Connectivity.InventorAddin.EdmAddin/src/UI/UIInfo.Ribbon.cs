/*
 * Declares the ribbon-building steps of UIInfo as virtual methods whose base versions throw. A
 * derived class for each kind of host UI must therefore override every step that it or its callers
 * reach. The protected steps define ribbons and vault tabs, fill the access panel and its
 * slide-out, and build the ribbon and help menus. The public ones rebuild the ribbon, apply the
 * current theme, swap tab visibility and list host tabs to hide.
 */
using System;
using System.Collections.Generic;

namespace Connectivity.InventorAddin.EdmAddin.UI
{
    /// <summary> The steps of building the add-in's ribbon that each kind of host UI fills in. </summary>
    public partial class UIInfo
    {
        protected virtual void DefineRibbons()
        {
            // Throws a plain Exception rather than NotImplementedException, so a catch for the
            // latter will not catch this.
            throw new Exception("The method or operation is not implemented.");
        }

        protected virtual void DefineVaultTabs()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected virtual void AddButtonsToAccessPanel(RibbonPanel panel)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected virtual void AddButtonToAccessPanelSlideCout(RibbonSlideOutControls container)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected virtual void BuildRibbon()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected virtual void BuildHelpMenus()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void RebuildRibbon()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void ChangeRibbonToCurrentTheme()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Receives add-in element ids, one for the tab to hide and one for the tab to show.
        /// </summary>
        public virtual void OnRibbonTabVisibilityChanged(ElementId toBeHiddenTabId, ElementId toBeVisibleTabId)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Returns the host's Inventor.RibbonTab objects, not this namespace's RibbonTab elements.
        /// </summary>
        public virtual List<Inventor.RibbonTab> GetRibbonTabsToBeSetAsInvisible(TypesOfRibbonConsumer ribbonConsumerType)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
