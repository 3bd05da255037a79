/*
 * Builds an in-memory description of the add-in's Vault user interface inside Inventor: shortcut
 * keys, buttons and plain elements, ribbon panels, anchor paths in other ribbon tabs, help-menu
 * entries and themed icons for elements whose content comes from resources. Build drives the work:
 * Initial first fills the shortcut table and the element registry, and then runs the definition
 * steps that look elements up in that registry, before the help menus, ribbon and application
 * menus are built. _elementsMap is the shared registry, keyed by ElementId, that the panel
 * factories and location lists index into. Exclusions are kept by element id, with an id's
 * variants included, and by host ribbon name.
 */
using Autodesk.DataManagement.Addin.Vault.Command;
using static Autodesk.DataManagement.Addin.Vault.Entry;
using Inventor;
using stdole;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.DataManagement.Addin.Vault.Configuration;
using Image = System.Drawing.Image;
using VaultId = Autodesk.DataManagement.Addin.Vault.Command.Id;

namespace Connectivity.InventorAddin.EdmAddin.UI
{
    public partial class UIInfo
    {
        #region Static Ribbon Definition.
        /// <summary>
        /// Pairs an anchor location with one element for the application menu, read through
        /// AppMenuItems; the base DefineAppMenus shown here adds nothing to it.
        /// </summary>
        protected List<Tuple<ElementLocation, UIElement>> _appMenus = new List<Tuple<ElementLocation, UIElement>>();
        /// <summary>
        /// Help-menu placements: one anchor location and one element per entry, filled by
        /// DefineHelpMenus.
        /// </summary>
        protected List<Tuple<ElementLocation, UIElement>> _helpMenus = new List<Tuple<ElementLocation, UIElement>>();
        /// <summary>
        /// Each entry places a list of elements at one slash-separated path inside a host tab; two
        /// entries may share the same list instance, as the place and revision-table entries do.
        /// </summary>
        protected List<Tuple<ElementLocation, List<UIElement>>> _ribbonsWhereVaultTabExists = new List<Tuple<ElementLocation, List<UIElement>>>();
        /// <summary>
        /// Per element id, a Light and a Dark icon list for elements whose icons come from
        /// resources rather than from a Vault command; filled by DefineNoCmdRibbons.
        /// </summary>
        Dictionary<ElementId, Dictionary<UITheme, List<System.Drawing.Icon>>> _ribbonNotFromCommand = new Dictionary<ElementId, Dictionary<UITheme, List<System.Drawing.Icon>>>();
        /// <summary>
        /// Central registry of every defined element; the panel factories and location lists read
        /// it with the indexer, so an id must be added in DefineUIElements before anything looks it
        /// up, or a KeyNotFoundException follows.
        /// </summary>
        protected Dictionary<ElementId, UIElement> _elementsMap = new Dictionary<ElementId, UIElement>();
        /// <summary>
        /// Key tips per element id; GetShortcutKey reads it, so DefineShortcutKeys has to run
        /// before any element or panel is created.
        /// </summary>
        private Dictionary<ElementId, string> _idToShortcutKey = new Dictionary<ElementId, string>();
        /// <summary>
        /// Maps a source element id to the ids of the copies made from it by
        /// CreateUIElementVariant, so that excluding the source also excludes every copy.
        /// </summary>
        private Dictionary<ElementId, HashSet<ElementId>> _idToVariants = new Dictionary<ElementId, HashSet<ElementId>>();
        private HashSet<ElementId> _excludedElementIds = new HashSet<ElementId>();
        /// <summary>
        /// Compared with OrdinalIgnoreCase, so ribbon names match regardless of letter case.
        /// </summary>
        private HashSet<string> _excludedInventorRibbon = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Fills nothing; every collection stays empty until Build runs Initial.
        /// </summary>
        public UIInfo()
        {
        }
        /// <summary>
        /// The order matters: shortcut keys must exist before DefineUIElements calls
        /// GetShortcutKey, and the elements must be registered before the help-menu, ribbon,
        /// app-menu and themed-icon steps run. Every step uses Dictionary.Add or appends to a list,
        /// so running it a second time on the same instance throws on duplicate keys.
        /// </summary>
        private void Initial()
        {
            DefineShortcutKeys();
            DefineUIElements();
            DefineHelpMenus();
            DefineRibbons();
            DefineAppMenus();
            DefineNoCmdRibbons();
        }
        /// <summary>
        /// Adds each id and every variant recorded for it to the excluded set; a duplicate id is
        /// ignored by the HashSet. Variants are known only after DefineUIElements has run, so a
        /// call made before Build excludes only the ids passed in.
        /// </summary>
        public void SetExcludedElementIds(IEnumerable<ElementId> ids)
        {
            foreach (var id in ids)
            {
                _excludedElementIds.Add(id);
                // For example, excluding VaultOpenFromVault also excludes
                // VaultOpenFromVault_AppMenu once that variant has been created.
                if (_idToVariants.ContainsKey(id))
                {
                    var variants = _idToVariants[id].AsEnumerable();
                    foreach (var v in variants)
                        _excludedElementIds.Add(v);
                }
            }
        }
        /// <summary>
        /// Checks only the ids gathered by SetExcludedElementIds, with their variants already
        /// expanded there.
        /// </summary>
        protected bool IsExcludedElement(ElementId id)
        {
            return _excludedElementIds.Contains(id);
        }

        /// <summary>
        /// Names are stored case-insensitively, so "Part" and "part" count as one entry.
        /// </summary>
        public void AddExcludedInventorRibbon(string ribbonName)
        {
            _excludedInventorRibbon.Add(ribbonName);
        }
        /// <summary>
        /// Case-insensitive lookup against the names added through AddExcludedInventorRibbon.
        /// </summary>
        protected bool IsExcludedRibbon(string ribbonName)
        {
            return _excludedInventorRibbon.Contains(ribbonName);
        }
        /// <summary>
        /// Fills the key-tip table through the indexer, so a later assignment for the same id
        /// replaces the earlier one. The same letters can appear on different ids, for example "U"
        /// on both tab ids and on VaultUndoCheckoutTop; each stays a separate entry because the key
        /// is the id.
        /// </summary>
        private void DefineShortcutKeys()
        {
            _idToShortcutKey[ElementId.id_TabVault] = "U";
            _idToShortcutKey[ElementId.id_TabVault_Upgrade] = "U";
            _idToShortcutKey[ElementId.id_PanelZ_VaultAccess] = "A";
            _idToShortcutKey[ElementId.id_PanelZ_VaultStatus] = "I";
            _idToShortcutKey[ElementId.id_PanelZ_VaultStatusUpgrade] = "TA";
            _idToShortcutKey[ElementId.id_PanelZ_VaultControl] = "NT";
            _idToShortcutKey[ElementId.id_PanelZ_VaultFind] = "F";
            _idToShortcutKey[ElementId.VaultServer] = "V";
            _idToShortcutKey[ElementId.VaultLaunchVaultExplorer] = "G";
            _idToShortcutKey[ElementId.LoginCmdIntName] = "L";
            _idToShortcutKey[ElementId.LogoutCmdIntName] = "O";
            _idToShortcutKey[ElementId.VaultOpenFromVault] = "E";
            _idToShortcutKey[ElementId.VaultPlaceFromVault] = "C";
            _idToShortcutKey[ElementId.VaultInsertIFeature] = "IV";
            _idToShortcutKey[ElementId.StatusCmdIntName] = "NN";
            _idToShortcutKey[ElementId.VaultMapFolders] = "MA";
            _idToShortcutKey[ElementId.VaultGotoWorkspace] = "TW";
            _idToShortcutKey[ElementId.VaultGetLatest] = "R";
            _idToShortcutKey[ElementId.VaultCheckinTop] = "H";
            _idToShortcutKey[ElementId.VaultCheckoutTop] = "K";
            _idToShortcutKey[ElementId.VaultUndoCheckoutTop] = "U";
            _idToShortcutKey[ElementId.VaultShowDetailsTop] = "SD";
            _idToShortcutKey[ElementId.VaultOption] = "V";
            _idToShortcutKey[ElementId.RefreshRevisionTop] = "R";
            _idToShortcutKey[ElementId.VaultDataMapping] = "MD";
            _idToShortcutKey[ElementId.VaultDataCardTop] = "SC";
            _idToShortcutKey[ElementId.VaultOption] = "V";
            _idToShortcutKey[ElementId.VaultPropertyWriteBack] = "D";
            _idToShortcutKey[ElementId.VaultChangeCategoryTop] = "CC";
            _idToShortcutKey[ElementId.VaultChangeStateTop] = "NG";
            _idToShortcutKey[ElementId.VaultGetCheckoutTop] = "TR";
            _idToShortcutKey[ElementId.VaultReviseTop] = "I";
            _idToShortcutKey[ElementId.VaultFindDuplicates] = "FD";
            _idToShortcutKey[ElementId.VaultLoadDataStandard] = "SL";
            _idToShortcutKey[ElementId.VaultUnloadDataStandard] = "SU";
            _idToShortcutKey[ElementId.VaultInsertPunchTool] = "PV";
        }

        /// <summary>
        /// Places copies of Vault buttons into ribbon tabs that Inventor itself owns, using anchor
        /// paths of the form environment/tab/panel/control. It indexes _elementsMap directly, so it
        /// may only run after DefineUIElements, or the missing variant or button throws.
        /// </summary>
        protected void DefineRibbonButtonsInOtherTabs()
        {
            // Uses the variant registered for non-Vault tabs rather than the Vault-tab button
            // itself, so the copy can be excluded together with its source.
            var placeElements = new List<UIElement>()
            {
                _elementsMap[ElementId.VaultPlaceFromVault_NonVaultRibbonTab]
            };
            // The path runs from environment to tab, panel, split button and anchor control;
            // insertBefore keeps its default of true, so the button goes in front of the anchor.
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(placeElements, @"Assembly/id_TabAssemble/id_PanelA_AssembleComponent/AssemblyPlaceSplit/CCV2PlaceButton"));
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(placeElements, @"Assembly/id_TabTube_Pipe/id_PanelA_TubePipeComponent/AssemblyPlaceSplit/CCV2PlaceButton"));

            //Ribbons for Revision table.
            var revisionTableElements = new List<UIElement>()
            {
                _elementsMap[ElementId.VaultRevisionBlock]
            };
            // The same list instance is registered under two drawing tabs, so both placements
            // refer to one VaultRevisionBlock element.
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(revisionTableElements, @"Drawing/id_TabAnnotate/id_PanelD_AnnotateTable/DrawingRevisionSplit/DrawingRevisionTableCmd"));
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(revisionTableElements, @"Drawing/id_TabAnnotateESKD/id_PanelD_ESKDAnnotateTable/DrawingRevisionSplit/DrawingRevisionTableCmd"));

            //Ribbons for part
            var elementsPart = new List<UIElement>()
            {
                _elementsMap[ElementId.VaultInsertIFeature]
            };
            // Passing false places the iFeature button after the anchor command instead of before
            // it.
            _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(elementsPart, @"Part/id_TabManage/id_PanelP_ToolsInsert/PartiFeatureInsertCmd", false));

            // The punch-tool placements need major 27 with minor 2 or later, or any later major.
            // Traced through the test: 27.1 fails both clauses, 27.2 passes the first, and 28.0
            // passes the second whatever its minor number.
            int iversion = EdmFrameworkUtil.GetInventorMajorVersion();
            int iversionMinor = EdmFrameworkUtil.GetInvetnorMinorVersion();
            // Inventor version dependant
            if ((iversion == 27 && iversionMinor >= 2) || iversion > 27)
            {
                var sheetmetalElements = new List<UIElement>()
                {
                    _elementsMap[ElementId.VaultInsertPunchTool]
                };
                // Here the anchor path has one more segment after the punch-tool command, and
                // insertion goes after it; the flat-pattern entry below uses the same element
                // list.
                _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(sheetmetalElements, @"Part/id_TabSheetMetal/id_PanelP_SheetMetalModify/SheetMetalPunchToolCmd/SheetMetalCornerSeamCmd", false));
                _ribbonsWhereVaultTabExists.Add(CreateElementLocationInfo(sheetmetalElements, @"Part/id_TabFlatPattern/id_PanelP_FlatPatternModify/SheetMetalPunchToolCmd/SheetMetalCutCmd", false));
            }
        }
        /// <summary>
        /// Registers every element in _elementsMap. Most entries take their texts and icons from
        /// the Vault command that CmdManager returns; a few take them from Resource because they
        /// have no command. The cmdImp variable is reused throughout, so each entry reads whatever
        /// command was fetched last before it.
        /// </summary>
        private void DefineUIElements()
        {
            ElementId id = ElementId.None;
            // Starts with the help command; its element is a plain UIElement with no command id or
            // icons, since it is only used as a help-menu entry.
            Autodesk.DataManagement.Addin.Vault.Command.Impl cmdImp = CmdManager.GetCommand(VaultId.VaultHelp);

            id = ElementId.VaultHelp;
            _elementsMap.Add(id, new UIElement(id)
            {
                DisplayName = cmdImp.AlternativeName,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultLaunch);
            id = ElementId.VaultLaunchVaultExplorer;
            // Uses AlternativeName as the label and puts the command's Name in TooltipTitle;
            // entries without TooltipTitle show Name as the label instead.
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.AlternativeName,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                CommandId = VaultId.VaultLaunch,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                TooltipTitle = cmdImp.Name,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultLogin);
            id = ElementId.LoginCmdIntName;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.Name,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                CommandId = VaultId.VaultLogin,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultLogout);
            id = ElementId.LogoutCmdIntName;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.Name,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                CommandId = VaultId.VaultLogout,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultOpenFromVault);
            id = ElementId.VaultOpenFromVault;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.AlternativeName,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                CommandId = VaultId.VaultOpenFromVault,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                ShortcutKey = GetShortcutKey(id)
            });

            // Built from Resource texts and icons with no CommandId; cmdImp is not reassigned
            // here, which the next entry relies on.
            id = ElementId.VaultInsertIFeature;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = Resource.CmdInsertiFeatureName,
                Description = Resource.CmdInsertiFeatureTooltip,
                DetailedDescription = Resource.CmdInsertiFeatureTooltipEx,
                SmallIcon = Resource.iFeature16,
                LargeIcon = Resource.iFeature32,
                Orientation = Orientation.Horizontal,
                Size = Size.Standard,
                ShortcutKey = GetShortcutKey(id)
            });

            // cmdImp still holds the VaultOpenFromVault command at this point, so the app-menu
            // copy is labelled with its Name while the ribbon button shows its AlternativeName.
            id = ElementId.VaultOpenFromVault_AppMenu;
            UIElement element = CreateUIElementVariant(ElementId.VaultOpenFromVault, id);
            if (element != null)
            {
                element.DisplayName = cmdImp.Name;
                // The stored element is built from the returned copy under the variant id; the
                // null check skips registration, but the variant id has already been recorded in
                // _idToVariants by then.
                _elementsMap.Add(id, new UIElement(id, element));
            }

            cmdImp = CmdManager.GetCommand(VaultId.VaultPlaceFromVault);
            id = ElementId.VaultPlaceFromVault;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.AlternativeName,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultPlaceFromVault,
                TooltipTitle = cmdImp.Name,
                ShortcutKey = GetShortcutKey(id)
            });
            // This copy is the one DefineRibbonButtonsInOtherTabs places into the assembly and
            // tube-and-pipe tabs; like the app-menu copy, it is labelled with the command's Name.
            id = ElementId.VaultPlaceFromVault_NonVaultRibbonTab;
            element = CreateUIElementVariant(ElementId.VaultPlaceFromVault, id);
            if (element != null)
            {
                element.DisplayName = cmdImp.Name;
                _elementsMap.Add(id, new UIElement(id, element));
            }

            cmdImp = CmdManager.GetCommand(VaultId.VaultUpdateWriteBack);
            id = ElementId.VaultPropertyWriteBack;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.AlternativeName,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultUpdateWriteBack,
                TooltipTitle = cmdImp.Name,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultChangeCategory);
            id = ElementId.VaultChangeCategoryTop;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.AlternativeName,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultChangeCategory,
                TooltipTitle = cmdImp.Name,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultChangeState);
            id = ElementId.VaultChangeStateTop;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.AlternativeName,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultChangeState,
                TooltipTitle = cmdImp.Name,
                ShortcutKey = GetShortcutKey(id)
            });

            // The button registered as VaultGetCheckoutTop runs the VaultMoveToState command; the
            // id and the command differ, so lookups by id and dispatch by CommandId use different
            // names.
            cmdImp = CmdManager.GetCommand(VaultId.VaultMoveToState);
            id = ElementId.VaultGetCheckoutTop;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.AlternativeName,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultMoveToState,
                TooltipTitle = cmdImp.Name,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultRevise);
            id = ElementId.VaultReviseTop;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.Name,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultRevise,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultGetLatest);
            // Keeps the Get Latest command so that the Refresh Revision button further down can
            // reuse its texts after cmdImp has moved on to other commands.
            var getLatestImp = cmdImp;
            id = ElementId.VaultGetLatest;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.AlternativeName,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultGetLatest,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultCheckin);
            id = ElementId.VaultCheckinTop;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.Name,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultCheckin,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultCheckout);
            id = ElementId.VaultCheckoutTop;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.Name,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultCheckout,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultUndoCheckout);
            id = ElementId.VaultUndoCheckoutTop;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.Name,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultUndoCheckout,
                Size = Size.Standard,
                ShortcutKey = GetShortcutKey(id)
            });

            // Marked Size.Large; the same element instance is later added to both the control
            // panel and the file status panel.
            cmdImp = CmdManager.GetCommand(VaultId.VaultShowDetails);
            id = ElementId.VaultShowDetailsTop;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.Name,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultShowDetails,
                Size = Size.Large,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultOption);
            id = ElementId.VaultOption;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.Name,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultOption,
                Size = Size.Standard,
                ShortcutKey = GetShortcutKey(id)
            });

            //Refresh Revision, labelled with the Get Latest texts
            cmdImp = CmdManager.GetCommand(VaultId.VaultCommandRefreshRevisionDetails);
            // Label and tooltips come from getLatestImp while the icons and the command come from
            // the refresh command, so the button looks like Get Latest but runs the refresh.
            id = ElementId.RefreshRevisionTop;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = getLatestImp.AlternativeName,
                Description = getLatestImp.Tooltip,
                DetailedDescription = getLatestImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultCommandRefreshRevisionDetails,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultDataMapping);
            id = ElementId.VaultDataMapping;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.AlternativeName,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultDataMapping,
                TooltipTitle = cmdImp.Name,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultDataCard);
            id = ElementId.VaultDataCardTop;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.AlternativeName,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultDataCard,
                Orientation = Orientation.Horizontal,
                Size = Size.Standard,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultRevisionBlock);
            id = ElementId.VaultRevisionBlock;
            // The only entry that carries a TooltipIcon from its command.
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.AlternativeName,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultRevisionBlock,
                Orientation = Orientation.Horizontal,
                Size = Size.Standard,
                TooltipIcon = cmdImp.TooltipIcon,
                ShortcutKey = GetShortcutKey(ElementId.VaultRevisionBlock)
            });
            cmdImp = CmdManager.GetCommand(VaultId.VaultCommandMapFolders);
            id = ElementId.VaultMapFolders;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.AlternativeName,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultCommandMapFolders,
                Orientation = Orientation.Horizontal,
                Size = Size.Standard,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultWorkspace);
            id = ElementId.VaultGotoWorkspace;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.Name,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultWorkspace,
                Orientation = Orientation.Horizontal,
                Size = Size.Standard,
                ShortcutKey = GetShortcutKey(id)
            });

            // Plain UIElements built from resources with no command id; their themed icons are
            // also registered in DefineNoCmdRibbons. No key tip is registered for these ids, so
            // ShortcutKey is null.
            id = ElementId.ContentLoginCmdIntName;
            _elementsMap.Add(id, new UIElement(id)
            {
                DisplayName = Resource.CmdContentCenterLoginName,
                Description = Resource.CmdContentCenterLoginTooltip,
                SmallIcon = Resource.ContentLogIn16,
                LargeIcon = Resource.ContentLogIn32,
                ShortcutKey = GetShortcutKey(id)
            });

            id = ElementId.ContentLogoutCmdIntName;
            _elementsMap.Add(id, new UIElement(id)
            {
                DisplayName = Resource.CmdContentCenterLogoutName,
                Description = Resource.CmdContentCenterLogoutTooltip,
                SmallIcon = Resource.ContentLogOut16,
                LargeIcon = Resource.ContentLogOut32,
                ShortcutKey = GetShortcutKey(id)
            });

            //Connection Status
            id = ElementId.StatusCmdIntName;
            // Declared as a RibbonButton from resources with no CommandId, sized and laid out like
            // the other horizontal standard buttons.
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = Resource.CmdConnectionStatusName,
                Description = Resource.CmdConnectionStatusTooltip,
                DetailedDescription = Resource.CmdConnectionStatusTooltipEx,
                SmallIcon = Resource.ConnectionStatus16,
                LargeIcon = Resource.ConnectionStatus32,
                ShortcutKey = GetShortcutKey(id),
                Size = Size.Standard,
                Orientation = Orientation.Horizontal
            });
            id = ElementId.ConnOptionsCmdIntName;
            _elementsMap.Add(id, new UIElement(id)
            {
                DisplayName = Resource.CmdConnectionOptionsName,
                Description = Resource.CmdConnectionOptionsTooltip,
                SmallIcon = Resource.ConnectionOptions16,
                LargeIcon = Resource.ConnectionOptions32,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultProjectAdd);
            id = ElementId.VaultAddProject;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.Name,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultProjectAdd,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultFindDuplicates);
            id = ElementId.VaultFindDuplicates;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.Name,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultFindDuplicates,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultLoadDataStandard);
            id = ElementId.VaultLoadDataStandard;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.Name,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultLoadDataStandard,
                ShortcutKey = GetShortcutKey(id)
            });

            cmdImp = CmdManager.GetCommand(VaultId.VaultUnloadDataStandard);
            id = ElementId.VaultUnloadDataStandard;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = cmdImp.Name,
                Description = cmdImp.Tooltip,
                DetailedDescription = cmdImp.TooltipEx,
                SmallIcon = cmdImp.SmallIcon,
                LargeIcon = cmdImp.BigIcon,
                CommandId = VaultId.VaultUnloadDataStandard,
                ShortcutKey = GetShortcutKey(id)
            });

            // The only element that sets MergeToSplitButton; its sheet-metal placements insert
            // after the anchor, as DefineRibbonButtonsInOtherTabs passes false.
            id = ElementId.VaultInsertPunchTool;
            _elementsMap.Add(id, new RibbonButton(id)
            {
                DisplayName = Resource.CmdInsertPunchTool,
                Description = Resource.CmdInsertPunchToolTooltip,
                DetailedDescription = Resource.CmdInsertPunchToolTooltipEx,
                SmallIcon = Resource.PunchTool16,
                LargeIcon = Resource.PunchTool32,
                Orientation = Orientation.Horizontal,
                Size = Size.Large,
                ShortcutKey = GetShortcutKey(id),
                MergeToSplitButton = true
            });
        }
        /// <summary>
        /// In some AddIn Model, Same element needs appear multiple time with different setting. 
        /// We need handle those variants with different element ids.
        /// </summary>
        /// <param name="srcelementId"></param>
        /// <param name="elementId"></param>
        /// <returns></returns>
        private UIElement CreateUIElementVariant(ElementId srcelementId, ElementId elementId)
        {
            // The indexer throws if the source id was never registered, so the source must be
            // defined earlier in DefineUIElements; null is returned only when a null value is
            // stored under that id.
            var src = _elementsMap[srcelementId];
            if (src == null)
                return null;
            // The copy gets the new id and is built from the source element, so the same command
            // can appear in several places under separate ids.
            var singleVariant = new UIElement(elementId, src);
            HashSet<ElementId> variants;
            // Creates the variant set on first use for a source id; later variants of the same
            // source join that set.
            if (!_idToVariants.TryGetValue(srcelementId, out variants))
            {
                variants = new HashSet<ElementId>();
                _idToVariants[srcelementId] = variants;
            }
            // Recorded before the caller decides whether to register the element, so
            // SetExcludedElementIds will exclude this id through its source.
            variants.Add(elementId);
            return singleVariant;
        }
        /// <summary>
        /// Returns the live dictionary rather than a snapshot, so callers see variants added later.
        /// </summary>
        public IEnumerable<KeyValuePair<ElementId, HashSet<ElementId>>> GetUIElementVariants()
        {
            return _idToVariants;
        }
        /// <summary>
        /// Wraps a path and a list of elements into one placement; insertBefore defaults to true,
        /// meaning in front of the anchor control.
        /// </summary>
        protected Tuple<ElementLocation, List<UIElement>> CreateElementLocationInfo(List<UIElement> elements, string path, bool insertBefore = true)
        {
            var location = new ElementLocation(path, insertBefore);
            return new Tuple<ElementLocation, List<UIElement>>(location, elements);
        }

        /// <summary>
        /// Single-element form used for menu placements; it follows the same insertBefore rule.
        /// </summary>
        protected Tuple<ElementLocation, UIElement> CreateElementLocationInfo(UIElement element, string path, bool insertBefore = true)
        {
            var location = new ElementLocation(path, insertBefore);
            return new Tuple<ElementLocation, UIElement>(location, element);
        }
        /// <summary>
        /// Builds the control panel from registered elements in a fixed order, with a separator
        /// after the write-back button; each call creates a new panel, but the elements are the
        /// shared instances from _elementsMap.
        /// </summary>
        protected RibbonPanel CreateVaultControlPanel()
        {
            var id = ElementId.id_PanelZ_VaultControl;
            var panel = new RibbonPanel(id)
            {
                DisplayName = Resource.RibbonControlPanelFileName,
                ShortcutKey = GetShortcutKey(id)
            };
            panel.Add(_elementsMap[ElementId.VaultPropertyWriteBack]);
            panel.Add(UIElement.Separator);
            panel.Add(_elementsMap[ElementId.VaultShowDetailsTop]);
            panel.Add(_elementsMap[ElementId.VaultChangeCategoryTop]);
            panel.Add(_elementsMap[ElementId.VaultChangeStateTop]);
            panel.Add(_elementsMap[ElementId.VaultGetCheckoutTop]);
            panel.Add(_elementsMap[ElementId.VaultReviseTop]);

            return panel;
        }
        /// <summary>
        /// Standard file status panel: Get Latest, then check-in, check-out, undo and options, then
        /// details. VaultShowDetailsTop is the same instance used by the control panel.
        /// </summary>
        protected RibbonPanel CreateFileStatusPanel()
        {
            ElementId id = ElementId.id_PanelZ_VaultStatus;
            var panel = new RibbonPanel(id)
            {
                DisplayName = Resource.RibbonFileStatusPanelName,
                ShortcutKey = GetShortcutKey(id)
            };
            panel.Add(_elementsMap[ElementId.VaultGetLatest]);
            panel.Add(UIElement.Separator);
            panel.Add(_elementsMap[ElementId.VaultCheckinTop]);
            panel.Add(_elementsMap[ElementId.VaultCheckoutTop]);
            panel.Add(_elementsMap[ElementId.VaultUndoCheckoutTop]);
            panel.Add(_elementsMap[ElementId.VaultOption]);
            panel.Add(UIElement.Separator);
            panel.Add(_elementsMap[ElementId.VaultShowDetailsTop]);
            return panel;
        }

        /// <summary>
        /// Variant of the status panel under a separate id that starts with Refresh Revision in
        /// place of Get Latest and adds data mapping and the data card; it has no trailing
        /// separator and no details button.
        /// </summary>
        protected RibbonPanel CreateFileStatusPayForPanel()
        {
            ElementId id = ElementId.id_PanelZ_VaultStatusUpgrade;
            var panel = new RibbonPanel(id)
            {
                DisplayName = Resource.RibbonFileStatusPanelName,
                ShortcutKey = GetShortcutKey(id)
            };
            panel.Add(_elementsMap[ElementId.RefreshRevisionTop]);
            panel.Add(UIElement.Separator);
            panel.Add(_elementsMap[ElementId.VaultCheckinTop]);
            panel.Add(_elementsMap[ElementId.VaultCheckoutTop]);
            panel.Add(_elementsMap[ElementId.VaultDataMapping]);
            panel.Add(_elementsMap[ElementId.VaultUndoCheckoutTop]);
            panel.Add(_elementsMap[ElementId.VaultDataCardTop]);
            panel.Add(_elementsMap[ElementId.VaultOption]);
            return panel;
        }

        // add buttons to access panel
        protected RibbonPanel CreateAccessPanel()
        {
            // Panel and key tip both use id_PanelZ_VaultAccess; the slide-out is added last, after
            // the main buttons.
            var panel = new RibbonPanel(ElementId.id_PanelZ_VaultAccess)
            {
                DisplayName = Resource.RibbonAccessPanelFileName,
                ShortcutKey = GetShortcutKey(ElementId.id_PanelZ_VaultAccess)
            };
            AddButtonsToAccessPanel(panel);
            // The slide-out control gets its own id and is filled before it is added to the panel.
            var slideOut = new RibbonSlideOutControls(ElementId.id_SlideOutControl);
            AddButtonToAccessPanelSlideCout(slideOut);
            panel.Add(slideOut);
            return panel;
        }
        /// <summary>
        /// Holds one button, Find Duplicates.
        /// </summary>
        protected RibbonPanel CreateFindPanel()
        {
            ElementId id = ElementId.id_PanelZ_VaultFind;
            var panel = new RibbonPanel(id)
            {
                DisplayName = Resource.RibbonFindPanelFileName,
                ShortcutKey = GetShortcutKey(id)
            };
            panel.Add(_elementsMap[ElementId.VaultFindDuplicates]);
            return panel;
        }
        /// <summary>
        /// Holds the load and unload data-standard buttons in that order.
        /// </summary>
        protected RibbonPanel CreateDataStandardPanel()
        {
            ElementId id = ElementId.id_PanelZ_VaultDataStandard;
            var panel = new RibbonPanel(id)
            {
                DisplayName = Resource.RibbonDataStandardFileName,
                ShortcutKey = GetShortcutKey(id)
            };
            panel.Add(_elementsMap[ElementId.VaultLoadDataStandard]);
            panel.Add(_elementsMap[ElementId.VaultUnloadDataStandard]);
            return panel;
        }

        /// <summary>
        /// Entry point: Initial must fill the registry and location lists before any build step
        /// reads them, and the help menus, ribbon and app menus are then built in that order.
        /// Because Initial uses Dictionary.Add, calling Build twice on the same instance throws.
        /// </summary>
        public virtual void Build()
        {
            Initial();
            BuildHelpMenus();
            BuildRibbon();
            BuildAppMenus();
        }
        /// <summary>
        /// Build reaches this call, so a type that runs Build supplies its own override; the base
        /// body throws.
        /// </summary>
        protected virtual void BuildAppMenus()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Only VaultServer starts enabled; every other id returns false.
        /// </summary>
        protected bool InitialEnabled(ElementId id)
        {
            return id == ElementId.VaultServer;
        }
        /// <summary>
        /// Initial reaches this call through Build, so as with BuildAppMenus a type that runs Build
        /// overrides it.
        /// </summary>
        protected virtual void DefineAppMenus()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Some ribbon items are not defined in IDS.Ribbon file. We can static defined them with icons.
        /// </summary>
        private void DefineNoCmdRibbons()
        {
            // Each entry pairs a theme with two icons, the 16 resource first and the 32 resource
            // second. Dictionary.Add throws if an id is registered twice, so each id appears only
            // once here.
            var insertiFeatureRibbonIcon = new Dictionary<UITheme, List<System.Drawing.Icon>>();
            insertiFeatureRibbonIcon.Add(UITheme.Light, new List<System.Drawing.Icon> { Resource.iFeature16, Resource.iFeature32 });
            insertiFeatureRibbonIcon.Add(UITheme.Dark, new List<System.Drawing.Icon> { Resource.DarkiFeature16, Resource.DarkiFeature32 });
            _ribbonNotFromCommand.Add(ElementId.VaultInsertIFeature, insertiFeatureRibbonIcon);

            var openFromVaultAppIcon = new Dictionary<UITheme, List<System.Drawing.Icon>>();
            openFromVaultAppIcon.Add(UITheme.Light, new List<System.Drawing.Icon> { Resource.OpenFromVault16, Resource.OpenFromVault32 });
            openFromVaultAppIcon.Add(UITheme.Dark, new List<System.Drawing.Icon> { Resource.DarkOpenFromVault16, Resource.DarkOpenFromVault32 });
            // Registered for the app-menu variant id, not for VaultOpenFromVault, so only the copy
            // gets these theme icons.
            _ribbonNotFromCommand.Add(ElementId.VaultOpenFromVault_AppMenu, openFromVaultAppIcon);

            var contentLoginRibbonIcon = new Dictionary<UITheme, List<System.Drawing.Icon>>();
            contentLoginRibbonIcon.Add(UITheme.Light, new List<System.Drawing.Icon> { Resource.ContentLogIn16, Resource.ContentLogIn32 });
            contentLoginRibbonIcon.Add(UITheme.Dark, new List<System.Drawing.Icon> { Resource.DarkContentLogIn16, Resource.DarkContentLogIn32 });
            _ribbonNotFromCommand.Add(ElementId.ContentLoginCmdIntName, contentLoginRibbonIcon);

            var contentLogoutRibbonIcon = new Dictionary<UITheme, List<System.Drawing.Icon>>();
            contentLogoutRibbonIcon.Add(UITheme.Light, new List<System.Drawing.Icon> { Resource.ContentLogOut16, Resource.ContentLogOut32 });
            contentLogoutRibbonIcon.Add(UITheme.Dark, new List<System.Drawing.Icon> { Resource.DarkContentLogOut16, Resource.DarkContentLogOut32 });
            _ribbonNotFromCommand.Add(ElementId.ContentLogoutCmdIntName, contentLogoutRibbonIcon);

            // Connection Status.
            var connectionOptionsRibbonIcon = new Dictionary<UITheme, List<System.Drawing.Icon>>();
            connectionOptionsRibbonIcon.Add(UITheme.Light, new List<System.Drawing.Icon> { Resource.ConnectionOptions16, Resource.ConnectionOptions32 });
            connectionOptionsRibbonIcon.Add(UITheme.Dark, new List<System.Drawing.Icon> { Resource.DarkConnectionOptions16, Resource.DarkConnectionOptions32 });
            _ribbonNotFromCommand.Add(ElementId.ConnOptionsCmdIntName, connectionOptionsRibbonIcon);

            var connectionStatusRibbonIcon = new Dictionary<UITheme, List<System.Drawing.Icon>>();
            connectionStatusRibbonIcon.Add(UITheme.Light, new List<System.Drawing.Icon> { Resource.ConnectionStatus16, Resource.ConnectionStatus32 });
            connectionStatusRibbonIcon.Add(UITheme.Dark, new List<System.Drawing.Icon> { Resource.DarkConnectionStatus16, Resource.DarkConnectionStatus32 });
            _ribbonNotFromCommand.Add(ElementId.StatusCmdIntName, connectionStatusRibbonIcon);

            var punchToolRibbonIcon = new Dictionary<UITheme, List<System.Drawing.Icon>>();
            punchToolRibbonIcon.Add(UITheme.Light, new List<System.Drawing.Icon> { Resource.PunchTool16, Resource.PunchTool32 });
            punchToolRibbonIcon.Add(UITheme.Dark, new List<System.Drawing.Icon> { Resource.DarkPunchTool16, Resource.DarkPunchTool32 });
            _ribbonNotFromCommand.Add(ElementId.VaultInsertPunchTool, punchToolRibbonIcon);
        }
        private void DefineHelpMenus()
        {
            // Places the help element after the help-topics entry of the application menu; it
            // reads _elementsMap, so it depends on DefineUIElements having run first.
            _helpMenus.Add(CreateElementLocationInfo(_elementsMap[ElementId.VaultHelp], "AppMenuHelpTopicsCmd", false));
        }

        /// <summary>
        /// This property and the ones below return the underlying collections themselves, so
        /// changes made through them show up in this object's state.
        /// </summary>
        protected IEnumerable<Tuple<ElementLocation, UIElement>> AppMenuItems
        {
            get { return _appMenus; }
        }
        protected IEnumerable<Tuple<ElementLocation, UIElement>> HelpMenuItems
        {
            get { return _helpMenus; }
        }
        protected IEnumerable<Tuple<ElementLocation, List<UIElement>>> RibbonsWhereVaultTabExists
        {
            get { return _ribbonsWhereVaultTabExists; }
        }
        protected Dictionary<ElementId, UIElement> ElementsMap
        {
            get { return _elementsMap; }
        }

        protected Dictionary<ElementId, Dictionary<UITheme, List<System.Drawing.Icon>>> RibbonNotFromCommand
        {
            get { return _ribbonNotFromCommand; }
        }
        /// <summary>
        /// Returns the key tip registered for an id. When the id has none, TryGetValue sets the out
        /// value to null, replacing the empty-string start value, so callers get null for an id
        /// such as ContentLoginCmdIntName.
        /// </summary>
        public string GetShortcutKey(ElementId id)
        {
            string shorcutKey = string.Empty;
            _idToShortcutKey.TryGetValue(id, out shorcutKey);
            return shorcutKey;
        }
        #endregion
    }
}
