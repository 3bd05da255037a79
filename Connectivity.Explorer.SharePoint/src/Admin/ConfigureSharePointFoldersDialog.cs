/*
 * Lets an administrator list, add, edit and delete SharePoint folder entries in a grid, sending
 * every change through the controller passed to the constructor. Init loads the folders into
 * m_allSPFolders, copies each one into a two-column DataTable bound to the grid, and sets the
 * button state. Add and Edit go through ShowEditSPDirDialog, and Delete removes from a copy of the
 * list. Each change sends the whole list to SetAllFolders, keeps the list it returns, then
 * rebuilds the table from it. The selected folder is found by matching the focused row's Name cell
 * against the list, so m_allSPFolders and m_dataSource must be rebuilt together.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;

using Connectivity.Services.SharePoint;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Explorer.Framework;
using CommonDialog = Connectivity.Common.CommonDialog;

namespace Connectivity.Explorer.SharePoint.Admin
{
    public partial class ConfigureSharePointFoldersDialog : CommonDialog
    {
        // All SharePoint folders
        private List<SharePointFolder> m_allSPFolders = null;
        /// <summary>
        /// Supplies the folder list and receives the full replacement list on every change;
        /// whatever SetAllFolders returns becomes the new m_allSPFolders.
        /// </summary>
        private ISharePointFolderController m_controller = null;

        /// <summary>
        /// Grid rows, rebuilt from m_allSPFolders by UpdateDataSource, so row i holds folder i's
        /// Name and FolderHTTPUrl.
        /// </summary>
        private DataTable m_dataSource = null;

        /// <summary>
        /// These names key both the DataTable columns and the grid view columns looked up in Init.
        /// </summary>
        private const string NAME_COLUMN = "Name";
        private const string PATH_COLUMN = "Path";

        // grid constants
        private const int NAME_COLUMN_DEFAULT_LEMGTH = 30;
        /// <summary>
        /// Handle of the first grid row, also used as the lower bound in the focused-row range
        /// checks.
        /// </summary>
        private const int FOCUSED_ROW_HANDLER_DEFAULT = 0;

        /// <summary>
        /// Builds the controls only: no controller is set and no folders are loaded.
        /// </summary>
        public ConfigureSharePointFoldersDialog()
        {
            InitializeComponent();
        }

        public ConfigureSharePointFoldersDialog(ISharePointFolderController controller)
        {
            InitializeComponent();
            m_controller = controller;
            // Must follow InitializeComponent, since Init writes to the grid and buttons it
            // creates.
            Init();
        }

        #region UI events

        private void m_addButton_Click(object sender, EventArgs e)
        {
            SharePointFolder newFolder = new SharePointFolder();
            ShowEditSPDirDialog(newFolder, EditSharePointFolderDialog.FormUsage.New);
            // Clearing DialogResult keeps this modal dialog open after the add.
            this.DialogResult = DialogResult.None;
        }

        private void m_editButton_Click(object sender, EventArgs e)
        {
            SharePointFolder toEditSPFolder = GetSelectedSPFolder();
            if (toEditSPFolder == null)
                return;

            ShowEditSPDirDialog(toEditSPFolder, EditSharePointFolderDialog.FormUsage.Edit);
            this.DialogResult = DialogResult.None;
        }

        private void m_deleteButton_Click(object sender, EventArgs e)
        {
            SharePointFolder toDeleteFolder = GetSelectedSPFolder();
            if (toDeleteFolder == null)
                return;


            // Update the folders list
            List<SharePointFolder> allFolders = new List<SharePointFolder>(m_allSPFolders);
            // Removing from a copy leaves m_allSPFolders intact if SetAllFolders throws.
            allFolders.Remove(toDeleteFolder);
            try
            {
                m_allSPFolders = m_controller.SetAllFolders(allFolders);
                // The grid is rebuilt only after the save succeeds, so it never shows a deletion
                // the controller rejected.
                PopulateGrid();
                SetButtonState();
            }
            catch(Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
            // Resetting to None keeps the dialog open.
            this.DialogResult = DialogResult.None;
        }

        private void m_helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void m_closeButton_Click(object sender, EventArgs e)
        {
            // The close button is both AcceptButton and CancelButton, so Enter and Esc also end
            // here, with OK replacing the button's Cancel result.
            this.DialogResult = DialogResult.OK;
        }

        #endregion

        #region Data Opreations

        private void Init()
        {
            using (new ControlCursorChanger(Cursors.WaitCursor, this))
            {
                // Loaded before the table is built, since UpdateDataSource reads m_allSPFolders.
                m_allSPFolders = LoadData();

                InitializeDataTable();
                UpdateDataSource();
                // The view's columns are looked up by the DataTable's column names, so this runs
                // after UpdateDataSource binds the table.
                m_spFolderGridView.Columns[NAME_COLUMN].Caption = Resource.IDS_CONFIGSPFOLDER_NAME_COLUMN_CAPTION;
                m_spFolderGridView.Columns[NAME_COLUMN].Width = NAME_COLUMN_DEFAULT_LEMGTH;
                m_spFolderGridView.Columns[PATH_COLUMN].Caption = Resource.IDS_CONFIGSPFOLDER_PATH_COLUMN_CAPTION;

                m_spFolderGrid.Focus();
                // With no folders, handle 0 is out of range, so SetButtonState disables Edit and
                // Delete.
                m_spFolderGridView.FocusedRowHandle = FOCUSED_ROW_HANDLER_DEFAULT;

                SetButtonState();
            }
        }

        private List<SharePointFolder> LoadData()
        {
            return m_controller.GetAllFolders();
        }

        private void InitializeDataTable()
        {
            m_dataSource = new DataTable();

            DataColumn dataColumn = new DataColumn(NAME_COLUMN, typeof(string));
            m_dataSource.Columns.Add(dataColumn);

            dataColumn = new DataColumn(PATH_COLUMN, typeof(string));
            m_dataSource.Columns.Add(dataColumn);
        }

        private void UpdateDataSource()
        {
            // Clears and refills the same table, keeping row order equal to list order.
            m_dataSource.Rows.Clear();

            DataRow romanSPRow = null;
            SharePointFolder romanSPFolder = null;
            for (int i = 0; i < m_allSPFolders.Count; i++)
            {
                romanSPFolder = m_allSPFolders[i];
                romanSPRow = m_dataSource.NewRow();
                romanSPRow[NAME_COLUMN] = romanSPFolder.Name;
                romanSPRow[PATH_COLUMN] = romanSPFolder.FolderHTTPUrl;

                m_dataSource.Rows.Add(romanSPRow);
            }

            m_spFolderGrid.DataSource = m_dataSource;
        }

        //Populate the grid with the folder data
        private void PopulateGrid()
        {
            // Brackets the rebuild so the view refreshes once. Focus then returns to the first
            // row, so the previous selection is not kept.
            m_spFolderGridView.BeginDataUpdate();

            UpdateDataSource();            
            m_spFolderGrid.RefreshDataSource();
            m_spFolderGridView.FocusedRowHandle = FOCUSED_ROW_HANDLER_DEFAULT;

            m_spFolderGridView.EndDataUpdate();
        }

        private void SetButtonState()
        {
            int curr = m_spFolderGridView.FocusedRowHandle;
            // Edit and Delete are enabled only when the focused handle names an existing row. For
            // example, with 3 rows, handles 0 to 2 enable them, while -1 or 3 disable them.
            if (curr < FOCUSED_ROW_HANDLER_DEFAULT || curr > m_dataSource.Rows.Count - 1 || m_dataSource.Rows.Count == 0)
            {
                m_deleteButton.Enabled = m_editButton.Enabled = false;
                return;
            }

            m_editButton.Enabled = m_deleteButton.Enabled = true;
        }

        // Add or edit dialog
        private void ShowEditSPDirDialog(SharePointFolder editSPFolder, EditSharePointFolderDialog.FormUsage usage)
        {
            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
                // Backup the list
                List<SharePointFolder> backupSPList = new List<SharePointFolder>(m_allSPFolders);
                // The snapshot is taken before the dialog, so a failed save can drop the folder
                // appended for New.
                try
                {
                    using (EditSharePointFolderDialog dlg = new EditSharePointFolderDialog(editSPFolder, m_allSPFolders, usage))
                    {
                        if (DialogResult.OK == dlg.ShowDialog())
                        {
                            if (EditSharePointFolderDialog.FormUsage.New == usage)
                            {
                                // Only New appends. For Edit, nothing is added here and the list
                                // is sent as it stands.
                                m_allSPFolders.Add(dlg.CurrentSharePointFolder);
                            }
                            try
                            {
                                m_allSPFolders = m_controller.SetAllFolders(m_allSPFolders);
                            }
                            catch (Exception ex)
                            {
                                // On failure the list reverts and the method returns before
                                // PopulateGrid, leaving the grid unchanged; the finally block
                                // still updates the buttons.
                                m_allSPFolders = backupSPList;
                                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                                return;
                            }

                            PopulateGrid();
                        }
                        m_spFolderGrid.Focus();
                    }
                }
                finally
                {
                    // Runs on every path, including the early return after a failed save.
                    SetButtonState();
                }
            }
        }

        private SharePointFolder GetSelectedSPFolder()
        {
            int curr = m_spFolderGridView.FocusedRowHandle;
            // Returns null when no row is focused, the handle is past the last row, or the list is
            // empty.
            if (curr < FOCUSED_ROW_HANDLER_DEFAULT || curr > m_dataSource.Rows.Count - 1 || m_allSPFolders.Count == 0)
            {
                return null;
            }

            // Matching is by name, ignoring case, against the focused row's Name cell. For
            // example, a row named Docs returns the first folder named docs or Docs, or null if
            // none matches.
            string selectedName = m_dataSource.Rows[curr][NAME_COLUMN].ToString();
            foreach (SharePointFolder romanSPDir in m_allSPFolders)
            {
                if (String.Compare(romanSPDir.Name, selectedName, true) == 0)
                    return romanSPDir;
            }

            return null;
        }

        #endregion
    }
}
