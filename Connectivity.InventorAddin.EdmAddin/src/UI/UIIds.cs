using System;
using System.Linq;
using Autodesk.Connectivity.WebServices;

namespace Connectivity.InventorAddin.EdmAddin.UI
{
    /// <summary>
    /// Button size choice for a ribbon command, either the standard or the large form.
    /// </summary>
    public enum Size
    {
        Standard,
        Large
    }

    /// <summary>
    /// Direction in which a ribbon panel lays out its controls.
    /// </summary>
    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Enum for Vault plugin ids
    /// </summary>
    public enum ElementId
    {
        /// <summary>
        /// None is used to indicate to the menu generation code that there is no existing
        /// MenuElement associated with the menu or menu item.
        /// </summary>
        None,

        /// <summary>
        /// Vault Help
        /// </summary>
        VaultHelp,

        /// <summary>
        /// Launches vault explorer application
        /// </summary>
        VaultLaunchVaultExplorer,

        /// <summary>
        /// Login Command
        /// </summary>
        LoginCmdIntName,

        /// <summary>
        /// Logout Command
        /// </summary>
        LogoutCmdIntName,

        /// <summary>
        /// Open from Vault
        /// </summary>
        VaultOpenFromVault,

        /// <summary>
        /// Open from Vault
        /// </summary>
        VaultOpenFromVault_AppMenu,

        /// <summary>
        /// Place component from Vault
        /// </summary>
        VaultPlaceFromVault,

        /// <summary>
        /// Place component from Vault (non vault ribbon tab)
        /// </summary>
        VaultPlaceFromVault_NonVaultRibbonTab,

        /// <summary>
        /// Insert component from Vault iFeature
        /// </summary>
        VaultInsertIFeature,
         
        /// <summary>
        /// Revise top level, in-memory
        /// </summary>
        VaultReviseTop,

        /// <summary>
        /// Get Checkout top-level files from Vault
        /// </summary>
        VaultGetCheckoutTop,
         
        /// <summary>
        /// Change State of all Vaulted files in memory
        /// </summary>
        VaultChangeStateTop,

        /// <summary>
        /// Change Category of all Vaulted files in memory
        /// </summary>
        VaultChangeCategoryTop,

        /// <summary>
        /// Write properties for all Vaulted files in memory back to Vault
        /// </summary>
        VaultPropertyWriteBack,

        /// <summary>
        /// Get Latest All
        /// </summary>
        VaultGetLatest,

        /// <summary>
        /// Check in top-level files
        /// </summary>
        VaultCheckinTop,

        /// <summary>
        /// Checkout top-level files
        /// </summary>
        VaultCheckoutTop,

        /// <summary>
        /// Undo Checkout top-level files
        /// </summary>

        VaultUndoCheckoutTop,
        /// <summary>
        /// Show details of top-level file
        /// </summary>
        VaultShowDetailsTop,

        /// <summary>
        /// Vault Options
        /// </summary>
        VaultOption,

        /// <summary>
        /// Refresh the document's revision number from vault
        /// </summary>
        RefreshRevisionTop,

        /// <summary>
        /// Mapped Properties...
        /// </summary>
        VaultDataMapping,

        /// <summary>
        /// Data Card...
        /// </summary>
        VaultDataCardTop,

        /// <summary>
        /// Insert revision block of current sheet for insert vault data
        /// </summary>
        VaultRevisionBlock,

        /// <summary>
        /// Display the map folders pane (workspace mapping)
        /// </summary>
        VaultMapFolders,

        /// <summary>
        /// Display the Go To Workspace UI
        /// </summary>
        VaultGotoWorkspace,

        /// <summary>
        /// Members without explicit values take their number from their position, so inserting or
        /// reordering names shifts every later value.
        /// </summary>
        VaultAddProject,

        /// <summary>
        /// The CmdIntName members keep their odd suffix as they stand, so any lookup by enum name
        /// still matches them.
        /// </summary>
        ContentLoginCmdIntName,
        ContentLogoutCmdIntName,
        ConnOptionsCmdIntName,
        StatusCmdIntName,

        // These are used in Ribbon xaml files
        id_TabVault,
        /// <summary>
        /// The enum name strings are what markup refers to, so renaming a member breaks the match
        /// even when its number is unchanged.
        /// </summary>
        id_TabVault_Upgrade,
        id_PanelZ_VaultAccess,
        id_PanelZ_VaultControl,
        id_PanelZ_VaultStatus,
        id_PanelZ_VaultStatusUpgrade,
        id_SlideOutControl,
        VaultServer,
        /// <summary>
        /// The spelling Seperator is part of the identifier and must stay as written wherever it is
        /// referenced by name.
        /// </summary>
        Seperator,
        id_PanelZ_VaultFind,

        /// <summary>
        /// Find duplicates
        /// </summary>
        VaultFindDuplicates,
        /// <summary>
        /// Data standard ids follow the duplicate finder, so their numbers depend on every member
        /// declared above them.
        /// </summary>
        id_PanelZ_VaultDataStandard,
        VaultLoadDataStandard,
        VaultUnloadDataStandard,
        VaultInsertPunchTool
    }
}
