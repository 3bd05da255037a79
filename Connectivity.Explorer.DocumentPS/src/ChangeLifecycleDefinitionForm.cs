/*
 * Shows a themed dialog that lists lifecycle definitions in a read-only grid and lets the user
 * pick one. The constructor takes a snapshot of the definitions and an optional definition to
 * preselect. The Load handler sets the title and calls Populate, which binds the grid and focuses
 * the preselected row. Each focused-row change in the grid updates the value that
 * SelectedDefinition returns. When there are no definitions, a text box takes the grid's place and
 * OK is disabled, so only Cancel can close the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS
{
    public class ChangeLifecycleDefinitionForm : XtraExplorerDialog
    {
        /// <summary>
        /// Snapshot taken in the constructor; its count picks the window title on Load.
        /// </summary>
        private IList<LifecycleDefinition> m_lifecycleDefinitions;
        /// <summary>
        /// Set only by the focused-row handler, so SelectedDefinition stays null until the grid
        /// focuses a row holding a LifecycleDefinition.
        /// </summary>
        private LifecycleDefinition m_selectedDefinition;
        /// <summary>
        /// Optional definition to focus after binding; null leaves the grid's default focus.
        /// </summary>
        private LifecycleDefinition m_definitionToSelect;
        /// <summary>
        /// These field names bind the grid columns to LifecycleDefinition properties, and
        /// LocateByValue also searches by DISPLAY_NAME_COLUMN, so they must match the property
        /// names exactly.
        /// </summary>
        private readonly string DISPLAY_NAME_COLUMN = "DisplayName";
        private readonly string DESCRIPTION_COLUMN = "Description";
        
        public ChangeLifecycleDefinitionForm(IEnumerable<LifecycleDefinition> lifecycleDefs, LifecycleDefinition defToSelect)
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates the column objects it configures.
            InitGridView();

            // ToList copies the sequence once; a null argument throws here.
            m_lifecycleDefinitions = lifecycleDefs.ToList();
            m_definitionToSelect = defToSelect;
            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        public LifecycleDefinition SelectedDefinition
        {
            get { return m_selectedDefinition; }
        }

        private void Populate(IEnumerable<LifecycleDefinition> lifecycleDefinitions)
        {
            if (lifecycleDefinitions == null || !lifecycleDefinitions.Any())
            {
                // The text box takes the grid's exact bounds and docking, so it appears in the
                // grid's place.
                m_emptyDefTextBox.Location = m_definitionInfoGridControl.Location;
                m_emptyDefTextBox.Size = m_definitionInfoGridControl.Size;
                m_emptyDefTextBox.Dock = m_definitionInfoGridControl.Dock;

                m_definitionInfoGridControl.Visible = false;
                m_emptyDefTextBox.Visible = true;
                // With nothing to choose, OK is disabled so the dialog cannot be accepted without
                // a selection.
                m_okButton.Enabled = false;
            }
            else
            {
                m_definitionInfoGridControl.Visible = true;
                m_emptyDefTextBox.Visible = false;
                m_okButton.Enabled = true;

                m_definitionInfoGridControl.BeginUpdate();
                m_definitionInfoGridControl.DataSource = lifecycleDefinitions;
                m_definitionInfoGridControl.EndUpdate();

                if (m_definitionToSelect != null)
                {
                    // The match is by display name, not by object identity. A result of
                    // Int32.MinValue means no row was found, and the grid keeps whatever row it
                    // already focused.
                    int rowHandle = m_definitionInfoGridView.LocateByValue(DISPLAY_NAME_COLUMN, m_definitionToSelect.DisplayName);
                    if (rowHandle != Int32.MinValue)
                    {
                        m_definitionInfoGridView.FocusedRowHandle = rowHandle;
                    }
                }
            }
        }

        private void InitGridView()
        {
            m_nameColumn.FieldName = DISPLAY_NAME_COLUMN;
            m_nameColumn.Caption = Resource.definitionInfoControlColumnCaptionName;
            m_descriptionColumn.FieldName = DESCRIPTION_COLUMN;
            m_descriptionColumn.Caption = Resource.definitionInfoControlColumnCaptionDescription;
        }

        private void ChangeLifecycleDefinitionForm_Load(object sender, EventArgs e)
        {
            // For example, one definition named "Standard" gives the single-definition title
            // formatted with "Standard". Zero or several definitions give the generic title.
            Text = m_lifecycleDefinitions.Count == 1
                ? String.Format(Resource.changeLifecycleDefinitionForSingleDefTitle,
                                m_lifecycleDefinitions[0].DisplayName)
                : Resource.changeLifecycleDefinitionForMultipleDefsTitle;

            Populate(m_lifecycleDefinitions);
        }

        private void m_definitionInfoGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Invalid handles and rows that are not LifecycleDefinition objects are ignored, so
            // the last valid selection is kept.
            if (e.FocusedRowHandle != Int32.MinValue)
            {
                var lifecycleDef = m_definitionInfoGridView.GetRow(e.FocusedRowHandle) as LifecycleDefinition;
                if (lifecycleDef != null)
                {
                    m_selectedDefinition = lifecycleDef;
                }
            }
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl m_definition;
        private DevExpress.XtraEditors.SimpleButton m_okButton;
        private DevExpress.XtraEditors.SimpleButton m_cancelButton;
        private DevExpress.XtraEditors.SimpleButton m_helpButton;
        private DevExpress.XtraGrid.GridControl m_definitionInfoGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_definitionInfoGridView;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.MemoEdit m_emptyDefTextBox;
        private DevExpress.XtraGrid.Columns.GridColumn m_nameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_descriptionColumn;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeLifecycleDefinitionForm));
            this.m_definition = new DevExpress.XtraEditors.LabelControl();
            this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_definitionInfoGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_definitionInfoGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_nameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_descriptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_emptyDefTextBox = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_definitionInfoGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_definitionInfoGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_emptyDefTextBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_definition
            // 
            resources.ApplyResources(this.m_definition, "m_definition");
            this.m_definition.Name = "m_definition";
            this.m_helpProviderDialog.SetShowHelp(this.m_definition, ((bool)(resources.GetObject("m_definition.ShowHelp"))));
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelButton, ((bool)(resources.GetObject("m_cancelButton.ShowHelp"))));
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_definitionInfoGridControl
            // 
            resources.ApplyResources(this.m_definitionInfoGridControl, "m_definitionInfoGridControl");
            this.m_definitionInfoGridControl.MainView = this.m_definitionInfoGridView;
            this.m_definitionInfoGridControl.Name = "m_definitionInfoGridControl";
            this.m_helpProviderDialog.SetShowHelp(this.m_definitionInfoGridControl, ((bool)(resources.GetObject("m_definitionInfoGridControl.ShowHelp"))));
            this.m_definitionInfoGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_definitionInfoGridView,
            this.gridView2});
            // 
            // m_definitionInfoGridView
            // 
            this.m_definitionInfoGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_nameColumn,
            this.m_descriptionColumn});
            this.m_definitionInfoGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_definitionInfoGridView.GridControl = this.m_definitionInfoGridControl;
            this.m_definitionInfoGridView.Name = "m_definitionInfoGridView";
            this.m_definitionInfoGridView.OptionsBehavior.Editable = false;
            this.m_definitionInfoGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_definitionInfoGridView.OptionsDetail.EnableMasterViewMode = false;
            this.m_definitionInfoGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_definitionInfoGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_definitionInfoGridView.OptionsNavigation.UseTabKey = false;
            this.m_definitionInfoGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_definitionInfoGridView.OptionsView.ShowDetailButtons = false;
            this.m_definitionInfoGridView.OptionsView.ShowGroupPanel = false;
            this.m_definitionInfoGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_definitionInfoGridView_FocusedRowChanged);
            // 
            // m_nameColumn
            // 
            resources.ApplyResources(this.m_nameColumn, "m_nameColumn");
            this.m_nameColumn.Name = "m_nameColumn";
            // 
            // m_descriptionColumn
            // 
            resources.ApplyResources(this.m_descriptionColumn, "m_descriptionColumn");
            this.m_descriptionColumn.Name = "m_descriptionColumn";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.m_definitionInfoGridControl;
            this.gridView2.Name = "gridView2";
            // 
            // m_emptyDefTextBox
            // 
            resources.ApplyResources(this.m_emptyDefTextBox, "m_emptyDefTextBox");
            this.m_emptyDefTextBox.Name = "m_emptyDefTextBox";
            this.m_emptyDefTextBox.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // ChangeLifecycleDefinitionForm
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_emptyDefTextBox);
            this.Controls.Add(this.m_definitionInfoGridControl);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_definition);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_CHANGE_LIFECYCLE";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ChangeLifecycleDefinitionForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.ChangeLifecycleDefinitionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_definitionInfoGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_definitionInfoGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_emptyDefTextBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
