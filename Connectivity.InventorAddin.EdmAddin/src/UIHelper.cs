using System;
using System.Collections.Generic;
using Inventor;
using Connectivity.InventorAddin.EdmAddin.UI;

namespace Connectivity.InventorAddin.EdmAddin
{
    public class UIHelper
    {
        private static UIHelper _instance;
        public static UIHelper Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new UIHelper();

                return _instance;
            }
        }

        /// <summary>
        /// Retrieves all commands that are defined. If the command has variants, these variants are grouped under the command.
        /// </summary>
        public IEnumerable<KeyValuePair<ElementId, HashSet<ElementId>>> GetCommandVariants()
        {
            return _uiBuilder.GetUIElementVariants();
        }

        /// <summary>
        /// Returns the shortcut that is assigned to the command with the given ElementID
        /// </summary>
        public string GetShortCutKey(string idInString)
        {
            // Enum.Parse is case-sensitive and throws for an unknown name. It also accepts numeric
            // strings, even ones outside the defined values.
            var id = (ElementId)Enum.Parse(typeof(ElementId), idInString);
            return _uiBuilder.GetShortcutKey(id);
        }

        /// <summary>
        /// Builds the user interface of the add-in
        /// </summary>
        public void BuildUI()
        {
            _uiBuilder.Build();
        }

        /// <summary>
        /// Stays null until Init runs, so every member that uses it needs Init to have been called
        /// first.
        /// </summary>
        private UIInfo _uiBuilder = null;
        private Inventor.Application _inventor = null;
        private const string VDSGUID = "{3AD251E3-02DD-4B8C-8882-86C97C80E00C}";
        private const int ReadOnlyProductEdition = 76555;

        private UIHelper() { }
        public void Init(object inventorApp, string clientId)
        {
            // Init runs once: later calls return early and keep the first application and
            // clientId, even if they pass different values.
            if (null != _uiBuilder)
                return;

            if (!(inventorApp is Inventor.Application))
                throw new ArgumentException("Parameter inventorApp should be an Inventor.Application object");

            _inventor = inventorApp as Inventor.Application;

            // This exact edition value selects the read-only UI variant. Every other edition gets
            // the full InventorUIInfo.
            if ((int)_inventor.SoftwareVersion.ProductEdition == ReadOnlyProductEdition)
            {
                _uiBuilder = new InventorReadOnlyUIInfo(_inventor, clientId);
            }
            else
            {
                _uiBuilder = new InventorUIInfo(_inventor, clientId);
            }
        }

        /// <summary>
        /// Invokes the rebuilding of the ribbon tabs
        /// </summary>
        public void OnResetRibbonInterface()
        {
            _uiBuilder.RebuildRibbon();
        }

        /// <summary>
        /// Invokes the changing of ribbon colors on the ribbon tabss
        /// </summary>
        public void ChangeRibbonToCurrentTheme()
        {
            _uiBuilder.ChangeRibbonToCurrentTheme();
        }

        /// <summary>
        /// Invoke to delegate the handling to our command UIBuilder
        /// </summary>
        public void OnRibbonTabVisibilityChanged(string toBeHiddenTabId, string toBeVisibleTabId)
        {
            var toBeHidden = (ElementId)Enum.Parse(typeof(ElementId), toBeHiddenTabId);
            var toBeVisible = (ElementId)Enum.Parse(typeof(ElementId), toBeVisibleTabId);
            _uiBuilder.OnRibbonTabVisibilityChanged(toBeHidden, toBeVisible);
        }

        /// <summary>
        /// Invoke this method to intercept the opening of a document so we can hide the 
        /// ribbon customization if for example a design accelerator document is loaded.
        /// </summary>
        public void OnEnvironmentChange(Inventor.Environment inventorEnvironment, EventTimingEnum beforeOrAfter, TypesOfRibbonConsumer typesOfRibbonConsumer)
        {
            // the full integration mode can be left as is - just return
            if (typesOfRibbonConsumer.HasFlag(TypesOfRibbonConsumer.Full))
                return;

            // Any exception while collecting or hiding tabs is swallowed, so an environment change
            // never fails because of this handler.
            try
            {
                List<Inventor.RibbonTab> temp = _uiBuilder.GetRibbonTabsToBeSetAsInvisible(typesOfRibbonConsumer);

                if (null == temp)
                    return;

                foreach (Inventor.RibbonTab tab in temp)
                {
                    // Only tabs whose parent ribbon is active are hidden. Tabs on inactive ribbons
                    // stay as they are.
                    if (tab.Parent.Active)
                        tab.Visible = false;
                }
            }
            catch (Exception)
            {

            }
        }

        public bool IsVdsAvailable()
        {
            bool isVdsReady = false;
            try
            {
                // Any failure during lookup is reported as "not available" rather than thrown.
                ApplicationAddIn vdsLtsAddIn = _inventor.ApplicationAddIns.get_ItemById(VDSGUID);
                isVdsReady = (vdsLtsAddIn != null);
            }
            catch
            {
            }
            return isVdsReady;

        }

        public bool SetVdsEnable(bool enable)
        {
            bool alreadyActAddin = false;
            try
            {
                ApplicationAddIn vdsLtsAddIn = _inventor.ApplicationAddIns.get_ItemById(VDSGUID);
                if (vdsLtsAddIn == null)
                {
                    return false;
                }
                alreadyActAddin = (vdsLtsAddIn != null && vdsLtsAddIn.Activated);
                // Returns true only when the activation state actually changed. Returns false if
                // the add-in is already in the requested state, is not found, or the call throws.
                if (alreadyActAddin && !enable)
                {
                    vdsLtsAddIn.Deactivate();
                    return true;
                }
                else if (!alreadyActAddin && enable)
                {
                    vdsLtsAddIn.Activate();
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }

        public bool IsVdsLoaded()
        {
            bool isVdsLoaded = false;
            try
            {
                ApplicationAddIn vdsLtsAddIn = _inventor.ApplicationAddIns.get_ItemById(VDSGUID);
                // Loaded means both registered and activated, while IsVdsAvailable only checks
                // that the add-in is registered.
                isVdsLoaded = (vdsLtsAddIn != null && vdsLtsAddIn.Activated);
            }
            catch
            {

            }
            return isVdsLoaded;
        }

    }
}
