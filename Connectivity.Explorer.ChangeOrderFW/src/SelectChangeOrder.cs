/*
 * Shows a list of change orders in a grid and lets the user pick one for a file, exposing the
 * choice through SelectedCO. The constructor wraps each ChangeOrder in a ChangeOrderRow and binds
 * the list, after which AdjustColumnStatus restyles the columns the grid generated from the row's
 * public properties. The OK button and a left double-click on a data row both go through
 * SetSelectedCOAndClose, which reads the focused row and sets DialogResult to OK to end the modal
 * dialog. Cancel relies on the DialogResult the designer code gives its button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DA = Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Modal picker whose SelectedCO is set only on the path that also sets DialogResult.OK, so
    /// callers should read it only after an OK result; after Cancel it stays null.
    /// </summary>
    public class SelectChangeOrder : ExplorerDialog
    {
        #region Fields

        /// <summary>
        /// These names must match the ChangeOrderRow property names, because AdjustColumnStatus
        /// looks up the grid's generated columns by field name.
        /// </summary>
        const string ImageColumnFieldName = "COImage";
        const string NumberColumnFieldName = "Number";
        const string TitleColumnFieldName = "Title";
        const string StateColumnFieldName = "State";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraGrid.GridControl m_gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.Button m_helpButton;

        #endregion

        #region CTOR
        /// <summary>
        /// file is dereferenced for the window title, so it must not be null; an empty changeOrders
        /// list gives an empty grid, and OK then takes the no-row path.
        /// </summary>
        public SelectChangeOrder(List<ChangeOrder> changeOrders, FileExplorerObject file)
        {
            InitializeComponent();
            this.Text = String.Format(Resource.SelectChangeOrderForFileTitle, file.File.Name);
            List<ChangeOrderRow> rows = new List<ChangeOrderRow>();

            foreach (ChangeOrder co in changeOrders)
            {
                rows.Add(new ChangeOrderRow(co));
            }

            // Binding a List of ChangeOrderRow makes the grid create one column per public
            // property (COImage, Number, Title, State), and AdjustColumnStatus relies on those
            // columns being present.
            m_gridControl.DataSource = rows;
            m_gridControl.RefreshDataSource();

            // Must follow the binding, because the columns it indexes by name exist only once the
            // data source is set.
            AdjustColumnStatus();

        }

        #endregion

        #region Properties
        /// <summary>
        /// Set only when a row is focused at confirmation time.
        /// </summary>
        public ChangeOrder SelectedCO { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Makes every column read-only and fixed in place, hides the image column's caption, ties
        /// its width to the row height and fixes it, and gives the text columns localized captions.
        /// </summary>
        private void AdjustColumnStatus()
        {
            m_gridView.Columns[ImageColumnFieldName].ColumnEdit = new RepositoryItemPictureEdit();
            m_gridView.Columns[ImageColumnFieldName].Caption = String.Empty;
            m_gridView.Columns[ImageColumnFieldName].OptionsColumn.ShowCaption = false;
            m_gridView.Columns[ImageColumnFieldName].Width = m_gridView.RowHeight;
            m_gridView.Columns[ImageColumnFieldName].OptionsColumn.FixedWidth = true;
            m_gridView.Columns[ImageColumnFieldName].OptionsColumn.ReadOnly = true;
            m_gridView.Columns[ImageColumnFieldName].OptionsColumn.AllowEdit = false;
            m_gridView.Columns[ImageColumnFieldName].OptionsColumn.AllowSize = false;
            m_gridView.Columns[ImageColumnFieldName].OptionsColumn.AllowMove = false;
            m_gridView.Columns[ImageColumnFieldName].VisibleIndex = 1;

            m_gridView.Columns[NumberColumnFieldName].Caption = Resource.SelectChangeOrderNumberCaption;
            m_gridView.Columns[NumberColumnFieldName].OptionsColumn.ReadOnly = true;
            m_gridView.Columns[NumberColumnFieldName].OptionsColumn.AllowEdit = false;
            m_gridView.Columns[NumberColumnFieldName].OptionsColumn.AllowMove = false;
            m_gridView.Columns[NumberColumnFieldName].VisibleIndex = 2;

            m_gridView.Columns[TitleColumnFieldName].Caption = Resource.SelectChangeOrderTitleCaption;
            m_gridView.Columns[TitleColumnFieldName].OptionsColumn.ReadOnly = true;
            m_gridView.Columns[TitleColumnFieldName].OptionsColumn.AllowEdit = false;
            m_gridView.Columns[TitleColumnFieldName].OptionsColumn.AllowMove = false;
            m_gridView.Columns[TitleColumnFieldName].VisibleIndex = 4;

            m_gridView.Columns[StateColumnFieldName].Caption = Resource.SelectChangeOrderStateCaption;
            m_gridView.Columns[StateColumnFieldName].OptionsColumn.ReadOnly = true;
            m_gridView.Columns[StateColumnFieldName].OptionsColumn.AllowEdit = false;
            m_gridView.Columns[StateColumnFieldName].OptionsColumn.AllowMove = false;
            m_gridView.Columns[StateColumnFieldName].VisibleIndex = 4;
        }

        #region UI Event Handlers


        private void m_okButton_Click(object sender, EventArgs e)
        {
            SetSelectedCOAndClose();
        }

        private void m_helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// DoubleClick delivers plain EventArgs, so the mouse details come from a cast, and
        /// anything that is not a left-button mouse event is ignored.
        /// </summary>
        private void m_gridView_DoubleClick(object sender, EventArgs e)
        {
            MouseEventArgs me = e as MouseEventArgs;

            if (me == null)
            {
                return;
            }

            if (me.Button != MouseButtons.Left)
            {
                return;
            }

            Point pt = new Point(me.X, me.Y);
            GridHitInfo info = m_gridView.CalcHitInfo(pt);

            // Negative row handles are not data rows, so they are rejected together with hits
            // outside any row; double-clicking a header or empty space therefore does not confirm.
            if (info.InRow == false || info.RowHandle < 0)
            {
                return;
            }

            SetSelectedCOAndClose();
        }

        /// <summary>
        /// Uses the focused row, which for a double-click is the row just clicked; setting
        /// DialogResult to OK closes the modal form, while None keeps it open.
        /// </summary>
        private void SetSelectedCOAndClose()
        {
            ChangeOrderRow row = m_gridView.GetRow(m_gridView.FocusedRowHandle) as ChangeOrderRow;


            if (row != null)
            {
                SelectedCO = row.ChangeOrder;
                DialogResult = DialogResult.OK;
            }
            else
            {
                // there was no row =P
                // shouldn't really happen
                DialogResult = DialogResult.None;
            }
        }


        #endregion

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts, sizes and help settings come from the resource file; OK is the AcceptButton, so
        /// Enter runs the OK handler, and Cancel closes with DialogResult.Cancel without any
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectChangeOrder));
            this.label1 = new System.Windows.Forms.Label();
            this.m_gridControl = new DevExpress.XtraGrid.GridControl();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_helpButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_gridControl
            // 
            resources.ApplyResources(this.m_gridControl, "m_gridControl");
            this.m_gridControl.EmbeddedNavigator.Name = "";
            this.m_gridControl.MainView = this.m_gridView;
            this.m_gridControl.Name = "m_gridControl";
            this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_gridView
            // 
            this.m_gridView.GridControl = this.m_gridControl;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsFilter.AllowFilterEditor = false;
            this.m_gridView.OptionsMenu.EnableColumnMenu = false;
            this.m_gridView.OptionsNavigation.UseTabKey = false;
            this.m_gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.DoubleClick += new System.EventHandler(this.m_gridView_DoubleClick);
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.UseVisualStyleBackColor = true;
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // SelectChangeOrder
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_gridControl);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "SelectChangeOrder";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    /// <summary>
    /// Grid adapter around one ChangeOrder; the names of its public properties are the grid's
    /// column field names.
    /// </summary>
    public class ChangeOrderRow
    {
        ChangeOrder m_co;

        public ChangeOrderRow(ChangeOrder co)
        {
            m_co = co;
        }

        /// <summary>
        /// Returns the same framework image for every row.
        /// </summary>
        public System.Drawing.Image COImage
        {
            get
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.ChangeOrder);
            }
        }

        public string Number
        {
            get
            {
                return m_co.Number;
            }
        }

        public string Title
        {
            get
            {
                return m_co.Title;
            }
        }

        public string State
        {
            get
            {
                return m_co.StateDisplayName;
            }
        }

        /// <summary>
        /// Being internal keeps it out of the generated grid columns; SetSelectedCOAndClose uses it
        /// to hand back the wrapped object.
        /// </summary>
        internal ChangeOrder ChangeOrder
        {
            get
            {
                return m_co;
            }
        }
    }

}
