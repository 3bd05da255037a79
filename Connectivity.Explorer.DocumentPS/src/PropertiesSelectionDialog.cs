/*
 * Runs a two-list picker dialog that moves property definitions between an "available" grid and a
 * "selected" grid and lets the user reorder the selected list. Each side is kept twice: as a
 * List<PropertyDefinition> that callers read back through SelectedProperties and
 * AvailableProperties, and as a DataTable bound to a grid, with a visible display-name column and
 * a hidden column holding the object itself. Add and Remove, whether from buttons or drag-drop,
 * read the hidden objects of the highlighted rows, edit both lists, then rebuild both tables from
 * the lists. Move up and down edit the table and the list at the same index. After each change
 * SetButtonStatus re-derives which buttons are enabled, and OK is enabled only while the selected
 * list is non-empty.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using Autodesk.DataManagement.Client.Framework.Forms;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.DocumentPS
{
    public class PropertiesSelectionDialog : XtraExplorerDialog
    {
        /// <summary>
        /// Set when a drag starts in the selected grid; the available grid's DragDrop performs a
        /// Remove only while this is true, so a drag that starts and ends in the available grid
        /// does nothing.
        /// </summary>
        private bool m_allowDropLeft;
        /// <summary>
        /// Set when a drag starts in the available grid; the selected grid's DragDrop performs an
        /// Add only while this is true.
        /// </summary>
        private bool m_allowDropRight;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton m_btnOK;
        private DevExpress.XtraEditors.SimpleButton m_btnCancel;
        private DevExpress.XtraEditors.SimpleButton m_btnHelp;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private System.Windows.Forms.Label m_lblAvailablePropDefs;
        private System.Windows.Forms.Panel panel;
        private DevExpress.XtraEditors.SimpleButton m_btnRemove;
        private DevExpress.XtraEditors.SimpleButton m_btnAdd;
        private System.Windows.Forms.Label m_lblSelectedPropDefs;
        private DevExpress.XtraGrid.GridControl m_availablePropDefsGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_availablePropDefsView;
        private DevExpress.XtraGrid.GridControl m_selectedPropDefsGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_selectedPropDefsView;
        private DevExpress.XtraEditors.SimpleButton m_btnMoveDown;
        private DevExpress.XtraEditors.SimpleButton m_btnMoveUp;
        /// <summary>
        /// Grid-bound mirrors of the two lists below; after Add and Remove their rows are cleared
        /// and rebuilt from the lists, so they must never be edited without also editing the
        /// matching list.
        /// </summary>
        private DataTable m_availablePropDefsGridSrc = new DataTable();
        private DataTable m_selectedPropDefsGridSrc = new DataTable();
        private enum MoveOption
        {
            MoveUp,
            MoveDown
        }
        /// <summary>
        /// These lists hold the order that callers get back; row i of each table holds the same
        /// object as item i of its list.
        /// </summary>
        private List<PropertyDefinition> m_availablePropDefs = new List<PropertyDefinition>();
        private List<PropertyDefinition> m_selectedPropDefs = new List<PropertyDefinition>();
        /// <summary>
        /// Name of the hidden column that stores the PropertyDefinition object; the visible column
        /// is named by the resource string, and both tables use both names.
        /// </summary>
        private readonly string COLUMN_PROPDEF = "Prop Definition";

        public PropertiesSelectionDialog(IEnumerable<PropertyDefinition> availableDefs, IEnumerable<PropertyDefinition> selectedPropDefs)
        {
            // InitializeComponent must run first, because InitializeGrid binds tables to the grid
            // controls it creates.
            this.InitializeComponent();
            this.InitializeGrid(availableDefs, selectedPropDefs);
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        /// <summary>
        ///  Initialize grids.
        /// </summary>
        private void InitializeGrid(IEnumerable<PropertyDefinition> availableDefs,
                                                IEnumerable<PropertyDefinition> selectedPropDefs)
        {
            // The available table gets a display-name column plus an object column, the same
            // schema the selected table and UpdateGridDataSource use.
            DataColumn displayNameColumn = new DataColumn(Resource.PropSelectionDialog_DisplayName, typeof(string));
            m_availablePropDefsGridSrc.Columns.Add(displayNameColumn);
            DataColumn propDefColumn = new DataColumn(COLUMN_PROPDEF, typeof(PropertyDefinition));
            m_availablePropDefsGridSrc.Columns.Add(propDefColumn);

            foreach (PropertyDefinition propDef in availableDefs)
            {
                DataRow dataRow = m_availablePropDefsGridSrc.NewRow();
                dataRow[Resource.PropSelectionDialog_DisplayName] = propDef.DisplayName;
                dataRow[COLUMN_PROPDEF] = propDef;
                m_availablePropDefsGridSrc.Rows.Add(dataRow);
                m_availablePropDefs.Add(propDef);
            }

            m_availablePropDefsGrid.DataSource = m_availablePropDefsGridSrc;
            // Hiding the object column shows only names while keeping the object readable by
            // GetSelectedDefintionsFromGrid.
            m_availablePropDefsView.Columns[COLUMN_PROPDEF].VisibleIndex = -1;

            DataColumn selectedNameColumn = new DataColumn(Resource.PropSelectionDialog_DisplayName, typeof(string));
            m_selectedPropDefsGridSrc.Columns.Add(selectedNameColumn);
            DataColumn selectedPropDefColumn = new DataColumn(COLUMN_PROPDEF, typeof(PropertyDefinition));
            m_selectedPropDefsGridSrc.Columns.Add(selectedPropDefColumn);

            foreach (PropertyDefinition propDef in selectedPropDefs)
            {
                DataRow dataRow = m_selectedPropDefsGridSrc.NewRow();
                dataRow[Resource.PropSelectionDialog_DisplayName] = propDef.DisplayName;
                dataRow[COLUMN_PROPDEF] = propDef;
                m_selectedPropDefsGridSrc.Rows.Add(dataRow);
                m_selectedPropDefs.Add(propDef);
            }

            m_selectedPropDefsGrid.DataSource = m_selectedPropDefsGridSrc;
            m_selectedPropDefsView.Columns[COLUMN_PROPDEF].VisibleIndex = -1;

            // Sets the initial enabled state; for example, an empty selectedPropDefs leaves OK and
            // Remove disabled.
            SetButtonStatus();
        }

        /// <summary>
        /// Gets the selected property definitions from the dialog.
        /// </summary>
        public List<PropertyDefinition> SelectedProperties => this.m_selectedPropDefs;

        public List<PropertyDefinition> AvailableProperties => this.m_availablePropDefs;

        /// <summary>
        ///  Add button item handler
        /// </summary>
        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            // The rows highlighted in the available grid are the ones added; the focused row alone
            // is not used.
            List<PropertyDefinition> selectedPropDefs = this.GetSelectedDefintionsFromGrid(this.m_availablePropDefsView);
            // Every equal entry is taken out of the available list. For example, available [A,B,C]
            // with B and C highlighted becomes [A], and the selected list gains B,C at its end in
            // the grid's selection order.
            this.m_availablePropDefs.RemoveAll(propDef => selectedPropDefs.Contains(propDef));
            this.m_selectedPropDefs.AddRange(selectedPropDefs);
            // Rebuilding both tables from the lists keeps grid order identical to list order.
            this.UpdateGridDataSource(this.m_availablePropDefs, this.m_availablePropDefsGridSrc);
            this.UpdateGridDataSource(this.m_selectedPropDefs, this.m_selectedPropDefsGridSrc);
            // Reselects row 0 in any grid whose selection was emptied by the rebuild, so a next
            // click still has rows to act on.
            this.SetSelectedRow();
            this.SetButtonStatus();
        }

        /// <summary>
        ///  Remove button item handler
        /// </summary>
        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            List<PropertyDefinition> selectedPropDefs = this.GetSelectedDefintionsFromGrid(this.m_selectedPropDefsView);
            // Removed items are appended to the end of the available list, not returned to their
            // earlier positions.
            this.m_availablePropDefs.AddRange(selectedPropDefs);
            this.m_selectedPropDefs.RemoveAll(propDef => selectedPropDefs.Contains(propDef));
            this.UpdateGridDataSource(this.m_availablePropDefs, this.m_availablePropDefsGridSrc);
            this.UpdateGridDataSource(this.m_selectedPropDefs, this.m_selectedPropDefsGridSrc);
            this.SetSelectedRow();
            this.SetButtonStatus();
        }

        /// <summary>
        ///  Help button
        /// </summary>
        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// Move up button item handler
        /// </summary>
        private void m_btnMoveUp_Click(object sender, EventArgs e)
        {
            // The focused row handle is used directly as a table index; SetButtonStatus enables
            // Move up only when it is above zero, so moveToIndex stays in range.
            int rowIndex = this.m_selectedPropDefsView.FocusedRowHandle;
            this.MoveRow(rowIndex, MoveOption.MoveUp);
            this.SetButtonStatus();
        }

        /// <summary>
        ///  Move Down button click
        /// </summary>
        private void m_btnMoveDown_Click(object sender, EventArgs e)
        {
            // Move down is enabled only when the focused row is not the last one, which keeps
            // rowIndex + 1 within the table.
            int rowIndex = this.m_selectedPropDefsView.FocusedRowHandle;
            this.MoveRow(rowIndex, MoveOption.MoveDown);
            this.SetButtonStatus();
        }

        /// <summary>
        ///  Available properties grid drag-drop handler
        /// </summary>
        private void m_availablePropDefsGrid_DragDrop(object sender, DragEventArgs e)
        {
            // The drop is ignored unless the drag began in the selected grid.
            if (this.m_allowDropLeft)
            {
                this.m_btnRemove_Click(this, null);
            }
            // Both flags are cleared after every drop, so a flag from one drag cannot trigger the
            // next drop.
            this.m_allowDropLeft = false;
            this.m_allowDropRight = false;
        }

        /// <summary>
        /// Available properties grid drag enter callback
        /// </summary>
        private void m_availablePropDefsGrid_DragEnter(object sender, DragEventArgs e)
        {
            // Any drag is shown as a Move; whether anything changes is decided in DragDrop by the
            // flags.
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        ///  Selected properties grid drag drop callback
        /// </summary>
        private void m_selectedPropDefsGrid_DragDrop(object sender, DragEventArgs e)
        {
            if (this.m_allowDropRight)
            {
                this.m_btnAdd_Click(this, null);
            }
            this.m_allowDropRight = false;
            this.m_allowDropLeft = false;
        }

        /// <summary>
        /// Selected properties grid drag enter callback
        /// </summary>
        private void m_selectedPropDefsGrid_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Available properties grid mouse move handler
        /// </summary>
        private void m_availablePropDefsGrid_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only when the Add button is enabled, that is, when the available list
            // is non-empty.
            if ((e.Button == MouseButtons.Left) && (this.m_btnAdd.Enabled == true))
            {
                try
                {
                    this.m_allowDropRight = true;
                    // DoDragDrop does not return until the drag ends, so the flag is set before it
                    // and read by the drop handler. The focused DataRow is only a payload: the
                    // drop handler ignores it and uses the grid's selection.
                    this.m_availablePropDefsGrid.DoDragDrop(this.m_availablePropDefsView.GetDataRow(this.m_availablePropDefsView.FocusedRowHandle), DragDropEffects.All);
                }
                catch
                {
                    // If starting the drag throws, the flag is cleared so a later drop into the
                    // selected grid adds nothing.
                    this.m_allowDropRight = false;
                }
            }
        }

        /// <summary>
        /// Selected properties grid mouse move handler
        /// </summary>
        private void m_selectedPropDefsGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && this.m_btnRemove.Enabled == true)
            {
                try
                {
                    this.m_allowDropLeft = true;
                    // Mirrors the available grid's drag: it marks the drag as coming from the
                    // selected side, and the catch clears that mark on failure.
                    this.m_selectedPropDefsGrid.DoDragDrop(this.m_selectedPropDefsView.GetDataRow(this.m_selectedPropDefsView.FocusedRowHandle), DragDropEffects.All);
                }
                catch
                {
                    this.m_allowDropLeft = false;
                }
            }
        }

        /// <summary>
        ///  Selected properties focused row changed event
        /// </summary>
        private void m_selectedPropDefsView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            this.SetButtonStatus();
        }

        /// <summary>
        /// Callback on selected rows change in selected properties grid.
        /// </summary>
        private void m_selectedPropDefsView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Only Add and Remove selection changes re-evaluate buttons; Refresh changes are
            // ignored.
            if ((e.Action == System.ComponentModel.CollectionChangeAction.Add) ||
                (e.Action == System.ComponentModel.CollectionChangeAction.Remove))
            {
                this.SetButtonStatus();
            }
        }

        /// <summary>
        ///  Sets the buttons status
        /// </summary>
        private void SetButtonStatus()
        {
            // Add is enabled exactly when the available list has items; this also gates dragging
            // from the available grid.
            if (this.m_availablePropDefs.Count > 0)
            {
                this.m_btnAdd.Enabled = true;
            }
            else
            {
                this.m_btnAdd.Enabled = false;
            }

            // OK and Remove share one condition, and Remove's state also gates dragging from the
            // selected grid.
            if (this.m_selectedPropDefs.Count > 0)
            {
                this.m_btnOK.Enabled = true;
                this.m_btnRemove.Enabled = true;
            }
            else
            {
                this.m_btnOK.Enabled = false;
                this.m_btnRemove.Enabled = false;
            }

            // The Move buttons need at least two selected items and exactly one highlighted row.
            // For example, with 3 items and focused row 0, Up is disabled and Down enabled; with
            // focused row 2, Down is disabled. With two highlighted rows, both are disabled.
            int selectedRow = this.m_selectedPropDefsView.FocusedRowHandle;
            int[] currentSelectedRows = this.m_selectedPropDefsView.GetSelectedRows();
            if ((this.m_selectedPropDefs.Count > 1) && currentSelectedRows.Length == 1)
            {
                if (selectedRow == 0)
                {
                    this.m_btnMoveUp.Enabled = false;
                }
                else
                {
                    this.m_btnMoveUp.Enabled = true;
                }
                if (selectedRow == (this.m_selectedPropDefs.Count) - 1)
                {
                    this.m_btnMoveDown.Enabled = false;
                }
                else
                {
                    this.m_btnMoveDown.Enabled = true;
                }
            }
            else
            {
                this.m_btnMoveUp.Enabled = false;
                this.m_btnMoveDown.Enabled = false;
            }
        }

        /// <summary>
        ///  Sets the selected rows on available and selected properties grid.
        ///  This makes sure that some item is always selected on grid.
        /// </summary>
        private void SetSelectedRow()
        {
            // A grid is only given a selection when it has none and its table has rows; an empty
            // table leaves its grid unselected.
            if (this.m_availablePropDefsView.GetSelectedRows().Length == 0 &&
                m_availablePropDefsGridSrc.Rows != null && m_availablePropDefsGridSrc.Rows.Count > 0)
            {
                this.m_availablePropDefsView.SelectRow(0);
            }

            if (this.m_selectedPropDefsView.GetSelectedRows().Length == 0 &&
                m_selectedPropDefsGridSrc.Rows != null && m_selectedPropDefsGridSrc.Rows.Count > 0)
            {
                this.m_selectedPropDefsView.SelectRow(0);
            }
        }

        /// <summary>
        /// Gets the property definitions from the grid.
        /// It gets the hidden column PropertyDefinition data from the grid.
        /// </summary>
        private List<PropertyDefinition> GetSelectedDefintionsFromGrid(GridView inGridView)
        {
            List<PropertyDefinition> propDefs = new List<PropertyDefinition>();

            // Returns null when the view reports no selection array; otherwise it returns a list
            // that may be empty.
            int[] sourceSelectedRows = inGridView.GetSelectedRows();
            if (sourceSelectedRows == null)
            {
                return null;
            }

            foreach (int rowIndex in sourceSelectedRows)
            {
                // Rows without a DataRow, or with a null object in the hidden column, are skipped.
                DataRow dataRow = inGridView.GetDataRow(rowIndex);
                if (dataRow != null)
                {
                    PropertyDefinition propDef = (PropertyDefinition)dataRow[COLUMN_PROPDEF];
                    if (propDef != null)
                    {
                        propDefs.Add(propDef);
                    }
                }
            }

            return propDefs;
        }

        /// <summary>
        /// Clears and refills the table passed in, which stays bound to its grid, so the grid shows
        /// the new rows in list order.
        /// </summary>
        private void UpdateGridDataSource(List<PropertyDefinition> propDefs, DataTable dataSource)
        {
            dataSource.Rows.Clear();

            foreach (PropertyDefinition propDef in propDefs)
            {
                DataRow dataRow = dataSource.NewRow();
                dataRow[Resource.PropSelectionDialog_DisplayName] = propDef.DisplayName;
                dataRow[COLUMN_PROPDEF] = propDef;
                dataSource.Rows.Add(dataRow);
            }
        }

        /// <summary>
        ///  Moves the grid row up/down.
        /// </summary>
        private void MoveRow(int rowIndex, MoveOption moveOption)
        {
            // The target is one step from rowIndex; it relies on SetButtonStatus having disabled
            // moves past either end.
            int moveToIndex;
            if (moveOption == MoveOption.MoveDown)
            {
                moveToIndex = rowIndex + 1;
            }
            else
            {
                moveToIndex = rowIndex - 1;
            }

            // Both values are copied before the row is removed, and a new row is built from them.
            // For example, rowIndex 2 with MoveUp takes row 2 out and inserts the copy at 1.
            DataRow dataRow = m_selectedPropDefsGridSrc.Rows[rowIndex];
            object displayNameValue = dataRow[Resource.PropSelectionDialog_DisplayName];
            object propdefValue = dataRow[COLUMN_PROPDEF];
            m_selectedPropDefsGridSrc.Rows.Remove(dataRow);
            // The list is edited at the same indices as the table so the two keep matching order;
            // List.Remove drops the first equal entry.
            m_selectedPropDefs.Remove((PropertyDefinition)propdefValue);

            dataRow = m_selectedPropDefsGridSrc.NewRow();
            dataRow[Resource.PropSelectionDialog_DisplayName] = displayNameValue;
            dataRow[COLUMN_PROPDEF] = propdefValue;
            m_selectedPropDefsGridSrc.Rows.InsertAt(dataRow, moveToIndex);
            m_selectedPropDefs.Insert(moveToIndex, (PropertyDefinition)propdefValue);

            // Focusing and selecting the moved row lets repeated clicks keep moving the same item.
            this.m_selectedPropDefsView.FocusedRowHandle = moveToIndex;
            this.m_selectedPropDefsView.SelectRow(moveToIndex);
            // Refreshes the grid after the in-place edit, since the table was not rebuilt.
            this.m_selectedPropDefsGrid.RefreshDataSource();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, not when
            // disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesSelectionDialog));
            this.m_btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblAvailablePropDefs = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.m_btnMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.m_lblSelectedPropDefs = new System.Windows.Forms.Label();
            this.m_availablePropDefsGrid = new DevExpress.XtraGrid.GridControl();
            this.m_availablePropDefsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_selectedPropDefsGrid = new DevExpress.XtraGrid.GridControl();
            this.m_selectedPropDefsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_tableLayoutPanel.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_availablePropDefsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_availablePropDefsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedPropDefsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedPropDefsView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Name = "m_btnOK";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnOK, ((bool)(resources.GetObject("m_btnOK.ShowHelp"))));
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnCancel, ((bool)(resources.GetObject("m_btnCancel.ShowHelp"))));
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnHelp, ((bool)(resources.GetObject("m_btnHelp.ShowHelp"))));
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.m_lblAvailablePropDefs, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.panel, 1, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_lblSelectedPropDefs, 2, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_availablePropDefsGrid, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_selectedPropDefsGrid, 2, 1);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_helpProviderDialog.SetShowHelp(this.m_tableLayoutPanel, ((bool)(resources.GetObject("m_tableLayoutPanel.ShowHelp"))));
            // 
            // m_lblAvailablePropDefs
            // 
            resources.ApplyResources(this.m_lblAvailablePropDefs, "m_lblAvailablePropDefs");
            this.m_lblAvailablePropDefs.Name = "m_lblAvailablePropDefs";
            // 
            // panel
            // 
            this.panel.Controls.Add(this.m_btnMoveDown);
            this.panel.Controls.Add(this.m_btnMoveUp);
            this.panel.Controls.Add(this.m_btnRemove);
            this.panel.Controls.Add(this.m_btnAdd);
            resources.ApplyResources(this.panel, "panel");
            this.panel.Name = "panel";
            // 
            // m_btnMoveDown
            // 
            resources.ApplyResources(this.m_btnMoveDown, "m_btnMoveDown");
            this.m_btnMoveDown.Name = "m_btnMoveDown";
            this.m_btnMoveDown.Click += new System.EventHandler(this.m_btnMoveDown_Click);
            // 
            // m_btnMoveUp
            // 
            resources.ApplyResources(this.m_btnMoveUp, "m_btnMoveUp");
            this.m_btnMoveUp.Name = "m_btnMoveUp";
            this.m_btnMoveUp.Click += new System.EventHandler(this.m_btnMoveUp_Click);
            // 
            // m_btnRemove
            // 
            resources.ApplyResources(this.m_btnRemove, "m_btnRemove");
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Click += new System.EventHandler(this.m_btnRemove_Click);
            // 
            // m_btnAdd
            // 
            resources.ApplyResources(this.m_btnAdd, "m_btnAdd");
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            // 
            // m_lblSelectedPropDefs
            // 
            resources.ApplyResources(this.m_lblSelectedPropDefs, "m_lblSelectedPropDefs");
            this.m_lblSelectedPropDefs.Name = "m_lblSelectedPropDefs";
            // 
            // m_availablePropDefsGrid
            // 
            this.m_availablePropDefsGrid.AllowDrop = true;
            resources.ApplyResources(this.m_availablePropDefsGrid, "m_availablePropDefsGrid");
            this.m_availablePropDefsGrid.MainView = this.m_availablePropDefsView;
            this.m_availablePropDefsGrid.Name = "m_availablePropDefsGrid";
            this.m_availablePropDefsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_availablePropDefsView});
            this.m_availablePropDefsGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_availablePropDefsGrid_DragDrop);
            this.m_availablePropDefsGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_availablePropDefsGrid_DragEnter);
            this.m_availablePropDefsGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_availablePropDefsGrid_MouseMove);
            // 
            // m_availablePropDefsView
            // 
            this.m_availablePropDefsView.GridControl = this.m_availablePropDefsGrid;
            this.m_availablePropDefsView.Name = "m_availablePropDefsView";
            this.m_availablePropDefsView.OptionsBehavior.Editable = false;
            this.m_availablePropDefsView.OptionsCustomization.AllowColumnMoving = false;
            this.m_availablePropDefsView.OptionsCustomization.AllowFilter = false;
            this.m_availablePropDefsView.OptionsNavigation.UseTabKey = false;
            this.m_availablePropDefsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_availablePropDefsView.OptionsSelection.MultiSelect = true;
            this.m_availablePropDefsView.OptionsView.ShowGroupPanel = false;
            // 
            // m_selectedPropDefsGrid
            // 
            this.m_selectedPropDefsGrid.AllowDrop = true;
            resources.ApplyResources(this.m_selectedPropDefsGrid, "m_selectedPropDefsGrid");
            this.m_selectedPropDefsGrid.MainView = this.m_selectedPropDefsView;
            this.m_selectedPropDefsGrid.Name = "m_selectedPropDefsGrid";
            this.m_selectedPropDefsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_selectedPropDefsView});
            this.m_selectedPropDefsGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_selectedPropDefsGrid_DragDrop);
            this.m_selectedPropDefsGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_selectedPropDefsGrid_DragEnter);
            this.m_selectedPropDefsGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_selectedPropDefsGrid_MouseMove);
            // 
            // m_selectedPropDefsView
            // 
            this.m_selectedPropDefsView.GridControl = this.m_selectedPropDefsGrid;
            this.m_selectedPropDefsView.Name = "m_selectedPropDefsView";
            this.m_selectedPropDefsView.OptionsBehavior.Editable = false;
            this.m_selectedPropDefsView.OptionsCustomization.AllowColumnMoving = false;
            this.m_selectedPropDefsView.OptionsCustomization.AllowFilter = false;
            this.m_selectedPropDefsView.OptionsCustomization.AllowSort = false;
            this.m_selectedPropDefsView.OptionsNavigation.UseTabKey = false;
            this.m_selectedPropDefsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_selectedPropDefsView.OptionsSelection.MultiSelect = true;
            this.m_selectedPropDefsView.OptionsView.ShowGroupPanel = false;
            this.m_selectedPropDefsView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_selectedPropDefsView_SelectionChanged);
            this.m_selectedPropDefsView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_selectedPropDefsView_FocusedRowChanged);
            // 
            // PropertiesSelectionDialog
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_REVISEFROMFILEPROPERTIES.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "PropertiesSelectionDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_availablePropDefsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_availablePropDefsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedPropDefsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedPropDefsView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
