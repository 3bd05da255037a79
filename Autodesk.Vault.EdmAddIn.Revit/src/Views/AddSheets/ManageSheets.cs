/*
 * Runs a dialog in which the user picks a sheet set configuration, sees its sheets in a grid and
 * ticks the ones to publish. The combo box holds SheetSetTag items: an instruction entry with no
 * data first, then configurations loaded from the view model, browsed from the vault or newly
 * created. Selecting an entry fills the read-only prefix and location boxes and rebuilds the
 * grid's single List<ViewData> in place. Check-box edits and the context menu's check-all and
 * uncheck-all write to both the grid rows and the selected configuration's SheetSelections, and
 * each change recomputes whether OK is enabled. On OK, the ids of the rows marked for publishing
 * and the selected configuration are written back to the view model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.Resources;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.ComponentModel;
using Autodesk.Vault.EdmAddIn.Revit.Services.AddSheets;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddSheets;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddSheets
{
    public partial class ManageSheets : global::Connectivity.Common.CommonDialog
    {
        /// <summary>
        /// Supplies the sheet sets, active document and publish options, and receives the chosen
        /// sheet ids and active configuration when OK is pressed.
        /// </summary>
        private ManageSheetsViewModel _viewModel;
        /// <summary>
        /// Created in Load only when the active document has project information, so it can stay
        /// null; OK therefore saves through a null-conditional call.
        /// </summary>
        private ProjectInfoControl _sheetPublishOptionsControl;
        /// <summary>
        /// Holds the full vault location text as a tooltip on the location box; the selection
        /// handler sets it or clears it on each sheet set change.
        /// </summary>
        private ToolTip _vaultLocationTooltip;

        /// <summary>
        /// One grid row; PublishView, SheetName and ProjectName are bound to the grid columns
        /// through their FieldName values.
        /// </summary>
        public class ViewData
        {
            public ViewData(bool publishView, string sheetName, string projectName, long sheetId,
                            bool disabled, bool editable)
            {
                // Every construction gets a fresh Guid, so two rows built for the same sheet still
                // carry different ids.
                Id = Guid.NewGuid();
                PublishView = publishView;
                SheetName = sheetName;
                ProjectName = projectName;
                SheetId = sheetId;
                Disabled = disabled;
                Editable = editable;
            }
            public Guid Id { get; private set; }
            public bool PublishView { get; set; }
            public string SheetName { get; set; }
            public string ProjectName { get; set; }
            /// <summary>
            /// Ties the row back to its entry in the configuration's SheetSelections; the check-box
            /// handler finds that entry by this id.
            /// </summary>
            public long SheetId { get; private set; }
            /// <summary>
            /// When true the row is drawn struck out; clearing a check box or unchecking all resets
            /// it.
            /// </summary>
            public bool Disabled { get; set; }
            /// <summary>
            /// DisplaySheets sets this true only for InternalSheetConfiguration entries; false rows
            /// are greyed and their publish check box cannot be edited.
            /// </summary>
            public bool Editable { get; set; }
        }

        /// <summary>
        /// Separates the placeholder instruction entry at the top of the combo box from entries
        /// that carry a real configuration.
        /// </summary>
        public enum SheetSetType
        {
            DefaultInstructionText,
            ValidSheetSet
        }

        /// <summary>
        /// The sheet set combo box data source holds a collection of SheetSetTag objects
        /// </summary>   
        public class SheetSetTag
        {
            /// <summary>
            /// The configuration is kept only for ValidSheetSet; a DefaultInstructionText tag
            /// always ends up with a null configuration, even if one is passed.
            /// </summary>
            public SheetSetTag(SheetSetType type, ManageSheetsViewModel.SheetSetConfiguration sheetSetConfiguration = null)
            {
                SheetSetType = type;
                SheetSetConfiguration = type == SheetSetType.ValidSheetSet ? sheetSetConfiguration : null;
            }
            public SheetSetType SheetSetType { get; private set; }
            public ManageSheetsViewModel.SheetSetConfiguration SheetSetConfiguration { get; private set; }
            public string DisplayText => GetDisplayText();
            /// <summary>
            /// Valid tags match when their names are equal ignoring case and their locations are
            /// equal by the location type's == operator, so "Plans" and "PLANS" at the same
            /// location match; placeholder tags match by type.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (!(obj is SheetSetTag))
                    return false;

                var compareTag = (SheetSetTag)obj;
                if (SheetSetConfiguration != null)
                {
                    return string.Compare(SheetSetConfiguration.SheetSetName, compareTag.SheetSetConfiguration.SheetSetName, true) == 0 &&
                            SheetSetConfiguration.VaultLocation == compareTag.SheetSetConfiguration.VaultLocation;
                }
                else
                    return SheetSetType == compareTag.SheetSetType;
            }
            /// <summary>
            /// Valid tags hash the location text followed by the name; placeholder tags hash the
            /// enum member's name.
            /// </summary>
            public override int GetHashCode()
            {
                if (SheetSetType == SheetSetType.ValidSheetSet)
                    return (SheetSetConfiguration.VaultLocation?.ToString() + SheetSetConfiguration.SheetSetName).GetHashCode();

                return SheetSetType.ToString().GetHashCode();
            }
            /// <summary>
            /// Used through the combo box's DisplayMember: the placeholder shows the resource
            /// instruction text and a valid tag shows its sheet set name.
            /// </summary>
            private string GetDisplayText()
            {
                var displayText = string.Empty;
                switch (SheetSetType)
                {
                    case SheetSetType.DefaultInstructionText:
                        displayText = Resources.Resources.SelectSheetSetText;
                        break;
                    case SheetSetType.ValidSheetSet:
                        displayText = SheetSetConfiguration.SheetSetName;
                        break;
                }
                return displayText;
            }
        }

        /// <summary>
        /// Order matters: the grid needs its empty List&lt;ViewData&gt; before InitializeSheetSets,
        /// because selecting an entry there runs the selection handler, which casts and fills that
        /// list.
        /// </summary>
        public ManageSheets(ManageSheetsViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            _vaultLocationTooltip = new ToolTip();

            // Two-way binding keeps the view model's UseJobServer in step with the check box, so
            // OK doesn't need to copy it.
            _checkBoxUseJobServer.DataBindings.Add("Checked", _viewModel, "UseJobServer");
            // Stays disabled until ValidateSettings finds at least one row ticked for publishing.
            _buttonOK.Enabled = false;
            
            _gridControlSheets.DataSource = new List<ViewData>();
            InitializeSheetSets();
        }

        private void InitializeSheetSets()
        {
            // Each loaded configuration becomes a ValidSheetSet entry after the placeholder, so
            // index 0 is always the instruction entry.
            var loadedSheetSets = _viewModel.LoadExistingSheetSetConfigurations();
            var sheetSets = new List<SheetSetTag>();
            // This is the first item in the drop down with instruction text, no data
            sheetSets.Add(new SheetSetTag(SheetSetType.DefaultInstructionText));
            // These are all the valid sheet sets that were loaded
            foreach (var loadedConfig in loadedSheetSets)
            {
                sheetSets.Add(new SheetSetTag(SheetSetType.ValidSheetSet, loadedConfig));
            }
            
            // Binding selects the first entry, the placeholder, which leaves the text boxes and
            // grid empty until a real sheet set is chosen.
            SetSheetSetDataSource(sheetSets);

            // Set the combo box selection to the first valid sheet set if that is all there is
            if (loadedSheetSets.Count == 1)
                _comboBoxSheetSetName.SelectedIndex = 1;
        }

        /// <summary>
        /// The grid's check editor edits the focused row, so that row is the one that changed; the
        /// new value and a cleared Disabled flag are written to the row and to its matching
        /// selection in the configuration.
        /// </summary>
        private void _repositoryItemCheckEditPublishView_CheckedChanged(object sender, EventArgs e)
        {
            var rowModel = _gridViewSheets.GetFocusedRow() as ViewData;
            rowModel.PublishView = (sender as CheckEdit).Checked;
            rowModel.Disabled = false;

            // The selected tag owns the configuration whose SheetSelections are shown in the grid.
            var sheetSetTag = _comboBoxSheetSetName.SelectedItem as SheetSetTag;
            
            // update it in the model
            var sheetSelection = sheetSetTag.SheetSetConfiguration.SheetSelections.Find(s => s.SheetId == rowModel.SheetId);
            sheetSelection.Selected = rowModel.PublishView;
            sheetSelection.Disabled = false;
            
            // Re-checked after every toggle: unticking the last ticked row disables OK again.
            _buttonOK.Enabled = ValidateSettings();
        }

        /// <summary>
        /// Rebuilds SelectedViewIds from scratch from the ticked rows; with rows id 5 ticked and id
        /// 7 unticked, the list becomes [5]. Any exception is shown in an error dialog and the form
        /// stays open.
        /// </summary>
        private void _buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateSettings())
                    return;

                _viewModel.SelectedViewIds.Clear();
                var views = _gridControlSheets.DataSource as List<ViewData>;
                foreach (var view in views)
                {
                    if (view.PublishView)
                    {
                        _viewModel.SelectedViewIds.Add(view.SheetId);
                    }
                }
                // Project information is saved only when its control was created during Load.
                _sheetPublishOptionsControl?.SaveSetting();

                // With no ValueMember set, SelectedValue returns the bound SheetSetTag itself.
                var sheetSetTag = _comboBoxSheetSetName.SelectedValue as SheetSetTag;
                _viewModel.ActiveSheetSetConfiguration = sheetSetTag.SheetSetConfiguration;
                
                // DialogResult is set before Close so the caller of ShowDialog sees OK.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                ClassFactory.Resolve<IVDF>().ShowError(ex, Resources.Resources.AddSheetsGenericDialogTitle);
            }
        }

        private void _buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _buttonHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Fills the DWF options tab first, then builds the project information tab only when the
        /// active document and its ProjectInformation exist. Any failure here shows a generic error
        /// message without the exception's details.
        /// </summary>
        private void ManageSheets_Load(object sender, EventArgs e)
        {
            try
            {
                _optionControlDWFProperties.PopulateOption(_viewModel.SheetPublishOptions);
                //Show project info tab if we have valid current active document
                if (_viewModel.ActiveDocument == null || _viewModel.ActiveDocument.ProjectInformation == null)
                {
                    _tabPageProjectInformation.Hide();
                    return;
                }
                _sheetPublishOptionsControl = new ProjectInfoControl
                {
                    Dock = DockStyle.Fill
                };
                _sheetPublishOptionsControl.Populate(_viewModel.ActiveDocument);
                _tabPageProjectInformation.Controls.Add(_sheetPublishOptionsControl);
            }
            catch
            {
                Library.ShowError(Resources.Resources.AddSheet_CommonError, Resources.Resources.AddSheetsGenericDialogTitle);
            }
        }

        /// <summary>
        /// Only right clicks open the menu; hit info from the click point tells the menu what lies
        /// under the cursor.
        /// </summary>
        private void _gridControlSheets_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ShowSheetMenu(_gridViewSheets.CalcHitInfo(new Point(e.X, e.Y)));
            }
        }

        /// <summary>
        /// The type pattern skips any value that is not a tag, such as while the combo box's
        /// DataSource is briefly null during AddAndSelectSheetSet. The placeholder clears the boxes
        /// and grid; a valid configuration is loaded once for the active model, keyed by the
        /// document's file name without extension, and then shown.
        /// </summary>
        private void _comboBoxSheetSetName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(_comboBoxSheetSetName.SelectedValue is SheetSetTag sheetSetDataItem))
            {
                return; // no sheet set selected
            }

            // EndUpdate is in finally so the grid resumes painting even if loading the
            // configuration throws.
            _gridViewSheets.BeginUpdate();
            try
            {
                switch (sheetSetDataItem.SheetSetType)
                {
                    case SheetSetType.DefaultInstructionText:
                        _textBoxSheetNamePrefix.Text = string.Empty;
                        _textBoxVaultLocation.Text = string.Empty;

                        (_gridControlSheets.DataSource as List<ViewData>).Clear();
                        break;

                    case SheetSetType.ValidSheetSet:
                        // If the SheetSetConfiguration is not loaded yet, load its sheets for the active model
                        // before displaying them.
                        if (!sheetSetDataItem.SheetSetConfiguration.IsLoaded)
                        {
                            var activeDocumentName = ClassFactory.Resolve<IFileSystem>().GetFileNameWithoutExtension(_viewModel.ActiveDocument.PathName);
                            sheetSetDataItem.SheetSetConfiguration.Load(activeDocumentName, _viewModel.AllSheetsInActiveModel);
                        }
                        _textBoxSheetNamePrefix.Text = sheetSetDataItem.SheetSetConfiguration.SheetNamePrefix;
                        _textBoxVaultLocation.Text = sheetSetDataItem.SheetSetConfiguration.VaultLocation.FullPath;

                        DisplaySheets(sheetSetDataItem.SheetSetConfiguration);
                        break;
                }
            }
            finally
            {
                _gridViewSheets.EndUpdate();
            }


            // With only the placeholder in the list there is nothing else to choose, so the combo
            // box is disabled; adding a sheet set by create or browse selects it, runs this
            // handler and enables the combo box again.
            _comboBoxSheetSetName.Enabled = _comboBoxSheetSetName.Items.Count > 1;
            _buttonOK.Enabled = ValidateSettings();

            // Whitespace or empty locations, as for the placeholder, remove every tooltip instead
            // of showing a blank one.
            if (!string.IsNullOrWhiteSpace(_textBoxVaultLocation.Text))
                _vaultLocationTooltip.SetToolTip(_textBoxVaultLocation, _textBoxVaultLocation.Text);
            else
                _vaultLocationTooltip.RemoveAll();
        }

        private void _buttonCreateSheetSet_Click(object sender, EventArgs e)
        {
            CreateNewSheetSet();
        }

        /// <summary>
        /// The view model's picker returns the chosen file and, through the out parameter, its
        /// vault folder; a null file ends the handler without changes. A matching entry, found by
        /// location and by file name without extension ignoring case, is reselected instead of
        /// being added twice.
        /// </summary>
        private void _buttonBrowseSheetSet_Click(object sender, EventArgs e)
        {
            VaultFolderPathAbsolute sheetSetLocationInVault = null;
            global::Connectivity.Services.Document.FileVersion sheetSetFile = _viewModel.SelectExistingsSheetSet(out sheetSetLocationInVault);
            if (sheetSetFile != null)
            {
                var existingSheetSetTag = _comboBoxSheetSetName.DataSource as List<SheetSetTag>;
                var sheetSetConfigInDropDown = existingSheetSetTag.Find(ss => ss.SheetSetConfiguration != null &&
                                      ss.SheetSetConfiguration.VaultLocation == sheetSetLocationInVault &&
                                      string.Compare(ss.SheetSetConfiguration.SheetSetName, Path.GetFileNameWithoutExtension(sheetSetFile.Name), true) == 0);
                // sheet set at the location is already loaded
                if (sheetSetConfigInDropDown != null)
                {
                    _comboBoxSheetSetName.SelectedItem = sheetSetConfigInDropDown;
                    return;
                }
                // sheet set not loaded
                AddExistingSheetSet(sheetSetFile, sheetSetLocationInVault);
            }
        }

        // strikes through disabled rows and greys out rows that are not editable
        private void _gridViewSheets_RowStyle(object sender, RowStyleEventArgs e)
        {
            // Skips row handles that do not point at a data row inside the grid's row count.
            if (e.RowHandle < 0 || e.RowHandle >= _gridViewSheets.RowCount)
                return;
            
            // if the row is disabled, add a strikethrough to text
            e.Appearance.Font = IsRowDisabled(_gridViewSheets.GetRow(e.RowHandle))
                ? new System.Drawing.Font(e.Appearance.Font, FontStyle.Strikeout)
                : new System.Drawing.Font(e.Appearance.Font, FontStyle.Regular);
            
            if (!IsRowEditable(_gridViewSheets.GetRow(e.RowHandle)))
                e.Appearance.ForeColor = Color.LightGray;
        }

        // draws the cells of rows that are not editable greyed, as their row style does
        private void _gridViewSheets_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Cells can be drawn with their own appearance, so non-editable rows are greyed here
            // too, matching the row style.
            if (e.RowHandle >= 0 && !IsRowEditable(_gridViewSheets.GetRow(e.RowHandle)))
                e.Appearance.ForeColor = Color.LightGray;
        }

        // prevents editing the publish check box when the row is not editable
        private void _gridViewSheets_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the editor keeps the publish check box from toggling on rows that are not
            // editable; other columns are already read-only.
            if (_gridViewSheets.FocusedColumn.FieldName == "PublishView" &&
                    !IsRowEditable(_gridViewSheets.GetRow(_gridViewSheets.FocusedRowHandle)))
            {
                e.Cancel = true;
            }
        }
        // the sheet set already exists, and we have found it
        private void AddExistingSheetSet(global::Connectivity.Services.Document.FileVersion sheetSetFile,
                                         VaultFolderPathAbsolute vaultLocation)
        {
            // The configuration starts with an empty id list; its sheets are loaded by the
            // selection handler, which calls Load when IsLoaded is false.
            SheetSetTag newSheetSetTag = null;
            newSheetSetTag = new SheetSetTag(SheetSetType.ValidSheetSet, 
                                             new ManageSheetsViewModel.SheetSetConfiguration(sheetSetFile, vaultLocation, new List<long>()));
            AddAndSelectSheetSet(newSheetSetTag);
        }

        /// <summary>
        /// The list is detached before Insert because a plain List raises no change events, and
        /// reassigning it makes the combo box rebind. SetSheetSetDataSource reapplies DisplayMember
        /// with the list. Setting SelectedItem finds the tag through Equals and runs the selection
        /// handler, which loads and shows the sheets.
        /// </summary>
        private void AddAndSelectSheetSet(SheetSetTag tag)
        {
            _comboBoxSheetSetName.BeginUpdate();
            try
            {
                var dataSource = _comboBoxSheetSetName.DataSource as List<SheetSetTag>;
                _comboBoxSheetSetName.DataSource = null;
                // Index 1 places the newest sheet set directly below the placeholder.
                dataSource.Insert(1, tag); // second spot after "Select sheet set" to keep the default view order in the view
                SetSheetSetDataSource(dataSource);
                _comboBoxSheetSetName.SelectedItem = tag;
            }
            finally
            {
                _comboBoxSheetSetName.EndUpdate();
            }
        }

        /// <summary>
        /// For a workshared model the central model's visible path is used, so the vault folder and
        /// default name come from the central file, not the local copy. With host Tower.rvt in
        /// vault folder $/Projects/Tower, the default becomes "$/Projects/Tower/Tower-Sheets":
        /// Path.Combine inserts a backslash and Replace turns it into a forward slash. Without a
        /// vault folder the default folder stays empty.
        /// </summary>
        private void CreateNewSheetSet()
        {
            var hostFileFullName = _viewModel.ActiveDocument.PathName;
            if (_viewModel.ActiveDocument.IsWorkshared)
            {
                hostFileFullName = ClassFactory.Resolve<IRevitPath>().GetVisiblePath(_viewModel.ActiveDocument.GetWorksharingCentralModelPath());
            }
            // get the current active doc folder to help name the folder
            var activeDocVaultFolder = ClassFactory.Resolve<IVaultFolder>().GetVaultFolderByLocalFilePath(hostFileFullName);
            var defaultFolder = string.Empty;
            if (activeDocVaultFolder != null)
            {
                var defaultFolderName = ClassFactory.Resolve<IFileSystem>().GetFileNameWithoutExtension(hostFileFullName) + "-Sheets";
                defaultFolder = Path.Combine(activeDocVaultFolder.FullName, defaultFolderName);
                defaultFolder = defaultFolder.Replace(@"\", "/");
            }
            var dlg = new Views.AddSheets.CreateSheetSet(_viewModel.ActiveDocument, defaultFolder);
            // Only an OK result from the creation dialog adds a tag, built from its name, prefix
            // and vault location.
            if (DialogResult.OK == dlg.ShowDialog())
            {
                var newSheetSetTag = new SheetSetTag(SheetSetType.ValidSheetSet,
                                             new ManageSheetsViewModel.SheetSetConfiguration(dlg.SheetSetName, dlg.SheetNamePrefix, new VaultFolderPathAbsolute(dlg.VaultLocation)));
                AddAndSelectSheetSet(newSheetSetTag);
            }
        }
        
        /// <summary>
        /// Refills the same list instance, since other handlers cast the grid's DataSource to it.
        /// Entries of type InternalSheetConfiguration become editable rows; all others are
        /// read-only. Each entry's Source fills the project name column. RefreshDataSource after
        /// EndUpdate makes the grid reread the list, which raises no change events of its own.
        /// </summary>
        private void DisplaySheets(ManageSheetsViewModel.SheetSetConfiguration sheetSetConfig)
        {
            var gridDataSource = _gridControlSheets.DataSource as List<ViewData>;
            _gridControlSheets.BeginUpdate();
            try
            {
                gridDataSource.Clear();
                foreach (var sheetSelection in sheetSetConfig.SheetSelections)
                {
                    var internalConfig = sheetSelection as ManageSheetsViewModel.InternalSheetConfiguration;
                    if (internalConfig != null)
                    {
                        gridDataSource.Add(new ViewData(internalConfig.Selected, internalConfig.SheetName, internalConfig.Source, internalConfig.SheetId, internalConfig.Disabled, true));
                    }
                    else
                    {
                        gridDataSource.Add(new ViewData(sheetSelection.Selected, sheetSelection.SheetName, sheetSelection.Source, sheetSelection.SheetId, sheetSelection.Disabled, false));
                    }
                }
            }
            finally
            {
                _gridControlSheets.EndUpdate();
                _gridControlSheets.RefreshDataSource();
            }
        }

        /// <summary>
        /// The list and DisplayMember are always set together so each entry shows its DisplayText.
        /// </summary>
        private void SetSheetSetDataSource(List<SheetSetTag> dataSource)
        {
            _comboBoxSheetSetName.DataSource = dataSource;
            _comboBoxSheetSetName.DisplayMember = "DisplayText"; // only display text property belongs to the sheet set tag
        }

        /// <summary>
        /// The menu receives the grid, the check-all and uncheck-all actions, and two predicates
        /// that decide whether each action is enabled.
        /// </summary>
        private void ShowSheetMenu(GridHitInfo hi)
        {
            SheetMenu menu = new SheetMenu(_gridViewSheets,
                                                new EventHandler(CheckAllSheetsHandler),
                                                new EventHandler(UncheckAllSheetsHandler),
                                                new Func<bool>(EnableCheckAllSheetsHandler),
                                                new Func<bool>(EnableUncheckAllSheetsHandler));
            menu.Init(hi);
            menu.Show(hi.HitPoint);
        }

        /// <summary>
        /// True as soon as one row has PublishView set; an empty grid or one with nothing ticked
        /// returns false, which disables OK.
        /// </summary>
        private bool ValidateSettings()
        {
            bool hasValidLinks = false;

            foreach (var viewData in _gridControlSheets.DataSource as List<ViewData>)
            {
                if (viewData.PublishView)
                {
                    hasValidLinks = true;
                    break;
                }
            }

            return hasValidLinks;
        }

        /// <summary>
        /// Ticks only editable rows in the grid, and in the configuration marks only
        /// InternalSheetConfiguration selections, the same entries DisplaySheets made editable;
        /// Disabled flags are left as they were.
        /// </summary>
        private void CheckAllSheetsHandler(object sender, EventArgs e)
        {
            _gridViewSheets.BeginUpdate();
            try
            {
                for (int i = 0; i < _gridViewSheets.RowCount; i++)
                {
                    if ((_gridControlSheets.DataSource as List<ViewData>)[i].Editable)
                        (_gridControlSheets.DataSource as List<ViewData>)[i].PublishView = true;
                }

                // select all internal selections in the configuration
                var sheetSetConfig = _comboBoxSheetSetName.SelectedItem as SheetSetTag;
                foreach (var sheetSelection in sheetSetConfig.SheetSetConfiguration.SheetSelections)
                {
                    if (sheetSelection is ManageSheetsViewModel.InternalSheetConfiguration)
                        sheetSelection.Selected = true;
                }
                _buttonOK.Enabled = ValidateSettings();
            }
            finally
            {
                _gridViewSheets.EndUpdate();
                _gridControlSheets.RefreshDataSource();
            }
        }

        /// <summary>
        /// Unticks every row and clears its Disabled flag, including read-only rows; in the
        /// configuration only InternalSheetConfiguration selections are reset.
        /// </summary>
        private void UncheckAllSheetsHandler(object sender, EventArgs e)
        {
            _gridViewSheets.BeginUpdate();
            try
            {
                for (int i = 0; i < _gridViewSheets.RowCount; i++)
                {
                    (_gridControlSheets.DataSource as List<ViewData>)[i].PublishView = false;
                    (_gridControlSheets.DataSource as List<ViewData>)[i].Disabled = false;
                }

                // de-select all internal selections in the configuration
                var sheetSetConfig = _comboBoxSheetSetName.SelectedItem as SheetSetTag;
                foreach (var sheetSelection in sheetSetConfig.SheetSetConfiguration.SheetSelections)
                {
                    if (sheetSelection is ManageSheetsViewModel.InternalSheetConfiguration)
                    {
                        sheetSelection.Selected = false;
                        sheetSelection.Disabled = false;
                    }
                }
                _buttonOK.Enabled = ValidateSettings();
            }
            finally
            {
                _gridViewSheets.EndUpdate();
                _gridControlSheets.RefreshDataSource();
            }
        }

        /// <summary>
        /// Check all is offered while any row is unticked; with three rows all ticked it returns
        /// false and the item is disabled.
        /// </summary>
        private bool EnableCheckAllSheetsHandler()
        {
            for (int i = 0; i < _gridViewSheets.RowCount; i++)
            {
                if (!(_gridControlSheets.DataSource as List<ViewData>)[i].PublishView)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Uncheck all is offered while any row is ticked; an empty grid returns false.
        /// </summary>
        private bool EnableUncheckAllSheetsHandler()
        {
            for (int i = 0; i < _gridViewSheets.RowCount; i++)
            {
                if ((_gridControlSheets.DataSource as List<ViewData>)[i].PublishView)
                    return true;
            }

            return false;

        }

        /// <summary>
        /// A null or non-ViewData row throws inside the try and is caught, so an unknown row counts
        /// as not editable.
        /// </summary>
        private bool IsRowEditable(object gridRow)
        {
            try
            {
                return (gridRow as ViewData).Editable;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Same pattern as IsRowEditable: an unknown row counts as not disabled and is drawn
        /// without strikeout.
        /// </summary>
        private bool IsRowDisabled(object gridRow)
        {
            try
            {
                return (gridRow as ViewData).Disabled;
            }
            catch
            {
                return false;
            }
        }
    }
}
