/*
 * Lets the user map columns of an import data file onto target properties by dragging between two
 * grids, then stores that mapping in the wizard's ImportItemsWizard model. The left grid shows one
 * preview line of the source file, paged with Next and Previous buttons. The right grid lists the
 * target properties: each row's Tag holds the property's system name and its SystemName holds the
 * source column mapped to it, or empty. On Load the page fills both grids from the model and
 * applies the mapping saved in a user-preference file. Drops, Clear and Load recompute the Save,
 * Clear and wizard Next buttons from GetCurrentMappings. Pressing Next saves the mapping and
 * copies it into MappingInfo.Pairs; formats other than XML and CSV require a mapping to "Number".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;

using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Package.ImportExport.Objects;
using Connectivity.Explorer.Package.ImportExport.Util;
using Connectivity.Request.Foundation.Currency;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    /// <summary>
    /// Implements the wizard page contract, so the wizard calls OnNextButtonPressed and
    /// OnBackButtonPressed to decide whether navigation may proceed.
    /// </summary>
    public class ImportSpecifyMappingStep : UserControl, ThemedWizardDialog.IPage
    {
        /// <summary>
        /// The chained parameterless constructor builds the controls and binds the grids before the
        /// wizard is stored, so no data can be loaded there; the Load handler reads the model again
        /// and does the real setup.
        /// </summary>
        public ImportSpecifyMappingStep(ThemedWizardDialog wizard) 
            : this()
        {
            _wizard = wizard;
            _importDataModel = _wizard.DataModel as ImportItemsWizard;

        }
        #region Member
        #region private 
        private IContainer components;

        private Label _importSpecifyMappingFileLabel;

        private Label _importSpecifyMappingNextLabel;

        private Label _importSpecifyMappingTitleLabel;

        private Label _importSpecifyMappingDesLabel;

        private Label _importSpecifyMappingPSLabel;

        private SimpleButton _importSpecifyMappingLoadButton;

        private SimpleButton _importSpecifyMappingNextButton;

        private SimpleButton _importSpecifyMappingPreviousButton;

        private SimpleButton _importSpecifyMappingSaveButton;

        private SimpleButton _importSpecifyMappingClearButton;

        private GroupControl _importSpecifyMappinfFileButtonFileGroupBox;

        private GroupControl _importSpecifyMappingPSButtonGroupBox;

        private GroupControl _importSpecifyMappingFileListGroupBox;

        private GroupControl _importSpecifyMappingPSGroupBox;

        private ImportItemsWizard _importDataModel;

        private ThemedWizardDialog _wizard;

        /// <summary>
        /// Target property rows: DisplayName is shown, Tag is the property's system name, and
        /// SystemName is the mapped source column name or empty when unmapped.
        /// </summary>
        private List<AttributeItemWrapper> _importSpecifyMappingPSList;

        private GridControl _importSpecifyMappingFileGridControl;

        private GridView m_importSpecifyMappingFileGridView;

        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;

        /// <summary>
        /// Rows of the currently previewed source line; only DisplayName is set, and a row's
        /// position is used as the column index when it is dragged.
        /// </summary>
        private List<AttributeItemWrapper> _importSpecifyMappingFileList;

        private GridControl _importSpecifyMappingPSGridControl;

        private GridView _importSpecifyMappingPSGridView;

        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;

        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;

        /// <summary>
        /// Set on a left mouse down without modifier keys over a data row and cleared once a drag
        /// starts; null means no drag is pending.
        /// </summary>
        private GridHitInfo _dragStartHitInfo;

        /// <summary>
        /// Path of the default mapping file, built on Load and used for restoring the mapping on
        /// show and saving it on Next and Back.
        /// </summary>
        private string _fileName = string.Empty;

        /// <summary>
        /// Column names taken from the first preview line; dropped drag text carries an index into
        /// this list, and loaded mappings are kept only if their source column is in it.
        /// </summary>
        private List<string> _columnNameList = new List<string>();

        private readonly string _defaultTypeNewName = string.Empty;

        private readonly string _defautDescriptionNewName = string.Empty;

        /// <summary>
        /// Maps a target property's system name to its row in the property list, so a loaded
        /// mapping can find the row to fill.
        /// </summary>
        private Dictionary<string, int> _htbFieldSysnameToPosition = new Dictionary<string, int>();

        /// <summary>
        /// Stays true until the user presses Next or Back on this page; the Layout handler does
        /// nothing while it is true.
        /// </summary>
        private bool _justCreatedPage = true;

        /// <summary>
        /// Row handle from the last mouse down in either grid; it is the column index encoded in
        /// file-grid drag text and the row cleared when a property row is dropped on the file grid.
        /// </summary>
        private int _selectedIndex;

        /// <summary>
        /// Separator between display name and row index in file-grid drag text; the drop handler
        /// reads the number after its last occurrence, so a display name containing it does not
        /// confuse parsing.
        /// </summary>
        private const string SPERATOR = ":";
        #endregion
        #endregion

        #region Constructor
        public ImportSpecifyMappingStep()
        {
            // Must run before PopulateGrid, which uses the grid controls created here.
            InitializeComponent();

            _defaultTypeNewName = Resource.Export_Attribute_ItemType;
            _defautDescriptionNewName = Resource.Export_Attribute_ItemDescription;

            // Data setup waits for Load because the wizard reference is not yet set while this
            // constructor runs.
            Load += ImportSpecifyMappingStep_Load;
            Layout += ImportSpecifyMappingStep_Layout;

            PopulateGrid();
        }
        #endregion

        #region private method
        /// <summary>
        /// Initializes the grid
        /// </summary>
        private void PopulateGrid()
        {
            // The lists are bound as grid data sources and later changed in place, so the code
            // wraps changes in BeginUpdate and EndUpdate to make the grids redraw.
            _importSpecifyMappingFileList = new List<AttributeItemWrapper>();
            _importSpecifyMappingPSList = new List<AttributeItemWrapper>();

            _importSpecifyMappingFileGridControl.DataSource = _importSpecifyMappingFileList;
            _importSpecifyMappingPSGridControl.DataSource = _importSpecifyMappingPSList;

            SetUpGrid(_importSpecifyMappingFileGridControl, m_importSpecifyMappingFileListView_DragDrop);
            SetUpGrid(_importSpecifyMappingPSGridControl, m_importSpecifyMappingPSListView_DragDrop);
        }

        /// <summary>
        /// Both grids share the DragOver, MouseMove and MouseDown handlers; only the drop handler
        /// differs, mapping on the property grid and unmapping on the file grid.
        /// </summary>
        private void SetUpGrid(GridControl grid, DragEventHandler dragAndDrop)
        {
            grid.AllowDrop = true;
            grid.DragOver += m_grid_DragOver;
            grid.DragDrop += dragAndDrop;

            grid.MainView.MouseMove += view_MouseMove;
            grid.MainView.MouseDown += m_importSpecifyMappingPSListView_MouseDown;
        }

        /// <summary>
        /// refresh the wizard buttons when the step is refreshed
        /// </summary>  
        private void ImportSpecifyMappingStep_Layout(object sender, LayoutEventArgs e)
        {
            // Layout fires often; after the user has navigated from this page once, each layout
            // restores the Next caption and recomputes the button states.
            if (!_justCreatedPage)
            {
                _wizard.NextButtonStyle.Text = Resource.Button_Next;
                UpdateAllGUI();
            }

            
        }

        /// <summary>
        /// set up the whole control
        /// </summary>
        private void ImportSpecifyMappingStep_Load(object sender, EventArgs e)
        {
            try
            {
                // Read again because the parameterless constructor leaves it unset; if the model
                // is not an ImportItemsWizard the page stays empty.
                _importDataModel = _wizard.DataModel as ImportItemsWizard;
                if (_importDataModel == null)
                {
                    return;
                }

                _fileName = UserPreferences.GetStorageRoot(true);
                _fileName += Resource.Import_UserPreference_FileName;

                var fontTitle = Connectivity.Common.SystemFonts.IconTitleFont;
                if (fontTitle != null)
                {
                    _importSpecifyMappingTitleLabel.Font = FontUtils.CreateDerivativeFont(fontTitle, fontTitle.Style | FontStyle.Bold);
                }

                ShowStep();
            }
            finally
            {
                // Runs whether setup completed, returned early or threw.
                PerformanceLoggingUtil.LogPerformanceMessage("ImportSpecifyMappingStep_Load_Finished");
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary> 
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param> 
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Windows Forms Designer generated code 
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportSpecifyMappingStep));
            this._importSpecifyMappingFileListGroupBox = new DevExpress.XtraEditors.GroupControl();
            this._importSpecifyMappingFileGridControl = new DevExpress.XtraGrid.GridControl();
            m_importSpecifyMappingFileGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this._importSpecifyMappingFileLabel = new System.Windows.Forms.Label();
            this._importSpecifyMappingPSGroupBox = new DevExpress.XtraEditors.GroupControl();
            this._importSpecifyMappingPSGridControl = new DevExpress.XtraGrid.GridControl();
            _importSpecifyMappingPSGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this._importSpecifyMappingPSLabel = new System.Windows.Forms.Label();
            this._importSpecifyMappingPSButtonGroupBox = new DevExpress.XtraEditors.GroupControl();
            this._importSpecifyMappingLoadButton = new DevExpress.XtraEditors.SimpleButton();
            this._importSpecifyMappingSaveButton = new DevExpress.XtraEditors.SimpleButton();
            this._importSpecifyMappingClearButton = new DevExpress.XtraEditors.SimpleButton();
            this._importSpecifyMappinfFileButtonFileGroupBox = new DevExpress.XtraEditors.GroupControl();
            this._importSpecifyMappingNextButton = new DevExpress.XtraEditors.SimpleButton();
            this._importSpecifyMappingPreviousButton = new DevExpress.XtraEditors.SimpleButton();
            this._importSpecifyMappingNextLabel = new System.Windows.Forms.Label();
            this._importSpecifyMappingTitleLabel = new System.Windows.Forms.Label();
            this._importSpecifyMappingDesLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._importSpecifyMappingFileListGroupBox)).BeginInit();
            this._importSpecifyMappingFileListGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._importSpecifyMappingFileGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_importSpecifyMappingFileGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._importSpecifyMappingPSGroupBox)).BeginInit();
            this._importSpecifyMappingPSGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._importSpecifyMappingPSGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_importSpecifyMappingPSGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._importSpecifyMappingPSButtonGroupBox)).BeginInit();
            this._importSpecifyMappingPSButtonGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._importSpecifyMappinfFileButtonFileGroupBox)).BeginInit();
            this._importSpecifyMappinfFileButtonFileGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _importSpecifyMappingFileListGroupBox
            // 
            resources.ApplyResources(this._importSpecifyMappingFileListGroupBox, "m_importSpecifyMappingFileListGroupBox");
            this._importSpecifyMappingFileListGroupBox.Controls.Add(this._importSpecifyMappingFileGridControl);
            this._importSpecifyMappingFileListGroupBox.Controls.Add(this._importSpecifyMappingFileLabel);
            this._importSpecifyMappingFileListGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Group;
            this._importSpecifyMappingFileListGroupBox.Name = "m_importSpecifyMappingFileListGroupBox";
            // 
            // _importSpecifyMappingFileGridControl
            // 
            resources.ApplyResources(_importSpecifyMappingFileGridControl, "m_importSpecifyMappingFileGridControl");
            _importSpecifyMappingFileGridControl.MainView = m_importSpecifyMappingFileGridView;
            this._importSpecifyMappingFileGridControl.Name = "m_importSpecifyMappingFileGridControl";
            this._importSpecifyMappingFileGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            m_importSpecifyMappingFileGridView});
            // 
            // m_importSpecifyMappingFileGridView
            // 
            m_importSpecifyMappingFileGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
            m_importSpecifyMappingFileGridView.GridControl = this._importSpecifyMappingFileGridControl;
            m_importSpecifyMappingFileGridView.Name = "m_importSpecifyMappingFileGridView";
            m_importSpecifyMappingFileGridView.OptionsBehavior.Editable = false;
            m_importSpecifyMappingFileGridView.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "DisplayName";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // _importSpecifyMappingFileLabel
            // 
            this._importSpecifyMappingFileLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this._importSpecifyMappingFileLabel, "m_importSpecifyMappingFileLabel");
            this._importSpecifyMappingFileLabel.Name = "m_importSpecifyMappingFileLabel";
            // 
            // _importSpecifyMappingPSGroupBox
            // 
            resources.ApplyResources(this._importSpecifyMappingPSGroupBox, "m_importSpecifyMappingPSGroupBox");
            this._importSpecifyMappingPSGroupBox.Controls.Add(this._importSpecifyMappingPSGridControl);
            this._importSpecifyMappingPSGroupBox.Controls.Add(this._importSpecifyMappingPSLabel);
            this._importSpecifyMappingPSGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Group;
            this._importSpecifyMappingPSGroupBox.Name = "m_importSpecifyMappingPSGroupBox";
            // 
            // _importSpecifyMappingPSGridControl
            // 
            resources.ApplyResources(this._importSpecifyMappingPSGridControl, "m_importSpecifyMappingPSGridControl");
            _importSpecifyMappingPSGridControl.MainView = _importSpecifyMappingPSGridView;
            this._importSpecifyMappingPSGridControl.Name = "m_importSpecifyMappingPSGridControl";
            this._importSpecifyMappingPSGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            _importSpecifyMappingPSGridView});
            // 
            // _importSpecifyMappingPSGridView
            // 
            _importSpecifyMappingPSGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2,
            this.gridColumn3});
            _importSpecifyMappingPSGridView.GridControl = this._importSpecifyMappingPSGridControl;
            _importSpecifyMappingPSGridView.Name = "m_importSpecifyMappingPSGridView";
            _importSpecifyMappingPSGridView.OptionsBehavior.Editable = false;
            _importSpecifyMappingPSGridView.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "DisplayName";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "SystemName";
            this.gridColumn3.Name = "gridColumn3";
            // 
            // _importSpecifyMappingPSLabel
            // 
            this._importSpecifyMappingPSLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this._importSpecifyMappingPSLabel, "m_importSpecifyMappingPSLabel");
            this._importSpecifyMappingPSLabel.Name = "m_importSpecifyMappingPSLabel";
            // 
            // _importSpecifyMappingPSButtonGroupBox
            // 
            resources.ApplyResources(this._importSpecifyMappingPSButtonGroupBox, "m_importSpecifyMappingPSButtonGroupBox");
            this._importSpecifyMappingPSButtonGroupBox.Controls.Add(this._importSpecifyMappingLoadButton);
            this._importSpecifyMappingPSButtonGroupBox.Controls.Add(this._importSpecifyMappingSaveButton);
            this._importSpecifyMappingPSButtonGroupBox.Controls.Add(this._importSpecifyMappingClearButton);
            this._importSpecifyMappingPSButtonGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Group;
            this._importSpecifyMappingPSButtonGroupBox.Name = "m_importSpecifyMappingPSButtonGroupBox";
            // 
            // _importSpecifyMappingLoadButton
            // 
            resources.ApplyResources(this._importSpecifyMappingLoadButton, "m_importSpecifyMappingLoadButton");
            this._importSpecifyMappingLoadButton.Name = "m_importSpecifyMappingLoadButton";
            this._importSpecifyMappingLoadButton.Click += new System.EventHandler(this.m_importSpecifyMappingLoadButton_Click);
            // 
            // _importSpecifyMappingSaveButton
            // 
            resources.ApplyResources(this._importSpecifyMappingSaveButton, "m_importSpecifyMappingSaveButton");
            this._importSpecifyMappingSaveButton.Name = "m_importSpecifyMappingSaveButton";
            this._importSpecifyMappingSaveButton.Click += new System.EventHandler(this.m_importSpecifyMappingSaveButton_Click);
            // 
            // _importSpecifyMappingClearButton
            // 
            resources.ApplyResources(this._importSpecifyMappingClearButton, "m_importSpecifyMappingClearButton");
            this._importSpecifyMappingClearButton.Name = "m_importSpecifyMappingClearButton";
            this._importSpecifyMappingClearButton.Click += new System.EventHandler(this.m_importSpecifyMappingClearButton_Click);
            // 
            // _importSpecifyMappinfFileButtonFileGroupBox
            // 
            resources.ApplyResources(this._importSpecifyMappinfFileButtonFileGroupBox, "m_importSpecifyMappinfFileButtonFileGroupBox");
            this._importSpecifyMappinfFileButtonFileGroupBox.Controls.Add(this._importSpecifyMappingNextButton);
            this._importSpecifyMappinfFileButtonFileGroupBox.Controls.Add(this._importSpecifyMappingPreviousButton);
            this._importSpecifyMappinfFileButtonFileGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Group;
            this._importSpecifyMappinfFileButtonFileGroupBox.Name = "m_importSpecifyMappinfFileButtonFileGroupBox";
            // 
            // _importSpecifyMappingNextButton
            // 
            resources.ApplyResources(this._importSpecifyMappingNextButton, "m_importSpecifyMappingNextButton");
            this._importSpecifyMappingNextButton.Name = "m_importSpecifyMappingNextButton";
            this._importSpecifyMappingNextButton.Click += new System.EventHandler(this.m_importSpecifyMappingNextButton_Click);
            // 
            // _importSpecifyMappingPreviousButton
            // 
            resources.ApplyResources(this._importSpecifyMappingPreviousButton, "m_importSpecifyMappingPreviousButton");
            this._importSpecifyMappingPreviousButton.Name = "m_importSpecifyMappingPreviousButton";
            this._importSpecifyMappingPreviousButton.Click += new System.EventHandler(this.m_importSpecifyMappingPreviousButton_Click);
            // 
            // _importSpecifyMappingNextLabel
            // 
            resources.ApplyResources(this._importSpecifyMappingNextLabel, "m_importSpecifyMappingNextLabel");
            this._importSpecifyMappingNextLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._importSpecifyMappingNextLabel.Name = "m_importSpecifyMappingNextLabel";
            // 
            // _importSpecifyMappingTitleLabel
            // 
            resources.ApplyResources(this._importSpecifyMappingTitleLabel, "m_importSpecifyMappingTitleLabel");
            this._importSpecifyMappingTitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._importSpecifyMappingTitleLabel.Name = "m_importSpecifyMappingTitleLabel";
            // 
            // _importSpecifyMappingDesLabel
            // 
            resources.ApplyResources(this._importSpecifyMappingDesLabel, "m_importSpecifyMappingDesLabel");
            this._importSpecifyMappingDesLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._importSpecifyMappingDesLabel.Name = "m_importSpecifyMappingDesLabel";
            // 
            // ImportSpecifyMappingStep
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._importSpecifyMappingFileListGroupBox);
            this.Controls.Add(this._importSpecifyMappingPSGroupBox);
            this.Controls.Add(this._importSpecifyMappingDesLabel);
            this.Controls.Add(this._importSpecifyMappingTitleLabel);
            this.Controls.Add(this._importSpecifyMappingPSButtonGroupBox);
            this.Controls.Add(this._importSpecifyMappinfFileButtonFileGroupBox);
            this.Controls.Add(this._importSpecifyMappingNextLabel);
            this.Name = "ImportSpecifyMappingStep";
            ((System.ComponentModel.ISupportInitialize)(this._importSpecifyMappingFileListGroupBox)).EndInit();
            this._importSpecifyMappingFileListGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._importSpecifyMappingFileGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_importSpecifyMappingFileGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._importSpecifyMappingPSGroupBox)).EndInit();
            this._importSpecifyMappingPSGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._importSpecifyMappingPSGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_importSpecifyMappingPSGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._importSpecifyMappingPSButtonGroupBox)).EndInit();
            this._importSpecifyMappingPSButtonGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._importSpecifyMappinfFileButtonFileGroupBox)).EndInit();
            this._importSpecifyMappinfFileButtonFileGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region controller

        /// <summary>
        /// Displays the Step
        /// </summary>
        private void ShowStep()
        {
            try
            {
                // The model rereads the data file only when the flag is set; ValidateStep sets it
                // on a successful Next, and Back or a failed validation clears it.
                if (_importDataModel.m_removeTempItems)
                {
                    _importDataModel.CheckFileAndRead();
                }
                RegisterLoadMappingEvent();
                // Order matters: the user-preference mapping needs _columnNameList from
                // DisplaySourceFile and the position map from DisplayProperty before it can place
                // any pair.
                InitializeGUI();
                DisplaySourceFile();
                DisplayProperty();
                DisplayUserPreferenceMapping(_fileName);
                _importDataModel.ProcessTempItems();
            }
            catch (Exception ex)
            {
                // Any failure is shown and the remaining display steps are skipped.
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Validates the structure of settings file and moves to the next step
        /// </summary>
        /// <returns>Validation successful or not</returns>
        private bool ValidateStep()
        {
            bool result = true;
            try
            {
                // The next page and the reread flag are set before any check; the catch below
                // resets the flag if validation fails.
                _wizard.SetNextPage(Resource.ImportPreviewResultsStep);
                    _importDataModel.m_removeTempItems = true;
                // SaveUserPreferenceMapping returns false only when no row is mapped; in that case
                // the step succeeds without assigning MappingInfo.Pairs.
                if (!SaveUserPreferenceMapping(_fileName))
                {
                    return true;
                }

                var currentMappings = GetCurrentMappings();

                // XML and CSV accept any mapping; other formats need a target named "Number", and
                // otherwise the exception below is shown by the catch and the wizard stays on this
                // page.
                if (_importDataModel.DataFileFormat == DataFileFormat.XML || _importDataModel.DataFileFormat == DataFileFormat.CSV)
                {
                    _importDataModel.MappingInfo.Pairs = currentMappings;
                }
                else
                {
                    if (IsMappingInfoValid_Number(currentMappings))
                    {
                        _importDataModel.MappingInfo.Pairs = currentMappings;
                    }
                    else
                    {
                        throw new GenericERPException(GenericERPExceptionCode.InvalidMappingInfor);
                    }
                }
            }
            catch (Exception ex)
            {
                // Clears the flag so that the model does not reread the file, and returns false so
                // the wizard does not advance.
                _importDataModel.m_removeTempItems = false;
                result = false;
                Library.ShowError(ex);
            }
            return result;
        }
        #endregion


        #region private method
        private void RegisterLoadMappingEvent()
        {
            // Replaces the model's mapping info with a new instance each time the page is shown.
            _importDataModel.MappingInfo = new MappingInfo(this);
        }

        /// <summary>
        /// Errors are reported to the user here and an empty array is returned, so the caller
        /// clears the grid and applies nothing.
        /// </summary>
        private ICollection<MappingPair> LoadUserPreferenceMapping(string fileName)
        {
            try
            {
                return MappingInfo.LoadPreferenceMapping(fileName, true);
            }
            catch (GenericERPException ex)
            {
                Library.ShowError(ex.Message, Resource.PropertyMappingError_Title_Message);
            }
            catch
            {
                Library.ShowError(Resource.Exception_LoadMappingInforFailed, Resource.PropertyMappingError_Title_Message);
            }

            return new MappingPair[0];
        }
        #endregion
        /// <summary>
        /// Keeps every property row and only blanks its mapped source column.
        /// </summary>
        private void ClearMappingInfo()
        {
            _importSpecifyMappingPSGridControl.BeginUpdate();
            for (int i = 0; i < _importSpecifyMappingPSList.Count; i++)
            {
                _importSpecifyMappingPSList[i].SystemName = string.Empty;
            }
            _importSpecifyMappingPSGridControl.EndUpdate();
        }
        /// <summary>
        /// Builds one pair per mapped row, FromName being the source column and ToName the target
        /// system name from Tag; unmapped rows, whose SystemName is empty, are skipped.
        /// </summary>
        private ICollection<MappingPair> GetCurrentMappings()
        {
            var mappings = new List<MappingPair>();

            foreach (var mapping in _importSpecifyMappingPSList)
            {
                if (mapping.SystemName != string.Empty)
                {
                    mappings.Add(new MappingPair()
                    {
                        FromName = mapping.SystemName,
                        ToName = mapping.Tag
                    });
                }
            }
            return mappings;
        }
        private void DisplayUserPreferenceMapping(string fileName)
        {
            try
            {
                // Clearing before applying means a loaded file replaces the whole mapping rather
                // than merging with it.
                _importSpecifyMappingPSGridControl.BeginUpdate();
                var mappings = LoadUserPreferenceMapping(fileName);
                ClearMappingInfo();
                foreach (MappingPair mapping in mappings)
                {
                    // Pairs whose source column is absent from the current file or whose target is
                    // not listed are dropped. Example: a pair "PartNo" to "Number", with "PartNo"
                    // among the columns and "Number" at row 3, sets row 3's SystemName to
                    // "PartNo".
                    if (_columnNameList.Contains(mapping.FromName)
                        && _htbFieldSysnameToPosition.ContainsKey(mapping.ToName))
                    {
                        var colNumber = _htbFieldSysnameToPosition[mapping.ToName];
                        var fieldSysname = mapping.FromName;
                        _importSpecifyMappingPSList[colNumber].SystemName = fieldSysname;
                    }
                }

                _importSpecifyMappingPSGridControl.EndUpdate();
                UpdateAllGUI();
            }
            catch (Exception)
            {
                // On failure the mapping is blanked instead of being partly applied.
                ClearMappingInfo();
            }
        }
        /// <summary>
        /// Returns false without writing anything when nothing is mapped; otherwise writes every
        /// pair to the given file and rethrows any write failure as a GenericERPException.
        /// </summary>
        private bool SaveUserPreferenceMapping(string fileName)
        {
            UserPreferenceInfo.Instance("ImportUserPreference");
            UserPreInfo.Instance("ImportUserPreferenceMapping");
            var pre = new UserPreInfo();
            var temp = GetCurrentMappings();

            if (!temp.Any())
            {
                return false;
            }
            foreach (var mapping in temp)
            {
                var newPropValue = new UserPreMapping();
                newPropValue.From = mapping.FromName;
                newPropValue.To = mapping.ToName;
                pre.Locations.Add(newPropValue);
            }
            try
            {
                var mappingInfo = new UserPreferenceInfo();
                mappingInfo.PropertyMappingFileType = Resource.Import_PropertyMapping_Type.Trim();
                mappingInfo.Set("Mapping", pre);
                mappingInfo.Save(fileName);
            }
            catch
            {
                throw new GenericERPException(GenericERPExceptionCode.SaveMappingInforFailed);
            }
            return true;
        }
        /// <summary>
        /// Accepts plain text, sent when dragging from the file grid, or an AttributeItemWrapper,
        /// sent when dragging from the property grid.
        /// </summary>
        private void m_grid_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text) || e.Data.GetDataPresent(typeof(AttributeItemWrapper)))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        /// <summary>
        /// A modifier key or a click outside a data row leaves no drag pending; negative row
        /// handles are not data rows.
        /// </summary>
        private void m_importSpecifyMappingPSListView_MouseDown(object sender, MouseEventArgs e)
        {
            GridView item = (GridView)sender;
            _dragStartHitInfo = null;
            var hitInfo = item.CalcHitInfo(new Point(e.X, e.Y));
            if (ModifierKeys != Keys.None)
                return;

            if (e.Button == MouseButtons.Left && hitInfo.RowHandle >= 0)
            {
                _dragStartHitInfo = hitInfo;
                _selectedIndex = hitInfo.RowHandle;
            }
        }

        /// <summary>
        /// Initializes the GUI.
        /// </summary>
        private void InitializeGUI()
        {
            // Resets the wizard's buttons to their default visible and enabled state; UpdateAllGUI
            // may later disable Next.
            _wizard.BackButtonStyle.Visible = true;
            _wizard.NextButtonStyle.Visible = true;
            _wizard.NextButtonStyle.Enabled = true;
            _wizard.NextButtonStyle.Text = Resource.Button_Next;
            _wizard.CancelButtonStyle.Visible = true;
        }

        /// <summary>
        /// updates gui
        /// </summary>
        private void UpdateAllGUI()
        {
            // Computes the mapping once and shares it among the three button updates.
            ICollection<MappingPair> currentMappings = GetCurrentMappings();
            UpdateSaveButton(currentMappings);
            UpdateNextButton(currentMappings);
            UpdateClearButton(currentMappings);
        }

        private void UpdateNextButton(ICollection<MappingPair> currentMappings)
        {
            // For XML and CSV the Next button is left as InitializeGUI set it; other formats
            // enable it only while "Number" is mapped.
            if (_importDataModel.DataFileFormat != DataFileFormat.XML && _importDataModel.DataFileFormat != DataFileFormat.CSV)
            {
                if (IsMappingInfoValid_Number(currentMappings))
                {
                    _wizard.NextButtonStyle.Enabled = true;
                }
                else
                {
                    _wizard.NextButtonStyle.Enabled = false;
                }
            }
        }

        private void UpdateSaveButton(ICollection<MappingPair> currentMappings)
        {
            if (currentMappings.Count == 0)
            {
                _importSpecifyMappingSaveButton.Enabled = false;
            }
            else
            {
                _importSpecifyMappingSaveButton.Enabled = true;
            }
        }

        private void UpdateClearButton(ICollection<MappingPair> currentMappings)
        {
            if (currentMappings.Count == 0)
            {
                _importSpecifyMappingClearButton.Enabled = false;
            }
            else
            {
                _importSpecifyMappingClearButton.Enabled = true;
            }
        }

        private bool IsMappingInfoValid_Number(ICollection<MappingPair> currentMappings)
        {
            // Needs an exact, case-sensitive target system name of "Number".
            return currentMappings.Any(map => (map.ToName == "Number"));
        }
        private void m_importSpecifyMappingClearButton_Click(object sender, EventArgs e)
        {
            ClearMappingInfo();
            UpdateAllGUI();
        }
        private void m_importSpecifyMappingSaveButton_Click(object sender, EventArgs e)
        {
            using (var saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Title = Resource.SaveAttributes_DIALOG_TITLE;
                saveFileDialog.Filter = Resource.ImportExportFile_Filter_Xml;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.OverwritePrompt = false;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // For formats other than XML and CSV, saving is refused while the preview grid
                    // holds exactly one value.
                    if (_importDataModel.DataFileFormat != DataFileFormat.XML && _importDataModel.DataFileFormat != DataFileFormat.CSV
                        && _importSpecifyMappingFileList.Count == 1)
                    {
                        Library.ShowError(Resource.SaveAttributes_DIALOG_MAPPINGINFOREMPTY, Resource.Message_TitleError);
                        return;
                    }
                    try
                    {
                        // Writes the current pairs to the chosen file; with nothing mapped no file
                        // is written.
                        SaveUserPreferenceMapping(saveFileDialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        Library.ShowError(ex);
                    }
                }
            }
        }

        private void m_importSpecifyMappingLoadButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = Resource.LoadAttributes_DIALOG_TITLE;
                openFileDialog.Filter = Resource.ImportExportFile_Filter_Xml;
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Applies the chosen file's mapping, replacing the current one through the
                    // same path as the default file.
                    DisplayUserPreferenceMapping(openFileDialog.FileName);
                }
            }
        }

        //Preview the previous batch of lines
        private void m_importSpecifyMappingPreviousButton_Click(object sender, EventArgs e)
        {
            _importSpecifyMappingFileGridControl.BeginUpdate();
            _importSpecifyMappingNextButton.Enabled = true;
            _importSpecifyMappingFileList.Clear();
            var tempList = _importDataModel.PreviewInfo.PreviousLineContent;
            if (tempList != null)
            {
                foreach (var tempString in tempList)
                {
                    _importSpecifyMappingFileList.Add(new AttributeItemWrapper(tempString.ToString(), string.Empty, string.Empty));
                }

                if (_importDataModel.PreviewInfo.CurrentLineNo == 0)
                {
                    _importSpecifyMappingPreviousButton.Enabled = false;
                }
            }
            _importSpecifyMappingFileGridControl.EndUpdate();
        }

        //Preview the next batch of lines
        private void m_importSpecifyMappingNextButton_Click(object sender, EventArgs e)
        {
            _importSpecifyMappingFileGridControl.BeginUpdate();
            _importSpecifyMappingPreviousButton.Enabled = true;
            _importSpecifyMappingFileList.Clear();

            var tempList = _importDataModel.PreviewInfo.NextLineContent;
            if (tempList != null)
            {
                foreach (var tempString in tempList)
                {
                    _importSpecifyMappingFileList.Add(new AttributeItemWrapper(tempString.ToString(), string.Empty, string.Empty));
                }

                // Disables Next on the last line. Example: with LinesCount 3 the lines are 0 to 2,
                // so Next is disabled once CurrentLineNo is 2.
                if (_importDataModel.PreviewInfo.CurrentLineNo == _importDataModel.PreviewInfo.LinesCount - 1)
                {
                    _importSpecifyMappingNextButton.Enabled = false;
                }
            }
            _importSpecifyMappingFileGridControl.EndUpdate();
        }

        /// <summary>
        /// Displays the source file. Load the first line of a 
        /// preview and shows it in the listview on GUI.
        /// </summary>
        private void DisplaySourceFile()
        {
            _importSpecifyMappingFileGridControl.BeginUpdate();
            _importSpecifyMappingFileList.Clear();

            try
            {
                // The first preview line supplies the column names; List.Remove drops only the
                // first empty entry.
                _columnNameList = _importDataModel.PreviewInfo.FirstLineContent;
                _columnNameList.Remove(string.Empty);

                HashSet<string> distinctColumns = new HashSet<string>(_columnNameList);

                // Duplication among the column names is regarded as a format error
                if (distinctColumns.Count != _columnNameList.Count)
                {
                    throw new GenericERPException(GenericERPExceptionCode.File_Format_Error);
                }

                // A null first line makes the preview reset its line number and use the next line
                // instead.
                List<string> firstLineContent = _importDataModel.PreviewInfo.FirstLineContent;
                if (firstLineContent == null)
                {
                    _importDataModel.PreviewInfo.ResetLineNo();
                    firstLineContent = _importDataModel.PreviewInfo.NextLineContent;
                }
                firstLineContent.Remove(string.Empty);

                foreach (var tempString in firstLineContent)
                {
                    _importSpecifyMappingFileList.Add(new AttributeItemWrapper(tempString.ToString(), string.Empty, string.Empty));
                }
            }
            catch (Exception exceptionWarning)
            {
                Library.ShowError(exceptionWarning);

                // Any error during display shows the message and sends the wizard back a page.
                _wizard.PreviousPage();
            }

            // Paging is enabled only when the file has more than one line, and Previous always
            // starts disabled.
            if (_importDataModel.PreviewInfo.LinesCount > 1)
            {
                _importSpecifyMappingNextButton.Enabled = true;
            }
            else
            {
                _importSpecifyMappingNextButton.Enabled = false;
            }
            _importSpecifyMappingPreviousButton.Enabled = false;
            _importSpecifyMappingFileGridControl.EndUpdate();
        }

        private void DisplayProperty()
        {
            List<PropertyDefinition> pds = null;
            List<PropertyDefinition> tmppds = null;
            List<PropertyDefinition> useableFieldsOfXMLFile = null;

            _importSpecifyMappingPSGridControl.BeginUpdate();
            _importSpecifyMappingPSList.Clear();
            _htbFieldSysnameToPosition.Clear();

            if (_importDataModel.DataFileFormat != DataFileFormat.XML && _importDataModel.DataFileFormat != DataFileFormat.CSV)
            {
                // For formats other than XML and CSV, the format's indicator properties come
                // first, at rows 0 to pds.Count - 1.
                pds = PSEnumNames.GetIndicatorPropertyDefinitions(_importDataModel.DataFileFormat);
                if (pds != null)
                {
                    for (int i = 0; i < pds.Count; i++)
                    {
                        _importSpecifyMappingPSList.Add(new AttributeItemWrapper(pds[i].DisplayName, string.Empty, string.Empty));
                        _importSpecifyMappingPSList[i].Tag = pds[i].SystemName;
                        _importSpecifyMappingPSList[i].SystemName = string.Empty;
                        _htbFieldSysnameToPosition.Add(pds[i].SystemName, i);
                    }
                }
            }
            try
            {
                // Three system names are excluded; if filtering yields null or throws, the full
                // property list is used unfiltered.
                tmppds = PSEnumNames.GetPropertyDefinitions(pd => pd.SystemName != "DetailID-41FF056B-8EEF-47E2-8F9E-490BC0C52C71"
                        && pd.SystemName != "ModDate" && pd.SystemName != "LastModifiedUserName", true);
                if (tmppds == null)
                {
                    tmppds = PSEnumNames.PropertyDefinitions;
                }
            }
            catch
            {
                tmppds = PSEnumNames.PropertyDefinitions;
            }

            if (_importDataModel.DataFileFormat == DataFileFormat.XML || _importDataModel.DataFileFormat == DataFileFormat.CSV)
            {
                useableFieldsOfXMLFile = new List<PropertyDefinition>();
                // XML and CSV list only properties that are neither system nor internal, starting
                // at row 0 because no indicator rows exist.
                for (int i = 0; i < tmppds.Count; i++)
                {
                    // All system fields and internal fields can't be updated                    
                    if (!(tmppds[i].IsSystem || tmppds[i].IsInternal))
                    {
                        useableFieldsOfXMLFile.Add(tmppds[i]);
                    }
                }

                for (int i = 0; i < useableFieldsOfXMLFile.Count; i++)
                {
                    // no system pds displayed
                    _importSpecifyMappingPSList.Add(new AttributeItemWrapper(useableFieldsOfXMLFile[i].DisplayName, string.Empty, string.Empty));
                    _importSpecifyMappingPSList[i].Tag = useableFieldsOfXMLFile[i].SystemName;
                    _importSpecifyMappingPSList[i].SystemName = string.Empty;
                    _htbFieldSysnameToPosition.Add(useableFieldsOfXMLFile[i].SystemName, i);
                }
            }
            else
            {
                foreach (PropertyDefinition pd in tmppds)
                {
                    // Renames two properties by changing DisplayName on the definition objects
                    // themselves.
                    switch (pd.SystemName)
                    {
                        case "CategoryName":
                            pd.DisplayName = _defaultTypeNewName;
                            break;
                        case "Description(Item,CO)":
                            pd.DisplayName = _defautDescriptionNewName;
                            break;
                    }
                }

                // General properties follow the indicators. Example: with 2 indicators, general
                // property 0 goes to row 2.
                for (int i = 0; i < tmppds.Count; i++)
                {
                    _importSpecifyMappingPSList.Add(new AttributeItemWrapper(tmppds[i].DisplayName, string.Empty, string.Empty));
                    _importSpecifyMappingPSList[ i + pds.Count].Tag = tmppds[i].SystemName;
                    _importSpecifyMappingPSList[ i + pds.Count].SystemName = string.Empty;

                    // A system name present as both indicator and general property keeps its
                    // indicator row in the position map, so loaded mappings go there.
                    if (!_htbFieldSysnameToPosition.ContainsKey(tmppds[i].SystemName))
                    {
                        _htbFieldSysnameToPosition.Add(tmppds[i].SystemName, i + pds.Count);
                    }  
                }
            }

            _importSpecifyMappingPSGridControl.EndUpdate();
        }

        private void m_importSpecifyMappingFileListView_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Dropping a property row onto the file grid unmaps that row; any failure is
                // ignored.
                if (_selectedIndex >= 0 && _dragStartHitInfo != null && _dragStartHitInfo.View.Equals(_importSpecifyMappingPSGridView))
                {
                        _importSpecifyMappingPSGridControl.BeginUpdate();
                        _importSpecifyMappingPSList[_selectedIndex].SystemName = string.Empty;
                        UpdateAllGUI();
                        _importSpecifyMappingPSGridControl.EndUpdate();
                }
            }
            catch
            {
            }
        }

        private void view_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only once the pointer leaves the system drag rectangle centred on the
            // mouse-down point, so simple clicks do not start one.
            if (e.Button == MouseButtons.Left && _dragStartHitInfo != null)
            {
                var view = sender as GridView;
                if (view != null)
                {
                    var dragSize = SystemInformation.DragSize;
                    var dragRect = new Rectangle(new Point(_dragStartHitInfo.HitPoint.X - dragSize.Width / 2,
                        _dragStartHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

                    if (!dragRect.Contains(new Point(e.X, e.Y)))
                    {
                        var data = (AttributeItemWrapper)view.GetRow(_dragStartHitInfo.RowHandle);

                        if (view.Equals(m_importSpecifyMappingFileGridView))
                        {
                            // Example: dragging row 2 shown as "Qty" sends "Qty:2". The index is
                            // the row position, so a value from any preview line maps the column
                            // name at that position in _columnNameList.
                            var text = data.DisplayName + SPERATOR + _selectedIndex;
                            view.GridControl.DoDragDrop(text, DragDropEffects.Copy | DragDropEffects.Move);
                        }
                        else
                        {
                            // Property rows are dragged as the wrapper object; the file grid's
                            // drop handler uses only _selectedIndex.
                            view.GridControl.DoDragDrop(data, DragDropEffects.Move);
                        }

                        _dragStartHitInfo = null;
                        DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                    }
                }
            }
        }

        private void m_importSpecifyMappingPSListView_DragDrop(object sender, DragEventArgs e)
        {
            int colNumber;
            int rowNumber = -1;

            try
            {
                _importSpecifyMappingPSGridControl.BeginUpdate();

                // A wrapper dragged from the property grid has no string data, so this step throws
                // before any row is found and nothing changes.
                var text = (string)e.Data.GetData(typeof(string));
                var stindex = text.LastIndexOf(SPERATOR) + 1;
                var index = text.Substring(stindex);
                colNumber = Convert.ToInt32(index);

                // A source column maps to at most one target; a drop of a column that is already
                // mapped is ignored.
                if (GetCurrentMappings().Any(map => map.FromName == _columnNameList[colNumber]))
                {
                    _importSpecifyMappingPSGridControl.EndUpdate();
                    return;
                }

                GridControl grid = (GridControl)sender;
                var pt = new Point(e.X, e.Y);
                // Drop coordinates are in screen space and must be converted before the hit test.
                pt = grid.PointToClient(pt);

                var view = grid.GetViewAt(pt) as GridView;
                if (view == null)
                {
                    _importSpecifyMappingPSGridControl.EndUpdate();
                    return;
                }

                var hitInfo = view.CalcHitInfo(pt);
                AttributeItemWrapper target = (AttributeItemWrapper)_importSpecifyMappingPSGridView.GetRow(hitInfo.RowHandle);
                rowNumber = hitInfo.RowHandle;

                // Both branches write the dragged column, so a drop onto a mapped row replaces its
                // previous column.
                if (target.SystemName == string.Empty)
                {
                    if (rowNumber > -1)
                    {
                        _importSpecifyMappingPSList[rowNumber].SystemName = _columnNameList[colNumber];
                    }
                }
                else
                {
                    _importSpecifyMappingPSList[rowNumber].SystemName = _columnNameList[colNumber];
                }
            }
            catch
            {
                // If the drop fails after the target row was found, that row is left unmapped.
                if (rowNumber > -1)
                {
                    _importSpecifyMappingPSList[rowNumber].SystemName = string.Empty;
                }
            }

            _importSpecifyMappingPSGridControl.EndUpdate();
            UpdateAllGUI();
        }
        /// <summary>
        /// Validation errors are shown to the user inside ValidateStep. This method returns the
        /// validation result.
        /// </summary>
        public bool OnNextButtonPressed(ThemedWizardDialog workFlow)
        {
            // Marks the page as visited so later Layout events refresh the buttons; the result of
            // ValidateStep decides whether the wizard advances.
            _justCreatedPage = false;
            return ValidateStep();
        }

        public bool OnBackButtonPressed(ThemedWizardDialog workFlow)
        {
            // Going back does not reread the file and keeps the current mapping in the default
            // file; nothing is written when no row is mapped, and navigation back is always
            // allowed.
            _importDataModel.m_removeTempItems = false;
            _justCreatedPage = false;
            SaveUserPreferenceMapping(_fileName);

            return true;
        }
    }
}
