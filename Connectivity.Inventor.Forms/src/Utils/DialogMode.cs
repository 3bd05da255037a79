/*
 * Each mode selects which default filter set SelectFileDialogFilterFactory builds. IFileTypeFilter
 * is what every built filter exposes: a per-entity visibility test, a custom entity filter and a
 * workspace-only browsing flag.
 */
using Autodesk.DataManagement.Addin.Vault.SelectVaultFileService;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Inventor.Forms.Utils
{
    public enum DialogMode
    {
        OpenFromVaultMode = 0,
        PlaceFromVaultMode,
        ReplaceFromVaultMode,
        InvReplaceMode,
        InvReplaceAllMode,
        InvDrawingMode,
        InvPresentationMode,
        InvDerivedCompMode,
        InsertIFeatureMode,
        UnknownMode
    }

    public interface IFileTypeFilter
    {
        bool IsVisible(IEntity entity);
        CustomEntityFilter CustomFileFilter { get; set; }
        bool BrowsingProjectWorkspaceOnly { get; set; }
    }
}
