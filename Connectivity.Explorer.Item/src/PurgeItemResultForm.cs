/*
 * Shows a read-only dialog listing purge results in a grid, with each ItemPurgeResult's Name and
 * DetailMessage properties as columns and rows sorted ascending by Name. The caller assigns
 * PurgeResults to fill the grid. The Close button dismisses the dialog and the Help button opens
 * help.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

using Autodesk.Connectivity.WebServices;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.Item
{
    public class PurgeItemResultForm : XtraExplorerDialog
    {
        private DevExpress.XtraEditors.SimpleButton m_closeButton    ;
        private DevExpress.XtraEditors.SimpleButton m_helpButton;
        private DevExpress.XtraGrid.GridControl     m_resultGridControl    ;
        private DevExpress.XtraGrid.Views.Grid.GridView m_mainGridView     ;
        private DevExpress.XtraGrid.Columns.GridColumn  m_itemNumberGridColumn ;
        private DevExpress.XtraGrid.Columns.GridColumn m_detailsGridColumn;
        
        private System.ComponentModel.IContainer components = null;



        #region Constructors and Destructor
        public PurgeItemResultForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Property
        /// <summary>
        /// Purge result
        /// </summary>
        public List<ItemPurgeResult> PurgeResults
        {
            set
            {
                m_resultGridControl.DataSource = value;
                // Makes the grid reload its rows from the bound list, so the current contents
                // appear.
                m_resultGridControl.RefreshDataSource();
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// The button's DialogResult is Cancel, so a modal caller gets Cancel back.
        /// </summary>
        private void m_closeButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Loads the help
        /// </summary>
        private void m_helpButton_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the designer components; a finalizer call skips
            // them.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Offical Generated Code

        /// <summary>
        /// The Close button is both AcceptButton and CancelButton, so Enter and Esc both close the
        /// dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurgeItemResultForm));
            this.m_closeButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_resultGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_mainGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_itemNumberGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_detailsGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_resultGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mainGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_closeButton
            // 
            resources.ApplyResources(this.m_closeButton, "m_closeButton");
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_closeButton.Name = "m_closeButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_closeButton, ((bool)(resources.GetObject("m_closeButton.ShowHelp"))));
            this.m_closeButton.Click += new System.EventHandler(this.m_closeButton_Click);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_resultGridControl
            // 
            resources.ApplyResources(this.m_resultGridControl, "m_resultGridControl");
            this.m_resultGridControl.MainView = this.m_mainGridView;
            this.m_resultGridControl.Name = "m_resultGridControl";
            this.m_resultGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_mainGridView});
            // 
            // m_mainGridView
            // 
            this.m_mainGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_itemNumberGridColumn,
            this.m_detailsGridColumn});
            this.m_mainGridView.GridControl = this.m_resultGridControl;
            this.m_mainGridView.Name = "m_mainGridView";
            this.m_mainGridView.OptionsBehavior.Editable = false;
            this.m_mainGridView.OptionsBehavior.FocusLeaveOnTab = true;
            this.m_mainGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_mainGridView.OptionsCustomization.AllowFilter = false;
            this.m_mainGridView.OptionsCustomization.AllowGroup = false;
            this.m_mainGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_mainGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_mainGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_mainGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_mainGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_mainGridView.OptionsView.ShowGroupPanel = false;
            this.m_mainGridView.OptionsView.ShowIndicator = false;
            this.m_mainGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.m_itemNumberGridColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // m_itemNumberGridColumn
            // 
            this.m_itemNumberGridColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_itemNumberGridColumn.FieldName = "Name";
            this.m_itemNumberGridColumn.Name = "m_itemNumberGridColumn";
            this.m_itemNumberGridColumn.OptionsColumn.AllowEdit = false;
            this.m_itemNumberGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            this.m_itemNumberGridColumn.OptionsColumn.AllowMove = false;
            this.m_itemNumberGridColumn.OptionsColumn.AllowShowHide = false;
            this.m_itemNumberGridColumn.OptionsColumn.AllowSize = false;
            this.m_itemNumberGridColumn.OptionsColumn.FixedWidth = true;
            this.m_itemNumberGridColumn.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.m_itemNumberGridColumn, "m_itemNumberGridColumn");
            // 
            // m_detailsGridColumn
            // 
            this.m_detailsGridColumn.FieldName = "DetailMessage";
            this.m_detailsGridColumn.Name = "m_detailsGridColumn";
            this.m_detailsGridColumn.OptionsColumn.AllowMove = false;
            this.m_detailsGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.m_detailsGridColumn.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.m_detailsGridColumn, "m_detailsGridColumn");
            // 
            // PurgeItemResultForm
            // 
            this.AcceptButton = this.m_closeButton;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_closeButton;
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_closeButton);
            this.Controls.Add(this.m_resultGridControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_PURGEITEM.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "PurgeItemResultForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_resultGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_mainGridView)).EndInit();
            this.ResumeLayout(false);

        }		
        #endregion
    }
}
