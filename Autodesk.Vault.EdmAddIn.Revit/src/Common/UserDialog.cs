/*
 * Wraps the dialogs the Revit add-in shows: the add-to-Vault form, a Vault folder picker, a local
 * open-file dialog, the Vault entity picker and the restrictions dialog. SelectFileFromVault fills
 * SelectEntitySettings and passes them to SelectEntityFromVault, which seeds the starting folder
 * and filter from app preferences under the persistence key and opens the picker on the shared
 * Vault connection. After the picker returns, SelectFileFromVault writes the browsed folder and
 * chosen filter back under the same key, so the next call reopens there. GetFileVesion turns a
 * picker result into a FileVersion, and ShowRestrictions moves onto the UI thread of the last open
 * form when needed.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Autodesk.DataManagement.Client.Framework.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Connectivity.Explorer.Document;
using Connectivity.Services.Document;
using DataManagement.Common.Logging;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles;
using Autodesk.Vault.EdmAddIn.Revit.Views.AddFiles;
using System;
using System.Windows.Forms;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Controls;
using Libraries = Autodesk.DataManagement.Client.Framework.Vault.Forms.Library;

namespace Autodesk.Vault.EdmAddIn.Revit.Common
{
    [ActiveClass(typeof(IUserDialog))]
    public class UserDialog : IUserDialog
    {
        private IRevitDoc _revitDoc;

        private IRevitServerManager _revitServerManager;

        private IRevitServerPathManager _revitServerPathManager;

        private IAppPreferences _appPreferences;

        private IVaultFolder _vaultFolder;

        public UserDialog(IRevitDoc revitDoc, IRevitServerManager revitServerManager,
            IRevitServerPathManager revitServerPathManager, IAppPreferences appPreference, IVaultFolder vaultFolder)
        {
            _revitDoc = revitDoc;
            _revitServerManager = revitServerManager;
            _revitServerPathManager = revitServerPathManager;
            _appPreferences = appPreference;
            _vaultFolder = vaultFolder;
        }

        /// <param name="revitDocPath">The specified revit doc path</param>
        /// <returns>Return SelectedFolder which is target folder under vault to put the file</returns>
        public VaultFolderSelectContext ShowVaultFolderPickupDialog(string revitDocPath)
        {
            // Stays null when the form is not confirmed with OK, so callers must treat null as no
            // folder chosen.
            VaultFolderSelectContext vaultFolderSelectContext = null;
            // The form edits this view model, and its target location and visualization choices
            // are read back only after OK.
            var viewModel = new ViewModel(new List<string> { revitDocPath });

            var dlg = new AddToVaultForm(viewModel);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                vaultFolderSelectContext = new VaultFolderSelectContext();
                vaultFolderSelectContext.Folder = viewModel.TargetLocationInVault;
                vaultFolderSelectContext.DwfGenerateOption = viewModel.VisualizationAttachmentStatus;
                vaultFolderSelectContext.CreateVizForAll = viewModel.CreateVisualizationFileForAll;
                return vaultFolderSelectContext;
            }

            return vaultFolderSelectContext;
        }

        /// <summary>
        /// Open the vault and select destination folder
        /// </summary>
        /// <returns></returns>
        public string SelectVaultFolder()
        {
            var selFolderDialog = new SelectFolderDialog();
            selFolderDialog.EnableNewFolder();
            selFolderDialog.HelpKeyword = "ID_LEARNABOUTADDIN_REVIT";
            string selectedFolder = null;

            // The result is the full Vault path of the chosen folder, or null if the dialog is not
            // confirmed.
            if (selFolderDialog.ShowDialog() == DialogResult.OK)
            {
                selectedFolder = selFolderDialog.SelectedFolder.FullName;
            }
            return selectedFolder;
        }

        /// <summary>
        /// Show the add to vault dialog for the given view model
        /// </summary>
        /// <param name="viewModel">View model of the dialog</param>
        /// <returns>Dialog result</returns>
        public DialogResult ShowVaultFolderPickupDialog(ViewModel viewModel)
        {
            // Here the caller supplies the view model and reads the choices from it, based on the
            // returned DialogResult.
            var dlg = new AddToVaultForm(viewModel);
            return dlg.ShowDialog();
        }

        /// <summary>
        /// Show the open file dialog
        /// </summary>
        /// <param name="InitialDirectory">Initial directory path</param>
        /// <param name="multiSelect">If multi-select is allowed</param>
        /// <returns></returns>
        public List<string> ShowOpenFileDialog(string InitialDirectory, bool multiSelect)
        {
            // Comes back as an empty list rather than null on cancel, so callers can iterate it
            // without a null check.
            List<string> fileList = new List<string>();
            OpenFileDialog openFileDialig = new OpenFileDialog();
            openFileDialig.Multiselect = multiSelect;
            openFileDialig.InitialDirectory = InitialDirectory;

            if (openFileDialig.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialig.FileNames != null && openFileDialig.FileNames.Length > 0)
                {
                    fileList.AddRange(openFileDialig.FileNames);
                }
            }
            return fileList;
        }

        /// <summary>
        /// Handle the selection of file
        /// </summary>
        /// <param name="dialogCaption">Dialog caption</param>
        /// <param name="actionButtonLabel">Action button label</param>
        /// <param name="persistenceKey">Key to store current selection path, if null or empty string is passed, no persisted info used</param>
        /// <param name="helpContext">Help context setting</param>
        /// <param name="showRevisions">If show file revisions</param>
        /// <param name="showReleaseBiasedOption">See if show release biased option</param>
        /// <param name="multipleSelect">If allow multiple file select</param>
        /// <param name="resolveParentFolderToPersistIfNecessary">If resolve parent folder to persist if necessary</param>
        /// <param name="supportExts">Specified extensions</param>
        /// <param name="actionButtonOptions">Action button options</param>
        /// <param name="filters">Filters option</param>
        /// <param name="extensionControlForSidebar">Check If add file to sidebar (if true),if false add it to button bar)</param>
        /// <param name="extensionControl">Instance of control</param>
        /// <returns></returns>
        public SelectEntityResults SelectFileFromVault(string dialogCaption, string actionButtonLabel,
            string persistenceKey, string helpContext, bool showRevisions, bool showFloatingLatestRevision,
            bool showReleaseBiasedOption, bool multipleSelect, bool resolveParentFolderToPersistIfNecessary,
            List<string> supportExts, List<SelectEntitySettings.ActionButtonOption> actionButtonOptions,
            List<SelectEntitySettings.EntityFilter> filters,
            bool? extensionControlForSidebar = null, Autodesk.DataManagement.Client.Framework.Vault.Forms.Interfaces.ISelectEntityExtensionControl extensionControl = null)
        {

            // Hidden children are shown and FILE is the actionable class id.
            // ConfigureSideBarControl replaces that id with FamilyType when the sidebar is the
            // family control.
            SelectEntitySettings settings = new SelectEntitySettings();
            settings.ShowHiddenChildren = true;
            settings.ActionableEntityClassIds.Add("FILE");
            var result = SelectEntityFromVault(settings, dialogCaption, actionButtonLabel, persistenceKey, helpContext, showRevisions, showFloatingLatestRevision, showReleaseBiasedOption,
                multipleSelect, supportExts,
                actionButtonOptions, filters, extensionControlForSidebar, extensionControl);

            // A null result skips all persistence and is passed back as null.
            if (result == null)
                return null;

            // The parent entity is the location being browsed. It may be a folder, but a file
            // iteration or a family search hit is turned into a folder only when
            // resolveParentFolderToPersistIfNecessary is true.
            if (result.ParentEntity != null)
            {
                var parentFolder = result.ParentEntity as Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder;

                if (parentFolder == null && resolveParentFolderToPersistIfNecessary)
                {
                    // For a file iteration, its Parent folder is used directly when present.
                    if (result.ParentEntity is Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration)
                    {
                        var file = result.ParentEntity as Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration;
                        if (file.Parent != null)
                        {
                            parentFolder = file.Parent;
                        }
                    }
                    else if (result.ParentEntity is Objects.FamilySearch.FamilySearchResult)
                    {
                        // A family search hit carries only an optional file iteration id. The file
                        // is fetched by that id and the first of its parent folders is converted
                        // to the framework Folder type. With no id, no file or no parent folders,
                        // no location is saved.
                        if ((result.ParentEntity as Objects.FamilySearch.FamilySearchResult).FileIterationId.HasValue)
                        {
                            long fileId = (result.ParentEntity as Objects.FamilySearch.FamilySearchResult).FileIterationId.Value;
                            var file = ClassFactory.Resolve<IVaultFile>().GetFileById(fileId);
                            if (file != null)
                            {
                                var parentFolders = file.ParentFolders;
                                if (parentFolders.Length > 0)
                                {
                                    parentFolder = VdfCurrencyConverterUtil.ConvertExplorerFolderToVdfFolder(parentFolders[0]);
                                }
                            }
                        }
                    }
                }

                // A folder whose EntityMasterId is -1 is not remembered. Any other folder's full
                // path is stored under persistenceKey and used as the initial browse location the
                // next time SelectEntityFromVault runs with that key.
                if (parentFolder != null && parentFolder.EntityMasterId != -1)
                {
                    _appPreferences.SetLastUsedLocation(persistenceKey, parentFolder.FullName);
                }
            }

            // The filter is saved by display name, and SelectEntityFromVault matches it back by
            // that name, not by reference.
            if (result.CurrentFilter != null)
            {
                _appPreferences.SetLastUsedFilter(persistenceKey, result.CurrentFilter.DisplayName);
            }

            return result;
        }

        /// <summary>
        /// The picker with the sidebar: file versions as revisions, one choice unless multiple
        /// are allowed and single choice is not asked, and a non-folder location resolved to its
        /// folder when folders only are kept. The stand-in picker has no comment or result columns
        /// to show or hide.
        /// </summary>
        public SelectEntityResults SelectFileFromVault(string dialogCaption, string actionButtonLabel, string persistenceKey, string helpContext,
            bool multiSelect, bool showFileVersions, bool showComments, bool showResults, bool isSingleSelect, List<string> extensionFilter,
            List<SelectEntitySettings.ActionButtonOption> primaryActions, List<SelectEntitySettings.EntityFilter> entityFilters,
            bool useFoldersOnly, Autodesk.DataManagement.Client.Framework.Vault.Forms.Interfaces.ISelectEntityExtensionControl sidebar)
        {
            // Floating latest revision and the release-biased option are always off here, and the
            // control is always placed in the sidebar. For example, multiSelect true with
            // isSingleSelect true yields a single-select picker. useFoldersOnly is passed as
            // resolveParentFolderToPersistIfNecessary.
            return SelectFileFromVault(dialogCaption, actionButtonLabel, persistenceKey, helpContext, showFileVersions, false, false,
                multiSelect && !isSingleSelect, useFoldersOnly, extensionFilter, primaryActions, entityFilters, extensionControlForSidebar: true, extensionControl: sidebar);
        }

        public FileVersion GetFileVesion(SelectEntityResults results)
        {
            // Returns null for no result, no selection list or an empty selection. Only the first
            // selected entity is looked at, even when several were picked.
            if (results == null || results.SelectedEntities == null || results.SelectedEntities.Count() <= 0)
            {
                return null;
            }
            // A first entity that is not a file iteration also gives null.
            if (!(results.SelectedEntities.First() is Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.FileIteration selectedFile))
            {
                return null;
            }
            // The framework file iteration is wrapped in the Connectivity File type to reach its
            // FileVersion, and a null version is returned as null.
            var selectedFileVdf = new global::Connectivity.Services.Document.File(selectedFile);
            var fileVersion = selectedFileVdf.FileVersion;
            if (fileVersion == null)
            {
                return null;
            }

            return fileVersion;
        }

        public DialogResult ShowRestrictions(ShowRestrictionsSettings settings, string message, string gridLabel, string continuationMessage = null)
        {
            settings.SetDescription(message, null);
            settings.GridLabel = gridLabel;
            // The option to continue is added only when a continuation message is given; otherwise
            // the settings keep whatever the caller set.
            if (continuationMessage != null)
            {
                settings.AllowContinuation(continuationMessage);
            }
            return ShowRestrictionsModal(settings);
        }

        /// <summary>
        /// Show the restriction message
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <returns>Dialog results</returns>
        private DialogResult ShowRestrictionsModal(ShowRestrictionsSettings settings)
        {
            // If the most recently opened form belongs to another thread, the call is re-invoked
            // on that form's thread and its result cast back. The nested call then sees
            // InvokeRequired as false and shows the dialog directly. With no open forms, the
            // dialog is shown on the current thread.
            if (Application.OpenForms.Count >= 1 && Application.OpenForms[Application.OpenForms.Count - 1].InvokeRequired)
            {
                return (DialogResult)Application.OpenForms[Application.OpenForms.Count - 1].Invoke(new Func<ShowRestrictionsSettings, DialogResult>(ShowRestrictionsModal), settings);
            }
            return Autodesk.DataManagement.Client.Framework.Forms.Library.ShowRestrictions(settings);
        }

        private SelectEntityResults SelectEntityFromVault(SelectEntitySettings settings, string dialogCaption, string actionButtonLabel,
            string persistenceKey, string helpContext, bool showRevisions, bool showFloatingLatestRevision, bool showReleaseBiasedOption, bool multipleSelect,
            List<string> supportExts = null, List<SelectEntitySettings.ActionButtonOption> actionButtonOptions = null, List<SelectEntitySettings.EntityFilter> filters = null,
            bool? extensionControlForSidebar = null, Autodesk.DataManagement.Client.Framework.Vault.Forms.Interfaces.ISelectEntityExtensionControl extensionControl = null)
        {
            // Settings arrive partly filled by the caller with class ids and hidden children, and
            // are completed here in place.
            settings.DialogCaption = dialogCaption;
            settings.PersistenceKey = persistenceKey;
            settings.MultipleSelect = multipleSelect;
            settings.HelpContext = helpContext;

            settings.ConfigureRevisions(showRevisions, showFloatingLatestRevision, showReleaseBiasedOption);

            // Searches go through SelectFileSearchUtils built from the supported extensions, which
            // may be null when the caller gives none.
            settings.OptionsExtensibility.DoSearch = new SelectFileSearchUtils(supportExts).DoSearchHandler;

            if (extensionControl != null)
            {
                // A missing placement flag counts as sidebar, and only an explicit false puts the
                // control on the button bar.
                if ((!extensionControlForSidebar.HasValue) || (extensionControlForSidebar.Value))
                {
                    ConfigureSideBarControl(settings, extensionControl);
                }
                else
                {
                    // It can be other type of control, just add it to button bar
                    settings.SetButtonBarControl(extensionControl);
                }
            }

            //Set initial browse location using persisted value
            string lastUsedLocation = _appPreferences.GetLastUsedLocation(persistenceKey);

            // The saved location is a Vault path, and a trailing forward slash is trimmed before
            // the lookup. If the folder is not found, InitialBrowseLocation is left unset.
            if (!string.IsNullOrEmpty(lastUsedLocation) && _vaultFolder != null)
            {
                var vaultFolderEntity = _vaultFolder.GetFolder(lastUsedLocation.TrimEnd(Path.AltDirectorySeparatorChar));
                if (vaultFolderEntity != null)
                {
                    // The found folder's server state is wrapped in a framework Folder tied to the
                    // shared Vault connection.
                    settings.InitialBrowseLocation =
                        new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder(
                        VaultConnectionMgr.Instance.VaultConnection, vaultFolderEntity.ServerState);
                }
            }

            //Set filter using persisted filter
            string lastUsedFilter = _appPreferences.GetLastUsedFilter(persistenceKey);

            SelectEntitySettings.EntityFilter selectedFilter = null;

            // filters must not be null here, because the loop reads it directly. The first filter
            // whose display name equals the saved name is selected, and with no match
            // selectedFilter is passed as null.
            foreach (var filter in filters)
            {
                if (filter.DisplayName == lastUsedFilter)
                {
                    selectedFilter = filter;
                    break;
                }
            }

            settings.ConfigureFilters(null, filters, selectedFilter);

            settings.ConfigureActionButtons(actionButtonLabel, actionButtonOptions);

            // Opens the picker on the shared connection and returns its results to
            // SelectFileFromVault for persistence.
            return Libraries.SelectEntity(VaultConnectionMgr.Instance.VaultConnection, settings);
        }

        /// <summary>
        /// Configures the settings with the side bar control and grid config
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="sideBarControl"></param>
        private static void ConfigureSideBarControl(SelectEntitySettings settings, Autodesk.DataManagement.Client.Framework.Vault.Forms.Interfaces.ISelectEntityExtensionControl sideBarControl)
        {
            if (sideBarControl != null)
            {
                // Any control is set as the sidebar. The family sidebar also changes what can be
                // picked, the context menu and the grid layout.
                settings.SetSidebarControl(sideBarControl);
                var familyControl = sideBarControl as LoadFamilyDlgSideBar;
                if (familyControl != null)
                {
                    // Clearing first leaves FamilyType as the only actionable class, replacing the
                    // FILE id set by SelectFileFromVault.
                    settings.ActionableEntityClassIds.Clear();
                    settings.ActionableEntityClassIds.Add("FamilyType");

                    // Context menus in the picker come from the family sidebar's handler.
                    settings.OptionsExtensibility.GetContextMenu = familyControl.GetContextMenuHandler;

                    // Setup the per-Grid configurations for the initial and quick lists.
                    var initialConfig = new Autodesk.DataManagement.Client.Framework.Vault.Forms.Controls.VaultBrowserControl.Configuration(
                        VaultConnectionMgr.Instance.VaultConnection,
                        settings.PersistenceKey, null);
                    // These are the main grid columns in order, with the initial sort on Name. The
                    // quick list gets the same columns, with Thumbnail moved to the end.
                    initialConfig.AddInitialColumn("EntityIcon");
                    initialConfig.AddInitialColumn("File!VaultStatus");
                    initialConfig.AddInitialColumn("Thumbnail");
                    initialConfig.AddInitialColumn("Name");
                    initialConfig.AddInitialColumn("ClientFileName");
                    initialConfig.AddInitialColumn("CheckInDate");
                    initialConfig.AddInitialColumn("Comment");
                    initialConfig.AddInitialSortCriteria("Name", true);
                    initialConfig.AddInitialQuickListColumn("EntityIcon");
                    initialConfig.AddInitialQuickListColumn("File!VaultStatus");
                    initialConfig.AddInitialQuickListColumn("Name");
                    initialConfig.AddInitialQuickListColumn("ClientFileName");
                    initialConfig.AddInitialQuickListColumn("CheckInDate");
                    initialConfig.AddInitialQuickListColumn("Comment");
                    initialConfig.AddInitialQuickListColumn("Thumbnail");

                    // The same configuration object is returned for every parent entity the grid
                    // asks about.
                    settings.OptionsExtensibility.GetGridConfiguration = parentEntity => initialConfig;
                }
            }
        }
    }
}
