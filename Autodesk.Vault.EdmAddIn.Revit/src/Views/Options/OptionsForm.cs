/*
 * Presents an options dialog with three tabs that edits upload and visualization settings,
 * folder-to-vault mappings, and which family search categories and parameters are shown. On the
 * Sharing tab, values flow both ways. The constructor copies the view model into the controls, the
 * control handlers write changes back, and PropertyChanged brings later view model changes into
 * the controls. Mappings are edited in a local list bound to a grid and are saved on OK only if
 * they differ from the list that was loaded. The Searching tab loads on its first Enter and caches
 * parameter rows per category. OK runs the sharing, mapping and searching steps in that order, and
 * FormClosing detaches the collection handlers that the Searching tab attached.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Drawing;
using Autodesk.Vault.EdmAddIn.Revit.Applications;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Services.Document;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.Utils.Menu;
using Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.Options;
using DevExpress.XtraGrid.Views.Card;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.Options
{
    [global::Connectivity.Common.CommonDialog.NoCancelButton]
    internal class OptionsForm : global::Connectivity.Common.CommonDialog
    {
        /// <summary>
        /// Set once by the public constructor. Every sync method reads from it, and most control
        /// handlers write to it.
        /// </summary>
        Autodesk.Vault.EdmAddIn.Revit.ViewModels.Options.ViewModel m_optionsViewModel;

        /// <summary>
        /// Waypoint name passed to RecordWaypoint in RecordOptionsForCIP.
        /// </summary>
        const string WaypointDialogInvocation = "COMMON.ADW.DIALOG_LAUNCHER_CLICK";
        /// <summary>
        /// Attribute key whose value is this form's full type name in the recorded waypoint.
        /// </summary>
        const string AttributeDialogName = "COMMON.ADW.DIALOG_LAUNCHER_NAME";
        /// <summary>
        /// Attribute keys for the upload settings. Each is paired with a view model value in
        /// RecordOptionsForCIP.
        /// </summary>
        const string AttributeDialogAlwaysSync = "RevitVault.VaultAddInAlwaysSync";
        const string AttributeDialogSyncAfterN = "RevitVault.VaultAddInSyncAfterNHrsFlag";
        const string AttributeDialogSyncAfterNHrs = "RevitVault.VaultAddInSyncAfterNHours";
        const string AttributeDialogUpdateOnClose = "RevitVault.VaultAddInUpdateOnClose";

        /// <summary>
        /// One row of the excluded-extension grid, bound through the "Extension" field.
        /// </summary>
        public class ExcludedExtension
        {
            /// <summary>
            /// The grid matches this property by its name at runtime, so renaming it breaks the
            /// binding without any compile error.
            /// </summary>
            public string Extension { get; set; }
        }

        /// <summary>
        /// One row of the mapping grid, pairing a local location with a vault location.
        /// </summary>
        public class MappingData
        {
            public MappingData(string folderLocation, string vaultLocation)
            {
                FolderLocation = folderLocation;
                VaultLocation = vaultLocation;
            }

            public string FolderLocation { get; set; }
            /// <summary>
            /// Bound by name to the read-only vault column. IsPathAlreadyMapped compares new vault
            /// paths against this value.
            /// </summary>
            public string VaultLocation { get; set; }
        }

        /// <summary>
        /// Data source of the extensions grid. It is replaced only when loaded from the view model,
        /// edited in place by the validate and delete handlers, and joined into one string on OK.
        /// </summary>
        List<OptionsForm.ExcludedExtension> _excludedExtensions;

        /// <summary>
        /// The mappings as loaded, kept for comparison by MappingsHaveChanged.
        /// </summary>
        List<KeyValuePair<string, string>> _originalMappings;
        /// <summary>
        /// Working copy bound to the mapping grid. Its indexes are used as grid row handles, and
        /// the two agree because sorting and grouping are turned off on that view.
        /// </summary>
        private List<MappingData> _mappingDataSource = new List<MappingData>();
        /// <summary>
        /// Fetched once during tab setup and handed to every MappingWizard this form creates.
        /// </summary>
        private global::Connectivity.Services.Document.Folder _rootFolder;

        /// <summary>
        /// Resolved in InitializeFolderMappingTab. It supplies the original mappings and receives
        /// the new list on OK.
        /// </summary>
        private IVaultMapping _vaultMapping;
        /// <summary>
        /// Used only for the two-way containment checks in IsPathAlreadyMapped.
        /// </summary>
        private IFileSystem _fileSystem;

        // The categories which the user has chosen to hide from the search facets.
        private SortedSet<string> _categoryFilterSettings = null;

        // Mapping of catgory names to exclude settings per-parameter.
        private ParameterFilterSettings _parameterFilterSettings = null;

        // True if initialization that is deferred until first use of the Searching tab has occurred.
        private bool _searchTabInitialized = false;

        // Mapping of parameters per category.
        SortedList<string, List<ParameterStatus>> _parametersPerCategory = null;

        // List of currently highlighted rows in the selected-facets grid.
        private int[] _highlightedRows = null;

        /// <summary>
        /// Grid row for a category. CategoryShown is bound to the category checkbox column.
        /// </summary>
        private class CategoryStatus
        {
            public CategoryStatus(FSCategory category, bool categoryShown)
            {
                Category = category;
                CategoryShown = categoryShown;
            }

            /// <summary>
            /// The category name column binds to Category.DisplayName through this property. The
            /// category is fixed once the row is built, and only CategoryShown changes.
            /// </summary>
            public FSCategory Category { get; private set; }

            public bool CategoryShown { get; set; }
        }

        /// <summary>
        /// Grid row for a search parameter. SearchParameterShown is bound to the parameter checkbox
        /// column.
        /// </summary>
        private class ParameterStatus
        {
            public ParameterStatus(FSFacetSet parameter, bool parameterShown)
            {
                SearchParameter = parameter;
                SearchParameterShown = parameterShown;
            }

            /// <summary>
            /// The parameter name column binds to SearchParameter.PropDef.DisplayName through this
            /// property.
            /// </summary>
            public FSFacetSet SearchParameter { get; private set; }

            public bool SearchParameterShown { get; set; }
        }

        private OptionsForm()
        {
            // The designer attaches the CheckedChanged and ValueChanged handlers here, so they are
            // already active when the public constructor starts copying values into the controls.
            InitializeComponent();
        }

        /// <summary>
        /// Controls are first loaded from the view model, then PropertyChanged is subscribed.
        /// During this loading the control handlers write the same values back into the view model.
        /// </summary>
        public OptionsForm(Autodesk.Vault.EdmAddIn.Revit.ViewModels.Options.ViewModel optionsViewModel) : this()
        {
            // This must be assigned before the sync calls below, because each of them reads the
            // view model.
            m_optionsViewModel = optionsViewModel;

            // Each radio button assignment here also raises its CheckedChanged handler, which
            // calls UpdateSynchUI as well as writing the flag back.
            SynchAutomaticallyCheckInAfterSyncToCentralFromViewModel();
            SynchUploadOnCloseFromViewModel();
            SynchUploadEveryNHoursOnSyncFromViewModel();
            SynchUploadEveryNHoursOnSyncHoursFromViewModel();
            // This must run after the two radio-button syncs. It derives "no automatic upload"
            // from both flags being false and overrides whatever they left.
            SynchNoAutomaticUploadFromViewModel();
            // Sets the checkbox and also enables or disables the extension grid and its label to
            // match it.
            SynchExcludeFilesWithExtensionsFromViewModel();
            // This is the only place the extension list is loaded from the view model. Later view
            // model changes to it do not reach the grid.
            SynchExcludeFilesWithExtensionsToExcludeFromViewModel();
            // With status None, this clears the for-all checkbox. Its handler then writes false
            // into CreateVisualizationFileForAll, so the next call finds the checkbox and the view
            // model already equal.
            SyncVisualizationAttachmentStatusFromViewModel();
            SyncCreateVisualizationFileForAllFromViewModel();
            // This sets the initial enabled state of the hours box, which none of the sync calls
            // do.
            UpdateSynchUI();

            // From here on, a view model change triggers a sync, and the sync's control change
            // writes back to the view model. The inequality checks in the sync methods keep that
            // round trip from repeating.
            m_optionsViewModel.PropertyChanged += m_optionsViewModel_PropertyChanged;

            // Runs for every user. It sets the move buttons from the selection, and the branch
            // below then turns them off again for non-admins.
            InitializeFolderMappingTab();

            // Non-admins get read-only category and parameter columns and cannot add or reorder
            // mappings. Admins instead have the read-only notice labels hidden.
            if( VaultConnectionMgr.Instance.IsConfigurationAdmin == false )
            {
                m_gridColumnParameterShown.OptionsColumn.ReadOnly = true;
                m_gridColumnCategoryShown.OptionsColumn.ReadOnly = true;
                // The edit and delete buttons inside the grid stay visible. Their click handlers
                // reject non-admins instead.
                _buttonCreateNewMapping.Enabled = false;
                m_mappingMoveUpButton.Enabled = false;
                m_mappingMoveDownButton.Enabled = false;
            }
            else
            {
                m_labelSearchingFacetsReadOnly.Hide();
                _labelMappingReadOnly.Hide();
            }
        }

        private void OptionsForm_FormClosing( object sender, FormClosingEventArgs e )
        {
            // Handlers were only attached if the Searching tab finished initializing. Detaching
            // here releases the form from the shared settings collections.
            if( _searchTabInitialized )
            {
                _parameterFilterSettings.GlobalHiddenParameters.CollectionChanged -= GlobalHiddenParameters_CollectionChanged;

                // These are the dictionaries InitializeCategorySettings subscribed to. Removing a
                // handler that was never attached does nothing, so any extra keys are harmless.
                foreach( KeyValuePair<string, ObservableCollectionEx<string>> pair in _parameterFilterSettings.CategoryHiddenParameters )
                {
                    pair.Value.CollectionChanged -= CategorySettings_CollectionChanged;
                }

                foreach( KeyValuePair<string, ObservableCollectionEx<string>> pair in _parameterFilterSettings.CategoryShownParameters )
                {
                    pair.Value.CollectionChanged -= CategorySettings_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// The designer gives the OK button DialogResult.OK, so the dialog closes after this
        /// handler returns unless ProcessSharingData has reset DialogResult to None.
        /// </summary>
        private void m_okButton_Click(object sender, EventArgs e)
        {
            try
            {
                // These steps run in this order. An exception in one skips the ones after it,
                // shows the error and closes the dialog.
                ProcessSharingData();
                ProcessMappings();
                ProcessSearchingData();
            }
            catch( Exception ex)
            {
                ClassFactory.Resolve<IVDF>().ShowError(ex, string.Empty);
                Close();
            }
        }
        private void m_helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        #region Handle INotifyPropertyChanged events related to Optons Model
        /// <summary>
        /// Only the listed property names are mirrored into controls. Any other name, including the
        /// extension list, is ignored here.
        /// </summary>
        private void m_optionsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Wrap everything in a trappable exception zone so we can display a nice message and close the dialog in case of error instead of letting Revit crash and burn.
            try
            {
                // Property names are matched as plain strings. If a view model property is renamed
                // without updating its case here, the matching control silently stops following
                // it.
                switch (e.PropertyName)
                {
                    case "AutomaticallyCheckInAfterSyncToCentral":
                        SynchAutomaticallyCheckInAfterSyncToCentralFromViewModel();
                        break;
                    case "UploadOnClose":
                        SynchUploadOnCloseFromViewModel();
                        break;
                    case "UploadEveryNHoursOnSync":
                        SynchUploadEveryNHoursOnSyncFromViewModel();
                        break;
                    case "UploadEveryNHoursOnSyncHours":
                        SynchUploadEveryNHoursOnSyncHoursFromViewModel();
                        break;
                    case "ExcludeFilesWithExtensions":
                        SynchExcludeFilesWithExtensionsFromViewModel();
                        break;
                    case "VisualizationAttachmentStatus":
                        SyncVisualizationAttachmentStatusFromViewModel();
                        break;
                    case "CreateVisualizationFileForAll":
                        SyncCreateVisualizationFileForAllFromViewModel();
                        break;
                }
            }
            catch( Exception ex )
            {
                ClassFactory.Resolve<IVDF>().ShowError(ex, string.Empty);
                Close();
            }
        } 
        #endregion

        #region Synch Checkin and Sync Traits
        private void SynchAutomaticallyCheckInAfterSyncToCentralFromViewModel()
        {
            // Controls are only assigned when their value differs. Assigning raises
            // CheckedChanged, which writes back to the view model and would raise PropertyChanged
            // again.
            if( m_radioButtonAlwaysUploadOnSynch.Checked != m_optionsViewModel.AutomaticallyCheckInAfterSyncToCentral )
            {
                m_radioButtonAlwaysUploadOnSynch.Checked = m_optionsViewModel.AutomaticallyCheckInAfterSyncToCentral;
            }
        }
        private void SynchUploadOnCloseFromViewModel()
        {
            if( m_uploadOnCloseCheckBox.Checked != m_optionsViewModel.UploadOnClose )
            {
                m_uploadOnCloseCheckBox.Checked = m_optionsViewModel.UploadOnClose;
            }
        }
        private void SynchUploadEveryNHoursOnSyncFromViewModel()
        {
            if( m_radioButtonUploadEveryNHours.Checked != m_optionsViewModel.UploadEveryNHoursOnSync )
            {
                m_radioButtonUploadEveryNHours.Checked = m_optionsViewModel.UploadEveryNHoursOnSync;
            }
        }
        private void SynchUploadEveryNHoursOnSyncHoursFromViewModel()
        {
            // The view model value must lie in the control's 1 to 24 range, or assigning Value
            // throws. The throw is caught by the PropertyChanged handler.
            if( m_uploadEveryNHoursOnSyncHoursuUpDown.Value != m_optionsViewModel.UploadEveryNHoursOnSyncHours )
            {
                m_uploadEveryNHoursOnSyncHoursuUpDown.Value = m_optionsViewModel.UploadEveryNHoursOnSyncHours;
            }
        }
        private void SynchNoAutomaticUploadFromViewModel()
        {
            // This isn't a data grabbing sync because we are actively setting upload traits with the radio buttons
            // and this is just overriding the otherwise state.
            // N.B. - we set both radio buttons and check boxes in mutual exclusive groups... if this is ever changed
            // to some other kind of test and set this will need revisiting.
            m_radioButtonNoAutomaticUpload.Checked = (m_optionsViewModel.AutomaticallyCheckInAfterSyncToCentral == false && m_optionsViewModel.UploadEveryNHoursOnSync == false);
        }
        #endregion

        #region Synch Excluded File Extension Traits
        private void SynchExcludeFilesWithExtensionsFromViewModel()
        {
            if( m_excludeFilesWithExtensionsCheckBox.Checked != m_optionsViewModel.ExcludeFilesWithExtensions )
            {
                m_excludeFilesWithExtensionsCheckBox.Checked = m_optionsViewModel.ExcludeFilesWithExtensions;
            }
            // The grid and its label are enabled only while exclusion is turned on.
            m_gridControlExtensions.Enabled = m_excludeFilesWithExtensionsCheckBox.Checked;
            m_labelExcludedExtensions.Enabled = m_excludeFilesWithExtensionsCheckBox.Checked;
        }

        private void SynchExcludeFilesWithExtensionsToExcludeFromViewModel()
        {
            // The grid is given a new list each time, so edits in the grid no longer reach any
            // earlier list.
            _excludedExtensions = new List<OptionsForm.ExcludedExtension>(m_optionsViewModel.FileExtensionsToExclude.Select(ext => new ExcludedExtension() { Extension = ext }));
            // ProcessSharingData iterates _excludedExtensions on OK, and the constructor call here
            // ensures the list exists by then.
            m_gridControlExtensions.DataSource = _excludedExtensions;
        }
        #endregion

        #region Synch Create Visualization File Traits
        private void SyncVisualizationAttachmentStatusFromViewModel()
        {
            // An enum value outside these three cases checks no radio. The Enabled line at the end
            // still runs from whichever radio is currently checked.
            switch (m_optionsViewModel.VisualizationAttachmentStatus)
            {
                case DwfGenerateOption.None:
                    if( m_createDwfNoneRadioButton.Checked == false )
                    {
                        // Checking the radio raises m_createDwfStatusRadioButton_CheckedChanged,
                        // which writes the same status back to the view model.
                        m_createDwfNoneRadioButton.Checked = true;
                    }
                    // When 'None' Selected we need to Disable the Create DWF check box too
                    m_createDwfForAllFileCheckBox.Checked = false;
                    break;

                case DwfGenerateOption.AttachOnJob:
                    if( m_createDwfJobRadioButton.Checked == false )
                    {
                        // AttachOnJob and AttachNow leave the for-all checkbox's checked state as
                        // it was. They only re-enable it below.
                        m_createDwfJobRadioButton.Checked = true;
                    }
                    break;

                case DwfGenerateOption.AttachNow:
                    if( m_createDwfNowRadioButton.Checked == false )
                    {
                        m_createDwfNowRadioButton.Checked = true;
                    }
                    break;
            }
            // "Create for all" is only available when visualization is not None.
            m_createDwfForAllFileCheckBox.Enabled = !m_createDwfNoneRadioButton.Checked;
        }

        private void SyncCreateVisualizationFileForAllFromViewModel()
        {
            if( m_optionsViewModel.CreateVisualizationFileForAll != m_createDwfForAllFileCheckBox.Checked )
            {
                m_createDwfForAllFileCheckBox.Checked = m_optionsViewModel.CreateVisualizationFileForAll;
            }
        }
        #endregion

        #region Sharing Tab - Event Handlers
        /// <summary>
        /// Fires both when this radio is checked and when it is cleared by another radio in the
        /// group, so the view model flag follows it in both directions.
        /// </summary>
        private void m_radioButtonAlwaysUploadOnSynch_CheckedChanged(object sender, EventArgs e)
        {
            m_optionsViewModel.AutomaticallyCheckInAfterSyncToCentral = m_radioButtonAlwaysUploadOnSynch.Checked;
            UpdateSynchUI();
        }
        private void m_radioButtonUploadEveryNHours_CheckedChanged(object sender, EventArgs e)
        {
            // The same two-way behaviour as the always-upload radio, but for the every-N-hours
            // flag.
            m_optionsViewModel.UploadEveryNHoursOnSync = m_radioButtonUploadEveryNHours.Checked;
            UpdateSynchUI();
        }
        /// <summary>
        /// No view model flag exists for this choice. It is implied when the other two radios are
        /// cleared, which the shared group box does automatically when this one is checked.
        /// </summary>
        private void m_radioButtonNoAutomaticUpload_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSynchUI();
        }
        /// <summary>
        /// Called from all three upload radio handlers and once from the constructor, so the hours
        /// box and its label follow whichever radio ends up checked.
        /// </summary>
        private void UpdateSynchUI()
        {
            // Disable and enable the number selection depending on the state of the associated checkbox.
            m_uploadEveryNHoursOnSyncHoursuUpDown.Enabled = m_radioButtonUploadEveryNHours.Checked;
            // Disable and enable the text next to the number the same way as the number.  This is just some subtle visual cueing to match the state of the numeric text box.
            m_hrsOnSyncLabel.Enabled = m_radioButtonUploadEveryNHours.Checked;
        }
        private void m_uploadOnCloseCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_optionsViewModel.UploadOnClose = m_uploadOnCloseCheckBox.Checked;
        }
        private void m_uploadEveryNHoursOnSyncHoursuUpDown_ValueChanged(object sender, EventArgs e)
        {
            // NumericUpDown holds a decimal. The designer limits it to whole numbers from 1 to 24,
            // so the cast loses nothing.
            m_optionsViewModel.UploadEveryNHoursOnSyncHours = (int)m_uploadEveryNHoursOnSyncHoursuUpDown.Value;
        }
        private void m_excludeFilesWithExtensionsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The extension grid's Enabled state is set only in
            // SynchExcludeFilesWithExtensionsFromViewModel, which runs when the view model raises
            // PropertyChanged for this property.
            m_optionsViewModel.ExcludeFilesWithExtensions = m_excludeFilesWithExtensionsCheckBox.Checked;
        }
        /// <summary>
        /// All three DWF radio buttons share this handler. It fires for the button being cleared as
        /// well as the one being set, and the checked one decides the value.
        /// </summary>
        private void m_createDwfStatusRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if ( m_createDwfNoneRadioButton.Checked )
            {
                m_optionsViewModel.VisualizationAttachmentStatus = DwfGenerateOption.None;
            }
            else if( m_createDwfJobRadioButton.Checked )
            {
                m_optionsViewModel.VisualizationAttachmentStatus = DwfGenerateOption.AttachOnJob;
            }
            else if( m_createDwfNowRadioButton.Checked )
            {
                m_optionsViewModel.VisualizationAttachmentStatus = DwfGenerateOption.AttachNow;
            }
        }
        private void m_createDwfForAllFileCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_optionsViewModel.CreateVisualizationFileForAll = m_createDwfForAllFileCheckBox.Checked;
        }
        #endregion

        /// <summary>
        /// Hands the joined extension list to the view model, refreshes the sync button and the
        /// application's sync action, then records the option values as a waypoint.
        /// </summary>
        private void ProcessSharingData()
        {
            // Set the file extensions.
            string excludedExtensions = string.Empty;
            // Iterates the grid-bound list, so rows added through the new-item row or removed with
            // the delete button are included.
            foreach( var exclude in _excludedExtensions )
            {
                // Extensions are joined with single spaces, and Trim removes the leading one.
                // ["dwf","txt"] becomes "dwf txt". An empty list gives an empty string.
                excludedExtensions += " " + exclude.Extension;
            }

            // A non-empty message means the view model rejected the list.
            string message = m_optionsViewModel.SetFileExtensionsToExclude(excludedExtensions.Trim());
            if (message != string.Empty)
            {
                Library.ShowMessage(message, Text, ButtonConfiguration.Error);
                // Resetting DialogResult keeps the dialog open, because the OK button's
                // DialogResult would otherwise close it. The rest of this method, and the later
                // Process steps, still run.
                DialogResult = DialogResult.None;
            }
            // Prepare the munged tool tip for the sync button to match updated user preferences.
            ClassFactory.Resolve<ISyncToggleBiz>().UpdateSyncButton(m_optionsViewModel.AutomaticallyCheckInAfterSyncToCentral, Applications.Application.Instance.RevitApp, !m_optionsViewModel.AutomaticallyCheckInAfterSyncToCentral);

            // Apply the stored preference to the application's sync action.
            Applications.Application.Instance.SyncAction = ClassFactory.Resolve<IAppPreferences>().AutomaticallyCheckInAfterSyncToCentral;

            // The option values are recorded with the waypoint after the sharing changes have been
            // applied.
            RecordOptionsForCIP();
        }

        /// <summary>
        /// Builds five attributes in a fixed order and passes them, together with the waypoint
        /// name, to CIPUtilities.RecordWaypoint. It runs on every OK, whether or not a setting
        /// changed.
        /// </summary>
        private void RecordOptionsForCIP()
        {
                List<global::Connectivity.Explorer.Framework.CIPService.AttributeWithValue> attributes = new List<global::Connectivity.Explorer.Framework.CIPService.AttributeWithValue>();

                // First one is Operation
                global::Connectivity.Explorer.Framework.CIPService.AttributeWithValue operation = new global::Connectivity.Explorer.Framework.CIPService.AttributeWithValue(AttributeDialogName, this.GetType().ToString(),
                    global::Connectivity.Explorer.Framework.CIPService.ValueType.CONNECTIVITY_STRING);
                // The operation attribute carries this form's full type name from
                // GetType().ToString(), tagged as a string.
                attributes.Add(operation);

                // Second one is AlwaysSync
                operation = new global::Connectivity.Explorer.Framework.CIPService.AttributeWithValue(AttributeDialogAlwaysSync, m_optionsViewModel.AutomaticallyCheckInAfterSyncToCentral,
                    global::Connectivity.Explorer.Framework.CIPService.ValueType.CONNECTIVITY_BOOLEAN);
                attributes.Add(operation);

                // Third one is Sync after n
                operation = new global::Connectivity.Explorer.Framework.CIPService.AttributeWithValue(AttributeDialogSyncAfterN, m_optionsViewModel.UploadEveryNHoursOnSync,
                     global::Connectivity.Explorer.Framework.CIPService.ValueType.CONNECTIVITY_BOOLEAN);
                attributes.Add(operation);

                // Fourth one is upload on close
                operation = new global::Connectivity.Explorer.Framework.CIPService.AttributeWithValue(AttributeDialogUpdateOnClose, m_optionsViewModel.UploadOnClose,
                    global::Connectivity.Explorer.Framework.CIPService.ValueType.CONNECTIVITY_BOOLEAN);
                attributes.Add(operation);

                // Fifth one is no of hours
                operation = new global::Connectivity.Explorer.Framework.CIPService.AttributeWithValue(AttributeDialogSyncAfterNHrs, (uint)m_optionsViewModel.UploadEveryNHoursOnSyncHours,
                     global::Connectivity.Explorer.Framework.CIPService.ValueType.CONNECTIVITY_BYTE);
                // The value added here is the hour count cast to uint and tagged as a byte type.
                // Hours set through the up-down box lie between 1 and 24.
                attributes.Add(operation);
                //Calling CIPUtility method for recordwaypoint
                Revit.Utils.CIPUtilities.Instance.RecordWaypoint(WaypointDialogInvocation, attributes);
        }

        #region Folder Mapping Tab

        /// <summary>
        /// Resolves the mapping, file system and folder services, copies the stored mappings into
        /// the grid list, and wires up selection tracking for the move buttons.
        /// </summary>
        private void InitializeFolderMappingTab()
        {
            _vaultMapping = ClassFactory.Resolve<IVaultMapping>();
            _fileSystem = ClassFactory.Resolve<IFileSystem>();

            // The vault root folder is fetched once here and reused by every wizard opened from
            // this tab.
            _rootFolder = ClassFactory.Resolve<IVaultFolder>().GetRootFolder();

            // The loaded mappings are kept unchanged so that OK can tell whether anything was
            // edited.
            _originalMappings = _vaultMapping.GetFolderMappings();
            // Each pair becomes a separate MappingData. Later edits in the grid change only
            // _mappingDataSource and leave _originalMappings exactly as loaded.
            foreach( var mappedPair in _originalMappings )
            {
                _mappingDataSource.Add(new MappingData(mappedPair.Key, mappedPair.Value));
            }
            
            _gridControlMappings.DataSource = _mappingDataSource;

            // The auto selection of the first row is annoying.  Unselect it.
            _gridViewMappings.UnselectRow(0);

            // Update the state of the UP and DOWN buttons in response to selection changes in the list.
            UpdateUpDownButtonEnabledStates();

            // Not handling PositionChanged event as a way to take other identified actions because it requires a not-bad-enough workaround at creation and Delete.

            ToolTip ttip = new ToolTip();
            ttip.SetToolTip(_buttonCreateNewMapping, Resources.Resources.CreateNewMappingButtonTooltip);

            // Subscribed after the first button update, so the handler does not run during setup.
            _gridViewMappings.SelectionChanged += _gridViewMappings_SelectionChanged;
        }
        private void _gridViewMappings_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            UpdateUpDownButtonEnabledStates();
        }

        private void m_mappingMoveUpButton_Click(object sender, EventArgs e)
        {
            MoveAllSelectedRowsUpByOnePosition();
        }
        private void m_mappingMoveDownButton_Click(object sender, EventArgs e)
        {
            MoveAllSelectedRowsDownByOnePosition();
        }

        /// <summary>
        /// Shifts each selected mapping down one slot in _mappingDataSource and moves the selection
        /// along with it. Inserting at firstindex + 1 stays in range because Down is disabled while
        /// the last row is selected.
        /// </summary>
        private void MoveAllSelectedRowsDownByOnePosition()
        {
            // Suspend grid repainting while several rows are moved. The finally block makes sure
            // EndUpdate runs even if a move throws.
            _gridViewMappings.BeginUpdate();
            try
            {
                // These are grid row handles, used directly as list indexes. The reverse loop
                // below expects them in ascending order.
                int[] selectedRows = _gridViewMappings.GetSelectedRows();
                if (selectedRows.Count() > 0)
                {

                    // Loop in reverse so there is no cascade effect.
                    // ie If we are moving rows 0, 1 and 2 down, and we loop forward we will effectively put 0 into 1, then 1 into 2 and then 2 into 3 thus incorrectly 
                    // leaving 1 in 0 and 2 in 1.
                    // Looping in reverse will mean that the rows actually move as a block down one place without cascading.

                    for (int reverseLoop = selectedRows.Count() - 1; reverseLoop >= 0; reverseLoop--)
                    {
                        // Each selected row is removed and then reinserted one place lower. Going
                        // from the highest index down, rows 0 and 1 of [A,B,C] give [A,C,B] and
                        // then [C,A,B], so the block keeps its order.
                        int firstindex = selectedRows[reverseLoop];

                        MappingData rowToMove = _mappingDataSource[firstindex];
                        _mappingDataSource.RemoveAt(firstindex);

                        _mappingDataSource.Insert(firstindex + 1, rowToMove);
                        // Select the new position before unselecting the old one. In a block move,
                        // the old index of one row is the new index of the row handled next.
                        _gridViewMappings.SelectRow(firstindex + 1);
                        _gridViewMappings.UnselectRow(firstindex);
                    }

                    // List<T> raises no change notifications, so the grid reads the reordered rows
                    // only after RefreshDataSource.
                    _gridControlMappings.RefreshDataSource();
                }
            }
            finally
            {
                _gridViewMappings.EndUpdate();
            }
        }
        /// <summary>
        /// Shifts each selected mapping up one slot. Inserting at firstindex - 1 stays at 0 or
        /// above because Up is disabled whenever row 0 is in the selection.
        /// </summary>
        private void MoveAllSelectedRowsUpByOnePosition()
        {
            // Suspend grid repainting during the moves. EndUpdate is guaranteed by the finally
            // block.
            _gridViewMappings.BeginUpdate();
            try
            {
                int[] selectedRows = _gridViewMappings.GetSelectedRows();
                if (selectedRows.Count() > 0)
                {

                    // Loop forward because the movement of rows does not cascade and affect following rows to be moved.
                    // Inserting row 1 into row 0 (on the assumption that 0 is already selected) and then as row 2 reaches the
                    // top of the move block it will be moved from 2 to 1 into the place vacated by the move of 1 to 0

                    foreach (int firstindex in selectedRows)
                    {
                        // Moving up is done in ascending index order. Rows 1 and 2 of [A,B,C] give
                        // [B,A,C] and then [B,C,A], so each row drops into the slot the previous
                        // one left.
                        MappingData rowToMove = _mappingDataSource[firstindex];
                        _mappingDataSource.RemoveAt(firstindex);

                        _mappingDataSource.Insert(firstindex - 1, rowToMove);
                        // Same select-then-unselect order as the downward move, so the selection
                        // follows the rows.
                        _gridViewMappings.SelectRow(firstindex - 1);
                        _gridViewMappings.UnselectRow(firstindex);
                    }

                    _gridControlMappings.RefreshDataSource();
                }
            }
            finally
            {
                _gridViewMappings.EndUpdate();
            }
        }

        /// <summary>
        /// Non-admins never get the move buttons. Otherwise Up is disabled when row 0 is selected,
        /// and Down is disabled when the last row is selected. Both are disabled when nothing is
        /// selected.
        /// </summary>
        private void UpdateUpDownButtonEnabledStates()
        {
            if( VaultConnectionMgr.Instance.IsConfigurationAdmin == false )
            {
                m_mappingMoveUpButton.Enabled = false;
                m_mappingMoveDownButton.Enabled = false;
                return;
            }

            // Start by enabling them and disable if the selection conditions require.
            m_mappingMoveUpButton.Enabled = true;
            m_mappingMoveDownButton.Enabled = true;

            // Nothing selected means no candidates to move.
            if (_gridViewMappings.SelectedRowsCount == 0)
            {
                m_mappingMoveUpButton.Enabled = false;
                m_mappingMoveDownButton.Enabled = false;
                return;
            }

            // When selecting a block of rows to move, the check is differnt from when selecting a single row.
            // We need to check if the zeroeth row is one of the selected set, as this means it can''t go UP anymore.
            // As a short cut we only check the highest and lowest row numbers - which is a bit of an assumption,
            // but as long as the program cannot select multiple random non-adjacent rows then this is perfectly adequate.
            int[] selectedRows = _gridViewMappings.GetSelectedRows();

            // The Up ARrow / Move up can be disabled if we have the first row amongst our selection.
            if (Enumerable.Contains(selectedRows, 0) == true)
            {
                m_mappingMoveUpButton.Enabled = false;
            }

            // The Down ARrow / Move down can be disabled if we have the last row amongst our selection.
            if (Enumerable.Contains(selectedRows, (_gridViewMappings.RowCount - 1)) == true)
            {
                m_mappingMoveDownButton.Enabled = false;
            }
        }

        /// <summary>
        /// Mappings are saved only when they differ from the loaded ones in order, count or text.
        /// </summary>
        private void ProcessMappings()
        {
            List<KeyValuePair<string, string>> newMappings = new List<KeyValuePair<string, string>>();
            foreach( var mappingItem in _mappingDataSource )
            {
                // Rows keep their current grid order, which is the order MappingsHaveChanged
                // compares position by position.
                KeyValuePair<string, string> pair = new KeyValuePair<string, string>(mappingItem.FolderLocation, mappingItem.VaultLocation);
                newMappings.Add(pair);
            }

            if( MappingsHaveChanged(newMappings) )
            {
                // SetFolderMapping receives the whole list, including rows that did not change.
                _vaultMapping.SetFolderMapping(newMappings);
            }
        }

        /// <summary>
        /// A change is detected by order as well as content. Keys and values are compared without
        /// regard to case. Reordering [X,Y] to [Y,X] counts as a change, while "C:\A" versus "c:\a"
        /// does not.
        /// </summary>
        private bool MappingsHaveChanged(List<KeyValuePair<string, string>> newMappings)
        {
            // Two null lists are equal. Exactly one null list always counts as changed.
            if( newMappings == null && _originalMappings == null )
            {
                return false;
            }
            if( newMappings == null || _originalMappings == null )
            {
                return true;
            }
            // The counts are checked first, so the loop below can index both lists at every i.
            if( newMappings.Count != _originalMappings.Count )
            {
                return true;
            }

            if( newMappings.Count > 0 )
            {
                for(int i=0; i< newMappings.Count; i++)
                {
                    var originalPair = _originalMappings[i];
                    var newPair = newMappings[i];
                    // String.Compare with ignoreCase true uses the current culture's comparison
                    // rules.
                    if(String.Compare(originalPair.Key, newPair.Key, true) != 0)
                    {
                        return true;
                    }
                    if(String.Compare(originalPair.Value, newPair.Value, true) != 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A path conflicts with a row if either path contains the other, as judged by
        /// IsContainedByFolder. mappedFolder picks which side is compared: local folders or vault
        /// folders. ignoreRowIndex skips the row being edited, so it does not conflict with itself.
        /// -1 checks every row.
        /// </summary>
        private bool IsPathAlreadyMapped(string sourcePath, bool mappedFolder, int ignoreRowIndex = -1)
        {
            bool mapped = false;
            // Returns on the first conflicting row. With an empty list, the result is false.
            for( int i = 0; i < _mappingDataSource.Count; i++ )
            {
                if( i != ignoreRowIndex )
                {
                    // When mappedFolder is true, the path is compared with FolderLocation, and
                    // when false, with VaultLocation. A local path is never compared with a vault
                    // path.
                    string existingMappedFolder = mappedFolder ? _mappingDataSource[i].FolderLocation : _mappingDataSource[i].VaultLocation;
                    // Testing both directions catches a new path that lies above an existing
                    // mapping as well as one that lies below it.
                    if( _fileSystem.IsContainedByFolder(sourcePath, existingMappedFolder ) ||
                        _fileSystem.IsContainedByFolder(existingMappedFolder, sourcePath) )
                    {
                        mapped = true;
                        break;
                    }
                }
            }
            return mapped;
        }

        private void EditMapping(int selectedRow)
        {
            // The row is read from the grid by handle but written back through _mappingDataSource
            // with the same number. The two agree because this view does not sort.
            MappingData item = _gridViewMappings.GetRow(selectedRow) as MappingData;
            MappingWizard wizard = new MappingWizard((item.FolderLocation.StartsWith(@"RSN://", StringComparison.InvariantCultureIgnoreCase) == false), item.FolderLocation, item.VaultLocation, _rootFolder);
            // The wizard is shown again after each failed validation. The loop ends when a choice
            // passes and is stored, or when the user leaves with anything but OK.
            while( System.Windows.Forms.DialogResult.OK == wizard.ShowDialog() )
            {
                // Validation of mapped folder choice
                if( IsPathAlreadyMapped(wizard.MappedFolder, true, selectedRow) )
                {
                    HandleAlreadyMappedError(wizard.MappedFolder);
                }
                // Validation of mapped vault folder choice
                else if( IsPathAlreadyMapped(wizard.VaultFolder, false, selectedRow) )
                {
                    HandleAlreadyMappedError(wizard.VaultFolder);
                }
                else
                {
                    // The existing MappingData is edited in place, so the mapping keeps its
                    // position in the list.
                    _mappingDataSource[selectedRow].FolderLocation = wizard.MappedFolder;
                    _mappingDataSource[selectedRow].VaultLocation = wizard.VaultFolder;
                    _gridControlMappings.RefreshDataSource();
                    break;
                }
                // A fresh wizard is built, seeded with the rejected choices, so the user can
                // adjust rather than start over.
                wizard = new MappingWizard(wizard.IsFileSystemMapping, wizard.MappedFolder, wizard.VaultFolder, _rootFolder);
            }
        }

        /// <summary>
        /// Formats the conflicting path into the resource message and shows it with an error button
        /// configuration. Both wizard loops call it after a failed validation.
        /// </summary>
        private void HandleAlreadyMappedError(string mappedPath)
        {
            Library.ShowMessage(string.Format(Resources.Resources.MapVaultPathAlreadyMapped, mappedPath),
                         Resources.Resources.MapVaultPathAlreadyMappedCaption,
                         ButtonConfiguration.Error);
        }

        private void DeleteMapping(int selectedRow)
        {
            // The message uses FocusedRowHandle while the removal uses selectedRow. Both callers
            // pass FocusedRowHandle, so they name the same row.
            string confirmationMessage = string.Format(Resources.Resources.MapVaultPathDeleteConfirmation, _mappingDataSource[_gridViewMappings.FocusedRowHandle].FolderLocation);
            // Only Yes removes the row. Any other answer leaves the list unchanged.
            if (Library.ShowMessage(confirmationMessage, Resources.Resources.MapVaultPathDeleteConfirmationCaption, ButtonConfiguration.YesNo) == DialogResult.Yes)
            {
                // Rows after the removed one shift down by one index. The selection is not
                // adjusted here.
                _mappingDataSource.RemoveAt(selectedRow);
                _gridControlMappings.RefreshDataSource();
            }
        }

        private void _buttonCreateNewMapping_Click(object sender, EventArgs e)
        {
            // Same retry loop as EditMapping, but no row is ignored because the mapping is new.
            MappingWizard wizard = new MappingWizard(_rootFolder);

            while ( System.Windows.Forms.DialogResult.OK == wizard.ShowDialog() )
            {
                // Validation of mapped folder choice
                if( IsPathAlreadyMapped(wizard.MappedFolder, true) )
                {
                    HandleAlreadyMappedError(wizard.MappedFolder);
                }
                // Validation of mapped vault folder choice
                else if( IsPathAlreadyMapped(wizard.VaultFolder, false) )
                {
                    HandleAlreadyMappedError(wizard.VaultFolder);
                }
                else
                {
                    // New mappings are appended at the end of the list. The move buttons can then
                    // change their position.
                    _mappingDataSource.Add(
                        new MappingData(wizard.MappedFolder, wizard.VaultFolder));
                    _gridControlMappings.RefreshDataSource();
                    break;
                }
                // IsFileSystemMapping carries the wizard's mode into the retry wizard along with
                // the rejected paths.
                wizard = new MappingWizard(wizard.IsFileSystemMapping, wizard.MappedFolder, wizard.VaultFolder, _rootFolder);
            }
        }
        
        private void _repositoryItemButtonEditEditMapping_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // A negative handle means no data row is focused. Non-admins cannot edit, even though
            // the button column is still shown.
            if (_gridViewMappings.FocusedRowHandle < 0 || VaultConnectionMgr.Instance.IsConfigurationAdmin == false )
            {
                return;
            }

            EditMapping(_gridViewMappings.FocusedRowHandle);
        }

        private void _repositoryItemButtonEditDeleteMapping_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (_gridViewMappings.FocusedRowHandle < 0 || VaultConnectionMgr.Instance.IsConfigurationAdmin == false)
            {
                return;
            }
            DeleteMapping(_gridViewMappings.FocusedRowHandle);
        }

        #endregion

        #region Searching Tab
        /// <summary>
        /// The first visit loads categories and settings. If loading throws, the flag stays false,
        /// so the next visit tries again. Meanwhile the parameter settings are replaced with an
        /// empty object.
        /// </summary>
        private void m_tabPageSearching_Enter( object sender, EventArgs e )
        {
            // The Searching tab is resource consuming to display. Rather than load it on the main-thread beofre showing the options dialog,
            // we instead delay the loading until the tab is first displayed.  This prevents Revitthe UI from hanging when the dialog is loading.
            if( _searchTabInitialized == false )
            {
                try
                {
                    // Cache parameteres per category to be displayed.
                    _parametersPerCategory = new SortedList<string, List<ParameterStatus>>();

                    // Get all categories, including those hidden by settings.
                    List<FSCategory> categories = m_optionsViewModel.GetAllFamilySearchCategories();

                    // Load family search category settings.
                    _categoryFilterSettings = m_optionsViewModel.LoadFamilySearchCategoryFilterSettings();

                    // Load family search parameter settings.
                    _parameterFilterSettings = m_optionsViewModel.LoadFamilySearchParameterFilterSettings();
                    _parameterFilterSettings.GlobalHiddenParameters.CollectionChanged += GlobalHiddenParameters_CollectionChanged;

                    // Every category gets a collection in both dictionaries, even an empty one, so
                    // the lookups and the handlers detached on closing can rely on each key
                    // existing.
                    InitializeCategorySettings(categories, _parameterFilterSettings.CategoryHiddenParameters);
                    InitializeCategorySettings(categories, _parameterFilterSettings.CategoryShownParameters);

                    // Load categories into category list.
                    List<CategoryStatus> categoryStatuses = new List<CategoryStatus>();
                    foreach( FSCategory category in categories )
                    {
                        // A category is shown unless its display name is in the hidden set.
                        CategoryStatus status = new CategoryStatus(category, _categoryFilterSettings.Contains(category.DisplayName) == false);
                        categoryStatuses.Add(status);
                    }
                    // After binding, the hidden-category notice is set from the first category. An
                    // empty list passes true, so the notice stays hidden.
                    m_gridControlSearchCategories.DataSource = categoryStatuses;

					// Set up display of message in parameters tab if a category is hidden.
					UpdateParametersInHiddenCategoryMessageState(categoryStatuses.Count > 0 ? categoryStatuses[0].CategoryShown : true);
					
                    _searchTabInitialized = true;
                }
                catch (Exception ex)
                {
                    ClassFactory.Resolve<Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.IVDF>().ShowError(ex, "Error");
                    // The empty object keeps the field non-null for code that reads it before the
                    // next retry.
                    _parameterFilterSettings = new ParameterFilterSettings();
                }
            }
        }

        /// <summary>
        /// Adds missing category keys and subscribes to every category's collection. FormClosing
        /// detaches the same handlers.
        /// </summary>
        private void InitializeCategorySettings( List<FSCategory> categories, Dictionary<string, ObservableCollectionEx<string>> categorySettings )
        {
            foreach( FSCategory category in categories )
            {
                if( categorySettings.ContainsKey(category.DisplayName) == false )
                {
                    // Keys are category display names, the same keys used by
                    // _parametersPerCategory.
                    categorySettings[category.DisplayName] = new ObservableCollectionEx<string>();
                }
                categorySettings[category.DisplayName].CollectionChanged += CategorySettings_CollectionChanged;
            }
        }

        /// <summary>
        /// Any add or remove in a category's hidden or shown list repaints the focused category,
        /// even if the change was for another category.
        /// </summary>
        private void CategorySettings_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            RepaintSelectedCategory();
        }

        /// <summary>
        /// Changes to the global hidden list can affect every category, so the focused one is
        /// repainted.
        /// </summary>
        private void GlobalHiddenParameters_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            RepaintSelectedCategory();
        }

        private void RepaintSelectedCategory()
        {
            // The parameter grid is assumed to show the focused category's cached list. Row i is
            // refreshed from position i of that list.
            FSCategory selectedCategory = ((List<CategoryStatus>)m_gridControlSearchCategories.DataSource)[m_gridViewSearchCategories.FocusedRowHandle].Category;
            if( selectedCategory == null )
            {
                return;
            }

            try
            {
                m_gridViewSearchParameters.BeginUpdate();

                for( int rowIndex = 0; rowIndex < m_gridViewSearchParameters.RowCount; rowIndex++ )
                {
                    // The shown state is recalculated from the settings, so changes from the
                    // context menu appear in the grid.
                    _parametersPerCategory[selectedCategory.DisplayName][rowIndex].SearchParameterShown = 
                        m_optionsViewModel.IsParameterShown(_parameterFilterSettings, selectedCategory, _parametersPerCategory[selectedCategory.DisplayName][rowIndex].SearchParameter);

                    m_gridViewSearchParameters.RefreshRow(rowIndex);
                }
            }
            finally
            {
                m_gridViewSearchParameters.EndUpdate();
            }
        }

        /// <summary>
        /// Builds the focused category's parameter rows on the first visit and recomputes their
        /// shown flags on later visits, then binds that cached list to the parameter grid.
        /// </summary>
        private void m_gridViewSearchCategories_FocusedRowChanged( object sender, FocusedRowChangedEventArgs e )
        {
            FSCategory selectedCategory = ((List<CategoryStatus>)m_gridControlSearchCategories.DataSource)[m_gridViewSearchCategories.FocusedRowHandle].Category;
            if( selectedCategory == null )
            {
                return;
            }

            // Add cached parameters as needed.
            if( _parametersPerCategory.ContainsKey(selectedCategory.DisplayName) == false )
            {
                // The order comes from GetSortedParametersForCategory, and the cached list keeps
                // that order.
                List<FSFacetSet> categoryParameters = m_optionsViewModel.GetSortedParametersForCategory(selectedCategory);

                _parametersPerCategory[selectedCategory.DisplayName] = new List<ParameterStatus>();
                foreach( FSFacetSet param in categoryParameters )
                {
                    _parametersPerCategory[selectedCategory.DisplayName].Add(
                        new ParameterStatus(param, m_optionsViewModel.IsParameterShown(_parameterFilterSettings, selectedCategory, param)));
                }
            }
            else
            {
                foreach( ParameterStatus status in _parametersPerCategory[selectedCategory.DisplayName] )
                {
                    // Recomputed because the settings may have changed while another category was
                    // focused.
                    status.SearchParameterShown = m_optionsViewModel.IsParameterShown(_parameterFilterSettings, selectedCategory, status.SearchParameter);
                }
            }

			// Update display of message in parameters tab if a category is hidden.
			UpdateParametersInHiddenCategoryMessageState((bool)m_gridViewSearchCategories.GetFocusedRowCellValue(m_gridColumnCategoryShown));
            // Rebinding swaps in this category's cached list. Each category keeps its own
            // ParameterStatus objects across switches.
            m_gridControlSearchParameters.DataSource = _parametersPerCategory[selectedCategory.DisplayName];
        }

        /// <summary>
        /// Shows the notice above the parameter grid only when the focused category is hidden.
        /// </summary>
        private void UpdateParametersInHiddenCategoryMessageState(bool categoryShown)
        {
            if (categoryShown)
            {
                m_labelSearchParametersInHiddenCategory.Hide();
            }
            else
            {
                m_labelSearchParametersInHiddenCategory.Show();
            }
        }

        /// <summary>
        /// Updates the hidden-category set and the focused row's flag from the in-place checkbox
        /// that was just toggled.
        /// </summary>
        private void m_repositoryItemCheckEditCategoryShown_CheckedChanged( object sender, EventArgs e )
        {
            CategoryStatus status = ((List<CategoryStatus>)m_gridControlSearchCategories.DataSource)[m_gridViewSearchCategories.FocusedRowHandle];
            if( status == null )
            {
                return;
            }
            
            // The sender is the grid's in-place CheckEdit editor, so its Checked value is the new
            // state.
            CheckEdit checkEdit = sender as CheckEdit;
            // SortedSet ignores a duplicate Add and a Remove of an absent name, so repeated
            // toggles stay consistent.
            if( checkEdit.Checked )
            {
                // For example, unchecking a category named Walls adds Walls to the hidden set, and
                // checking it again removes it.
                _categoryFilterSettings.Remove(status.Category.DisplayName);
                status.CategoryShown = true;
            }
            else
            {
                _categoryFilterSettings.Add(status.Category.DisplayName);
                status.CategoryShown = false;
            }
            
            UpdateParametersInHiddenCategoryMessageState(checkEdit.Checked);
        }

        private void m_gridControlSearchParameters_MouseDown( object sender, MouseEventArgs e )
        {
            // Non-admins get no parameter context menu.
            if( VaultConnectionMgr.Instance.IsConfigurationAdmin == false )
            {
                return;
            }
            if( e.Button == MouseButtons.Right )
            {
                // The mouse position is already relative to the grid control, which is what
                // CalcHitInfo expects.
                GridHitInfo hi = m_gridViewSearchParameters.CalcHitInfo(new Point(e.X, e.Y));
                ShowParameterSelectionMenu(hi);
            }
        }

        /// <summary>
        /// Opens the parameter context menu for the focused category, acting on the selected rows
        /// or on the clicked row alone.
        /// </summary>
        private void ShowParameterSelectionMenu( GridHitInfo hi )
        {
            FSCategory selectedCategory = (( List<CategoryStatus> )m_gridControlSearchCategories.DataSource)[ m_gridViewSearchCategories.FocusedRowHandle].Category;
            if( selectedCategory == null )
            {
                return;
            }
            
            // Only a click on a data cell opens the menu. Clicks on headers or empty space do
            // nothing.
            if( hi.HitTest == GridHitTest.RowCell )
            {
                int[] selectedRows = m_gridViewSearchParameters.GetSelectedRows();

                // Select the entire row if the user right-clicks on a row that isn't already selected
                if( Enumerable.Contains(selectedRows, hi.RowHandle) == false )
                {
                    // For example, if rows 2 and 3 are selected and row 5 is right-clicked, the
                    // menu acts on row 5 only, and rows 2 and 3 are selected again when it closes.
                    _highlightedRows = selectedRows;
                    m_gridViewSearchParameters.ClearSelection();
                    selectedRows = new int[] { hi.RowHandle };
                    m_gridViewSearchParameters.SelectRow(hi.RowHandle);
                }

                List<FSFacetSet> searchParameters = new List<FSFacetSet>();
                // If the clicked row was already selected, every selected row is passed, and
                // _highlightedRows stays null so nothing is restored on close.
                foreach( int index in selectedRows )
                {
                    // Grid row handles are resolved to their bound parameter rows, so sorting does
                    // not affect which parameter is used.
                    searchParameters.Add(((ParameterStatus)m_gridViewSearchParameters.GetRow(index)).SearchParameter);
                }
                
                // The menu receives the grid view, the view model, the shared settings object, the
                // focused category, the chosen parameters, and the two handlers below for its
                // select and clear actions.
                ParameterSelectionMenu menu = new ParameterSelectionMenu(
                    m_gridViewSearchParameters,
                    m_optionsViewModel,
                    _parameterFilterSettings,
                    selectedCategory, 
                    searchParameters,
                    SelectAllParametersHandler,
                    ClearAllParametersHandler);
                // A new menu object is built on each right-click, and CloseUp is attached to that
                // instance.
                menu.CloseUp += menu_CloseUp;
                menu.Init(hi);
                menu.Show(hi.HitPoint);
            }
        }

        private void menu_CloseUp( object sender, EventArgs e )
        {
            // Restores the selection that was replaced for the menu. Null means there is nothing
            // to restore.
            if( _highlightedRows != null )
            {
                // Clearing first drops the single row that was selected for the menu.
                m_gridViewSearchParameters.ClearSelection();
                foreach( int selectedRow in _highlightedRows )
                {
                    m_gridViewSearchParameters.SelectRow(selectedRow);
                }
            }
            _highlightedRows = null;
        }

        private void SelectAllParametersHandler( object sender, EventArgs e )
        {
            // Clearing the saved selection stops the menu's close from undoing Select All. Clear
            // All does the same.
            _highlightedRows = null;
            m_gridViewSearchParameters.SelectAll();
        }

        private void ClearAllParametersHandler( object sender, EventArgs e )
        {
            _highlightedRows = null;
            m_gridViewSearchParameters.ClearSelection();
        }

        private void ProcessSearchingData()
        {
            // Only configuration admins save search settings, and only once the Searching tab has
            // finished loading them.
            if( VaultConnectionMgr.Instance.IsConfigurationAdmin && _searchTabInitialized )
            {
                if( _categoryFilterSettings != null )
                {
                    // The settings are saved on every OK that passes the check above, whether or
                    // not anything was changed.
                    m_optionsViewModel.SaveFamilySearchCategoryFilterSettings(_categoryFilterSettings);
                }

                if( _parameterFilterSettings != null )
                {
                    m_optionsViewModel.SaveFamilySearchParameterFilterSettings(_parameterFilterSettings);
                }
            }
        }

        /// <summary>
        /// Applies the edited parameter checkbox, through the view model, to each selected
        /// parameter row of the focused category.
        /// </summary>
        private void m_repositoryItemCheckEdit_CheckedChanged( object sender, EventArgs e )
        {
            FSCategory selectedCategory = (( List<CategoryStatus> )m_gridControlSearchCategories.DataSource)[ m_gridViewSearchCategories.FocusedRowHandle].Category;
            if( selectedCategory == null )
            {
                return;
            }
            
            // MultiSelect is on for this view. The clicked row is affected only if it is part of
            // the selection.
            int[] selectedRows = m_gridViewSearchParameters.GetSelectedRows();

            foreach( int index in selectedRows )
            {
                // The checked state of the edited cell is applied to every selected parameter row,
                // not just the clicked one.
                if( ( sender as CheckEdit ).Checked )
                {
                    m_optionsViewModel.ShowParameter(_parameterFilterSettings, selectedCategory, ((ParameterStatus)m_gridViewSearchParameters.GetRow(index)).SearchParameter);
                }
                else
                {
                    m_optionsViewModel.HideParameter(_parameterFilterSettings, selectedCategory, ((ParameterStatus)m_gridViewSearchParameters.GetRow(index)).SearchParameter);
                }
            }
        }
        #endregion
        #region Sharing Tab Extensions Grid Event Handlers
        private void m_repositoryItemButtonEditDeleteExtension_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Negative handles, such as the new-item row at the bottom of the grid, are ignored.
            if (m_gridViewExtensions.FocusedRowHandle < 0)
            {
                return;
            }
            // The focused row handle is used directly as the index into _excludedExtensions.
            _excludedExtensions.RemoveAt(m_gridViewExtensions.FocusedRowHandle);
            m_gridControlExtensions.RefreshDataSource();
        }

        /// <summary>
        /// Copies a committed cell value into _excludedExtensions. It appends a row when no data
        /// row is focused and otherwise overwrites the focused row.
        /// </summary>
        private void m_gridViewExtensions_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            if( e.Value == null)
            {
                return;
            }
            // Need to catch the final extra 'Null Extension' pass with a Return to avoid duplicating the last row still in focus.
            if(_excludedExtensions.Count > 0 && String.Compare(_excludedExtensions[_excludedExtensions.Count-1].Extension,(string)e.Value,false) == 0)
            {
                return;
            }
            //To Enter Newly added Entry
            if (m_gridViewExtensions.FocusedRowHandle < 0)
            {
                _excludedExtensions.Add(new ExcludedExtension() { Extension = (string)e.Value });
            }
            else
            {
                // The focused handle is used as the index into the list, and the value is cast to
                // string.
                _excludedExtensions[m_gridViewExtensions.FocusedRowHandle].Extension = (string)e.Value;
            }
            m_gridControlExtensions.RefreshDataSource();
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent never assigns components, so it stays null and only the base class
        /// disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls from the form's resources and attaches every event
        /// handler that the code above relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            this.m_vizStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.m_createDwfForAllFileCheckBox = new System.Windows.Forms.CheckBox();
            this.m_createDwfNowRadioButton = new System.Windows.Forms.RadioButton();
            this.m_createDwfJobRadioButton = new System.Windows.Forms.RadioButton();
            this.m_createDwfNoneRadioButton = new System.Windows.Forms.RadioButton();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_radioButtonNoAutomaticUpload = new System.Windows.Forms.RadioButton();
            this.m_radioButtonUploadEveryNHours = new System.Windows.Forms.RadioButton();
            this.m_radioButtonAlwaysUploadOnSynch = new System.Windows.Forms.RadioButton();
            this.m_hrsOnSyncLabel = new System.Windows.Forms.Label();
            this.m_uploadEveryNHoursOnSyncHoursuUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_uploadOnCloseCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.m_gridControlExtensions = new DevExpress.XtraGrid.GridControl();
            this.m_gridViewExtensions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_gridColumnExtension = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gridColumnDeleteExtension = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_repositoryItemButtonEditDeleteExtension = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.m_labelExcludedExtensions = new System.Windows.Forms.Label();
            this.m_excludeFilesWithExtensionsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_vaultOptionsTabControl = new System.Windows.Forms.TabControl();
            this.m_tabPageSharing = new System.Windows.Forms.TabPage();
            this.m_tabPageMapping = new System.Windows.Forms.TabPage();
            this.m_mappingPanel = new System.Windows.Forms.Panel();
            this.m_mappingTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._gridControlMappings = new DevExpress.XtraGrid.GridControl();
            this._gridViewMappings = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._gridColumnFolderLocation = new DevExpress.XtraGrid.Columns.GridColumn();
            this._gridColumnVaultLocation = new DevExpress.XtraGrid.Columns.GridColumn();
            this._gridColumnEditMapping = new DevExpress.XtraGrid.Columns.GridColumn();
            this._repositoryItemButtonEditEditMapping = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this._gridColumnDeleteMapping = new DevExpress.XtraGrid.Columns.GridColumn();
            this._repositoryItemButtonEditDeleteMapping = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_mappingButtonsPanel = new System.Windows.Forms.Panel();
            this._buttonCreateNewMapping = new System.Windows.Forms.Button();
            this.m_mappingMoveUpButton = new System.Windows.Forms.Button();
            this.m_mappingMoveDownButton = new System.Windows.Forms.Button();
            this._labelMappingReadOnly = new System.Windows.Forms.Label();
            this.m_tabPageSearching = new System.Windows.Forms.TabPage();
            this.m_tableLayoutPanelAllSearching = new System.Windows.Forms.TableLayoutPanel();
            this.m_labelSearchingInstructions = new System.Windows.Forms.Label();
            this.m_splitContainerSearch = new System.Windows.Forms.SplitContainer();
            this.m_gridControlSearchCategories = new DevExpress.XtraGrid.GridControl();
            this.m_gridViewSearchCategories = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_gridColumnCategoryName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gridColumnCategoryShown = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_repositoryItemCheckEditCategoryShown = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.m_tableLayoutPanelSearchParameterSettings = new System.Windows.Forms.TableLayoutPanel();
            this.m_gridControlSearchParameters = new DevExpress.XtraGrid.GridControl();
            this.m_gridViewSearchParameters = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_gridColumnParameter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gridColumnParameterShown = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.m_labelSearchParametersInHiddenCategory = new System.Windows.Forms.Label();
            this.m_labelSearchingFacetsReadOnly = new System.Windows.Forms.Label();
            this.m_vizStatusGroupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_uploadEveryNHoursOnSyncHoursuUpDown)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControlExtensions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewExtensions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemButtonEditDeleteExtension)).BeginInit();
            this.m_vaultOptionsTabControl.SuspendLayout();
            this.m_tabPageSharing.SuspendLayout();
            this.m_tabPageMapping.SuspendLayout();
            this.m_mappingPanel.SuspendLayout();
            this.m_mappingTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridControlMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridViewMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemButtonEditEditMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemButtonEditDeleteMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.m_mappingButtonsPanel.SuspendLayout();
            this.m_tabPageSearching.SuspendLayout();
            this.m_tableLayoutPanelAllSearching.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerSearch)).BeginInit();
            this.m_splitContainerSearch.Panel1.SuspendLayout();
            this.m_splitContainerSearch.Panel2.SuspendLayout();
            this.m_splitContainerSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControlSearchCategories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewSearchCategories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemCheckEditCategoryShown)).BeginInit();
            this.m_tableLayoutPanelSearchParameterSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControlSearchParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewSearchParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemCheckEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // m_vizStatusGroupBox
            // 
            resources.ApplyResources(this.m_vizStatusGroupBox, "m_vizStatusGroupBox");
            this.m_vizStatusGroupBox.Controls.Add(this.m_createDwfForAllFileCheckBox);
            this.m_vizStatusGroupBox.Controls.Add(this.m_createDwfNowRadioButton);
            this.m_vizStatusGroupBox.Controls.Add(this.m_createDwfJobRadioButton);
            this.m_vizStatusGroupBox.Controls.Add(this.m_createDwfNoneRadioButton);
            this.m_vizStatusGroupBox.Name = "m_vizStatusGroupBox";
            this.m_vizStatusGroupBox.TabStop = false;
            // 
            // m_createDwfForAllFileCheckBox
            // 
            resources.ApplyResources(this.m_createDwfForAllFileCheckBox, "m_createDwfForAllFileCheckBox");
            this.m_createDwfForAllFileCheckBox.Name = "m_createDwfForAllFileCheckBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_createDwfForAllFileCheckBox, ((bool)(resources.GetObject("m_createDwfForAllFileCheckBox.ShowHelp"))));
            this.m_createDwfForAllFileCheckBox.UseVisualStyleBackColor = true;
            this.m_createDwfForAllFileCheckBox.CheckedChanged += new System.EventHandler(this.m_createDwfForAllFileCheckBox_CheckedChanged);
            // 
            // m_createDwfNowRadioButton
            // 
            resources.ApplyResources(this.m_createDwfNowRadioButton, "m_createDwfNowRadioButton");
            this.m_createDwfNowRadioButton.Name = "m_createDwfNowRadioButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_createDwfNowRadioButton, ((bool)(resources.GetObject("m_createDwfNowRadioButton.ShowHelp"))));
            this.m_createDwfNowRadioButton.TabStop = true;
            this.m_createDwfNowRadioButton.UseVisualStyleBackColor = true;
            this.m_createDwfNowRadioButton.CheckedChanged += new System.EventHandler(this.m_createDwfStatusRadioButton_CheckedChanged);
            // 
            // m_createDwfJobRadioButton
            // 
            resources.ApplyResources(this.m_createDwfJobRadioButton, "m_createDwfJobRadioButton");
            this.m_createDwfJobRadioButton.Name = "m_createDwfJobRadioButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_createDwfJobRadioButton, ((bool)(resources.GetObject("m_createDwfJobRadioButton.ShowHelp"))));
            this.m_createDwfJobRadioButton.TabStop = true;
            this.m_createDwfJobRadioButton.UseVisualStyleBackColor = true;
            this.m_createDwfJobRadioButton.CheckedChanged += new System.EventHandler(this.m_createDwfStatusRadioButton_CheckedChanged);
            // 
            // m_createDwfNoneRadioButton
            // 
            resources.ApplyResources(this.m_createDwfNoneRadioButton, "m_createDwfNoneRadioButton");
            this.m_createDwfNoneRadioButton.Name = "m_createDwfNoneRadioButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_createDwfNoneRadioButton, ((bool)(resources.GetObject("m_createDwfNoneRadioButton.ShowHelp"))));
            this.m_createDwfNoneRadioButton.TabStop = true;
            this.m_createDwfNoneRadioButton.UseVisualStyleBackColor = true;
            this.m_createDwfNoneRadioButton.CheckedChanged += new System.EventHandler(this.m_createDwfStatusRadioButton_CheckedChanged);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.UseVisualStyleBackColor = true;
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.m_radioButtonNoAutomaticUpload);
            this.groupBox2.Controls.Add(this.m_radioButtonUploadEveryNHours);
            this.groupBox2.Controls.Add(this.m_radioButtonAlwaysUploadOnSynch);
            this.groupBox2.Controls.Add(this.m_hrsOnSyncLabel);
            this.groupBox2.Controls.Add(this.m_uploadEveryNHoursOnSyncHoursuUpDown);
            this.groupBox2.Controls.Add(this.m_uploadOnCloseCheckBox);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // m_radioButtonNoAutomaticUpload
            // 
            resources.ApplyResources(this.m_radioButtonNoAutomaticUpload, "m_radioButtonNoAutomaticUpload");
            this.m_radioButtonNoAutomaticUpload.Name = "m_radioButtonNoAutomaticUpload";
            this.m_radioButtonNoAutomaticUpload.TabStop = true;
            this.m_radioButtonNoAutomaticUpload.UseVisualStyleBackColor = true;
            this.m_radioButtonNoAutomaticUpload.CheckedChanged += new System.EventHandler(this.m_radioButtonNoAutomaticUpload_CheckedChanged);
            // 
            // m_radioButtonUploadEveryNHours
            // 
            resources.ApplyResources(this.m_radioButtonUploadEveryNHours, "m_radioButtonUploadEveryNHours");
            this.m_radioButtonUploadEveryNHours.Name = "m_radioButtonUploadEveryNHours";
            this.m_radioButtonUploadEveryNHours.TabStop = true;
            this.m_radioButtonUploadEveryNHours.UseVisualStyleBackColor = true;
            this.m_radioButtonUploadEveryNHours.CheckedChanged += new System.EventHandler(this.m_radioButtonUploadEveryNHours_CheckedChanged);
            // 
            // m_radioButtonAlwaysUploadOnSynch
            // 
            resources.ApplyResources(this.m_radioButtonAlwaysUploadOnSynch, "m_radioButtonAlwaysUploadOnSynch");
            this.m_radioButtonAlwaysUploadOnSynch.Name = "m_radioButtonAlwaysUploadOnSynch";
            this.m_radioButtonAlwaysUploadOnSynch.TabStop = true;
            this.m_radioButtonAlwaysUploadOnSynch.UseVisualStyleBackColor = true;
            this.m_radioButtonAlwaysUploadOnSynch.CheckedChanged += new System.EventHandler(this.m_radioButtonAlwaysUploadOnSynch_CheckedChanged);
            // 
            // m_hrsOnSyncLabel
            // 
            resources.ApplyResources(this.m_hrsOnSyncLabel, "m_hrsOnSyncLabel");
            this.m_hrsOnSyncLabel.Name = "m_hrsOnSyncLabel";
            // 
            // m_uploadEveryNHoursOnSyncHoursuUpDown
            // 
            resources.ApplyResources(this.m_uploadEveryNHoursOnSyncHoursuUpDown, "m_uploadEveryNHoursOnSyncHoursuUpDown");
            this.m_uploadEveryNHoursOnSyncHoursuUpDown.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
            this.m_uploadEveryNHoursOnSyncHoursuUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_uploadEveryNHoursOnSyncHoursuUpDown.Name = "m_uploadEveryNHoursOnSyncHoursuUpDown";
            this.m_uploadEveryNHoursOnSyncHoursuUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_uploadEveryNHoursOnSyncHoursuUpDown.ValueChanged += new System.EventHandler(this.m_uploadEveryNHoursOnSyncHoursuUpDown_ValueChanged);
            // 
            // m_uploadOnCloseCheckBox
            // 
            resources.ApplyResources(this.m_uploadOnCloseCheckBox, "m_uploadOnCloseCheckBox");
            this.m_uploadOnCloseCheckBox.Name = "m_uploadOnCloseCheckBox";
            this.m_uploadOnCloseCheckBox.UseVisualStyleBackColor = true;
            this.m_uploadOnCloseCheckBox.CheckedChanged += new System.EventHandler(this.m_uploadOnCloseCheckBox_CheckedChanged);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.m_gridControlExtensions);
            this.groupBox3.Controls.Add(this.m_labelExcludedExtensions);
            this.groupBox3.Controls.Add(this.m_excludeFilesWithExtensionsCheckBox);
            this.groupBox3.Name = "groupBox3";
            this.m_helpProviderDialog.SetShowHelp(this.groupBox3, ((bool)(resources.GetObject("groupBox3.ShowHelp"))));
            this.groupBox3.TabStop = false;
            // 
            // m_gridControlExtensions
            // 
            resources.ApplyResources(this.m_gridControlExtensions, "m_gridControlExtensions");
            this.m_gridControlExtensions.MainView = this.m_gridViewExtensions;
            this.m_gridControlExtensions.Name = "m_gridControlExtensions";
            this.m_gridControlExtensions.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_repositoryItemButtonEditDeleteExtension});
            this.m_gridControlExtensions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewExtensions});
            // 
            // m_gridViewExtensions
            // 
            this.m_gridViewExtensions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_gridColumnExtension,
            this.m_gridColumnDeleteExtension});
            this.m_gridViewExtensions.GridControl = this.m_gridControlExtensions;
            this.m_gridViewExtensions.Name = "m_gridViewExtensions";
            this.m_gridViewExtensions.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridViewExtensions.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridViewExtensions.OptionsCustomization.AllowColumnMoving = false;
            this.m_gridViewExtensions.OptionsCustomization.AllowGroup = false;
            this.m_gridViewExtensions.OptionsCustomization.AllowQuickHideColumns = false;
            this.m_gridViewExtensions.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_gridViewExtensions.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.m_gridViewExtensions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.m_gridViewExtensions.OptionsView.ShowColumnHeaders = false;
            this.m_gridViewExtensions.OptionsView.ShowGroupPanel = false;
            this.m_gridViewExtensions.OptionsView.ShowIndicator = false;
            this.m_gridViewExtensions.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.m_gridViewExtensions.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.m_gridViewExtensions_ValidatingEditor);
            // 
            // m_gridColumnExtension
            // 
            this.m_gridColumnExtension.FieldName = "Extension";
            this.m_gridColumnExtension.Name = "m_gridColumnExtension";
            this.m_gridColumnExtension.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridColumnExtension.OptionsColumn.AllowMove = false;
            this.m_gridColumnExtension.OptionsColumn.AllowShowHide = false;
            this.m_gridColumnExtension.OptionsColumn.ShowCaption = false;
            resources.ApplyResources(this.m_gridColumnExtension, "m_gridColumnExtension");
            // 
            // m_gridColumnDeleteExtension
            // 
            this.m_gridColumnDeleteExtension.ColumnEdit = this.m_repositoryItemButtonEditDeleteExtension;
            resources.ApplyResources(this.m_gridColumnDeleteExtension, "m_gridColumnDeleteExtension");
            this.m_gridColumnDeleteExtension.Name = "m_gridColumnDeleteExtension";
            this.m_gridColumnDeleteExtension.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridColumnDeleteExtension.OptionsColumn.AllowMove = false;
            this.m_gridColumnDeleteExtension.OptionsColumn.AllowShowHide = false;
            this.m_gridColumnDeleteExtension.OptionsColumn.AllowSize = false;
            this.m_gridColumnDeleteExtension.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridColumnDeleteExtension.OptionsColumn.FixedWidth = true;
            this.m_gridColumnDeleteExtension.OptionsColumn.ReadOnly = true;
            this.m_gridColumnDeleteExtension.OptionsColumn.ShowCaption = false;
            this.m_gridColumnDeleteExtension.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // m_repositoryItemButtonEditDeleteExtension
            // 
            resources.ApplyResources(this.m_repositoryItemButtonEditDeleteExtension, "m_repositoryItemButtonEditDeleteExtension");
            this.m_repositoryItemButtonEditDeleteExtension.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_repositoryItemButtonEditDeleteExtension.Buttons"))), resources.GetString("m_repositoryItemButtonEditDeleteExtension.Buttons1"), ((int)(resources.GetObject("m_repositoryItemButtonEditDeleteExtension.Buttons2"))), ((bool)(resources.GetObject("m_repositoryItemButtonEditDeleteExtension.Buttons3"))), ((bool)(resources.GetObject("m_repositoryItemButtonEditDeleteExtension.Buttons4"))), ((bool)(resources.GetObject("m_repositoryItemButtonEditDeleteExtension.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("m_repositoryItemButtonEditDeleteExtension.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("m_repositoryItemButtonEditDeleteExtension.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("m_repositoryItemButtonEditDeleteExtension.Buttons8"), resources.GetObject("m_repositoryItemButtonEditDeleteExtension.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("m_repositoryItemButtonEditDeleteExtension.Buttons10"))), ((bool)(resources.GetObject("m_repositoryItemButtonEditDeleteExtension.Buttons11"))))});
            this.m_repositoryItemButtonEditDeleteExtension.Name = "m_repositoryItemButtonEditDeleteExtension";
            this.m_repositoryItemButtonEditDeleteExtension.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.m_repositoryItemButtonEditDeleteExtension.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_repositoryItemButtonEditDeleteExtension_ButtonClick);
            // 
            // m_labelExcludedExtensions
            // 
            resources.ApplyResources(this.m_labelExcludedExtensions, "m_labelExcludedExtensions");
            this.m_labelExcludedExtensions.Name = "m_labelExcludedExtensions";
            // 
            // m_excludeFilesWithExtensionsCheckBox
            // 
            resources.ApplyResources(this.m_excludeFilesWithExtensionsCheckBox, "m_excludeFilesWithExtensionsCheckBox");
            this.m_excludeFilesWithExtensionsCheckBox.Name = "m_excludeFilesWithExtensionsCheckBox";
            this.m_excludeFilesWithExtensionsCheckBox.UseVisualStyleBackColor = true;
            this.m_excludeFilesWithExtensionsCheckBox.CheckedChanged += new System.EventHandler(this.m_excludeFilesWithExtensionsCheckBox_CheckedChanged);
            // 
            // m_vaultOptionsTabControl
            // 
            resources.ApplyResources(this.m_vaultOptionsTabControl, "m_vaultOptionsTabControl");
            this.m_vaultOptionsTabControl.Controls.Add(this.m_tabPageSharing);
            this.m_vaultOptionsTabControl.Controls.Add(this.m_tabPageMapping);
            this.m_vaultOptionsTabControl.Controls.Add(this.m_tabPageSearching);
            this.m_vaultOptionsTabControl.Name = "m_vaultOptionsTabControl";
            this.m_vaultOptionsTabControl.SelectedIndex = 0;
            this.m_helpProviderDialog.SetShowHelp(this.m_vaultOptionsTabControl, ((bool)(resources.GetObject("m_vaultOptionsTabControl.ShowHelp"))));
            this.m_vaultOptionsTabControl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            // 
            // m_tabPageSharing
            // 
            this.m_tabPageSharing.Controls.Add(this.groupBox2);
            this.m_tabPageSharing.Controls.Add(this.groupBox3);
            this.m_tabPageSharing.Controls.Add(this.m_vizStatusGroupBox);
            resources.ApplyResources(this.m_tabPageSharing, "m_tabPageSharing");
            this.m_tabPageSharing.Name = "m_tabPageSharing";
            this.m_tabPageSharing.UseVisualStyleBackColor = true;
            // 
            // m_tabPageMapping
            // 
            this.m_tabPageMapping.Controls.Add(this.m_mappingPanel);
            resources.ApplyResources(this.m_tabPageMapping, "m_tabPageMapping");
            this.m_tabPageMapping.Name = "m_tabPageMapping";
            this.m_tabPageMapping.UseVisualStyleBackColor = true;
            // 
            // m_mappingPanel
            // 
            this.m_mappingPanel.Controls.Add(this.m_mappingTableLayoutPanel);
            resources.ApplyResources(this.m_mappingPanel, "m_mappingPanel");
            this.m_mappingPanel.Name = "m_mappingPanel";
            // 
            // m_mappingTableLayoutPanel
            // 
            resources.ApplyResources(this.m_mappingTableLayoutPanel, "m_mappingTableLayoutPanel");
            this.m_mappingTableLayoutPanel.Controls.Add(this._gridControlMappings, 0, 1);
            this.m_mappingTableLayoutPanel.Controls.Add(this.m_mappingButtonsPanel, 0, 2);
            this.m_mappingTableLayoutPanel.Controls.Add(this._labelMappingReadOnly, 0, 0);
            this.m_mappingTableLayoutPanel.Name = "m_mappingTableLayoutPanel";
            // 
            // _gridControlMappings
            // 
            resources.ApplyResources(this._gridControlMappings, "_gridControlMappings");
            this._gridControlMappings.MainView = this._gridViewMappings;
            this._gridControlMappings.Name = "_gridControlMappings";
            this._gridControlMappings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._repositoryItemButtonEditEditMapping,
            this._repositoryItemButtonEditDeleteMapping});
            this.m_helpProviderDialog.SetShowHelp(this._gridControlMappings, ((bool)(resources.GetObject("_gridControlMappings.ShowHelp"))));
            this._gridControlMappings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gridViewMappings,
            this.gridView1});
            // 
            // _gridViewMappings
            // 
            this._gridViewMappings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._gridColumnFolderLocation,
            this._gridColumnVaultLocation,
            this._gridColumnEditMapping,
            this._gridColumnDeleteMapping});
            this._gridViewMappings.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this._gridViewMappings.GridControl = this._gridControlMappings;
            this._gridViewMappings.Name = "_gridViewMappings";
            this._gridViewMappings.OptionsCustomization.AllowColumnMoving = false;
            this._gridViewMappings.OptionsCustomization.AllowGroup = false;
            this._gridViewMappings.OptionsCustomization.AllowSort = false;
            this._gridViewMappings.OptionsMenu.EnableColumnMenu = false;
            this._gridViewMappings.OptionsMenu.EnableFooterMenu = false;
            this._gridViewMappings.OptionsMenu.EnableGroupPanelMenu = false;
            this._gridViewMappings.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._gridViewMappings.OptionsSelection.MultiSelect = true;
            this._gridViewMappings.OptionsSelection.UseIndicatorForSelection = false;
            this._gridViewMappings.OptionsView.ShowGroupPanel = false;
            this._gridViewMappings.OptionsView.ShowIndicator = false;
            // 
            // _gridColumnFolderLocation
            // 
            resources.ApplyResources(this._gridColumnFolderLocation, "_gridColumnFolderLocation");
            this._gridColumnFolderLocation.FieldName = "FolderLocation";
            this._gridColumnFolderLocation.Name = "_gridColumnFolderLocation";
            this._gridColumnFolderLocation.OptionsColumn.AllowEdit = false;
            this._gridColumnFolderLocation.OptionsColumn.AllowMove = false;
            this._gridColumnFolderLocation.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this._gridColumnFolderLocation.OptionsColumn.ReadOnly = true;
            // 
            // _gridColumnVaultLocation
            // 
            resources.ApplyResources(this._gridColumnVaultLocation, "_gridColumnVaultLocation");
            this._gridColumnVaultLocation.FieldName = "VaultLocation";
            this._gridColumnVaultLocation.Name = "_gridColumnVaultLocation";
            this._gridColumnVaultLocation.OptionsColumn.AllowEdit = false;
            this._gridColumnVaultLocation.OptionsColumn.AllowMove = false;
            this._gridColumnVaultLocation.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this._gridColumnVaultLocation.OptionsColumn.ReadOnly = true;
            // 
            // _gridColumnEditMapping
            // 
            this._gridColumnEditMapping.ColumnEdit = this._repositoryItemButtonEditEditMapping;
            this._gridColumnEditMapping.Name = "_gridColumnEditMapping";
            this._gridColumnEditMapping.OptionsColumn.AllowMove = false;
            this._gridColumnEditMapping.OptionsColumn.AllowSize = false;
            this._gridColumnEditMapping.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this._gridColumnEditMapping.OptionsColumn.FixedWidth = true;
            this._gridColumnEditMapping.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            resources.ApplyResources(this._gridColumnEditMapping, "_gridColumnEditMapping");
            // 
            // _repositoryItemButtonEditEditMapping
            // 
            resources.ApplyResources(this._repositoryItemButtonEditEditMapping, "_repositoryItemButtonEditEditMapping");
            this._repositoryItemButtonEditEditMapping.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_repositoryItemButtonEditEditMapping.Buttons"))), resources.GetString("_repositoryItemButtonEditEditMapping.Buttons1"), ((int)(resources.GetObject("_repositoryItemButtonEditEditMapping.Buttons2"))), ((bool)(resources.GetObject("_repositoryItemButtonEditEditMapping.Buttons3"))), ((bool)(resources.GetObject("_repositoryItemButtonEditEditMapping.Buttons4"))), ((bool)(resources.GetObject("_repositoryItemButtonEditEditMapping.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("_repositoryItemButtonEditEditMapping.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("_repositoryItemButtonEditEditMapping.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString("_repositoryItemButtonEditEditMapping.Buttons8"), resources.GetObject("_repositoryItemButtonEditEditMapping.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("_repositoryItemButtonEditEditMapping.Buttons10"))), ((bool)(resources.GetObject("_repositoryItemButtonEditEditMapping.Buttons11"))))});
            this._repositoryItemButtonEditEditMapping.Name = "_repositoryItemButtonEditEditMapping";
            this._repositoryItemButtonEditEditMapping.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this._repositoryItemButtonEditEditMapping.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this._repositoryItemButtonEditEditMapping_ButtonClick);
            // 
            // _gridColumnDeleteMapping
            // 
            this._gridColumnDeleteMapping.ColumnEdit = this._repositoryItemButtonEditDeleteMapping;
            this._gridColumnDeleteMapping.Name = "_gridColumnDeleteMapping";
            this._gridColumnDeleteMapping.OptionsColumn.AllowMove = false;
            this._gridColumnDeleteMapping.OptionsColumn.AllowSize = false;
            this._gridColumnDeleteMapping.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this._gridColumnDeleteMapping.OptionsColumn.FixedWidth = true;
            this._gridColumnDeleteMapping.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            resources.ApplyResources(this._gridColumnDeleteMapping, "_gridColumnDeleteMapping");
            // 
            // _repositoryItemButtonEditDeleteMapping
            // 
            this._repositoryItemButtonEditDeleteMapping.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_repositoryItemButtonEditDeleteMapping.Buttons"))), resources.GetString("_repositoryItemButtonEditDeleteMapping.Buttons1"), ((int)(resources.GetObject("_repositoryItemButtonEditDeleteMapping.Buttons2"))), ((bool)(resources.GetObject("_repositoryItemButtonEditDeleteMapping.Buttons3"))), ((bool)(resources.GetObject("_repositoryItemButtonEditDeleteMapping.Buttons4"))), ((bool)(resources.GetObject("_repositoryItemButtonEditDeleteMapping.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("_repositoryItemButtonEditDeleteMapping.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("_repositoryItemButtonEditDeleteMapping.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, resources.GetString("_repositoryItemButtonEditDeleteMapping.Buttons8"), resources.GetObject("_repositoryItemButtonEditDeleteMapping.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("_repositoryItemButtonEditDeleteMapping.Buttons10"))), ((bool)(resources.GetObject("_repositoryItemButtonEditDeleteMapping.Buttons11"))))});
            this._repositoryItemButtonEditDeleteMapping.Name = "_repositoryItemButtonEditDeleteMapping";
            this._repositoryItemButtonEditDeleteMapping.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this._repositoryItemButtonEditDeleteMapping.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this._repositoryItemButtonEditDeleteMapping_ButtonClick);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this._gridControlMappings;
            this.gridView1.Name = "gridView1";
            // 
            // m_mappingButtonsPanel
            // 
            this.m_mappingButtonsPanel.Controls.Add(this._buttonCreateNewMapping);
            this.m_mappingButtonsPanel.Controls.Add(this.m_mappingMoveUpButton);
            this.m_mappingButtonsPanel.Controls.Add(this.m_mappingMoveDownButton);
            resources.ApplyResources(this.m_mappingButtonsPanel, "m_mappingButtonsPanel");
            this.m_mappingButtonsPanel.Name = "m_mappingButtonsPanel";
            // 
            // _buttonCreateNewMapping
            // 
            resources.ApplyResources(this._buttonCreateNewMapping, "_buttonCreateNewMapping");
            this._buttonCreateNewMapping.Name = "_buttonCreateNewMapping";
            this._buttonCreateNewMapping.UseVisualStyleBackColor = true;
            this._buttonCreateNewMapping.Click += new System.EventHandler(this._buttonCreateNewMapping_Click);
            // 
            // m_mappingMoveUpButton
            // 
            resources.ApplyResources(this.m_mappingMoveUpButton, "m_mappingMoveUpButton");
            this.m_mappingMoveUpButton.Image = Resources.Resources.ArrowUp_16;
            this.m_mappingMoveUpButton.Name = "m_mappingMoveUpButton";
            this.m_mappingMoveUpButton.UseVisualStyleBackColor = true;
            this.m_mappingMoveUpButton.Click += new System.EventHandler(this.m_mappingMoveUpButton_Click);
            // 
            // m_mappingMoveDownButton
            // 
            resources.ApplyResources(this.m_mappingMoveDownButton, "m_mappingMoveDownButton");
            this.m_mappingMoveDownButton.Image = Resources.Resources.ArrowDown_16;
            this.m_mappingMoveDownButton.Name = "m_mappingMoveDownButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_mappingMoveDownButton, ((bool)(resources.GetObject("m_mappingMoveDownButton.ShowHelp"))));
            this.m_mappingMoveDownButton.UseVisualStyleBackColor = true;
            this.m_mappingMoveDownButton.Click += new System.EventHandler(this.m_mappingMoveDownButton_Click);
            // 
            // _labelMappingReadOnly
            // 
            resources.ApplyResources(this._labelMappingReadOnly, "_labelMappingReadOnly");
            this._labelMappingReadOnly.Name = "_labelMappingReadOnly";
            // 
            // m_tabPageSearching
            // 
            this.m_tabPageSearching.Controls.Add(this.m_tableLayoutPanelAllSearching);
            resources.ApplyResources(this.m_tabPageSearching, "m_tabPageSearching");
            this.m_tabPageSearching.Name = "m_tabPageSearching";
            this.m_tabPageSearching.UseVisualStyleBackColor = true;
            this.m_tabPageSearching.Enter += new System.EventHandler(this.m_tabPageSearching_Enter);
            // 
            // m_tableLayoutPanelAllSearching
            // 
            resources.ApplyResources(this.m_tableLayoutPanelAllSearching, "m_tableLayoutPanelAllSearching");
            this.m_tableLayoutPanelAllSearching.Controls.Add(this.m_labelSearchingInstructions, 0, 0);
            this.m_tableLayoutPanelAllSearching.Controls.Add(this.m_splitContainerSearch, 0, 2);
            this.m_tableLayoutPanelAllSearching.Controls.Add(this.m_labelSearchingFacetsReadOnly, 0, 1);
            this.m_tableLayoutPanelAllSearching.Name = "m_tableLayoutPanelAllSearching";
            // 
            // m_labelSearchingInstructions
            // 
            resources.ApplyResources(this.m_labelSearchingInstructions, "m_labelSearchingInstructions");
            this.m_labelSearchingInstructions.Name = "m_labelSearchingInstructions";
            // 
            // m_splitContainerSearch
            // 
            resources.ApplyResources(this.m_splitContainerSearch, "m_splitContainerSearch");
            this.m_splitContainerSearch.Name = "m_splitContainerSearch";
            // 
            // m_splitContainerSearch.Panel1
            // 
            this.m_splitContainerSearch.Panel1.Controls.Add(this.m_gridControlSearchCategories);
            // 
            // m_splitContainerSearch.Panel2
            // 
            this.m_splitContainerSearch.Panel2.Controls.Add(this.m_tableLayoutPanelSearchParameterSettings);
            // 
            // m_gridControlSearchCategories
            // 
            resources.ApplyResources(this.m_gridControlSearchCategories, "m_gridControlSearchCategories");
            this.m_gridControlSearchCategories.MainView = this.m_gridViewSearchCategories;
            this.m_gridControlSearchCategories.Name = "m_gridControlSearchCategories";
            this.m_gridControlSearchCategories.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_repositoryItemCheckEditCategoryShown});
            this.m_gridControlSearchCategories.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewSearchCategories});
            // 
            // m_gridViewSearchCategories
            // 
            this.m_gridViewSearchCategories.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_gridColumnCategoryName,
            this.m_gridColumnCategoryShown});
            this.m_gridViewSearchCategories.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.m_gridViewSearchCategories.GridControl = this.m_gridControlSearchCategories;
            this.m_gridViewSearchCategories.Name = "m_gridViewSearchCategories";
            this.m_gridViewSearchCategories.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridViewSearchCategories.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridViewSearchCategories.OptionsCustomization.AllowColumnMoving = false;
            this.m_gridViewSearchCategories.OptionsCustomization.AllowGroup = false;
            this.m_gridViewSearchCategories.OptionsMenu.EnableColumnMenu = false;
            this.m_gridViewSearchCategories.OptionsMenu.EnableFooterMenu = false;
            this.m_gridViewSearchCategories.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_gridViewSearchCategories.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_gridViewSearchCategories.OptionsView.ShowGroupPanel = false;
            this.m_gridViewSearchCategories.OptionsView.ShowIndicator = false;
            this.m_gridViewSearchCategories.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedCell;
            this.m_gridViewSearchCategories.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_gridViewSearchCategories_FocusedRowChanged);
            // 
            // m_gridColumnCategoryName
            // 
            resources.ApplyResources(this.m_gridColumnCategoryName, "m_gridColumnCategoryName");
            this.m_gridColumnCategoryName.FieldName = "Category.DisplayName";
            this.m_gridColumnCategoryName.Name = "m_gridColumnCategoryName";
            this.m_gridColumnCategoryName.OptionsColumn.AllowEdit = false;
            this.m_gridColumnCategoryName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridColumnCategoryName.OptionsColumn.AllowMove = false;
            this.m_gridColumnCategoryName.OptionsColumn.ReadOnly = true;
            // 
            // m_gridColumnCategoryShown
            // 
            resources.ApplyResources(this.m_gridColumnCategoryShown, "m_gridColumnCategoryShown");
            this.m_gridColumnCategoryShown.ColumnEdit = this.m_repositoryItemCheckEditCategoryShown;
            this.m_gridColumnCategoryShown.FieldName = "CategoryShown";
            this.m_gridColumnCategoryShown.MaxWidth = 60;
            this.m_gridColumnCategoryShown.Name = "m_gridColumnCategoryShown";
            this.m_gridColumnCategoryShown.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridColumnCategoryShown.OptionsColumn.AllowMove = false;
            this.m_gridColumnCategoryShown.OptionsColumn.AllowSize = false;
            this.m_gridColumnCategoryShown.OptionsColumn.FixedWidth = true;
            // 
            // m_repositoryItemCheckEditCategoryShown
            // 
            resources.ApplyResources(this.m_repositoryItemCheckEditCategoryShown, "m_repositoryItemCheckEditCategoryShown");
            this.m_repositoryItemCheckEditCategoryShown.Name = "m_repositoryItemCheckEditCategoryShown";
            this.m_repositoryItemCheckEditCategoryShown.CheckedChanged += new System.EventHandler(this.m_repositoryItemCheckEditCategoryShown_CheckedChanged);
            // 
            // m_tableLayoutPanelSearchParameterSettings
            // 
            resources.ApplyResources(this.m_tableLayoutPanelSearchParameterSettings, "m_tableLayoutPanelSearchParameterSettings");
            this.m_tableLayoutPanelSearchParameterSettings.Controls.Add(this.m_gridControlSearchParameters, 0, 1);
            this.m_tableLayoutPanelSearchParameterSettings.Controls.Add(this.m_labelSearchParametersInHiddenCategory, 0, 0);
            this.m_tableLayoutPanelSearchParameterSettings.Name = "m_tableLayoutPanelSearchParameterSettings";
            // 
            // m_gridControlSearchParameters
            // 
            resources.ApplyResources(this.m_gridControlSearchParameters, "m_gridControlSearchParameters");
            this.m_gridControlSearchParameters.MainView = this.m_gridViewSearchParameters;
            this.m_gridControlSearchParameters.Name = "m_gridControlSearchParameters";
            this.m_gridControlSearchParameters.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_repositoryItemCheckEdit});
            this.m_gridControlSearchParameters.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewSearchParameters});
            this.m_gridControlSearchParameters.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_gridControlSearchParameters_MouseDown);
            // 
            // m_gridViewSearchParameters
            // 
            this.m_gridViewSearchParameters.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_gridColumnParameter,
            this.m_gridColumnParameterShown});
            this.m_gridViewSearchParameters.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.m_gridViewSearchParameters.GridControl = this.m_gridControlSearchParameters;
            this.m_gridViewSearchParameters.Name = "m_gridViewSearchParameters";
            this.m_gridViewSearchParameters.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridViewSearchParameters.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridViewSearchParameters.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridViewSearchParameters.OptionsBehavior.AutoExpandAllGroups = true;
            this.m_gridViewSearchParameters.OptionsCustomization.AllowGroup = false;
            this.m_gridViewSearchParameters.OptionsCustomization.AllowQuickHideColumns = false;
            this.m_gridViewSearchParameters.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_gridViewSearchParameters.OptionsSelection.MultiSelect = true;
            this.m_gridViewSearchParameters.OptionsSelection.UseIndicatorForSelection = false;
            this.m_gridViewSearchParameters.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.m_gridViewSearchParameters.OptionsView.ShowGroupPanel = false;
            this.m_gridViewSearchParameters.OptionsView.ShowIndicator = false;
            // 
            // m_gridColumnParameter
            // 
            resources.ApplyResources(this.m_gridColumnParameter, "m_gridColumnParameter");
            this.m_gridColumnParameter.FieldName = "SearchParameter.PropDef.DisplayName";
            this.m_gridColumnParameter.Name = "m_gridColumnParameter";
            this.m_gridColumnParameter.OptionsColumn.AllowEdit = false;
            this.m_gridColumnParameter.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridColumnParameter.OptionsColumn.AllowMove = false;
            this.m_gridColumnParameter.OptionsColumn.AllowShowHide = false;
            this.m_gridColumnParameter.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridColumnParameter.OptionsColumn.ReadOnly = true;
            // 
            // m_gridColumnParameterShown
            // 
            resources.ApplyResources(this.m_gridColumnParameterShown, "m_gridColumnParameterShown");
            this.m_gridColumnParameterShown.ColumnEdit = this.m_repositoryItemCheckEdit;
            this.m_gridColumnParameterShown.FieldName = "SearchParameterShown";
            this.m_gridColumnParameterShown.MaxWidth = 60;
            this.m_gridColumnParameterShown.Name = "m_gridColumnParameterShown";
            this.m_gridColumnParameterShown.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridColumnParameterShown.OptionsColumn.AllowShowHide = false;
            this.m_gridColumnParameterShown.OptionsColumn.AllowSize = false;
            this.m_gridColumnParameterShown.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridColumnParameterShown.OptionsColumn.FixedWidth = true;
            // 
            // m_repositoryItemCheckEdit
            // 
            resources.ApplyResources(this.m_repositoryItemCheckEdit, "m_repositoryItemCheckEdit");
            this.m_repositoryItemCheckEdit.Name = "m_repositoryItemCheckEdit";
            this.m_repositoryItemCheckEdit.CheckedChanged += new System.EventHandler(this.m_repositoryItemCheckEdit_CheckedChanged);
            // 
            // m_labelSearchParametersInHiddenCategory
            // 
            resources.ApplyResources(this.m_labelSearchParametersInHiddenCategory, "m_labelSearchParametersInHiddenCategory");
            this.m_labelSearchParametersInHiddenCategory.Name = "m_labelSearchParametersInHiddenCategory";
            // 
            // m_labelSearchingFacetsReadOnly
            // 
            resources.ApplyResources(this.m_labelSearchingFacetsReadOnly, "m_labelSearchingFacetsReadOnly");
            this.m_labelSearchingFacetsReadOnly.Name = "m_labelSearchingFacetsReadOnly";
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_vaultOptionsTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_REVITOPTIONS_REVIT";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "OptionsForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsForm_FormClosing);
            this.m_vizStatusGroupBox.ResumeLayout(false);
            this.m_vizStatusGroupBox.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_uploadEveryNHoursOnSyncHoursuUpDown)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControlExtensions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewExtensions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemButtonEditDeleteExtension)).EndInit();
            this.m_vaultOptionsTabControl.ResumeLayout(false);
            this.m_tabPageSharing.ResumeLayout(false);
            this.m_tabPageMapping.ResumeLayout(false);
            this.m_mappingPanel.ResumeLayout(false);
            this.m_mappingTableLayoutPanel.ResumeLayout(false);
            this.m_mappingTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridControlMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridViewMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemButtonEditEditMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemButtonEditDeleteMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.m_mappingButtonsPanel.ResumeLayout(false);
            this.m_tabPageSearching.ResumeLayout(false);
            this.m_tableLayoutPanelAllSearching.ResumeLayout(false);
            this.m_tableLayoutPanelAllSearching.PerformLayout();
            this.m_splitContainerSearch.Panel1.ResumeLayout(false);
            this.m_splitContainerSearch.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainerSearch)).EndInit();
            this.m_splitContainerSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControlSearchCategories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewSearchCategories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemCheckEditCategoryShown)).EndInit();
            this.m_tableLayoutPanelSearchParameterSettings.ResumeLayout(false);
            this.m_tableLayoutPanelSearchParameterSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControlSearchParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewSearchParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemCheckEdit)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button m_helpButton;
        /// <summary>
        /// Its DialogResult of OK closes the dialog after m_okButton_Click unless that handler
        /// resets it. It is also the form's AcceptButton, so pressing Enter triggers it.
        /// </summary>
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox m_excludeFilesWithExtensionsCheckBox;
        /// <summary>
        /// Holds the three DWF radios, so they are mutually exclusive with each other and
        /// independent of the upload radios.
        /// </summary>
        private System.Windows.Forms.GroupBox m_vizStatusGroupBox;
        /// <summary>
        /// Enabled only while the None radio is unchecked.
        /// </summary>
        private System.Windows.Forms.CheckBox m_createDwfForAllFileCheckBox;
        private System.Windows.Forms.RadioButton m_createDwfNowRadioButton;
        private System.Windows.Forms.RadioButton m_createDwfJobRadioButton;
        private System.Windows.Forms.RadioButton m_createDwfNoneRadioButton;
        private System.Windows.Forms.CheckBox m_uploadOnCloseCheckBox;
        /// <summary>
        /// The designer sets a range of 1 to 24 and a start value of 1. The constructor replaces
        /// the start value from the view model when the two differ.
        /// </summary>
        private System.Windows.Forms.NumericUpDown m_uploadEveryNHoursOnSyncHoursuUpDown;
        private System.Windows.Forms.Label m_hrsOnSyncLabel;
        /// <summary>
        /// SelectedIndex 0 opens on the Sharing tab, so the Searching tab loads only when the user
        /// enters it.
        /// </summary>
        private System.Windows.Forms.TabControl m_vaultOptionsTabControl;
        private System.Windows.Forms.TabPage m_tabPageSharing;
        private System.Windows.Forms.TabPage m_tabPageMapping;
        private System.Windows.Forms.Button m_mappingMoveDownButton;
        private System.Windows.Forms.Button m_mappingMoveUpButton;
        private System.Windows.Forms.Panel m_mappingPanel;
        private System.Windows.Forms.TableLayoutPanel m_mappingTableLayoutPanel;
        private System.Windows.Forms.Panel m_mappingButtonsPanel;
        /// <summary>
        /// Its Enter event runs the deferred loading in m_tabPageSearching_Enter.
        /// </summary>
        private System.Windows.Forms.TabPage m_tabPageSearching;
        private System.Windows.Forms.SplitContainer m_splitContainerSearch;
        /// <summary>
        /// Its MouseDown opens the parameter context menu for configuration admins.
        /// </summary>
        private DevExpress.XtraGrid.GridControl m_gridControlSearchParameters;
        /// <summary>
        /// MultiSelect is on, so the checkbox column and the context menu can act on several
        /// parameters at once.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewSearchParameters;
        private DevExpress.XtraGrid.Columns.GridColumn m_gridColumnParameter;
        private DevExpress.XtraGrid.Columns.GridColumn m_gridColumnParameterShown;
        /// <summary>
        /// The in-place checkbox for the parameter Shown column. Its CheckedChanged applies the new
        /// state to every selected row.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_repositoryItemCheckEdit;
        /// <summary>
        /// Hidden for admins in the constructor and shown to everyone else.
        /// </summary>
        private System.Windows.Forms.Label m_labelSearchingFacetsReadOnly;
        private System.Windows.Forms.Label m_labelSearchingInstructions;
        /// <summary>
        /// Shares groupBox2 with the other two upload radios, so checking one clears the others.
        /// </summary>
        private System.Windows.Forms.RadioButton m_radioButtonNoAutomaticUpload;
        private System.Windows.Forms.RadioButton m_radioButtonUploadEveryNHours;
        private System.Windows.Forms.RadioButton m_radioButtonAlwaysUploadOnSynch;
        private System.Windows.Forms.Label m_labelExcludedExtensions;
        /// <summary>
        /// Disabled, together with its label, while the exclude checkbox is cleared.
        /// </summary>
        private DevExpress.XtraGrid.GridControl m_gridControlExtensions;
        /// <summary>
        /// New extensions are typed into a blank row at the bottom and committed through
        /// ValidatingEditor.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewExtensions;
        private DevExpress.XtraGrid.Columns.GridColumn m_gridColumnExtension;
        private DevExpress.XtraGrid.Columns.GridColumn m_gridColumnDeleteExtension;
        /// <summary>
        /// The text editor is hidden, so the cell shows only the delete button, which works whether
        /// or not the row is focused for editing.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit m_repositoryItemButtonEditDeleteExtension;
        private System.Windows.Forms.Button _buttonCreateNewMapping;
        private DevExpress.XtraGrid.GridControl _gridControlMappings;
        /// <summary>
        /// Sorting, grouping and column moving are off and MultiSelect is on, so row handles match
        /// _mappingDataSource indexes and blocks of rows can be moved.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView _gridViewMappings;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumnFolderLocation;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumnVaultLocation;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumnEditMapping;
        /// <summary>
        /// The edit button's click handler ignores clicks from non-admins and clicks made when no
        /// data row is focused.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit _repositoryItemButtonEditEditMapping;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumnDeleteMapping;
        /// <summary>
        /// The delete button uses the same admin and focused-row checks as the edit button.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit _repositoryItemButtonEditDeleteMapping;
        /// <summary>
        /// Hidden for admins in the constructor.
        /// </summary>
        private System.Windows.Forms.Label _labelMappingReadOnly;
        /// <summary>
        /// Registered with the mapping grid as a second view. The grid's MainView is
        /// _gridViewMappings, not this one.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.GridControl m_gridControlSearchCategories;
        /// <summary>
        /// FocusedRowChanged loads the parameter list for the newly focused category. Adding and
        /// deleting rows is off, so the bound list stays the one built in m_tabPageSearching_Enter.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewSearchCategories;
        private DevExpress.XtraGrid.Columns.GridColumn m_gridColumnCategoryName;
        /// <summary>
        /// Bound to CategoryShown and made read-only for non-admins in the constructor.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn m_gridColumnCategoryShown;
        /// <summary>
        /// Its CheckedChanged adds the focused category to the hidden set or removes it.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_repositoryItemCheckEditCategoryShown;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelAllSearching;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelSearchParameterSettings;
        /// <summary>
        /// Shown while the focused category is hidden and hidden while it is shown.
        /// </summary>
        private System.Windows.Forms.Label m_labelSearchParametersInHiddenCategory;

        #endregion
    }
}
