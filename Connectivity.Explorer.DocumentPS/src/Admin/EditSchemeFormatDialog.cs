/*
 * Lets the user name a scheme format and edit its ordered list of values, with one value marked as
 * the default start value. The list lives in a two-column DataTable bound to a grid. The
 * constructor builds the table's columns, loads the view model's name and values into the table,
 * and sets the button states. Each button handler changes table rows and then calls
 * SetButtonStatus, which recomputes the enabled buttons from the focused row. Cell edits validate
 * the value and put errors on the row, and most actions are refused while the focused row has an
 * error. OK checks the name and the list, builds the result through ResultSchemeFormat, and hands
 * it to the view model to add or update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Common.Utils;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// Scheme format dialog for creating or editing schemes
    /// </summary>
    public class EditSchemeFormatDialog : XtraExplorerDialog
    {
        #region member variables
        /// <summary>
        /// Holds the list state. Row order is the value order, and grid row handles are used
        /// directly as indexes into this table. That works because the designer turns off sorting,
        /// grouping and filtering on the view.
        /// </summary>
        private DataTable m_listValuesTable = new DataTable();
        private ExtendedErrorProvider m_errorProvider = new ExtendedErrorProvider();
        /// <summary>
        /// Chooses the initial name (a generated copy name for Copy), whether OK adds or updates,
        /// and is passed to the duplicate-name check.
        /// </summary>
        private DialogUsageOption m_usageOption;
        private EditSchemeFormat m_viewModel;
        /// <summary>
        /// Column names shared by the DataTable and the grid columns that are looked up by field
        /// name.
        /// </summary>
        private const String ISDEFAULT = "IsDefault";
        private const String LISTVALUES = "List Values";
        #endregion

        #region designer variables
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton m_btnCancel;
        private DevExpress.XtraEditors.SimpleButton m_btnOK;
        private DevExpress.XtraEditors.SimpleButton m_btnRemove;
        private DevExpress.XtraEditors.SimpleButton m_btnAdd;
        private DevExpress.XtraEditors.SimpleButton m_btnHelp;
        private ImageList m_iconImageList;
        private DevExpress.XtraEditors.GroupControl groupBoxSchemeValues;
        private DevExpress.XtraEditors.SimpleButton m_btnDefault;
        private DevExpress.XtraEditors.SimpleButton m_btnMoveDown;
        private DevExpress.XtraEditors.SimpleButton m_btnMoveUp;
        private DevExpress.XtraEditors.SimpleButton m_btnBrowse;
        private DevExpress.XtraEditors.TextEdit m_txtBoxName;
        private Label m_lblSchemeName;
        private DevExpress.XtraGrid.GridControl m_gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit m_repositoryItemTextEdit;
        #endregion

        #region properties
        /// <summary>
        /// Gets the result scheme format from the dialog.
        /// </summary>
        /// <value>The result scheme format.</value>
        public SchemeFormat ResultSchemeFormat
        {
            // Reads every row in table order. The default index is the last row whose flag is
            // true, or -1 if no row is flagged. For example, rows A(false), B(true), C(false) give
            // values [A, B, C] and index 1. The results are written into the view model's own
            // SchemeFormat object, so reading this property changes that object.
            get
            {
                List<String> schemeValues = new List<String>();
                int defaultIndex = -1;
                for (int i = 0; i < m_listValuesTable.Rows.Count; i++)
                {
                    DataRow row = m_listValuesTable.Rows[i];
                    schemeValues.Add(row[LISTVALUES].ToString());
                    // The direct cast relies on every row having IsDefault set; each place in this
                    // class that adds a row sets it.
                    if ((bool)row[ISDEFAULT])
                    {
                        defaultIndex = i;
                    }
                }
                m_viewModel.SchemeFormat.Name = m_txtBoxName.Text.Trim();
                m_viewModel.SchemeFormat.SequenceValues = schemeValues;
                m_viewModel.SchemeFormat.StartValueIndex = defaultIndex;
                return m_viewModel.SchemeFormat;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EditSchemeFormatDialog"/> class.
        /// </summary>
        /// <param name="viewModel">the EditSchemeFormat view model for the edit scheme format dialog</param>
        /// <param name="usageOption">the usage option</param>
        public EditSchemeFormatDialog(EditSchemeFormat viewModel, DialogUsageOption usageOption)
        {
            // Controls must exist before the image list and grid below are touched.
            InitializeComponent();
            // Validation happens after component setup, and the exception carries no parameter
            // name.
            if (viewModel == null || viewModel.SchemeFormat == null)
            {
                throw new ArgumentNullException();
            }
            m_viewModel = viewModel;
            m_usageOption = usageOption;

            // Replaces the designer images. Index 0 is the default marker and index 1 is a blank,
            // and CustomDrawCell relies on those positions.
            m_iconImageList.Images.Clear();
            m_iconImageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.ImageId_DefaultNumberingScheme));
            m_iconImageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.ImageId_BlankImage));
            // The table columns must exist before InitializeUI loads rows into them.
            InitializeGridCtrl();
            InitializeUI();
            SetButtonStatus();
        }

        private void InitializeGridCtrl()
        {
            // IsDefault is added first, so it is column 0 and the value is column 1;
            // m_btnAdd_Click reads the value by index 1.
            DataColumn column = new DataColumn(ISDEFAULT, typeof(Boolean));
            m_listValuesTable.Columns.Add(column);

            column = new DataColumn(LISTVALUES, typeof(String));
            m_listValuesTable.Columns.Add(column);

            // Binding comes before the field-name lookups below, which expect the view to hold
            // columns for the bound table.
            m_gridControl.DataSource = m_listValuesTable;
            m_gridControl.RefreshDataSource();

            m_gridView.Columns[ISDEFAULT].Caption = String.Empty;
            m_gridView.Columns[ISDEFAULT].OptionsColumn.ShowCaption = false;
            // Making the width equal to the row height gives a square cell for the marker icon.
            m_gridView.Columns[ISDEFAULT].Width = m_gridView.RowHeight;
            m_gridView.Columns[ISDEFAULT].OptionsColumn.AllowSize = false;
            m_gridView.Columns[ISDEFAULT].OptionsColumn.FixedWidth = true;
            // The flag cannot be edited in the grid; only the Default button, Add and loading
            // change it.
            m_gridView.Columns[ISDEFAULT].OptionsColumn.AllowEdit = false;
            m_gridView.Columns[ISDEFAULT].OptionsColumn.ReadOnly = true;
            m_gridView.Columns[ISDEFAULT].OptionsColumn.AllowMove = false;
            m_gridView.Columns[ISDEFAULT].OptionsColumn.ShowInCustomizationForm = false;
            m_gridView.Columns[ISDEFAULT].OptionsColumn.ShowInCustomizationForm = false;
            m_gridView.Columns[ISDEFAULT].OptionsColumn.AllowMove = false;

            // Value cells use the shared text editor, whose MaxLength is 16.
            m_gridView.Columns[LISTVALUES].ColumnEdit = m_repositoryItemTextEdit;
            m_gridView.Columns[LISTVALUES].Caption = Resource.EditSchemeFormat_List_Caption;
        }

        private void InitializeUI()
        {
            // Copy gets a generated name from the view model; Create and Edit show the model's
            // current name.
            if (m_usageOption == DialogUsageOption.Copy)
            {
                m_txtBoxName.Text = m_viewModel.CreateSchemeFormatCopyName();
            }
            else
            {
                m_txtBoxName.Text = m_viewModel.SchemeFormat.Name;
            }
            // The start value index picks which row gets the default flag; an index outside the
            // list flags no row.
            UpdateGridDataSource(m_viewModel.SchemeFormat.SequenceValues, m_viewModel.SchemeFormat.StartValueIndex);
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Checks run in order: empty name, duplicate name, removal of a blank row, then an empty
        /// list. Each failure reports the problem and returns false. Name failures also move focus
        /// to the name box.
        /// </summary>
        private Boolean CheckUIData()
        {
            String schemeName = m_txtBoxName.Text.Trim();
            // check the name first
            if (StringUtils.IsNullOrEmpty(schemeName))
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(String.Format(Resource.EditSchemeFormat_NameError_Empty, schemeName), Resource.EditSchemeFormat_NameError_Empty_Title);
                m_txtBoxName.Focus();
                return false;
            }
            if (m_viewModel.IsDuplicateName(schemeName, m_usageOption))
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(String.Format(Resource.EditSchemeFormat_NameError_Duplicate, schemeName), Resource.EditSchemeFormat_NameError_Duplicate_Title);
                m_txtBoxName.Focus();
                return false;
            }

            // remove the last row at list values grid in case it's an empty row that added by the use click the add button many times.
            for (int i = m_listValuesTable.Rows.Count - 1; i >= 0; i--)
            {
                if (m_listValuesTable.Rows[i][LISTVALUES].Equals(String.Empty))
                {
                    m_listValuesTable.Rows.RemoveAt(i);
                    break;
                }
            }
            // then the list values
            if (m_listValuesTable.Rows.Count == 0)
            {
                m_errorProvider.Clear();
                m_errorProvider.SetError(m_gridControl, Resource.EditSchemeFormat_SequenceError_Empty);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called after the edited value has already been written to the table, so the edited row
        /// counts once itself. A count of 2 means one other row holds the same text. For example,
        /// with rows A and B, editing B to A gives a count of 2 and returns true.
        /// </summary>
        private Boolean IsDuplicateValue(String schmValue)
        {
            int count = 0;
            foreach (DataRow row in m_listValuesTable.Rows)
            {
                if (schmValue == (String)row[LISTVALUES])
                {
                    count = count + 1;
                }
            }
            if (count == 2)
            {
                return true;
            }
            return false;
        }

        private Boolean IsFocusedRowHasError()
        {
            // GetDataRow gives null when no data row is focused, for example a negative handle, so
            // that case counts as having no error.
            DataRow dataRow = m_gridView.GetDataRow(m_gridView.FocusedRowHandle);
            if (dataRow != null && dataRow.HasErrors)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Derives every list button's enabled state from the focused row. For example, with three
        /// rows and focus on the last one, which is not the default and holds "C": Remove and Up
        /// are on, Down is off, and Default is on. The default row cannot be removed, so a flagged
        /// row remains while the list is not empty.
        /// </summary>
        private void SetButtonStatus()
        {
            int focusedRowHandle = m_gridView.FocusedRowHandle;
            // If "focusedRowHandle" out of boudary, there is no any row
            if ((focusedRowHandle < 0) || (m_listValuesTable.Rows.Count == 0))
            {
                m_btnRemove.Enabled = false;
                m_btnMoveUp.Enabled = false;
                m_btnMoveDown.Enabled = false;
                m_btnDefault.Enabled = false;
                return;
            }

            // set status for remove button
            if ((Boolean)m_listValuesTable.Rows[focusedRowHandle][ISDEFAULT])
            {
                m_btnRemove.Enabled = false;
            }
            else
            {
                m_btnRemove.Enabled = true;
            }

            // set status for move up button
            if (focusedRowHandle == 0)
            {
                m_btnMoveUp.Enabled = false;
            }
            else
            {
                m_btnMoveUp.Enabled = true;
            }

            // set status for move down button
            if (focusedRowHandle == m_listValuesTable.Rows.Count - 1 ||
                        m_listValuesTable.Rows.Count == 0)
            {
                m_btnMoveDown.Enabled = false;
            }
            else
            {
                m_btnMoveDown.Enabled = true;
            }

            // set status for Default button
            if (m_listValuesTable.Rows.Count > 0 && // when there is none after deleting operation
                ((Boolean)m_listValuesTable.Rows[focusedRowHandle][ISDEFAULT] == false) &&
                m_listValuesTable.Rows[focusedRowHandle][LISTVALUES].Equals(String.Empty) == false)
            {
                m_btnDefault.Enabled = true;
            }
            else
            {
                m_btnDefault.Enabled = false;
            }
        }

        private void UpdateGridDataSource(List<String> labels, int startValueIndex)
        {
            // Clear drops all existing rows, so loading replaces the list instead of appending to
            // it.
            m_listValuesTable.Clear();

            // turn off events from grid view when loading the data in our child view, so that we don't enter
            // infinite loops.
            m_listValuesTable.BeginLoadData();
            for (int i = 0; i < labels.Count; i++)
            {
                String label = labels[i];
                DataRow row = m_listValuesTable.NewRow();
                // At most one row is flagged. Browse passes 0, so the first imported value becomes
                // the default.
                if (i == startValueIndex)
                {
                    row[ISDEFAULT] = true;
                }
                else
                {
                    row[ISDEFAULT] = false;
                }
                row[LISTVALUES] = label;
                m_listValuesTable.Rows.Add(row);
            }

            m_listValuesTable.EndLoadData();
            m_gridControl.DataSource = m_listValuesTable;
            m_gridControl.RefreshDataSource();

            // Recomputes buttons for the newly loaded rows, since the focused row may now point
            // elsewhere.
            SetButtonStatus();
        }
        public enum MoveOption
        {
            MoveUp,
            MoveDown
        };
        /// <summary>
        /// Moves a row by removing it and inserting a new row with the same two values at the
        /// neighbouring index. The new row carries no column errors, but callers refuse to move a
        /// row that has errors. The caller's button state keeps the target in range: Up is off at
        /// index 0 and Down is off at the last row. Focus follows the moved row.
        /// </summary>
        private void MoveRow(int rowIndex, MoveOption moveOption)
        {
            int targetRowHandle;
            if (moveOption == MoveOption.MoveDown)
            {
                targetRowHandle = rowIndex + 1;
            }
            else
            {
                targetRowHandle = rowIndex - 1;
            }
            DataRow row = m_listValuesTable.Rows[rowIndex];
            Object isDefault = row[ISDEFAULT];
            Object labelValue = row[LISTVALUES];
            m_listValuesTable.Rows.Remove(row);
            row = m_listValuesTable.NewRow();
            row[ISDEFAULT] = isDefault;
            row[LISTVALUES] = labelValue;
            m_listValuesTable.Rows.InsertAt(row, targetRowHandle);
            m_gridView.BeginUpdate();
            m_gridView.FocusedRowHandle = targetRowHandle;
            m_gridView.EndUpdate();
            m_gridControl.RefreshDataSource();
        }
        #region xtragrid event handlers

        private void m_gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // If the row just left has errors, focus is put back on it, so the user stays on an
            // invalid value until it is fixed. Button states are not recomputed in that case.
            DataRow dataRow = m_gridView.GetDataRow(e.PrevFocusedRowHandle);
            if (dataRow != null && dataRow.HasErrors)
            {
                m_gridView.FocusedRowHandle = e.PrevFocusedRowHandle;
                return;
            }
            SetButtonStatus();
        }

        private void m_gridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // The trimmed text is written back, so stored values never keep surrounding
            // whitespace.
            String cellValue = e.Value.ToString().Trim();
            m_listValuesTable.Rows[e.RowHandle][LISTVALUES] = cellValue;

            DataRow dataRow = m_gridView.GetDataRow(e.RowHandle);
            // Syntax is checked before duplicates, so an invalid label reports only the syntax
            // error.
            if (RevisionSequenceParser.ValidateSequenceLabel(cellValue) == false)
            {
                dataRow.SetColumnError(LISTVALUES, Resource.EditSchemeFormat_SequenceError_Invalid);
            }
            else if (IsDuplicateValue(cellValue))
            {
                dataRow.SetColumnError(LISTVALUES, Resource.EditSchemeFormat_SequenceError_Duplicate);
            }
            else
            {
                // ClearErrors removes all errors on the row, and it runs only when the value
                // column currently has one.
                if (!StringUtils.IsNullOrEmpty(dataRow.GetColumnError(LISTVALUES)))
                {
                    dataRow.ClearErrors();
                }
            }
        }

        private void m_gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Replaces the default painting of the flag column with icons. The default marker is
            // centred; for example, a 20-pixel cell and a 16-pixel icon give an offset of 2 on
            // each side. Non-default rows get the blank image at the top-left. Setting Handled
            // stops the grid from painting the raw boolean.
            if (e.Column.FieldName == ISDEFAULT)
            {
                if ((Boolean)m_listValuesTable.Rows[e.RowHandle][ISDEFAULT])
                {
                    e.Graphics.DrawImage(m_iconImageList.Images[0],
                        new Rectangle(e.Bounds.Left + (e.Bounds.Width - m_iconImageList.Images[0].Size.Width) / 2,
                            e.Bounds.Top + (e.Bounds.Height - m_iconImageList.Images[0].Size.Height) / 2,
                            m_iconImageList.Images[0].Size.Width,
                            m_iconImageList.Images[0].Size.Height));
                    e.Handled = true;
                }
                else
                {
                    e.Graphics.DrawImage(m_iconImageList.Images[1],
                            new Rectangle(e.Bounds.Left, e.Bounds.Top,
                                m_iconImageList.Images[1].Size.Width,
                                m_iconImageList.Images[1].Size.Height));

                    e.Handled = true;
                }
            }
        }
        #endregion

        private void m_btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openDialog = new OpenFileDialog())
            {
                openDialog.Filter = Resource.EditSchemeFormat_OpenFileDlg_Filter;

                if (openDialog.ShowDialog() == DialogResult.OK)
                {
                    using (new CurrentCursorChanger(Cursors.WaitCursor))
                    {
                        List<String> schemeValues = null;
                        try
                        {
                            // A parse failure shows the exception message and returns, leaving the
                            // current name and list unchanged.
                            schemeValues = RevisionSequenceParser.ParseFile(openDialog.FileName);
                        }
                        catch (Exception ex)
                        {
                            Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex.Message, Resource.ImportSchemeFormatErrorTitle);
                            return;
                        }
                        // The name becomes the file name up to the first occurrence of its
                        // extension text, capped at the name box's MaxLength. For example,
                        // "Letters.txt" gives index 7 and the name "Letters".
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(openDialog.FileName);
                        int extensionIndex = fileInfo.Name.IndexOf(fileInfo.Extension);
                        m_txtBoxName.Text = fileInfo.Name.Substring(0, extensionIndex <= m_txtBoxName.Properties.MaxLength ? extensionIndex : m_txtBoxName.Properties.MaxLength);
                        // The imported values replace the whole list, and the first one becomes
                        // the default.
                        UpdateGridDataSource(schemeValues, 0);
                    }
                }
            }
        }

        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            if (IsFocusedRowHasError())
            {
                return;
            }
            // find the added new row first, then checks the current focus
            for (int i = m_listValuesTable.Rows.Count - 1; i >= 0; i--)
            {
                if (m_listValuesTable.Rows[i][1].Equals(String.Empty))
                {
                    m_gridView.FocusedRowHandle = i;
                    m_gridView.ShowEditor();
                    return;
                }
            }

            int targetRowHandle = m_gridView.FocusedRowHandle;
            // With no focused row, an empty table inserts at 0 and a non-empty one uses a position
            // past the end.
            if (targetRowHandle < 0)
            {
                if (m_listValuesTable.Rows.Count == 0)
                {
                    targetRowHandle = 0;
                }
                else
                {
                    targetRowHandle = m_listValuesTable.Rows.Count + 1;
                }
            }
            else
            {
                targetRowHandle = targetRowHandle + 1;
            }

            DataRow row = m_listValuesTable.NewRow();
            row[LISTVALUES] = String.Empty;
            // The first row in an empty list becomes the default, so the list always starts with a
            // flagged row.
            if (m_listValuesTable.Rows.Count == 0)
            {
                row[ISDEFAULT] = true;
            }
            else
            {
                row[ISDEFAULT] = false;
            }

            // DataRowCollection.InsertAt appends the row when the position is past the end.
            // Otherwise the new row goes just below the focused row.
            m_listValuesTable.Rows.InsertAt(row, targetRowHandle);
            m_gridView.BeginUpdate();
            m_gridView.FocusedRowHandle = targetRowHandle;
            // Focus moves to the value column so ShowEditor opens the text editor rather than the
            // read-only flag cell.
            m_gridView.FocusedColumn = m_gridView.Columns[LISTVALUES];
            m_gridView.EndUpdate();
            m_gridView.ShowEditor();
            SetButtonStatus();
        }

        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            // The button is off for the default row and when nothing is focused. Removal does not
            // check row errors, so an invalid row can be deleted.
            int rowIndex = m_gridView.FocusedRowHandle;
            DataRow row = m_gridView.GetDataRow(rowIndex);
            m_listValuesTable.Rows.Remove(row);
            SetButtonStatus();
        }

        /// <summary>
        /// Moves are refused while the focused row has an error, which would otherwise be carried
        /// to a fresh row without its error.
        /// </summary>
        private void m_btnMoveUp_Click(object sender, EventArgs e)
        {
            if (IsFocusedRowHasError())
            {
                return;
            }
            MoveRow(m_gridView.FocusedRowHandle, MoveOption.MoveUp);
            SetButtonStatus();
        }

        private void m_btnMoveDown_Click(object sender, EventArgs e)
        {
            if (IsFocusedRowHasError())
            {
                return;
            }
            MoveRow(m_gridView.FocusedRowHandle, MoveOption.MoveDown);
            SetButtonStatus();
        }

        private void m_btnDefault_Click(object sender, EventArgs e)
        {
            if (IsFocusedRowHasError())
            {
                return;
            }
            int rowIndex = m_gridView.FocusedRowHandle;
            // Clears every flag before setting the focused one, so exactly one row is the default.
            // The refresh repaints the marker icons.
            foreach (DataRow row in m_listValuesTable.Rows)
            {
                row[ISDEFAULT] = false;
            }
            m_listValuesTable.Rows[rowIndex][ISDEFAULT] = true;
            m_gridControl.RefreshDataSource();
            SetButtonStatus();
        }

        /// <summary>
        /// Runs the checks in order: the focused row's grid error, then CheckUIData, and only then
        /// builds the result. Create and Copy both add a new format from the name, values and start
        /// index. Edit passes the modified SchemeFormat object back. A view model exception is
        /// shown and the dialog stays open. DialogResult is set to OK only after success.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // check the grid error
            if (IsFocusedRowHasError())
            {
                return;
            }
            // then check the others inputs
            if (CheckUIData() == false)
            {
                return;
            }
            // then process the new scheme
            using (new ControlCursorChanger(Cursors.WaitCursor, this))
            {
                try
                {
                    SchemeFormat schemeFormat = ResultSchemeFormat;
                    switch (m_usageOption)
                    {
                        case DialogUsageOption.Create:
                            m_viewModel.AddSchemeFormat(schemeFormat.Name, schemeFormat.SequenceValues, schemeFormat.StartValueIndex);
                            break;
                        case DialogUsageOption.Copy:
                            m_viewModel.AddSchemeFormat(schemeFormat.Name, schemeFormat.SequenceValues, schemeFormat.StartValueIndex);
                            break;
                        case DialogUsageOption.Edit:
                            m_viewModel.UpdateSchemeFormat(schemeFormat);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                    return;
                }
            }
            DialogResult = DialogResult.OK;
        }

        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            // Opens the help for this dialog using the help keyword set in InitializeComponent.
            ShowHelp();
        }
        #endregion

        #region designer code

        /// <summary>
        /// Disposes the designer container, which owns the image list, before the base class
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. Cancel closes with DialogResult.Cancel without running
        /// any handler here, and OK has no DialogResult of its own, so it closes only when its
        /// handler sets one. Column moving, filtering, grouping and sorting are turned off on the
        /// grid view. Value cells are limited to 16 characters and the name to 255.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSchemeFormatDialog));
            m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            m_btnOK = new DevExpress.XtraEditors.SimpleButton();
            m_btnRemove = new DevExpress.XtraEditors.SimpleButton();
            m_btnAdd = new DevExpress.XtraEditors.SimpleButton();
            m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
            m_iconImageList = new ImageList(components);
            groupBoxSchemeValues = new DevExpress.XtraEditors.GroupControl();
            m_gridControl = new DevExpress.XtraGrid.GridControl();
            m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            m_repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            m_btnDefault = new DevExpress.XtraEditors.SimpleButton();
            m_btnMoveDown = new DevExpress.XtraEditors.SimpleButton();
            m_btnMoveUp = new DevExpress.XtraEditors.SimpleButton();
            m_btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            m_txtBoxName = new DevExpress.XtraEditors.TextEdit();
            m_lblSchemeName = new Label();
            ((System.ComponentModel.ISupportInitialize)groupBoxSchemeValues).BeginInit();
            groupBoxSchemeValues.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_gridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_gridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_repositoryItemTextEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_txtBoxName.Properties).BeginInit();
            SuspendLayout();
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(m_btnCancel, "m_btnCancel");
            m_btnCancel.DialogResult = DialogResult.Cancel;
            m_btnCancel.Name = "m_btnCancel";
            // 
            // m_btnOK
            // 
            resources.ApplyResources(m_btnOK, "m_btnOK");
            m_btnOK.Name = "m_btnOK";
            m_btnOK.Click += new EventHandler(m_btnOK_Click);
            // 
            // m_btnRemove
            // 
            resources.ApplyResources(m_btnRemove, "m_btnRemove");
            m_btnRemove.Name = "m_btnRemove";
            m_btnRemove.Click += new EventHandler(m_btnRemove_Click);
            // 
            // m_btnAdd
            // 
            resources.ApplyResources(m_btnAdd, "m_btnAdd");
            m_btnAdd.Name = "m_btnAdd";
            m_btnAdd.Click += new EventHandler(m_btnAdd_Click);
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(m_btnHelp, "m_btnHelp");
            m_btnHelp.Name = "m_btnHelp";
            m_btnHelp.Click += new EventHandler(m_btnHelp_Click);
            // 
            // m_iconImageList
            // 
            m_iconImageList.ImageStream = (ImageListStreamer)resources.GetObject("m_iconImageList.ImageStream");
            m_iconImageList.TransparentColor = Color.Transparent;
            m_iconImageList.Images.SetKeyName(0, "DefaultNumberingScheme.png");
            m_iconImageList.Images.SetKeyName(1, "BlankImage_16.png");
            // 
            // groupBoxSchemeValues
            // 
            resources.ApplyResources(groupBoxSchemeValues, "groupBoxSchemeValues");
            groupBoxSchemeValues.Controls.Add(m_gridControl);
            groupBoxSchemeValues.Controls.Add(m_btnDefault);
            groupBoxSchemeValues.Controls.Add(m_btnMoveDown);
            groupBoxSchemeValues.Controls.Add(m_btnMoveUp);
            groupBoxSchemeValues.Controls.Add(m_btnRemove);
            groupBoxSchemeValues.Controls.Add(m_btnAdd);
            groupBoxSchemeValues.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            groupBoxSchemeValues.Name = "groupBoxSchemeValues";
            // 
            // m_gridControl
            // 
            resources.ApplyResources(m_gridControl, "m_gridControl");
            m_gridControl.MainView = m_gridView;
            m_gridControl.Name = "m_gridControl";
            m_gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { m_repositoryItemTextEdit });
            m_helpProviderDialog.SetShowHelp(m_gridControl, (bool)resources.GetObject("m_gridControl.ShowHelp"));
            m_gridControl.ViewCollection.AddRange(new BaseView[] { m_gridView });
            // 
            // m_gridView
            // 
            m_gridView.GridControl = m_gridControl;
            m_gridView.Name = "m_gridView";
            m_gridView.OptionsBehavior.KeepGroupExpandedOnSorting = false;
            m_gridView.OptionsCustomization.AllowColumnMoving = false;
            m_gridView.OptionsCustomization.AllowFilter = false;
            m_gridView.OptionsCustomization.AllowGroup = false;
            m_gridView.OptionsCustomization.AllowSort = false;
            m_gridView.OptionsMenu.EnableColumnMenu = false;
            m_gridView.OptionsMenu.EnableFooterMenu = false;
            m_gridView.OptionsMenu.EnableGroupPanelMenu = false;
            m_gridView.OptionsNavigation.AutoFocusNewRow = true;
            m_gridView.OptionsNavigation.UseTabKey = false;
            m_gridView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            m_gridView.OptionsView.ShowGroupPanel = false;
            m_gridView.PaintStyleName = "Skin";
            m_gridView.CustomDrawCell += new RowCellCustomDrawEventHandler(m_gridView_CustomDrawCell);
            m_gridView.FocusedRowChanged += new FocusedRowChangedEventHandler(m_gridView_FocusedRowChanged);
            m_gridView.CellValueChanged += new CellValueChangedEventHandler(m_gridView_CellValueChanged);
            // 
            // m_repositoryItemTextEdit
            // 
            resources.ApplyResources(m_repositoryItemTextEdit, "m_repositoryItemTextEdit");
            m_repositoryItemTextEdit.MaxLength = 16;
            m_repositoryItemTextEdit.Name = "m_repositoryItemTextEdit";
            // 
            // m_btnDefault
            // 
            resources.ApplyResources(m_btnDefault, "m_btnDefault");
            m_btnDefault.Name = "m_btnDefault";
            m_btnDefault.Click += new EventHandler(m_btnDefault_Click);
            // 
            // m_btnMoveDown
            // 
            resources.ApplyResources(m_btnMoveDown, "m_btnMoveDown");
            m_btnMoveDown.Name = "m_btnMoveDown";
            m_btnMoveDown.Click += new EventHandler(m_btnMoveDown_Click);
            // 
            // m_btnMoveUp
            // 
            resources.ApplyResources(m_btnMoveUp, "m_btnMoveUp");
            m_btnMoveUp.Name = "m_btnMoveUp";
            m_btnMoveUp.Click += new EventHandler(m_btnMoveUp_Click);
            // 
            // m_btnBrowse
            // 
            resources.ApplyResources(m_btnBrowse, "m_btnBrowse");
            m_btnBrowse.Name = "m_btnBrowse";
            m_btnBrowse.Click += new EventHandler(m_btnBrowse_Click);
            // 
            // m_txtBoxName
            // 
            resources.ApplyResources(m_txtBoxName, "m_txtBoxName");
            m_txtBoxName.Name = "m_txtBoxName";
            m_txtBoxName.Properties.MaxLength = 255;
            // 
            // m_lblSchemeName
            // 
            resources.ApplyResources(m_lblSchemeName, "m_lblSchemeName");
            m_lblSchemeName.Name = "m_lblSchemeName";
            // 
            // EditSchemeFormatDialog
            // 
            AcceptButton = m_btnOK;
            Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_btnCancel;
            Controls.Add(m_btnCancel);
            Controls.Add(m_btnOK);
            Controls.Add(m_btnHelp);
            Controls.Add(groupBoxSchemeValues);
            Controls.Add(m_btnBrowse);
            Controls.Add(m_txtBoxName);
            Controls.Add(m_lblSchemeName);
            HelpKeyword = "ID_rev_listSchemeFormat.htm";
            m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            m_helpProviderDialog.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            Name = "EditSchemeFormatDialog";
            PersistLocation = true;
            m_helpProviderDialog.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            ((System.ComponentModel.ISupportInitialize)groupBoxSchemeValues).EndInit();
            groupBoxSchemeValues.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_gridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_gridView).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_repositoryItemTextEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_txtBoxName.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
