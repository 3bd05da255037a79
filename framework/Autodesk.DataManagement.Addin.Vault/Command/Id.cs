/*
 * Lists the command ids. CommandList caches commands by them and reads resource texts under each
 * member's name, such as "VaultCheckin.Name", so renaming a member means renaming its
 * Command.Strings entries too.
 */
namespace Autodesk.DataManagement.Addin.Vault.Command
{
    /// <summary> The document-server commands that the CAD add-ins put on their menus and ribbons. </summary>
    public enum Id
    {
        ApplicationOptions,
        ConnectionManagement,
        VaultChangeCategory,
        VaultChangeState,
        VaultCheckin,
        VaultCheckout,
        VaultCommandMapFolders,
        VaultCommandRefreshRevisionDetails,
        VaultDataCard,
        VaultDataMapping,
        VaultFindDuplicates,
        VaultGetLatest,
        VaultHelp,
        VaultLaunch,
        VaultLoadDataStandard,
        VaultLogin,
        VaultLogout,
        VaultMoveToState,
        VaultOpenFromVault,
        VaultOption,
        VaultPlaceFromVault,
        VaultProjectAdd,
        VaultRevise,
        VaultRevisionBlock,
        VaultShowDetails,
        VaultUndoCheckout,
        VaultUnloadDataStandard,
        VaultUpdateWriteBack,
        VaultWorkspace,
    }
}
