/*
 * Lets the user pick which item properties an export writes and under what column names, then runs
 * the export. The left grid lists property definitions, or one item's values while Preview and
 * Next step m_productStreamCount through ItemExpDetList; the right grid holds the chosen mapping,
 * built by drag and drop, loaded from file and edited in place. On the wizard's Next, ValidateStep
 * saves the mapping to the user preference file, stores it on the shared data model and runs
 * DoExportWork under a progress dialog. Formats other than XML and DWF keep a fixed BOM indicator
 * row first in the right list.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Linq;

using Connectivity.Explorer.Package.ImportExport.Util;
using Connectivity.Explorer.Package.ImportExport.Objects;

using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Currency;

using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Autodesk.DataManagement.Client.Framework.Library;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using Connectivity.Services.Item;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    /// <summary>
    /// Wizard page for the export attribute step. Load, InitializeGUI and the button updates
    /// dereference m_wizard, so the page has to be built through the constructor that takes the
    /// wizard; the parameterless constructor alone leaves m_wizard unset.
    /// </summary>
    public class ExportSpecifyAttributsStep : UserControl, ThemedWizardDialog.IPage
    {
        #region Private Field
        /// <summary>
        /// Identifies which grid a drag started in. view_MouseDown copies the pressed grid's value
        /// into m_listJudge, and the two DragDrop handlers read it to tell a copy from the property
        /// list apart from a move inside the file list.
        /// </summary>
        internal enum ListJudge
        {
            AttributeList = 0,
            FileList = 1
        };
        /// <summary>
        /// Copied from the data model's DataSystemIDSelected each time RegisterLoadMappingEvent
        /// runs.
        /// </summary>
        private int m_dataSystemID;
        /// <summary>
        /// Preview cursor into ItemExpDetList. At 0 the left grid shows property names; at k
        /// greater than 0 it shows the values of item k-1, because Next shows the item at the
        /// current index before incrementing. Back resets it to 0.
        /// </summary>
        private int m_productStreamCount = 0;
        /// <summary>
        /// Grid the current drag started from, set on every mouse down in either grid and read by
        /// both drop handlers.
        /// </summary>
        private ListJudge m_listJudge;
        /// <summary>
        /// Data model shared with the other wizard pages; reassigned from the wizard in Load.
        /// </summary>
        private ExportItemsWizard m_exportDataModel;
        private ThemedWizardDialog m_wizard;
        /// <summary>
        /// System name to display name for every property offered in the left grid, rebuilt by
        /// GetAllPSProp. The file-list drop handler indexes it directly with the dragged row's tag,
        /// and DisplayUserPreferenceMapping skips any loaded pair whose FromName is not a key here.
        /// </summary>
        private readonly Dictionary<string, string> m_psPropColToDisplayname = new Dictionary<string, string>();
        /// <summary>
        /// Property definitions in the order the left grid shows them; GetAllPSProp sorts them by
        /// DisplayName and FillAttribute builds one left row per entry.
        /// </summary>
        private List<PropertyDefinition> m_orderedPSPropCol = new List<PropertyDefinition>();
        /// <summary>
        /// Replacement display name given to the CategoryName property in GetAllPSProp, read from
        /// resources in the constructor.
        /// </summary>
        private readonly string m_defaultTypeNewName = string.Empty;
        /// <summary>
        /// Replacement display name given to the Description(Item,CO) property in GetAllPSProp,
        /// read from resources in the constructor.
        /// </summary>
        private readonly string m_defautDescriptionNewName = string.Empty;
        /// <summary>
        /// Full path of the per-user mapping file, built in Load. ValidateStep writes the exported
        /// mapping to the same path, so the next RefreshPageContent shows the mapping of the last
        /// export.
        /// </summary>
        private string m_fileName = string.Empty; 
        #endregion

        #region Constructor
        /// <summary>
        /// The chained constructor runs first, so the controls, grids and event handlers exist
        /// before the wizard and its data model are stored. The cast yields null when DataModel is
        /// not an ExportItemsWizard; Load repeats it and stops in that case.
        /// </summary>
        public ExportSpecifyAttributsStep(ThemedWizardDialog wizard)
            : this()
        {
            m_wizard = wizard;
            m_exportDataModel = wizard.DataModel as ExportItemsWizard;
        }
        public ExportSpecifyAttributsStep()
        {
            // Must run before InitializeGrid, which binds data sources to grid controls created
            // here.
            InitializeComponent();

            this.InitializeGrid();

            this.m_defautDescriptionNewName = Resource.Export_Attribute_ItemDescription;
            this.m_defaultTypeNewName = Resource.Export_Attribute_ItemType;

            // Both handlers below rely on m_wizard and m_exportDataModel, which only the wizard
            // constructor sets after this body returns; the events fire later, once the page is
            // shown.
            this.Load += new System.EventHandler(this.ExportSpecifyAttributsStep_Load);
            this.ParentChanged += ExportSpecifyAttributsStep_ParentChanged;
        }

        //Create Two list view for left and right control.
        private void InitializeGrid()
        {
            // The grids are bound to plain List<T> instances, which raise no change events, so
            // code that edits these lists brackets the edits with the grid's BeginUpdate and
            // EndUpdate to refresh the display.
            m_listExportSpecifyAttributes = new List<AttributeItemWrapper>();
            m_listExportSpecifyAttributesFile = new List<AttributeItemWrapper>();
            //Field list
            m_exportSpecifyAttributsGridControl.DataSource = m_listExportSpecifyAttributes;
            m_exportSpecifyAttributsFileGridControl.DataSource = m_listExportSpecifyAttributesFile;
            SetUpGrid(m_exportSpecifyAttributsGridControl, new DragEventHandler(m_exportSpecifyAttributsListView_DragDrop), ListJudge.AttributeList);
            // The designer code assigns AttributeList to both grids; this runtime call is what
            // makes the file grid report FileList when a drag starts there.
            SetUpGrid(m_exportSpecifyAttributsFileGridControl, new DragEventHandler(m_exportSpecifyAttributsFileListView_DragDrop), ListJudge.FileList);

            // Paints the BOM indicator row differently from ordinary mapping rows.
            m_exportSpecifyAttributsFileGridView.RowCellStyle += m_exportSpecifyAttributsFileGridView_RowCellStyle;
        }

        /// <summary>
        /// Wires one grid for drag and drop: the shared DragOver filter, the grid-specific DragDrop
        /// handler, and mouse down and move on the main view to start drags. It also stamps the
        /// grid with the list identity read back in view_MouseDown.
        /// </summary>
        private void SetUpGrid(CustomGridControl grid, DragEventHandler dragAndDrop, ListJudge attributeList)
        {
            grid.AllowDrop = true;
            grid.ListJudge = attributeList;
            grid.DragOver += new DragEventHandler(this.grid_DragOver);
            grid.DragDrop += new DragEventHandler(dragAndDrop);

            grid.MainView.MouseMove += new MouseEventHandler(view_MouseMove);
            grid.MainView.MouseDown += new MouseEventHandler(view_MouseDown);
        }

        /// <summary>
        /// Refreshes the page whenever it is attached to a parent again, for example when the
        /// wizard returns to this step. Nothing happens while detached, or until MappingInfo has
        /// been set, which Load does through RegisterLoadMappingEvent before its own refresh.
        /// </summary>
        private void ExportSpecifyAttributsStep_ParentChanged(object sender, EventArgs e)
        {
            if (Parent == null)
                return;

            if (m_exportDataModel.MappingInfo == null)
                return;
            this.RefreshPageContent();
        }

        /// <summary>
        /// First-show setup. It rereads the data model and stops if it is not an ExportItemsWizard,
        /// builds the preference path, bolds the title, creates a fresh MappingInfo and then fills
        /// the page. The finally block logs the finish even on early return or exception.
        /// </summary>
        private void ExportSpecifyAttributsStep_Load(object sender, EventArgs e)
        {
            try
            {
                m_exportDataModel = m_wizard.DataModel as ExportItemsWizard;
                if (m_exportDataModel == null)
                    return;

                // Root and file name are joined by plain concatenation, so the resulting path
                // depends on the exact form of the string GetStorageRoot returns.
                m_fileName = GetStorageRoot();
                m_fileName += Resource.Export_UserPreference_FileName;

                Font font = Connectivity.Common.SystemFonts.IconTitleFont;
                if (font != null)
                {
                    m_exportSpecifyAttributsTitleLabel.Font =
                        FontUtils.CreateDerivativeFont(font, font.Style | FontStyle.Bold);
                }

                this.RegisterLoadMappingEvent();
                this.RefreshPageContent();
            }
            finally
            {
                PerformanceLoggingUtil.LogPerformanceMessage("ExportSpecifyAttributsStep_Load_Finished"); // test for loading export dialog.
            }
        }

        /// <summary>
        /// Order matters: the wizard buttons first, then GetAllPSProp, whose dictionary both
        /// FillAttributes and DisplayUserPreferenceMapping read, then the left grid, then the right
        /// grid from the user preference file. Any exception is shown in an error dialog and not
        /// passed on.
        /// </summary>
        private void RefreshPageContent()
        {
            try
            {
                this.InitializeGUI();
                this.GetAllPSProp();
                this.FillAttributes();
                this.DisplayUserPreferenceMapping(m_fileName);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }
        #endregion

        #region Dispose | components Fromwork calls.
        /// <summary>
        /// Disposes the designer component container when disposing explicitly, then lets the base
        /// control release its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// Builds the layout: the property grid and the file grid side by side in
        /// tableLayoutPanel2, with Preview and Next under the left grid and Clear, Save and Load
        /// under the right one. The left grid shows a read-only DisplayName column; the file grid
        /// shows an editable DisplayName checked by ValidatingEditor and a read-only SystemName
        /// column.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSpecifyAttributsStep));
            this.m_exportSpecifyAttributsPSListLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_exportSpecifyAttributsExportLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_exportSpecifyAttributsNextLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_exportSpecifyAttributsPSListGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_exportSpecifyAttributsGridControl = new Connectivity.Explorer.Package.ImportExport.Forms.CustomGridControl();
            this.m_exportSpecifyAttributsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_exportSpecifyAttributsGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_exportSpecifyAttributsFileGridControl = new Connectivity.Explorer.Package.ImportExport.Forms.CustomGridControl();
            this.m_exportSpecifyAttributsFileGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.m_exportSpecifyAttributsButtonPSGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_exportSpecifyAttributsPreviewButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_exportSpecifyAttributsNextButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_exportSpecifyAttributsButtonEFGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_exportSpecifyAttributsClearButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_exportSpecifyAttributsLoadButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_exportSpecifyAttributsSaveButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_exportSpecifyAttributsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_exportSpecifyAttributsDesLabel = new DevExpress.XtraEditors.LabelControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsPSListGroupBox)).BeginInit();
            this.m_exportSpecifyAttributsPSListGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsGroupBox)).BeginInit();
            this.m_exportSpecifyAttributsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsFileGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsFileGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsButtonPSGroupBox)).BeginInit();
            this.m_exportSpecifyAttributsButtonPSGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsButtonEFGroupBox)).BeginInit();
            this.m_exportSpecifyAttributsButtonEFGroupBox.SuspendLayout();
            this.m_tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_exportSpecifyAttributsPSListLabel
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsPSListLabel, "m_exportSpecifyAttributsPSListLabel");
            this.m_exportSpecifyAttributsPSListLabel.Name = "m_exportSpecifyAttributsPSListLabel";
            // 
            // m_exportSpecifyAttributsExportLabel
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsExportLabel, "m_exportSpecifyAttributsExportLabel");
            this.m_exportSpecifyAttributsExportLabel.Name = "m_exportSpecifyAttributsExportLabel";
            // 
            // m_exportSpecifyAttributsNextLabel
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsNextLabel, "m_exportSpecifyAttributsNextLabel");
            this.m_exportSpecifyAttributsNextLabel.Name = "m_exportSpecifyAttributsNextLabel";
            // 
            // m_exportSpecifyAttributsPSListGroupBox
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsPSListGroupBox, "m_exportSpecifyAttributsPSListGroupBox");
            this.m_exportSpecifyAttributsPSListGroupBox.Controls.Add(this.m_exportSpecifyAttributsGridControl);
            this.m_exportSpecifyAttributsPSListGroupBox.Controls.Add(this.m_exportSpecifyAttributsPSListLabel);
            this.m_exportSpecifyAttributsPSListGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.m_exportSpecifyAttributsPSListGroupBox.Name = "m_exportSpecifyAttributsPSListGroupBox";
            // 
            // m_exportSpecifyAttributsGridControl
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsGridControl, "m_exportSpecifyAttributsGridControl");
            this.m_exportSpecifyAttributsGridControl.ListJudge = Connectivity.Explorer.Package.ImportExport.Forms.ExportSpecifyAttributsStep.ListJudge.AttributeList;
            this.m_exportSpecifyAttributsGridControl.MainView = this.m_exportSpecifyAttributsGridView;
            this.m_exportSpecifyAttributsGridControl.Name = "m_exportSpecifyAttributsGridControl";
            this.m_exportSpecifyAttributsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_exportSpecifyAttributsGridView});
            // 
            // m_exportSpecifyAttributsGridView
            // 
            this.m_exportSpecifyAttributsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
            this.m_exportSpecifyAttributsGridView.GridControl = this.m_exportSpecifyAttributsGridControl;
            this.m_exportSpecifyAttributsGridView.Name = "m_exportSpecifyAttributsGridView";
            this.m_exportSpecifyAttributsGridView.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "DisplayName";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            // 
            // m_exportSpecifyAttributsGroupBox
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsGroupBox, "m_exportSpecifyAttributsGroupBox");
            this.m_exportSpecifyAttributsGroupBox.Controls.Add(this.m_exportSpecifyAttributsFileGridControl);
            this.m_exportSpecifyAttributsGroupBox.Controls.Add(this.m_exportSpecifyAttributsExportLabel);
            this.m_exportSpecifyAttributsGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.m_exportSpecifyAttributsGroupBox.Name = "m_exportSpecifyAttributsGroupBox";
            // 
            // m_exportSpecifyAttributsFileGridControl
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsFileGridControl, "m_exportSpecifyAttributsFileGridControl");
            this.m_exportSpecifyAttributsFileGridControl.ListJudge = Connectivity.Explorer.Package.ImportExport.Forms.ExportSpecifyAttributsStep.ListJudge.AttributeList;
            this.m_exportSpecifyAttributsFileGridControl.MainView = this.m_exportSpecifyAttributsFileGridView;
            this.m_exportSpecifyAttributsFileGridControl.Name = "m_exportSpecifyAttributsFileGridControl";
            this.m_exportSpecifyAttributsFileGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            this.m_exportSpecifyAttributsFileGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_exportSpecifyAttributsFileGridView});
            // 
            // m_exportSpecifyAttributsFileGridView
            // 
            this.m_exportSpecifyAttributsFileGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2,
            this.gridColumn3});
            this.m_exportSpecifyAttributsFileGridView.GridControl = this.m_exportSpecifyAttributsFileGridControl;
            this.m_exportSpecifyAttributsFileGridView.Name = "m_exportSpecifyAttributsFileGridView";
            this.m_exportSpecifyAttributsFileGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDownFocused;
            this.m_exportSpecifyAttributsFileGridView.OptionsView.ShowGroupPanel = false;
            this.m_exportSpecifyAttributsFileGridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.m_exportSpecifyAttributsFileGridView_ValidatingEditor);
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
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // m_exportSpecifyAttributsButtonPSGroupBox
            // 
            this.m_exportSpecifyAttributsButtonPSGroupBox.Controls.Add(this.tableLayoutPanel1);
            this.m_exportSpecifyAttributsButtonPSGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            resources.ApplyResources(this.m_exportSpecifyAttributsButtonPSGroupBox, "m_exportSpecifyAttributsButtonPSGroupBox");
            this.m_exportSpecifyAttributsButtonPSGroupBox.Name = "m_exportSpecifyAttributsButtonPSGroupBox";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_exportSpecifyAttributsPreviewButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_exportSpecifyAttributsNextButton, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_exportSpecifyAttributsPreviewButton
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsPreviewButton, "m_exportSpecifyAttributsPreviewButton");
            this.m_exportSpecifyAttributsPreviewButton.Name = "m_exportSpecifyAttributsPreviewButton";
            this.m_exportSpecifyAttributsPreviewButton.Click += new System.EventHandler(this.m_exportSpecifyAttributsPreviewButton_Click);
            // 
            // m_exportSpecifyAttributsNextButton
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsNextButton, "m_exportSpecifyAttributsNextButton");
            this.m_exportSpecifyAttributsNextButton.Name = "m_exportSpecifyAttributsNextButton";
            this.m_exportSpecifyAttributsNextButton.Click += new System.EventHandler(this.m_exportSpecifyAttributsNextButton_Click);
            // 
            // m_exportSpecifyAttributsButtonEFGroupBox
            // 
            this.m_exportSpecifyAttributsButtonEFGroupBox.Controls.Add(this.m_tableLayoutPanel);
            this.m_exportSpecifyAttributsButtonEFGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            resources.ApplyResources(this.m_exportSpecifyAttributsButtonEFGroupBox, "m_exportSpecifyAttributsButtonEFGroupBox");
            this.m_exportSpecifyAttributsButtonEFGroupBox.Name = "m_exportSpecifyAttributsButtonEFGroupBox";
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.m_exportSpecifyAttributsClearButton, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_exportSpecifyAttributsLoadButton, 2, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_exportSpecifyAttributsSaveButton, 1, 0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            // 
            // m_exportSpecifyAttributsClearButton
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsClearButton, "m_exportSpecifyAttributsClearButton");
            this.m_exportSpecifyAttributsClearButton.Name = "m_exportSpecifyAttributsClearButton";
            this.m_exportSpecifyAttributsClearButton.Click += new System.EventHandler(this.m_exportSpecifyAttributsClearButton_Click);
            // 
            // m_exportSpecifyAttributsLoadButton
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsLoadButton, "m_exportSpecifyAttributsLoadButton");
            this.m_exportSpecifyAttributsLoadButton.Name = "m_exportSpecifyAttributsLoadButton";
            this.m_exportSpecifyAttributsLoadButton.Click += new System.EventHandler(this.m_exportSpecifyAttributsLoadButton_Click);
            // 
            // m_exportSpecifyAttributsSaveButton
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsSaveButton, "m_exportSpecifyAttributsSaveButton");
            this.m_exportSpecifyAttributsSaveButton.Name = "m_exportSpecifyAttributsSaveButton";
            this.m_exportSpecifyAttributsSaveButton.Click += new System.EventHandler(this.m_exportSpecifyAttributsSaveButton_Click);
            // 
            // m_exportSpecifyAttributsTitleLabel
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsTitleLabel, "m_exportSpecifyAttributsTitleLabel");
            this.m_exportSpecifyAttributsTitleLabel.Name = "m_exportSpecifyAttributsTitleLabel";

            // 
            // m_exportSpecifyAttributsDesLabel
            // 
            resources.ApplyResources(this.m_exportSpecifyAttributsDesLabel, "m_exportSpecifyAttributsDesLabel");
            this.m_exportSpecifyAttributsDesLabel.Name = "m_exportSpecifyAttributsDesLabel";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.m_exportSpecifyAttributsPSListGroupBox, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_exportSpecifyAttributsGroupBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_exportSpecifyAttributsButtonPSGroupBox, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.m_exportSpecifyAttributsButtonEFGroupBox, 1, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // ExportSpecifyAttributsStep
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.m_exportSpecifyAttributsTitleLabel);
            this.Controls.Add(this.m_exportSpecifyAttributsDesLabel);
            this.Controls.Add(this.m_exportSpecifyAttributsNextLabel);
            this.Name = "ExportSpecifyAttributsStep";
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsPSListGroupBox)).EndInit();
            this.m_exportSpecifyAttributsPSListGroupBox.ResumeLayout(false);
            this.m_exportSpecifyAttributsPSListGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsGroupBox)).EndInit();
            this.m_exportSpecifyAttributsGroupBox.ResumeLayout(false);
            this.m_exportSpecifyAttributsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsFileGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsFileGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsButtonPSGroupBox)).EndInit();
            this.m_exportSpecifyAttributsButtonPSGroupBox.ResumeLayout(false);
            this.m_exportSpecifyAttributsButtonPSGroupBox.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyAttributsButtonEFGroupBox)).EndInit();
            this.m_exportSpecifyAttributsButtonEFGroupBox.ResumeLayout(false);
            this.m_exportSpecifyAttributsButtonEFGroupBox.PerformLayout();
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #region DevExpress
        private DevExpress.XtraEditors.LabelControl m_exportSpecifyAttributsTitleLabel;
        private DevExpress.XtraEditors.LabelControl m_exportSpecifyAttributsDesLabel;
        private DevExpress.XtraEditors.LabelControl m_exportSpecifyAttributsPSListLabel;
        private DevExpress.XtraEditors.LabelControl m_exportSpecifyAttributsExportLabel;
        private DevExpress.XtraEditors.LabelControl m_exportSpecifyAttributsNextLabel;
        private DevExpress.XtraEditors.GroupControl m_exportSpecifyAttributsPSListGroupBox;
        private DevExpress.XtraEditors.GroupControl m_exportSpecifyAttributsButtonEFGroupBox;
        private DevExpress.XtraEditors.GroupControl m_exportSpecifyAttributsButtonPSGroupBox;
        private DevExpress.XtraEditors.GroupControl m_exportSpecifyAttributsGroupBox;

        private DevExpress.XtraEditors.SimpleButton m_exportSpecifyAttributsNextButton;
        private DevExpress.XtraEditors.SimpleButton m_exportSpecifyAttributsPreviewButton;
        private DevExpress.XtraEditors.SimpleButton m_exportSpecifyAttributsLoadButton;
        private DevExpress.XtraEditors.SimpleButton m_exportSpecifyAttributsSaveButton;
        private DevExpress.XtraEditors.SimpleButton m_exportSpecifyAttributsClearButton;

        private System.ComponentModel.IContainer components = null;
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

        /// <summary>
        /// Left grid; its CustomGridControl type carries the ListJudge value used to tell drag
        /// sources apart.
        /// </summary>
        private CustomGridControl m_exportSpecifyAttributsGridControl;
        private GridView m_exportSpecifyAttributsGridView;
        /// <summary>
        /// Right grid holding the export mapping; rows can be dragged in, reordered, renamed and
        /// dragged back out.
        /// </summary>
        private CustomGridControl m_exportSpecifyAttributsFileGridControl;
        private GridView m_exportSpecifyAttributsFileGridView;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        /// <summary>
        /// Rows of the left grid. Tag holds the property's system name; DisplayName shows the
        /// property name, or an item's value while previewing.
        /// </summary>
        private List<AttributeItemWrapper> m_listExportSpecifyAttributes;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;

        /// <summary>
        /// Rows of the right grid. Tag is the property's system name and DisplayName the column
        /// name written to the export file; for formats other than XML and DWF, index 0 is the BOM
        /// indicator row.
        /// </summary>
        private List<AttributeItemWrapper> m_listExportSpecifyAttributesFile;

        #region Implementing IPage interface
        /// <summary>
        /// Runs the whole export synchronously through ValidateStep, then persists the item
        /// restriction settings. Returning false keeps the wizard on this page; IsExportError
        /// becomes true only when an export failed and the user chose Cancel over Retry.
        /// </summary>
        public bool OnNextButtonPressed(ThemedWizardDialog workFlow)
        {
            ValidateStep();
            this.m_exportDataModel.ItemExportRestrictState.PersistSetting();
            return !m_exportDataModel.IsExportError;
        }

        /// <summary>
        /// Resetting the preview cursor keeps it in step with the left grid, which the
        /// ParentChanged refresh rebuilds in name mode when the page is shown again.
        /// </summary>
        public bool OnBackButtonPressed(ThemedWizardDialog workFlow)
        {
            m_productStreamCount = 0;
            return true;
        }
        #endregion

        #region File Save | Load for left and write grid users 

        /// <summary>
        /// Thin wrapper so both the load and save paths build the preference path from the same
        /// call.
        /// </summary>
        private string GetStorageRoot()
        {
            return UserPreferences.GetStorageRoot(true);
        }

        /// <summary>
        /// Turns the right list into the export mapping and runs the export. When the list has
        /// rows, the named rows are saved under the key Mapping to the user preference file; the
        /// same pairs then replace MappingInfo.Pairs, and DoExportWork runs under a progress dialog
        /// without cancel. Failures come back through the data object, not as exceptions, and a
        /// Retry reruns this whole method, saving and exporting again.
        /// </summary>
        private void ValidateStep()
        {
            int n = this.m_listExportSpecifyAttributesFile.Count;
            List<string> fileProps = new List<string>(n);
            UserPreferenceInfo preference = UserPreferenceInfo.Instance("ExportUserPreference");
            UserPreInfo info = UserPreInfo.Instance("ExportUserPreferenceMapping");
            
            UserPreInfo sInfo = new UserPreInfo();
            UserPreInfo lInfo = new UserPreInfo();

            // Only rows with a non-empty DisplayName come back from GetCurrentMappings; for
            // formats other than XML and DWF the BOM indicator row is part of the list and passes
            // through it like any other row.
            if (n > 0)
            {
                // Save tempory saving tips.

                foreach (MappingPair mapping in this.GetCurrentMappings())
                {
                    UserPreMapping f = new UserPreMapping();
                    f.From = mapping.FromName;
                    f.To = mapping.ToName;
                    sInfo.Locations.Add(f);  //right.
                    fileProps.Add(f.From);

                    UserPreMapping s = new UserPreMapping();
                    s.From = f.From;
                    s.To = f.To;
                    lInfo.Locations.Add(s); //left
                }

                UserPreferenceInfo info2 = new UserPreferenceInfo();
                info2.PropertyMappingFileType = Resource.Export_PropertyMapping_Type.Trim();
                info2.Set("Mapping", lInfo);
                string pt = GetStorageRoot();  //Save Mapping
                pt += Resource.Export_UserPreference_FileName;
                // Overwrites the per-user file that RefreshPageContent reads, so the exported
                // mapping becomes the default next time.
                info2.Save(pt);
            }

            List<MappingPair> mapinfo = new List<MappingPair>();
            // sInfo stays empty when the right list had no rows, so Pairs becomes an empty list
            // rather than keeping earlier pairs.
            for (int i = 0; i < sInfo.Locations.Count; i++)
            {
                UserPreMapping r = sInfo.Locations[i] as UserPreMapping;
                MappingPair pair = new MappingPair();
                pair.FromName = r.From;
                pair.ToName = r.To;
                mapinfo.Add(pair);
            }                

            this.m_exportDataModel.MappingInfo.Pairs = mapinfo;
            
            ImportExportItemsData _itemsDataTransfer = new ImportExportItemsData();
            _itemsDataTransfer.Exception = null;
            // DoExportWork receives _itemsDataTransfer as its argument and stores any exception in
            // it; the Exception field is only read after ShowDialog returns.
            using (CommonProgressDlg progress = new CommonProgressDlg(Resource.ProgressBarTitle, Resource.ProgressBarText, true))
            {
                progress.AllowCancel = false;
                _itemsDataTransfer.ProgressBarReporter = progress;
                progress.DoWork += new DoWorkEventHandler(this.DoExportWork);
                progress.Argument = _itemsDataTransfer;
                progress.ShowDialog();
            }
            if (_itemsDataTransfer.Exception != null)
            {
                string msg = ExceptionParser.GetMessage(_itemsDataTransfer.Exception);
                string title = ExceptionParser.GetTitle(_itemsDataTransfer.Exception);
                // Retry calls ValidateStep again, which repeats the save and the export;
                // DoExportWork clears IsExportError at the start of each attempt.
                DialogResult dlg = Library.ShowMessage(msg, title, ButtonConfiguration.RetryCancel);
                if (dlg == DialogResult.Retry)
                {
                    ValidateStep();
                }
                else
                {
                    this.m_exportDataModel.IsExportError = true;
                }
            }
        }

        /// <summary>
        /// Creates a new MappingInfo bound to this page, replacing any earlier one on the data
        /// model; this also unlocks the ParentChanged refresh, which waits for MappingInfo to be
        /// set.
        /// </summary>
        private void RegisterLoadMappingEvent()
        {
            this.m_exportDataModel.MappingInfo = new MappingInfo(this);
            this.m_dataSystemID = this.m_exportDataModel.DataSystemIDSelected;
        }

        /// <summary>
        /// ClearFileListView keeps the BOM indicator row for formats other than XML and DWF, so
        /// after a clear only that row remains; the buttons are then updated to match.
        /// </summary>
        private void m_exportSpecifyAttributsClearButton_Click(object sender, EventArgs e)
        {
            this.ClearFileListView();
            this.UpdateAllGUI();
        }

        /// <summary>
        /// Saves every right-list row to a file the user picks. With OverwritePrompt off, an
        /// existing file is replaced without asking. Any failure while saving shows a generic save
        /// error.
        /// </summary>
        private void m_exportSpecifyAttributsSaveButton_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlgSaveSetting = new SaveFileDialog())
            {
                dlgSaveSetting.Title = Resource.SaveAttributes_DIALOG_TITLE;
                dlgSaveSetting.Filter = Resource.ImportExportFile_Filter_Xml;
                dlgSaveSetting.RestoreDirectory = true;
                dlgSaveSetting.OverwritePrompt = false;

                // For formats other than XML and DWF a count of 1 means only the BOM indicator row
                // is present, so there is nothing to save and no dialog opens.
                if (this.IsStructuredFormat == false && this.m_listExportSpecifyAttributesFile.Count == 1)
                {
                    Library.ShowError(Resource.SpecifyAtrribute_FILEEMPTY, Resource.Message_TitleError);
                    return;
                }

                if (dlgSaveSetting.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        this.SaveUserPreferenceMapping(dlgSaveSetting.FileName);
                    }
                    catch (Exception)
                    {
                        Library.ShowError(Resource.SpecifyAtrribute_SAVEFAILED , Resource.Message_TitleError);
                    }
                }
            }
        }

        /// <summary>
        /// Loads a mapping file chosen by the user. DisplayUserPreferenceMapping rebuilds the right
        /// list from scratch, so the file's mapping replaces the current one rather than merging
        /// with it.
        /// </summary>
        private void m_exportSpecifyAttributsLoadButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlgReadSetting = new OpenFileDialog())
            {
                dlgReadSetting.Title = Resource.LoadAttributes_DIALOG_TITLE;
                dlgReadSetting.Filter = Resource.ImportExportFile_Filter_Xml;
                dlgReadSetting.RestoreDirectory = true;

                if (dlgReadSetting.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        this.DisplayUserPreferenceMapping(dlgReadSetting.FileName);
                        return;
                    }
                    catch
                    {
                        Library.ShowError(Resource.PropertyExportMappingFileType_Error_Message, Resource.PropertyMappingError_Title_Message);
                    }
                }
            }
        }

        #endregion

        #region Button: Preview | Next events in left view.

        /// <summary>
        /// Steps the preview back one item. Enabling Next first keeps forward stepping possible.
        /// Example: with m_productStreamCount at 2 (showing item 1), a click makes it 1 and shows
        /// item 0; the next click makes it 0, restores the property names through FillAttribute and
        /// disables Preview.
        /// </summary>
        private void m_exportSpecifyAttributsPreviewButton_Click(object sender, EventArgs e)
        {
                m_exportSpecifyAttributsNextButton.Enabled = true;  // either case
                m_productStreamCount--;
                if (m_productStreamCount == 0)
                {
                    this.FillAttribute();
                    m_exportSpecifyAttributsPreviewButton.Enabled = false;
                }
                else if (m_productStreamCount > 0)
                {
                    // Index k-1 because a cursor value of k means item k-1 is on screen.
                    ItemExportDetailInfo itemInfo = m_exportDataModel.ItemExpDetList[m_productStreamCount - 1];
                    if (this.IsStructuredFormat)
                    {
                        this.ShowUDPInLeftViewList(itemInfo);
                    }
                    else
                    {
                        this.ShowPSAttributeInLeftViewList(itemInfo);
                    }
                }
        }

        /// <summary>
        /// Steps the preview forward. Preview is enabled before the item is shown, and that
        /// matters: both Show methods write values only while Preview is enabled and names
        /// otherwise. Example with three items: clicks from 0 show items 0, 1 and 2, leaving the
        /// cursor at 3, which disables Next.
        /// </summary>
        private void m_exportSpecifyAttributsNextButton_Click(object sender, EventArgs e)
        {
            m_exportSpecifyAttributsPreviewButton.Enabled = true; // either case.
            if (m_productStreamCount < m_exportDataModel.ItemExpDetList.Count)
            {
                ItemExportDetailInfo itemInfo = m_exportDataModel.ItemExpDetList[m_productStreamCount];
                if (this.IsStructuredFormat == true)
                {
                    this.ShowUDPInLeftViewList(itemInfo);
                }
                else
                {
                    this.ShowPSAttributeInLeftViewList(itemInfo);
                }
                m_productStreamCount++;
            }
            // Checked after the increment so Next turns off as soon as the last item is on screen.
            if (m_productStreamCount == m_exportDataModel.ItemExpDetList.Count)
                m_exportSpecifyAttributsNextButton.Enabled = false;
        }
        #endregion

        #region Save | Load users config in right Grid View
        /// <summary>
        /// Writes every right-list row, including rows with an empty DisplayName, as To =
        /// DisplayName and From = Tag under the key Mapping, tagged with the export mapping file
        /// type. Nothing is written when the list is empty. Errors reach the Save button handler,
        /// which reports them.
        /// </summary>
        private void SaveUserPreferenceMapping(string fileName)
        {
            try
            {
                if (this.m_listExportSpecifyAttributesFile.Count > 0)
                {
                    UserPreInfo info = new UserPreInfo();
                    for (int i = 0; i < this.m_listExportSpecifyAttributesFile.Count; i++)
                    {
                        UserPreMapping mapping = new UserPreMapping();
                        mapping.To = this.m_listExportSpecifyAttributesFile[i].DisplayName;
                        mapping.From = m_listExportSpecifyAttributesFile[i].Tag;
                        info.Locations.Add(mapping);
                    }

                    UserPreferenceInfo preference = new UserPreferenceInfo();
                    preference.Set("Mapping", info);

                    preference.PropertyMappingFileType = Resource.Export_PropertyMapping_Type.Trim();
                    preference.Save(fileName);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rebuilds the right list from a mapping file. InsertBomAttribute clears the list and
        /// re-adds the BOM row where the format needs one; each pair whose FromName is a known
        /// property is then added, with its ToName as the column name or, when ToName is null, the
        /// property's display name. Repeated tags keep the first pair only. Example: Number to
        /// PartNo, Number to Num and an unknown tag yield one row PartNo for Number.
        /// </summary>
        private void DisplayUserPreferenceMapping(string settingsFile)
        {
            try
            {
                ICollection<MappingPair> mappings = this.LoadUserPreferenceMapping(settingsFile);
                this.m_exportSpecifyAttributsFileGridControl.BeginUpdate();
                this.InsertBomAttribute();
                foreach(MappingPair mapPair in mappings)
                {
                    if (this.m_psPropColToDisplayname.ContainsKey(mapPair.FromName))
                    {
                        bool addItFlag = false;
                        string[] strArray = new string[2];
                        string merDisplayname = m_psPropColToDisplayname[mapPair.FromName]; // Property User show.
                        if (mapPair.ToName != null)
                            strArray[0] = mapPair.ToName; //First one written after users. 
                        else
                            strArray[0] = merDisplayname;

                        strArray[1] = merDisplayname;
                        
                        AttributeItemWrapper currentFileItem = new AttributeItemWrapper(strArray[0], strArray[1], mapPair.FromName);
                        // Tags are compared against every row already present, the BOM row
                        // included, so a second pair for the same property is dropped.
                        foreach (AttributeItemWrapper item in m_listExportSpecifyAttributesFile)
                        {
                            if(item.Tag == currentFileItem.Tag)
                            {
                                addItFlag = true;
                                break; //repeat
                            }
                        }
                        if (addItFlag == false)
                            m_listExportSpecifyAttributesFile.Add(currentFileItem);
                    }
                }
                this.m_exportSpecifyAttributsFileGridControl.EndUpdate();
                this.UpdateAllGUI();
            }
            catch
            {
                // Any failure while building the list is reported as an invalid mapping file; the
                // rows added before the failure stay in the list.
                Library.ShowError(Resource.PropertyExportMappingFileType_Error_Message, Resource.PropertyMappingError_Title_Message);
            }
        }

        private void VaryToNameArray(int index)
        {
        }

        /// <summary>
        /// Reads the mapping pairs through MappingInfo.LoadPreferenceMapping. On failure it clears
        /// the right list, shows the specific message of a GenericERPException or a general load
        /// message otherwise, and returns an empty array, so the caller goes on with no pairs
        /// instead of stopping.
        /// </summary>
        private ICollection<MappingPair> LoadUserPreferenceMapping(string fileName)
        {
            try
            {
                return MappingInfo.LoadPreferenceMapping(fileName, false);
            }
            catch (GenericERPException ex)
            {
                this.ClearFileListView();
                Library.ShowError(ex.Message, Resource.PropertyMappingError_Title_Message);
            }
            catch
            {
                this.ClearFileListView();
                Library.ShowError(Resource.Exception_LoadMappingInforFailed, Resource.PropertyMappingError_Title_Message);
            }
            return new MappingPair[0];
        }

        /// <summary>
        /// Current mapping in right-list order as FromName = Tag and ToName = DisplayName. Rows
        /// whose DisplayName is exactly empty are left out; the editor's validation rejects blank
        /// names, so such rows only arise from other sources.
        /// </summary>
        private ICollection<MappingPair> GetCurrentMappings()
        {
            List<MappingPair> list = new List<MappingPair>();
            foreach (AttributeItemWrapper item in this.m_listExportSpecifyAttributesFile)
            {
                if (item.DisplayName != string.Empty)
                {
                    list.Add(new MappingPair { FromName = item.Tag, ToName = item.DisplayName});
                }
            }
            return list;
        }
        #endregion

        /// <summary>
        /// Shows all wizard navigation buttons and relabels Next as the export button for this
        /// step.
        /// </summary>
        private void InitializeGUI()
        {
            m_wizard.BackButtonStyle.Visible = true;
            m_wizard.NextButtonStyle.Visible = true;
            m_wizard.NextButtonStyle.Text = Resource.Button_Export;
            m_wizard.CancelButtonStyle.Visible = true;
        }

        /// <summary>
        /// Computes the current mappings once and applies them to the Save, Export and Clear
        /// buttons; every path that changes the right list ends here.
        /// </summary>
        private void UpdateAllGUI()
        {
            ICollection<MappingPair> currentMappings = this.GetCurrentMappings();
            this.UpdateSaveButton(currentMappings);
            this.UpdateExportButton(currentMappings);
            this.UpdateClearButton(currentMappings);
        }

        /// <summary>
        /// The threshold differs by format because the BOM indicator row counts as a mapping
        /// outside XML and DWF. Example: a CSV mapping with the BOM row plus Number has 2 entries
        /// and enables Save; the BOM row alone has 1 and does not.
        /// </summary>
        private void UpdateSaveButton(ICollection<MappingPair> currentMappings)
        {

            if (this.IsStructuredFormat == true)
                this.m_exportSpecifyAttributsSaveButton.Enabled = currentMappings.Count > 0 ? true : false;
            else
                this.m_exportSpecifyAttributsSaveButton.Enabled = currentMappings.Count > 1 ? true : false;
        }

        /// <summary>
        /// Export starts disabled. XML and DWF can always export; other formats need a mapping
        /// whose FromName is exactly Number.
        /// </summary>
        private void UpdateExportButton(ICollection<MappingPair> currentMappings)
        {
            m_wizard.NextButtonStyle.Enabled = false;
            if (IsStructuredFormat)
            {
                m_wizard.NextButtonStyle.Enabled = true;
                return ;
            }
            foreach (MappingPair pair in currentMappings)
            {
                if (pair.FromName == "Number")
                {
                    m_wizard.NextButtonStyle.Enabled = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Same thresholds as Save, for the same reason: outside XML and DWF the BOM row alone
        /// leaves nothing to clear.
        /// </summary>
        private void UpdateClearButton(ICollection<MappingPair> currentMappings)
        {
            if (IsStructuredFormat )
                this.m_exportSpecifyAttributsClearButton.Enabled = currentMappings.Count > 0 ? true : false;
            else
                this.m_exportSpecifyAttributsClearButton.Enabled = currentMappings.Count > 1 ? true : false;
        }

        /// <summary>
        /// First UDP whose Name equals propname with ordinal, case-sensitive comparison; null when
        /// the item has none.
        /// </summary>
        private UDP UDPLookup(ItemExportDetailInfo details, string propname)
        {
            return details.AllUDPs.FirstOrDefault(udp => udp.Name == propname);
        }

        /// <summary>
        /// For XML | DWF: to show items' attributes both Fix Cols and UDPs
        /// </summary>
        /// <param name="itemInfo"></param>
        private void ShowUDPInLeftViewList(ItemExportDetailInfo itemInfo)
        {            
            // For each left row, looks up the item's UDP by the row's Tag: no match leaves the row
            // blank; otherwise it shows the UDP name while Preview is disabled and the UDP value
            // when Preview is enabled.
            this.m_exportSpecifyAttributsGridControl.BeginUpdate();

            for (int i = 0; i < this.m_listExportSpecifyAttributes.Count; i++)
            {
                this.m_listExportSpecifyAttributes[i].DisplayName = string.Empty;
                string columnID = this.m_listExportSpecifyAttributes[i].Tag;  //for DWF | XML -> other UDP's key is unknown.
                UDP udp = this.UDPLookup(itemInfo, columnID);
                if (udp == null)
                {
                    this.m_listExportSpecifyAttributes[i].DisplayName = string.Empty;
                    continue;
                }
                if (m_exportSpecifyAttributsPreviewButton.Enabled == false)
                {
                    this.m_listExportSpecifyAttributes[i].DisplayName = udp.Name;
                    continue;
                }
                this.m_listExportSpecifyAttributes[i].DisplayName = udp.Value;
            }
            this.m_exportSpecifyAttributsGridControl.EndUpdate();
        }

        /// <summary>
        /// When CSV_LEVEL | CSV_PARENT | TDL_LEVEL | TDL_PARENT is selected
        /// </summary>
        /// <param name="_itemInfo"></param>
        private void ShowPSAttributeInLeftViewList(ItemExportDetailInfo _itemInfo)
        {
            // Fills each left row for one item: fixed item fields are matched by system name, BOM
            // fields are read from bomInfo, and any other tag falls back to a UDP lookup. Every
            // row is blanked first, so a missing value shows as an empty cell.
            this.m_exportSpecifyAttributsGridControl.BeginUpdate();

            for (int i = 0; i < this.m_listExportSpecifyAttributes.Count; i++)
            {
                this.m_listExportSpecifyAttributes[i].DisplayName = string.Empty;
                string columnID = this.m_listExportSpecifyAttributes[i].Tag;
                switch (columnID)
                {
                    case "Number":
                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.itemInfo.Number;
                        break;
                    case "Title(Item,CO)":                        
                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.itemInfo.Title;
                        break;
                    case "CategoryName":
                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.itemInfo.Type;
                        break;
                    case "LifeCycleDefinition":
                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.itemInfo.LifecycleDefinition;
                        break;
                    case "State":
                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.itemInfo.State;
                        break;
                    case "Units":
                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.itemInfo.UoM;
                        break;
                    case "Description(Item,CO)":
                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.itemInfo.Description;
                        break;
                    case "Revision":
                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.itemInfo.RevisionNumber;
                        break;
                    case "LastModifiedUserName":
                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.itemInfo.LastModUserName;
                        break;
                    case "ModDate":
                        // DateTime.ToString uses the current culture, so the previewed date format
                        // follows the user's regional settings.
                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.itemInfo.LastModDate.ToString();
                        break;

                    case "Quantity-41FF056B-8EEF-47E2-8F9E-490BC0C52C71":
                        // No bomInfo, or a Quantity without a value, leaves the cell blank from
                        // the reset above; the other BOM fields below follow the same pattern.
                        if (_itemInfo.bomInfo == null)
                            break;
                        if (_itemInfo.bomInfo.Quantity.HasValue == false)
                            break;

                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.bomInfo.Quantity.ToString();                        
                    break;

                    case "PositionNumber-41FF056B-8EEF-47E2-8F9E-490BC0C52C71":
                        if (_itemInfo.bomInfo == null|| _itemInfo.bomInfo.PositionNumber == null)
                            break;

                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.bomInfo.PositionNumber.ToString();
                        break;

                    case "BOMOrder-41FF056B-8EEF-47E2-8F9E-490BC0C52C71":
                        if (_itemInfo.bomInfo == null)
                            break;
                        if (_itemInfo.bomInfo.RowOrder.HasValue == false)
                            break;

                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.bomInfo.RowOrder.ToString();
                        break;

                    case "InstCount-41FF056B-8EEF-47E2-8F9E-490BC0C52C71":
                        if (_itemInfo.bomInfo == null)
                            break;
                        if (_itemInfo.bomInfo.ItemQty.HasValue == false)
                            break;

                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.bomInfo.ItemQty.ToString();
                        break;

                    case "UnitSize-41FF056B-8EEF-47E2-8F9E-490BC0C52C71":
                        if (_itemInfo.bomInfo == null)
                            break;
                        if (_itemInfo.bomInfo.UnitQty.HasValue == false)
                            break;

                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.bomInfo.UnitQty.ToString();
                        break;

                    case "DetailID-41FF056B-8EEF-47E2-8F9E-490BC0C52C71":
                        if (_itemInfo.bomInfo == null|| _itemInfo.bomInfo.DetailID == null)
                            break;

                        this.m_listExportSpecifyAttributes[i].DisplayName = _itemInfo.bomInfo.DetailID.ToString();
                        break;

                    default:      
                        UDP udp = this.UDPLookup(_itemInfo, columnID);
                        if (udp == null)
                        {
                            this.m_listExportSpecifyAttributes[i].DisplayName = string.Empty;
                            // continue inside the switch moves on to the next row of the loop.
                            continue;
                        }
                        // Preview disabled means the grid is in name mode, so the UDP's name is
                        // shown instead of its value.
                        if (m_exportSpecifyAttributsPreviewButton.Enabled == false)
                        {
                            this.m_listExportSpecifyAttributes[i].DisplayName = udp.Name;
                            continue;
                        }

                        this.m_listExportSpecifyAttributes[i].DisplayName = udp.Value;
                        break;
                }
            }
            this.m_exportSpecifyAttributsGridControl.EndUpdate();
        }
        #region Convert PropCol To List<>
        /// <summary>
        /// For Export_PS, no other properties supported. for XML, see GetAllUDP() called by GetAllPSProp().
        /// </summary>
        private void GetAllPSProp() // Not UDPs
        {         
            // Rebuilds the property dictionary and ordered list. The format's indicator
            // definitions go in first, then metadata definitions: XML and DWF drop system and
            // internal properties, other formats keep all. CategoryName and Description(Item,CO)
            // get the resource names; for any other property the first definition seen for a
            // system name wins.
            this.m_psPropColToDisplayname.Clear();
            this.m_orderedPSPropCol.Clear();
            this.m_orderedPSPropCol = new List<PropertyDefinition>();

            // get predefined indicator column definitions as the first 3 items in the list
            List<PropertyDefinition> indicatorDefns = PSEnumNames.GetIndicatorPropertyDefinitions(m_exportDataModel.ExportFileFormat);

            // get metadata definitions for BOM/itemexport and append to the list
            List<PropertyDefinition> metadataDefns =  PSEnumNames.GetPropertyDefinitions(delegate(PropertyDefinition pd)
	            {
		            // In CSV or TDL formats, we may need to show internal | system properties
		            return (!this.IsStructuredFormat || (pd.IsSystem == false && pd.IsInternal == false));
	            }, false); // do not add bom specific properties for export items

            // add only valid indicator properties of file format
            foreach (PropertyDefinition pd in indicatorDefns)
            {
                m_psPropColToDisplayname.Add(pd.SystemName, pd.DisplayName.ToString());
                m_orderedPSPropCol.Add(pd);
            }
            // add valid metadata properties of the file format
            foreach (PropertyDefinition pd in metadataDefns)
            {
                switch (pd.SystemName)
                {
                    case "CategoryName":
                        pd.DisplayName = this.m_defaultTypeNewName;
                        m_psPropColToDisplayname.Add(pd.SystemName, pd.DisplayName.ToString());
                        m_orderedPSPropCol.Add(pd);                        
                        break;
                    case "Description(Item,CO)":
                        pd.DisplayName = this.m_defautDescriptionNewName;
                        m_psPropColToDisplayname.Add(pd.SystemName, pd.DisplayName.ToString());
                        m_orderedPSPropCol.Add(pd);                        
                        break;
                    default:
                        if (!m_psPropColToDisplayname.ContainsKey(pd.SystemName))
                        {
                            m_psPropColToDisplayname.Add(pd.SystemName, pd.DisplayName.ToString());
                            m_orderedPSPropCol.Add(pd);
                        }
                        break;
                }
            }

            // The final sort by DisplayName mixes the indicator definitions in with the rest, so
            // they do not stay at the top; OrderBy is stable, so equal names keep their insertion
            // order.
            m_orderedPSPropCol = m_orderedPSPropCol.OrderBy(pd => pd.DisplayName).ToList();
        }
        #endregion

        #region Preference:  for UDP key configure for XML | DWF
        // Several helper functions as assistance in Export Specify Attributes step.
        // Scenario only related to XML format.
        /*
         * 1. Initial page : Only one mapping: -> Bom. Format: CSV | TDL. : Bom's Indicator is Level, Position, Structure -> Parent Column.
         * 2. Entry page by Preview | Next: if Bom's Indicator setting mode is XML|DWF: BomInfo.Attributes are as default cols ( Left Grid control items shown. ) else shown in line in UDPType.UDP
         * 
         * E.G.
         *  Attributes:  col[0, 1, 2, .. n] -> Fiexed Cols
         *  UDP (custom props), UDP Type (deriviated UDP), 
         *  1. Bom's Indicator -> Quantity. -> 
         *  2. Users add item to file list -> Custom props added UDP -> UDP Type.  <- UDP, only as assistance.
         */

        /// <summary>
        /// 1. Only for DWF | XML.
        /// 2. File format item in Grid Control is related to indicators on Export Specify Attributes setting page.
        /// </summary>
        private bool IsStructuredFormat
        {
            // True only for XML and DWF. Every other format gets the BOM indicator row in the
            // right list, stricter Save and Clear thresholds and the Number requirement for
            // export.
            get
            {
                return (this.m_exportDataModel.ExportFileFormat == DataFileFormat.XML ||
                        this.m_exportDataModel.ExportFileFormat == DataFileFormat.DWF);
            }
        }

        /// <summary>
        /// Refresh managed. If call in Page setting Show is false, always add once.
        /// </summary>
        private void InsertBomAttribute()
        {
            // Because the list is cleared here, the duplicate scan below finds no match and the
            // BOM row always ends up at index 0.
            this.m_listExportSpecifyAttributesFile.Clear();
            if (this.IsStructuredFormat == false)
            {
                bool judge = false;
                string[] strArray = new string[2];
                AttributeItemWrapper bom = null;
                // Level formats use the BOMIndicator key and Parent formats the BOMStructure key;
                // both rows show the same resource text in both columns.
                if (this.m_exportDataModel.ExportFileFormat == DataFileFormat.CSV_LEVEL || this.m_exportDataModel.ExportFileFormat == DataFileFormat.TDL_LEVEL)
                {
                    strArray[0] = Resource.Item_BOMIndicator_Level;
                    strArray[1] = Resource.Item_BOMIndicator_Level;
                    bom = new AttributeItemWrapper(strArray[0], strArray[1], "BOMIndicator-41FF056B-8EEF-47E2-8F9E-490BC0C52C71"); // Level
                }
                else if (this.m_exportDataModel.ExportFileFormat == DataFileFormat.CSV_PARENT || this.m_exportDataModel.ExportFileFormat == DataFileFormat.TDL_PARENT)
                {
                    strArray[0] = Resource.Item_BOMIndicator_Parent;
                    strArray[1] = Resource.Item_BOMIndicator_Parent;
                    bom = new AttributeItemWrapper(strArray[0], strArray[1], "BOMStructure-41FF056B-8EEF-47E2-8F9E-490BC0C52C71");//Parent
                }
                // IsBom is what the drop handlers check to refuse moving or removing this row, and
                // what RowCellStyle uses to gray it.
                bom.IsBom = true;

                foreach (AttributeItemWrapper item in m_listExportSpecifyAttributesFile)
                {
                    if (item.Tag == bom.Tag)
                        judge = true;
                }
                if (judge == false)
                {
                    m_listExportSpecifyAttributesFile.Insert(0, bom);
                }
            }
        }
        #endregion

        #region Grid Control Helper functions
        /// <summary>
        /// Only for PS attributes: for XML|DWF using FillUDPInLeftListView, please see ShowPSAttributeInLeftViewList.
        /// </summary>
        private void FillAttribute()
        {
            // Resets the left grid to name mode: one row per ordered property, DisplayName from
            // the definition, Tag from its system name. Disabling Preview is what makes later
            // calls to the Show methods write names until Next enables it again.
            this.m_exportSpecifyAttributsGridControl.BeginUpdate();
            this.m_listExportSpecifyAttributes.Clear();
            for (int i = 0; i < this.m_orderedPSPropCol.Count; i++)
            {
                this.m_listExportSpecifyAttributes.Add(new AttributeItemWrapper(this.m_orderedPSPropCol[i].DisplayName, string.Empty, this.m_orderedPSPropCol[i].SystemName));
            }
            this.m_exportSpecifyAttributsPreviewButton.Enabled = false;
            this.m_exportSpecifyAttributsNextButton.Enabled = true;
            this.m_exportSpecifyAttributsGridControl.EndUpdate();
        }

        /// <summary>
        /// Empties the right list; for formats other than XML and DWF, InsertBomAttribute, which
        /// clears as well, puts the BOM row back so it is never lost by a clear.
        /// </summary>
        private void ClearFileListView()
        {
            this.m_exportSpecifyAttributsFileGridControl.BeginUpdate();

            if (this.m_listExportSpecifyAttributesFile.Count != 0)
            {
                this.m_listExportSpecifyAttributesFile.Clear();
            }

            //Re-insert the current depth/structure item depending on BOM Indicator setting
            if (this.IsStructuredFormat == false)
                this.InsertBomAttribute();

            this.m_exportSpecifyAttributsFileGridControl.EndUpdate();
        }

        /// <summary>
        /// Fills the left grid in name mode. FillAttribute already enables Next; this only turns it
        /// off when ItemsListExported is empty, while the Next and Preview handlers step through
        /// ItemExpDetList.
        /// </summary>
        private void FillAttributes()
        {
            this.FillAttribute();
            if (m_productStreamCount < m_exportDataModel.ItemsListExported.Count)
            {
                m_exportSpecifyAttributsNextButton.Enabled = true;
            }
            else if (m_exportDataModel.ItemsListExported.Count == 0)
            {
                m_exportSpecifyAttributsNextButton.Enabled = false;
            }
        }
        #endregion

        #region Mouse Events: for ListJudge & Drag | Drop Events in ListView for Property items.

        /// <summary>
        /// Decoration GridView for BomIndicator added in second page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_exportSpecifyAttributsFileGridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Styles only the BOM row: light gray background, gray text in the SystemName column
            // and black text elsewhere; other rows keep the default look.
            GridView grid = (GridView)sender;
            AttributeItemWrapper item = (AttributeItemWrapper)grid.GetRow(e.RowHandle);
            if (item.IsBom)
            {
                e.Appearance.BackColor = Color.LightGray;
                if (e.Column.FieldName == "SystemName")
                {
                    e.Appearance.ForeColor = Color.Gray;
                }
                else
                    e.Appearance.ForeColor = Color.Black;
            }
        }

        //We start a drag-drop operation on a MouseMove event
        private GridHitInfo _dragStartHitInfo = null;
        /// <summary>
        /// Records which grid was pressed before anything else, so m_listJudge follows the last
        /// grid clicked even when no drag follows. A drag is armed only for a plain left click on a
        /// data row; negative row handles, such as headers, and any held modifier key leave it
        /// unarmed.
        /// </summary>
        private void view_MouseDown(object sender, MouseEventArgs e)
        {
            GridView view = (GridView)sender;
            m_listJudge = ((CustomGridControl)view.GridControl).ListJudge;

            _dragStartHitInfo = null;
            GridHitInfo hit = view.CalcHitInfo(new Point(e.X, e.Y));

            //Shift and control are pressed along with Left button can't be dragged
            if (Control.ModifierKeys != Keys.None) return;

            if (e.Button == MouseButtons.Left && hit.RowHandle >= 0)
            {
                _dragStartHitInfo = hit;
            }
        }

        /// <summary>
        /// Starts the drag once the pointer leaves a rectangle of the system drag size centred on
        /// the press point. Example: with a 4 by 4 drag size and a press at (100, 50) the rectangle
        /// spans x 98 to 101 and y 48 to 51, so moving to (103, 50) starts the drag. The payload is
        /// the row object itself.
        /// </summary>
        private void view_MouseMove(object sender, MouseEventArgs e)
        {
            //Enable simple drag-and-drop using the mouse on grid's record
            if ((e.Button == MouseButtons.Left && _dragStartHitInfo != null))
            {
                GridView dragSourceView = sender as GridView;
                if (dragSourceView != null)
                {
                    Size dragSize = SystemInformation.DragSize;

                    Rectangle dragRect = new Rectangle(new Point(
                        _dragStartHitInfo.HitPoint.X - dragSize.Width / 2, _dragStartHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);
                    if(!dragRect.Contains(new Point(e.X, e.Y)))
                    {
                          object exportProps = dragSourceView.GetRow(_dragStartHitInfo.RowHandle);
                          dragSourceView.GridControl.DoDragDrop(exportProps, DragDropEffects.Move);
                          // Cleared right after DoDragDrop returns, so one press starts at most
                          // one drag; marking the event handled keeps the grid from also treating
                          // the move as a selection.
                          _dragStartHitInfo = null;
                          DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// Shared by both grids: only text or an AttributeItemWrapper allows the Move effect,
        /// anything else shows the no-drop cursor.
        /// </summary>
        private void grid_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text) || e.Data.GetDataPresent(typeof(AttributeItemWrapper)))
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Handles drops on the right grid. The BOM row is refused. A property already in the list
        /// is ignored when it comes from the left grid; when it comes from the right grid its old
        /// entry is removed so it can be reinserted at the drop point. New rows from the left grid
        /// take the property's display name as the column name; moved rows keep their user-edited
        /// name.
        /// </summary>
        private void m_exportSpecifyAttributsFileListView_DragDrop(object sender, DragEventArgs e)
        {
            AttributeItemWrapper items = (AttributeItemWrapper) e.Data.GetData(typeof(AttributeItemWrapper));
            if (items == null || items.IsBom || items.Tag == "BOMIndicator-41FF056B-8EEF-47E2-8F9E-490BC0C52C71")
                return;

            int n = m_listExportSpecifyAttributesFile.Count;
            string fromName = items.Tag;

            if (fromName == null)
                return;

            m_exportSpecifyAttributsFileGridControl.BeginUpdate();
            for (int i = 0; i < n; i++)
            {
                if (fromName == m_listExportSpecifyAttributesFile[i].Tag)
                {
                    // From the left grid an existing tag means the property is already mapped, so
                    // the drop is dropped without changes.
                    if (m_listJudge == ListJudge.AttributeList)
                    {
                        m_exportSpecifyAttributsFileGridControl.EndUpdate();
                        return;
                    }
                    else if (m_listJudge == ListJudge.FileList)
                    {
                        // From the right grid this is a move: the old position is removed and the
                        // row is inserted again below.
                        m_listExportSpecifyAttributesFile.RemoveAt(i);
                        break;
                    }    
                }
            }

            string[] strArray = new string[2];
            if (m_listJudge == ListJudge.AttributeList)
            {
                strArray[0] = m_psPropColToDisplayname[items.Tag];
                strArray[1] = m_psPropColToDisplayname[items.Tag];
            }
            else if (m_listJudge == ListJudge.FileList)
            {
                strArray[0] = items.DisplayName;
                strArray[1] = m_psPropColToDisplayname[items.Tag];
            }

            AttributeItemWrapper userPreferenceItem = new AttributeItemWrapper(strArray[0], strArray[1], fromName);

            // Insert item in specified posiiton.
            CustomGridControl ctr = (CustomGridControl) sender;
            Point point = new Point(e.X, e.Y);
            point = ctr.PointToClient(point);
            GridView view = ctr.GetViewAt(point) as GridView;
            if (view == null)
                return;
            GridHitInfo info = view.CalcHitInfo(point);

            // The row under the drop point decides the position; a drop below the last row gives
            // no row and appends.
            AttributeItemWrapper currentItem = (AttributeItemWrapper)m_exportSpecifyAttributsFileGridView.GetRow(info.RowHandle);
            
            bool judge = false;
            // A row with the same DisplayName blocks insertion off row 0, including a row the user
            // has renamed to the property's display name.
            for (int i = 0; i < m_listExportSpecifyAttributesFile.Count; i++)
            {
                if (userPreferenceItem.DisplayName ==
                    m_listExportSpecifyAttributesFile[i].DisplayName)
                {
                    judge = true;
                    break;
                }
            }

            // Highlight move effect in gesture on Dropping item onto Grid 'kin, resolve issue: click twice, add twice issue.
            if (currentItem != null)
            {
                // Dropping on row 0 inserts at index 1 so the BOM row stays first. Example: with
                // rows BOM and Number, dropping Title on row 0 or row 1 gives BOM, Title, Number;
                // dropping it below the rows gives BOM, Number, Title.
                if (info.RowHandle == 0)
                {
                    if (m_listExportSpecifyAttributesFile.Count == 1)
                        m_listExportSpecifyAttributesFile.Add(userPreferenceItem);
                    else
                        m_listExportSpecifyAttributesFile.Insert(1, userPreferenceItem);
                }
                else
                {
                    if (judge == false)
                        m_listExportSpecifyAttributesFile.Insert(info.RowHandle, userPreferenceItem);
                }

            }
            else
            {
                if (judge == false)
                    m_listExportSpecifyAttributesFile.Add(userPreferenceItem);
            }
                        
            m_exportSpecifyAttributsFileGridControl.EndUpdate();
            this.UpdateAllGUI();
        }

        /// <summary>
        /// Handles drops on the left grid, which act as removal from the mapping. Drags that
        /// started in the left grid are ignored; a right-list row is removed unless it is the BOM
        /// row, and the buttons are updated either way.
        /// </summary>
        private void m_exportSpecifyAttributsListView_DragDrop(object sender, DragEventArgs e)
        {
            if (m_listJudge == ListJudge.AttributeList) 
                return;

            AttributeItemWrapper items = (AttributeItemWrapper)e.Data.GetData(typeof(AttributeItemWrapper));
            if (items == null)
                return;
            string displayName = items.DisplayName;
            string fromName = items.Tag;
            if (fromName != "BOMIndicator-41FF056B-8EEF-47E2-8F9E-490BC0C52C71" && !items.IsBom)
            {
                this.m_exportSpecifyAttributsFileGridControl.BeginUpdate();
                // Removes the dragged row object that the file grid handed out through GetRow in
                // view_MouseMove.
                this.m_listExportSpecifyAttributesFile.Remove(items);
                this.m_exportSpecifyAttributsFileGridControl.EndUpdate();
            }

            this.UpdateAllGUI();
        }        

        #endregion

        #region BackGround worker for exported in middle UI
        /// <summary>
        /// Export work run by the progress dialog. IsExportError is cleared first so each attempt
        /// starts clean; without the data object or its progress reporter the work is cancelled.
        /// ERP.DownloadPackage gets the items, BOM, format, a copy of the current pairs and the
        /// target path, and any exception is stored in the data object for ValidateStep to report.
        /// </summary>
        private void DoExportWork(object sender, DoWorkEventArgs e)
        {
            this.m_exportDataModel.IsExportError = false;

            ImportExportItemsData data = e.Argument as ImportExportItemsData;
            if (data == null || data.ProgressBarReporter == null)
            {
                e.Cancel = true;
                return;
            }
            try
            {
                // Combine all property definition of metadata as definitions in exported file.
                Connectivity.Explorer.Package.ImportExport.Server.ERP.DownloadPackage(
                this.m_exportDataModel.ItemsList,
                this.m_exportDataModel.BOM,
                this.m_exportDataModel.ExportFileFormat,
                this.m_exportDataModel.MappingInfo.Pairs.ToList(),
                this.m_exportDataModel.ExportFileFullName);
            }
            catch (Exception ex)
            {
                data.Exception = ex;
            }
        }
        #endregion

        // property name duplicate validation
        private void m_exportSpecifyAttributsFileGridView_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // Rejects empty or whitespace-only names. A name that matches any current DisplayName,
            // ignoring case and surrounding spaces, is also rejected with an error, so ' number '
            // is refused while a row reads 'Number'.
            string newDisplayName = e.Value.ToString();          
            if (newDisplayName == null)
                return;
            else if(newDisplayName.Trim() == string.Empty)
            {
                e.Valid = false;
                return;
            }

            foreach(AttributeItemWrapper item in m_listExportSpecifyAttributesFile)
            {
                if(String.Compare(newDisplayName.Trim(), item.DisplayName.Trim(), true) == 0)
                {
                    Library.ShowError(Resource.PropertyExportMappingDuplicatAttributeName_Error_Message, Resource.PropertyMappingDuplicatAttributeNameError_Title_Message);
                    e.Valid = false;
                }
            }           
        }
    }
}
