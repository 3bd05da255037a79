/*
 * Declares the add-in's user dialogs. These cover Vault folder pickers, a local open-file dialog,
 * two Vault file selectors and a restrictions display. Results come back as folder contexts, path
 * lists, selection results or a Windows Forms DialogResult.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Interfaces;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    public interface IUserDialog
    {
        /// <summary>
        /// Builds the folder choice for a Revit document path and returns it as a
        /// VaultFolderSelectContext.
        /// </summary>
        VaultFolderSelectContext ShowVaultFolderPickupDialog(string revitDocPath);
        /// <summary>
        /// Returns the chosen local paths, more than one only when multiSelect is true.
        /// </summary>
        List<string> ShowOpenFileDialog(string InitialDirectory, bool multiSelect);
        /// <summary>
        /// This overload works on the add-files view model and reports only the dialog outcome.
        /// </summary>
        DialogResult ShowVaultFolderPickupDialog(ViewModels.AddFiles.ViewModel viewModel);
        /// <summary>
        /// Flags choose whether revisions, floating latest and release-biased options appear;
        /// extensions, action buttons and entity filters shape the list. The sidebar arguments are
        /// optional and default to null.
        /// </summary>
        SelectEntityResults SelectFileFromVault(string dialogCaption, string actionButtonLabl, string persistenceKey, string helpContext,
            bool showRevisions, bool showFloatingLatestRevision, bool showReleaseBiasedOption, bool multipleSelect,
            bool resolveParentFolderToPersistIfNecessary, List<string> supportExts,
            List<SelectEntitySettings.ActionButtonOption> actionButtonOptions,
            List<SelectEntitySettings.EntityFilter> filters,
            bool? extensionControlForSidebar = null,
            ISelectEntityExtensionControl extensionControl = null);
        /// <summary>
        /// The server file picker with a sidebar, as the family loader asks for it.
        /// </summary>
        SelectEntityResults SelectFileFromVault(string dialogCaption, string actionButtonLabel, string persistenceKey, string helpContext,
            bool multiSelect, bool showFileVersions, bool showComments, bool showResults, bool isSingleSelect, List<string> extensionFilter,
            List<SelectEntitySettings.ActionButtonOption> primaryActions, List<SelectEntitySettings.EntityFilter> entityFilters,
            bool useFoldersOnly, ISelectEntityExtensionControl sidebar);
        /// <summary>
        /// Turns selection results from either selector into a single FileVersion.
        /// </summary>
        FileVersion GetFileVesion(SelectEntityResults results);
        string SelectVaultFolder();
        /// <summary>
        /// continuationMessage defaults to null.
        /// </summary>
        DialogResult ShowRestrictions(ShowRestrictionsSettings settings, string message, string gridLabel, string continuationMessage = null);
    }
}
