/*
 * Builds the add-in's Inventor user interface from abstract element definitions. The Define
 * methods describe tabs, panels and menu entries and record each one against a location path. The
 * Build methods later walk those records and create the matching Inventor tabs, panels, button
 * definitions and command controls. Button definitions are looked up by element id before any are
 * created, so a rebuild reuses them. Every vault tab that is created is cached per element id in
 * _vaultRibbonTabs, which GetRibbonTabsToBeSetAsInvisible reads, so BuildRibbon must run before
 * that query.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Addin.Vault.Command;
using Connectivity.InventorAddin.EdmAddin.UI;
using Microsoft.VisualBasic.Compatibility.VB6;

#endregion

namespace Connectivity.InventorAddin.EdmAddin
{
    public class InventorReadOnlyUIInfo : UIInfo
    {
        /// <summary>
        /// Passed as the client id to every AddButtonDefinition, RibbonTabs.Add and
        /// RibbonPanels.Add call made here.
        /// </summary>
        protected string _clientId;
        protected Inventor.Application _inventorApp;
        protected Dictionary<string, Inventor.RibbonPanel> _ribbonPanels = new Dictionary<string, Inventor.RibbonPanel>();

        /// <summary>
        /// Inventor tabs created by BuildRibbon, grouped by the element id they were built from.
        /// One id collects one tab per ribbon it was added to, so it holds up to seven for the
        /// seven locations DefineVaultTabs registers.
        /// </summary>
        protected Dictionary<ElementId, List<Inventor.RibbonTab>> _vaultRibbonTabs =
            new Dictionary<ElementId, List<Inventor.RibbonTab>>();

        /// <summary>
        /// Ribbon location tokens are read as ribbon [0], tab [1], panel [2], parent control [3]
        /// and reference control [4]. Paths shorter than this count name no parent control. A path
        /// of exactly this count, or one token longer, selects the split-button branch in
        /// BuildRibbonButton.
        /// </summary>
        private const int LocationPathIndexForSplitButton = 4;

        /// <summary>
        /// Constructor for UI class.
        /// </summary>
        /// <param name="inventorApp">Autodesk inventor instance</param>
        /// <param name="clientId">Client ID used while build UI</param>
        public InventorReadOnlyUIInfo(Inventor.Application inventorApp, string clientId)
        {
            _inventorApp = inventorApp;
            _clientId = clientId;
        }

        protected override void AddButtonsToAccessPanel(RibbonPanel panel)
        {
            // The order of these Add calls is the order of the controls on the access panel. The
            // separator sits between the explorer launch and the login and file commands.
            panel.Add(_elementsMap[ElementId.VaultLaunchVaultExplorer]);
            panel.Add(UIElement.Separator);
            panel.Add(_elementsMap[ElementId.LoginCmdIntName]);
            panel.Add(_elementsMap[ElementId.LogoutCmdIntName]);
            panel.Add(_elementsMap[ElementId.VaultOpenFromVault]);
            panel.Add(_elementsMap[ElementId.VaultPlaceFromVault]);
        }

        /// <summary>
        /// These items land in the panel's slide-out area, because BuildRibbonPanelContents sends
        /// RibbonSlideOutControls items to the Inventor panel's SlideoutControls.
        /// </summary>
        protected override void AddButtonToAccessPanelSlideCout(RibbonSlideOutControls container)
        {
            container.Add(_elementsMap[ElementId.StatusCmdIntName]);
            container.Add(_elementsMap[ElementId.VaultGotoWorkspace]);
            container.Add(_elementsMap[ElementId.VaultMapFolders]);
            container.Add(_elementsMap[ElementId.VaultGotoWorkspace]);
        }

        /// <summary>
        /// Records the application-menu entries in _appMenus. The open-from-vault item targets a
        /// control nested under the file-open command. A vault server popup groups the login,
        /// status, check-in and check-out, project and explorer commands, and its children are read
        /// from Items only when BuildAppMenuItemContainer runs.
        /// </summary>
        protected override void DefineAppMenus()
        {
            Impl connectionManagementCommand = Autodesk.DataManagement.Addin.Vault.Entry.CmdManager.GetCommand(Id.ConnectionManagement);
            _appMenus.Add(CreateElementLocationInfo(_elementsMap[ElementId.VaultOpenFromVault_AppMenu],
                "AppFileOpenCmd/CCV2OpenButton", false));

            Impl applicationOptionsCommmand = Autodesk.DataManagement.Addin.Vault.Entry.CmdManager.GetCommand(Id.ApplicationOptions);
            // The popup takes its icons from the application options command.
            var uiElementContainer = new UIElementContainer(ElementId.VaultServer)
            {
                DisplayName = Resource.AppMenuVaultServer, 
                Description = Resource.AppMenuVaultServer,
                SmallIcon = applicationOptionsCommmand.SmallIcon, 
                LargeIcon = applicationOptionsCommmand.BigIcon, 
                ShortcutKey = GetShortcutKey(ElementId.VaultServer)
            };

            // This is a single-token path, so LocateTargetContainerControl keeps the top-level
            // file browser controls as the parent and uses the token as the reference control
            // name.
            _appMenus.Add(CreateElementLocationInfo(uiElementContainer, "AppiPropertiesWrapperCmd", true));
            uiElementContainer.Add(_elementsMap[ElementId.LoginCmdIntName]);
            uiElementContainer.Add(_elementsMap[ElementId.LogoutCmdIntName]);
            uiElementContainer.Add(_elementsMap[ElementId.ContentLoginCmdIntName]);
            uiElementContainer.Add(_elementsMap[ElementId.ContentLogoutCmdIntName]);
            uiElementContainer.Add(_elementsMap[ElementId.StatusCmdIntName]);
            uiElementContainer.Add(_elementsMap[ElementId.ConnOptionsCmdIntName]);
            uiElementContainer.Add(UIElement.Separator);
            uiElementContainer.Add(_elementsMap[ElementId.VaultCheckinTop]);
            uiElementContainer.Add(_elementsMap[ElementId.VaultCheckoutTop]);
            uiElementContainer.Add(_elementsMap[ElementId.VaultUndoCheckoutTop]);
            uiElementContainer.Add(_elementsMap[ElementId.VaultAddProject]);
            uiElementContainer.Add(UIElement.Separator);
            uiElementContainer.Add(_elementsMap[ElementId.VaultLaunchVaultExplorer]);
        }

        protected override void BuildAppMenus()
        {
            Inventor.UserInterfaceManager userInterfaceManager = _inventorApp.UserInterfaceManager;
            Inventor.CommandControls adnFileBrowserMenuControls = userInterfaceManager.FileBrowserControls;

            // Each recorded entry is built into the file browser controls and null entries are
            // skipped. Containers become popups filled with their children, and other elements
            // become single buttons.
            foreach (var appMenuItem in AppMenuItems)
            {
                if (appMenuItem == null) continue;

                var elementLocationInfo = appMenuItem.Item1;
                var element = appMenuItem.Item2;

                var elementContainer = element as UIElementContainer;

                if (elementContainer != null)
                {
                    BuildAppMenuItemContainer(adnFileBrowserMenuControls, elementContainer, elementLocationInfo);
                }
                else
                {
                    BuildAppMenuItem(adnFileBrowserMenuControls, element, elementLocationInfo);
                }
            }
        }

        protected override void DefineVaultTabs()
        {
            // Both vault tabs share one access panel definition. id_TabVault holds only that
            // panel, while id_TabVault_Upgrade adds the file status, vault control, find and data
            // standard panels.
            RibbonPanel accessRibbonPanel = CreateAccessPanel();

            ElementId vaultTab = ElementId.id_TabVault;
            var vaultRibbonTab = new RibbonTab(vaultTab)
            {
                DisplayName = Resource.RibbonVaultTabName, 
                ShortcutKey = GetShortcutKey(vaultTab)
            };

            // The tab starts hidden. BuildRibbonTabAndContents applies this flag only on a ribbon
            // that is active when the tab is created.
            vaultRibbonTab.Visible = false;
            vaultRibbonTab.Add(accessRibbonPanel);

            ElementId vaultTabUpgrade = ElementId.id_TabVault_Upgrade;
            var vaultRibbonTabForUpgrade = new RibbonTab(vaultTabUpgrade)
            {
                DisplayName = Resource.RibbonVaultTabName, 
                ShortcutKey = GetShortcutKey(vaultTabUpgrade)
            };

            vaultRibbonTabForUpgrade.Visible = false;
            vaultRibbonTabForUpgrade.Add(accessRibbonPanel);
            vaultRibbonTabForUpgrade.Add(CreateFileStatusPayForPanel());
            vaultRibbonTabForUpgrade.Add(CreateVaultControlPanel());
            vaultRibbonTabForUpgrade.Add(CreateFindPanel());
            vaultRibbonTabForUpgrade.Add(CreateDataStandardPanel());

            // The same list is shared by every location below, so each of the seven ribbons gets
            // both tabs, built in this order and positioned relative to that ribbon's add-ins or
            // online tab.
            var tabsToBeAdded = new List<UIElement>();
            tabsToBeAdded.Add(vaultRibbonTab);
            tabsToBeAdded.Add(vaultRibbonTabForUpgrade);

            _ribbonsWhereVaultTabExists.Add(
                CreateElementLocationInfo(tabsToBeAdded, "ZeroDoc/id_AddInsTab", true));
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(tabsToBeAdded, "Part/id_AddInsTab", true));
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(tabsToBeAdded, "Assembly/id_AddInsTab", true));
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(tabsToBeAdded, "Drawing/id_AddInsTab", true));
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(tabsToBeAdded,
                "Presentation/id_AddInsTab", true));
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(tabsToBeAdded,
                "iFeatures/id_AddInsTab", true));
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(tabsToBeAdded,
                "UnknownDocument/id_OnlineTab", true));
        }

        protected override void DefineRibbons()
        {
            // The read-only variant defines only the vault tabs here.
            DefineVaultTabs();
        }

        private static stdole.IPictureDisp IconToPicture(System.Drawing.Icon icon)
        {
            // Converts the icon through the VB6 compatibility Support helper into the OLE picture
            // type that Inventor icon properties take.
            return (stdole.IPictureDisp) Support.IconToIPicture(icon);
        }

        /// <summary>
        /// Returns null for excluded ids. If a definition is already registered under the element's
        /// IdInString, that definition is returned; otherwise a new one is created. Reusing the
        /// definition keeps RebuildRibbon from registering the same internal name twice.
        /// </summary>
        protected Inventor.ButtonDefinition GetOrCreateButtonDefintion(UIElement element)
        {
            if (IsExcludedElement(element.Id))
                return null;

            Inventor.ControlDefinitions controlDefinitions = _inventorApp.CommandManager.ControlDefinitions;

            Inventor.ButtonDefinition buttonDefinition = GetButtonDefinition(controlDefinitions, element.IdInString);

            if (buttonDefinition != null)
                return buttonDefinition;

            stdole.IPictureDisp smallIcon = IconToPicture(element.SmallIcon);
            stdole.IPictureDisp largeIcon = IconToPicture(element.LargeIcon);

            // New definitions are query-only commands owned by _clientId, shown with text in
            // learning mode.
            Inventor.ButtonDefinition newButtonDefinition = controlDefinitions.AddButtonDefinition(element.DisplayName,
                element.IdInString, Inventor.CommandTypesEnum.kQueryOnlyCmdType, _clientId,
                element.Description, "", smallIcon, largeIcon,
                Inventor.ButtonDisplayEnum.kDisplayTextInLearningMode);
            if (newButtonDefinition != null)
            {
                // The enabled state comes from InitialEnabled per id. The expanded description
                // falls back to an empty string when none is set, and a tooltip image is set only
                // when a tooltip icon exists.
                newButtonDefinition.Enabled = InitialEnabled(element.Id);
                newButtonDefinition.ProgressiveToolTip.Title = element.TooltipTitle;
                newButtonDefinition.ProgressiveToolTip.Description = element.Description;
                newButtonDefinition.ProgressiveToolTip.IsProgressive = true;
                newButtonDefinition.ProgressiveToolTip.ExpandedDescription = element.DetailedDescription ?? string.Empty;
                if (element.TooltipIcon != null)
                {
                    newButtonDefinition.ProgressiveToolTip.Image = IconToPicture(element.TooltipIcon);
                }
            }

            return newButtonDefinition;
        }

        protected Inventor.ButtonDefinition GetButtonDefinition(Inventor.ControlDefinitions controlDefinitions,
            string id)
        {
            try
            {
                // The indexer is guarded, so an unknown id yields null instead of an exception. A
                // definition that is not a ButtonDefinition also yields null through the as cast.
                return controlDefinitions[id] as Inventor.ButtonDefinition;
            }
            catch (Exception)
            {
                return null;
            }
        }

        protected Inventor.CommandControl BuildAppMenuItem(Inventor.CommandControls parentControls, UIElement element,
            ElementLocation elementLocation)
        {
            // With ElementLocation.Ignore the control is appended to parentControls with no
            // reference name. Otherwise the path is resolved to a target collection, and its last
            // token names the control to position against.
            string buttonInternalName = null;
            Inventor.CommandControls buttonParentControls = null;

            if (elementLocation == ElementLocation.Ignore)
                buttonParentControls = parentControls;
            else
            {
                Tuple<string, Inventor.CommandControls> parentInfo = LocateTargetContainerControl(parentControls, elementLocation);
                buttonInternalName = parentInfo.Item1;
                buttonParentControls = parentInfo.Item2;
            }
            
            var buttonDefinition = GetOrCreateButtonDefintion(element);
            if (buttonDefinition != null)
            {
                Inventor.CommandControl commandControl = null;
                // Containers become popups, the separator becomes a separator, and anything else
                // becomes a button. The method returns null when no definition exists or Inventor
                // returns no control.
                if (element is UIElementContainer)
                {
                    Inventor.TransientObjects transientObjects = _inventorApp.TransientObjects;
                    // The popup starts empty; BuildAppMenuItemContainer adds the container's
                    // children afterwards through its ChildControls.
                    Inventor.ObjectCollection emptyObjectCollection = transientObjects.CreateObjectCollection(Type.Missing);
                    commandControl = buttonParentControls.AddPopup(buttonDefinition, emptyObjectCollection, true, true,
                        buttonInternalName, elementLocation.InsertBefore);
                }
                else if (element == UIElement.Separator)
                    commandControl = buttonParentControls.AddSeparator(buttonInternalName, true);
                else
                    commandControl = buttonParentControls.AddButton(buttonDefinition, true,
                        true, buttonInternalName, elementLocation.InsertBefore);

                if (commandControl != null)
                {
                    // A failed key tip assignment is ignored, so the control is still returned.
                    try
                    {
                        commandControl.KeyTip = element.ShortcutKey;
                    }
                    catch (Exception)
                    {
                        //no op
                    }
                    return commandControl;
                }
                return null;
            }

            return null;
        }

        protected Inventor.CommandControl BuildAppMenuItemContainer(Inventor.CommandControls parentControls,
            UIElementContainer elementContainer, ElementLocation elementContainerLocation)
        {
            Inventor.CommandControl commandControlContainer = BuildAppMenuItem(parentControls, elementContainer, elementContainerLocation);
            IEnumerable<UIElement> itemsUndercontainer = elementContainer.Items;
            // Children are added with ElementLocation.Ignore, so they are appended to the popup in
            // the container's item order.
            foreach (var item in itemsUndercontainer)
            {
                BuildAppMenuItem(commandControlContainer.ChildControls, item, ElementLocation.Ignore);
            }

            return commandControlContainer;
        }

        protected Tuple<string, Inventor.CommandControls> LocateTargetContainerControl(Inventor.CommandControls parentControls,
            ElementLocation targetControlPath)
        {
            // Walks every token except the last as a nested control name, descending into its
            // ChildControls. For tokens AppFileOpenCmd and CCV2OpenButton, the loop steps once
            // into the children of AppFileOpenCmd and returns CCV2OpenButton with that collection.
            // A one-token path returns the token with parentControls unchanged.
            Inventor.CommandControls resultControls = parentControls;
            IList<string> path = targetControlPath.TokenizedPath;

            if (path.Count > 1)
            {
                // Locate the requested control container if requested location consists of more than one token.
                for(int i =0; i < path.Count - 1;i++)
                {                    
                    Inventor.CommandControl currentResultControl = resultControls[path[i]];
                    // if not found then controls has been changed for this tab.
                    if (currentResultControl == null)
                    {
                        // A null lookup stops the walk, so the deepest collection found so far is
                        // used.
                        break;
                    }
                    resultControls = currentResultControl.ChildControls;
                }
                
            }
            string internalName = path[path.Count - 1];
            return new Tuple<string, Inventor.CommandControls>(internalName, resultControls);
        }

        public override void RebuildRibbon()
        {
            // Icons are applied after the build so that the control definitions they update
            // already exist.
            BuildRibbon();
            ChangeRibbonToCurrentTheme();
        }

        public override void ChangeRibbonToCurrentTheme()
        {
            ChangeRibbonToTheme();
        }

        /// <summary>
        /// Change Ribbon icons to match Vault theme colors.
        /// </summary>
        protected void ChangeRibbonToTheme()
        {
            // Ids missing from RibbonNotFromCommand refresh their own icons. The others take icons
            // from that table, indexed by id and then by the active connection's theme, where slot
            // 0 is the small icon and slot 1 the large one.
            foreach (KeyValuePair<ElementId, UIElement> elementPair in ElementsMap)
            {
                if (IsExcludedElement(elementPair.Key) || elementPair.Value == null) continue;

                if (RibbonNotFromCommand.ContainsKey(elementPair.Value.Id) == false)
                    elementPair.Value.RefreshIcon();
                else
                {
                    elementPair.Value.SmallIcon = RibbonNotFromCommand[elementPair.Value.Id][
                        Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.VaultOptions.Theme][0];
                    elementPair.Value.LargeIcon = RibbonNotFromCommand[elementPair.Value.Id][
                        Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.VaultOptions.Theme][1];
                }

                // The icons are pushed to the Inventor definition with the same internal name. An
                // id with no registered definition throws here and is skipped.
                try
                {
                    _inventorApp.CommandManager
                        .ControlDefinitions[elementPair.Value.IdInString]
                        .StandardIcon = IconToPicture(elementPair.Value.SmallIcon);
                    _inventorApp.CommandManager
                        .ControlDefinitions[elementPair.Value.IdInString]
                        .LargeIcon = IconToPicture(elementPair.Value.LargeIcon);
                }
                catch (Exception)
                {
                    // no op.
                }
            }
        }

        protected override void BuildRibbon()
        {
            Inventor.UserInterfaceManager userInterfaceManager = _inventorApp.UserInterfaceManager;

            // For each recorded location, token 0 picks the Inventor ribbon, and excluded ribbons
            // are skipped. Tab elements are built against token 1 and cached per id. Any other
            // element goes to BuildRibbonButton with the full path.
            foreach (var ribbonPathToButtons in RibbonsWhereVaultTabExists)
            {
                var elements = ribbonPathToButtons.Item2;
                ElementLocation locationInfo = ribbonPathToButtons.Item1;

                var path = locationInfo.TokenizedPath;
                string ribbonInternalName = path[0];
                Inventor.Ribbon ribbon = userInterfaceManager.Ribbons[ribbonInternalName];

                if (IsExcludedRibbon(ribbon.InternalName)) continue;

                foreach (var element in elements)
                {
                    if (element == null) continue;

                    var ribbonTab = element as RibbonTab;
                    if (ribbonTab != null)
                    {
                        var createdRibbonTab = BuildRibbonTabAndContents(ribbon, path[1], ribbonTab);
                        CacheCreatedRibbonTab(ribbonTab.Id, createdRibbonTab);
                        continue;
                    }

                    BuildRibbonButton(ribbon, element,
                        path, locationInfo.InsertBefore);
                }
            }
        }

        protected void CacheCreatedRibbonTab(ElementId elementId, Inventor.RibbonTab ribbonTab)
        {
            // The list for an id is created on first use, so tabs later built from the same id on
            // other ribbons are appended to it.
            List<Inventor.RibbonTab> ribbonTabList;
            _vaultRibbonTabs.TryGetValue(elementId, out ribbonTabList);
            if (ribbonTabList == null)
            {
                ribbonTabList = new List<Inventor.RibbonTab>();
                _vaultRibbonTabs[elementId] = ribbonTabList;
            }
            ribbonTabList.Add(ribbonTab);
        }

        protected void BuildRibbonButton(Inventor.Ribbon ribbon, UIElement element,
            System.Collections.ObjectModel.ReadOnlyCollection<string> ribbonPath, bool insertBefore)
        {
            // The method needs the tab at token 1 and the panel at token 2, and it also needs a
            // button definition; it returns early if any of these is missing. Buttons use the
            // large size unless the element is a RibbonButton whose Size is not Large. Exceptions
            // from the lookups and adds are swallowed, so a path that does not resolve adds
            // nothing.
            Inventor.RibbonTab tab = ribbon.RibbonTabs[ribbonPath[1]];
            if (tab == null) return;

            Inventor.RibbonPanel ribbonPanel =
                tab.RibbonPanels[ribbonPath[2]];
            if (ribbonPanel == null) return;

            Inventor.ButtonDefinition buttonDefinition = GetOrCreateButtonDefintion(element);
            if (buttonDefinition == null) return;

            RibbonButton ribbonButton = element as RibbonButton;
            Inventor.CommandControl commandControl = null;

            // No container needs to be located and created button is located directly on the panel.
            // Assume tokens are exhausted so no lookup is needed.
            if (ribbonPath.Count < LocationPathIndexForSplitButton)
            {
                commandControl = ribbonPanel.CommandControls.AddButton(buttonDefinition,
                    ribbonButton != null ? ribbonButton.Size == Size.Large : true,
                    true);
            }
            else
            try
            {
                Inventor.CommandControls parentControls = null;
                Inventor.CommandControl parentCommandControl = null;

                // Try locating the injection point in the commandcontrols of the panel.

                parentControls = ribbonPanel.CommandControls;

                // Token 3 names an existing control. It is searched for first among the panel's
                // own controls and then among its slide-out controls.
                parentCommandControl = FindCommandControl(parentControls,
                    ribbonPath[3]);


                // Incase Could not find it in the panel controls then try to look in the panel slideout controls
                if (parentCommandControl == null)
                {
                    parentControls = ribbonPanel.SlideoutControls;
                    parentCommandControl = FindCommandControl(parentControls,
                        ribbonPath[3]);
                }

                if (parentCommandControl != null)
                {
                    // This branch is taken for a four-token path, or for a five-token path whose
                    // button asks to merge into a split button. Any other path of five or more
                    // tokens adds the button to the found control's children, next to token 4.
                    if (ribbonPath.Count == LocationPathIndexForSplitButton ||
                        (ribbonPath.Count == LocationPathIndexForSplitButton + 1 && ribbonButton != null &&
                         ribbonButton.MergeToSplitButton))
                    {
                        // If the found control has child controls, the button is added to them.
                        if (parentCommandControl.ChildControls != null)
                        {
                            commandControl = parentCommandControl.ChildControls.AddButton(
                                buttonDefinition,
                                ribbonButton != null ? ribbonButton.Size == Size.Large : true,
                                true);
                        }
                        else
                        {
                            // Merging replaces the found control. Its definition and the new one
                            // are put into a split button, the old control is deleted, and the
                            // split button is added relative to the control named by token 4.
                            if (ribbonButton.MergeToSplitButton)
                            {
                                var existingButtonDefinition =
                                    parentCommandControl.ControlDefinition as Inventor.ButtonDefinition;
                                Inventor.ObjectCollection splitButtonobjectCollection =
                                    _inventorApp.TransientObjects.CreateObjectCollection(Type.Missing);
                                splitButtonobjectCollection.Add(existingButtonDefinition);
                                splitButtonobjectCollection.Add(buttonDefinition);

                                parentCommandControl.Delete();

                                parentControls.AddSplitButton(existingButtonDefinition,
                                    splitButtonobjectCollection,
                                    ribbonButton != null ? ribbonButton.Size == Size.Large : true,
                                    true, ribbonPath[LocationPathIndexForSplitButton]);
                            }
                            else
                            {
                                // Without merging, the button is added beside the found control,
                                // using token 3 as the reference.
                                commandControl = parentControls.AddButton(buttonDefinition,
                                    ribbonButton != null ? ribbonButton.Size == Size.Large : true,
                                    true, ribbonPath[LocationPathIndexForSplitButton - 1]);
                            }
                        }
                        
                    }
                    else
                        commandControl = parentCommandControl.ChildControls.AddButton(buttonDefinition,
                            ribbonButton != null ? ribbonButton.Size == Size.Large : true,
                            true,
                            ribbonPath[LocationPathIndexForSplitButton], insertBefore);
                }
            }
            catch (Exception)
            {
                //ignore.
            }

            // Key tips are set only for RibbonButton elements that have a non-empty shortcut key.
            if (commandControl != null && ribbonButton != null && !string.IsNullOrEmpty(ribbonButton.ShortcutKey))
                commandControl.KeyTip = ribbonButton.ShortcutKey;
        }

        protected Inventor.CommandControl FindCommandControl(Inventor.CommandControls commandControls,
            string cmdInternalname)
        {
            // A linear scan that returns the first control whose InternalName matches exactly, or
            // null if none matches.
            foreach (Inventor.CommandControl commandControl in commandControls)
            {
                if (commandControl.InternalName == cmdInternalname)
                    return commandControl;
            }
            return null;
        }

        protected Inventor.RibbonTab BuildRibbonTabAndContents(Inventor.Ribbon ribbon, string tabToBeInsertedBefore,
            RibbonTab toBeCreatedRibbonTab)
        {
            Inventor.RibbonTab createdRibbonTab;
            // When Add throws, the tab is looked up by id as an existing one. Panels the
            // definition no longer lists are removed if the tab has more panels than items, and
            // the tab is returned without adding panels again.
            try
            {
                createdRibbonTab = ribbon.RibbonTabs.Add(toBeCreatedRibbonTab.DisplayName,
                    toBeCreatedRibbonTab.IdInString, _clientId, tabToBeInsertedBefore, false);
            }
            catch
            {
                createdRibbonTab = ribbon.RibbonTabs[toBeCreatedRibbonTab.IdInString];
                if (createdRibbonTab.RibbonPanels.Count > toBeCreatedRibbonTab.Items.Count())
                    RemoveExtraPanels(createdRibbonTab, toBeCreatedRibbonTab);

                return createdRibbonTab;
            }

            if (createdRibbonTab == null) return createdRibbonTab;

            try
            {
                // Visibility is applied only while the parent ribbon is active. Failures here
                // leave the tab as Inventor created it.
                if (createdRibbonTab.Parent.Active)
                    createdRibbonTab.Visible = toBeCreatedRibbonTab.Visible;

                createdRibbonTab.KeyTip = toBeCreatedRibbonTab.ShortcutKey;
            }
            catch (Exception)
            {
                // no op.
            }

            // Each item of a fresh tab is built as a panel, after which the tab is marked
            // non-contextual.
            foreach (var item in toBeCreatedRibbonTab.Items)
            {
                var ribbonPanel = item as RibbonPanel;
                BuildRibbonPanelAndContents(createdRibbonTab, ribbonPanel);
            }

            createdRibbonTab.Contextual = false;
            return createdRibbonTab;
        }

        protected void RemoveExtraPanels(Inventor.RibbonTab currentTab, RibbonTab defaultTab)
        {
            foreach (Inventor.RibbonPanel panel in currentTab.RibbonPanels)
            {
                // A panel survives only if some item in the definition has an IdInString equal to
                // its InternalName; all other panels are deleted.
                int exists =
                    defaultTab.Items.Where(item => item.IdInString == panel.InternalName)
                        .Count();
                if (exists == 0)
                    panel.Delete();
            }
        }

        protected void BuildRibbonPanelAndContents(Inventor.RibbonTab createdRibbonTab,
            RibbonPanel toBeCreatedRibbonPanel)
        {
            Inventor.RibbonPanel createdRibbonPanel;
            // If adding the panel throws or returns null, the panel and all of its contents are
            // skipped.
            try
            {
                createdRibbonPanel = createdRibbonTab.RibbonPanels.Add(toBeCreatedRibbonPanel.DisplayName,
                    toBeCreatedRibbonPanel.IdInString, _clientId);
            }
            catch
            {
                return;
            }

            if (createdRibbonPanel == null) return;

            // The slide-out key tip is set only when a shortcut key is defined.
            if (!string.IsNullOrEmpty(toBeCreatedRibbonPanel.ShortcutKey))
                createdRibbonPanel.SlideOutKeyTip = toBeCreatedRibbonPanel.ShortcutKey;

            foreach (var item in toBeCreatedRibbonPanel.Items)
            {
                BuildRibbonPanelContents(createdRibbonPanel, item);
            }

        }

        protected void BuildRibbonPanelContents(Inventor.RibbonPanel createdRibbonPanel, UIElement element)
        {
            // Separators become panel separators. Items of a slide-out container are added to the
            // panel's SlideoutControls, and other elements are added as buttons to its
            // CommandControls.
            if (element == UIElement.Separator)
                createdRibbonPanel.CommandControls.AddSeparator();
            else if (element is RibbonSlideOutControls)
            {
                var slideoutControl = element as RibbonSlideOutControls;
                foreach (var item in slideoutControl.Items)
                {
                    InsertRibbonButtonIntoParentControl(createdRibbonPanel.SlideoutControls, item);
                }
            }
            else
                InsertRibbonButtonIntoParentControl(createdRibbonPanel.CommandControls, element);
        }

        protected void InsertRibbonButtonIntoParentControl(Inventor.CommandControls parentControl, UIElement element)
        {
            // Only RibbonButton elements produce a control. For any other element type the method
            // returns after GetOrCreateButtonDefintion, which may already have registered a
            // definition.
            Inventor.ButtonDefinition createdButtonDefinition = GetOrCreateButtonDefintion(element);
            var ribbonButton = element as RibbonButton;

            if (createdButtonDefinition == null || ribbonButton == null) return;

            Inventor.CommandControl commandControl;
            // A failed add is ignored, so no key tip is attempted for that element.
            try
            {
                commandControl = parentControl.AddButton(createdButtonDefinition,
                    ribbonButton != null ? ribbonButton.Size == Size.Large : true, true);
            }
            catch
            {
                return;
            }

            if (commandControl != null && !string.IsNullOrEmpty(element.ShortcutKey))
                commandControl.KeyTip = element.ShortcutKey;
        }

        protected override void BuildHelpMenus()
        {
            Inventor.CommandControls inventorHelpMenuControls = _inventorApp.UserInterfaceManager.HelpControls;

            // Help entries use the location's raw Path as the reference control name, not its
            // tokens, and both display flags are passed as false.
            foreach (var helpMenuItem in HelpMenuItems)
            {
                var elementLocationInfo = helpMenuItem.Item1;
                var element = helpMenuItem.Item2;

                var buttonDefinition = GetOrCreateButtonDefintion(element);
                if (buttonDefinition != null)
                    inventorHelpMenuControls.AddButton(buttonDefinition, false, false, elementLocationInfo.Path,
                        elementLocationInfo.InsertBefore);
            }
        }

        public override void OnRibbonTabVisibilityChanged(ElementId toBeHiddenTabId, ElementId toBeVisibleTabId)
        {
            // On each non-excluded ribbon, the tab being shown receives the shortcut key
            // registered for the hidden tab's id. The hidden tab receives one of two placeholder
            // strings, picked so that it differs from whatever the shown tab holds at that moment.
            // Failures on a ribbon, such as a missing tab, are ignored.
            string toBeVisibleTabKeySequence = GetShortcutKey(toBeHiddenTabId);

            foreach (Inventor.Ribbon ribbon in _inventorApp.UserInterfaceManager.Ribbons)
            {
                if (IsExcludedRibbon(ribbon.InternalName)) continue;

                try
                {
                    var toHideTab = ribbon.RibbonTabs[toBeHiddenTabId.ToString()];
                    var toShowTab = ribbon.RibbonTabs[toBeVisibleTabId.ToString()];
                    if (toShowTab.KeyTip == "!@#")
                        toHideTab.KeyTip = "!@&";
                    else
                        toHideTab.KeyTip = "!@#";
                    toShowTab.KeyTip = toBeVisibleTabKeySequence;
                }
                catch (Exception)
                {
                    //no op.
                }
            }
        }

        public override List<Inventor.RibbonTab> GetRibbonTabsToBeSetAsInvisible(TypesOfRibbonConsumer ribbonConsumerType)
        {
            var ribbonTabs = new List<Inventor.RibbonTab>();

            // None returns every cached tab of both vault ids, and its lookups throw if
            // BuildRibbon has not cached tabs for those ids yet. Full and any other value return
            // an empty list.
            switch (ribbonConsumerType)
            {
                case TypesOfRibbonConsumer.None:
                    ribbonTabs.AddRange(_vaultRibbonTabs[ElementId.id_TabVault]);
                    ribbonTabs.AddRange(_vaultRibbonTabs[ElementId.id_TabVault_Upgrade]);
                    break;
                case TypesOfRibbonConsumer.Full:
                    break;
            }

            return ribbonTabs;
        }
    }
}
