/*
 * Shows a themed dialog listing the available revision schemes in a read-only grid and exposes the
 * one whose row has focus. The constructor copies each scheme and its description into a
 * two-column DataTable and binds it to the grid. It then locks column moving, editing and sorting.
 * SelectedRevisionScheme maps the focused row handle back to a DataTable row. The OK and Cancel
 * buttons close the dialog through their designer-set DialogResult values, so no click handlers
 * are needed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS
{
    public class ChangeRevisionDefDialog : XtraExplorerDialog
    {
        /// <summary>
        /// Backing table for the grid; column 0 holds the RevisionScheme object itself.
        /// </summary>
        private DataTable m_dataSource = new DataTable();
        IEnumerable<RevisionScheme> m_aviableRevs = null;
        public ChangeRevisionDefDialog(IEnumerable<RevisionScheme> aviableRevs)
        {
            InitializeComponent();

            m_aviableRevs = aviableRevs;
            InitializeGridCtrl();
            // Runs after InitializeGridCtrl has bound the table, so it works on the columns the
            // view has at that point.
            InitializeGridView();

            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        private void InitializeGridView()
        {
            foreach(DevExpress.XtraGrid.Columns.GridColumn column in m_gridViewRevDefs.Columns)
            {
                column.OptionsColumn.AllowMove = false;
                column.OptionsColumn.AllowEdit = false;
                column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            }
        }

        private void InitializeGridCtrl()
        {            
            // Resource strings serve as the column names, so the table columns are named with that
            // text.
            DataColumn colRev = new DataColumn(Resource.ChangeRevisionDefDialog_ColumnName, typeof(RevisionScheme));
            m_dataSource.Columns.Add(colRev);

            DataColumn colRevDesc = new DataColumn(Resource.ChangeRevisionDefDialog_ColumnDescription, typeof(string));
            m_dataSource.Columns.Add(colRevDesc);

            // Enumerated once; a null sequence throws here.
            foreach (RevisionScheme rev in m_aviableRevs)
            {
                DataRow row = m_dataSource.NewRow();
                row[colRev] = rev;
                row[colRevDesc] = rev.Description;
                m_dataSource.Rows.Add(row);
            }
            m_gridControlRevDefs.DataSource = m_dataSource;
            m_gridControlRevDefs.RefreshDataSource();
        }

        public RevisionScheme SelectedRevisionScheme
        {
            get
            {
                int rowHandle = m_gridViewRevDefs.FocusedRowHandle;
                // A negative handle means no row is focused, so there is no selection.
                if (rowHandle < 0) { return null; }
                // The row handle is used directly as a DataTable row index. This relies on the
                // grid rows staying in table order, which is why sorting is switched off.
                DataRow rowSelected = (DataRow)(m_dataSource.Rows[rowHandle]);
                return rowSelected[0] as RevisionScheme;
            }
        }

        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl m_gridControlRevDefs;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewRevDefs;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.SimpleButton m_btnOK;
        private DevExpress.XtraEditors.SimpleButton m_btnCancel;
        private DevExpress.XtraEditors.SimpleButton m_btnHelp;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeRevisionDefDialog));
            this.m_gridControlRevDefs = new DevExpress.XtraGrid.GridControl();
            this.m_gridViewRevDefs = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.m_btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControlRevDefs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewRevDefs)).BeginInit();
            this.SuspendLayout();
            // 
            // m_gridControlRevDefs
            // 
            resources.ApplyResources(this.m_gridControlRevDefs, "m_gridControlRevDefs");
            this.m_gridControlRevDefs.MainView = this.m_gridViewRevDefs;
            this.m_gridControlRevDefs.Name = "m_gridControlRevDefs";
            this.m_helpProviderDialog.SetShowHelp(this.m_gridControlRevDefs, ((bool)(resources.GetObject("m_gridControlRevDefs.ShowHelp"))));
            this.m_gridControlRevDefs.TabStop = false;
            this.m_gridControlRevDefs.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewRevDefs});
            // 
            // m_gridViewRevDefs
            // 
            this.m_gridViewRevDefs.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_gridViewRevDefs.GridControl = this.m_gridControlRevDefs;
            this.m_gridViewRevDefs.Name = "m_gridViewRevDefs";
            this.m_gridViewRevDefs.OptionsMenu.EnableColumnMenu = false;
            this.m_gridViewRevDefs.OptionsNavigation.UseTabKey = false;
            this.m_gridViewRevDefs.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_gridViewRevDefs.OptionsView.ShowGroupPanel = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Name = "m_btnOK";
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_helpProviderDialog.SetHelpKeyword(this.m_btnHelp, resources.GetString("m_btnHelp.HelpKeyword"));
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnHelp, ((bool)(resources.GetObject("m_btnHelp.ShowHelp"))));
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // ChangeRevisionDefDialog
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_gridControlRevDefs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_rev_changeRevisionDefinition.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ChangeRevisionDefDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControlRevDefs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewRevDefs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
