/*
 * Shows a folder's sub-folders and files in a DevExpress grid and hands the grid's selection to
 * the explorer. Activate stores the folder, lists it and subscribes to ExplorerApp.DataChange.
 * Deactivate unsubscribes, forgets the folder and clears the grid. Each Activate adds the handler
 * once more, so each needs a matching Deactivate. Every listing builds a new List<Row> as the data
 * source, and the code uses grid row handles as indexes into that list. Double-clicking a folder
 * row opens it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The main grid for a folder: its sub-folders and files. Double-clicking a folder opens it;
    /// the focused row's properties show in the main window's detail tabs. While shown, it lists
    /// the folder again when a command reports changes (ExplorerApp.DataChange).
    /// </summary>
    public partial class FolderViewControl : XtraUserControl, IExplorerControl, ISelectionProvider
    {
        private readonly GridControl m_grid = new GridControl();
        private readonly GridView m_view = new GridView();
        private DocFolder m_folder;

        public FolderViewControl()
        {
            Name = "FolderViewControl";
            m_view.Columns.AddVisible("Name", "Name");
            m_view.Columns.AddVisible("Kind", "Type");
            m_view.Columns.AddVisible("Status", "Status");
            m_view.Columns.AddVisible("Version", "Version");
            m_view.Columns.AddVisible("Modified", "Modified");
            m_view.Columns.AddVisible("CreatedBy", "Created By");
            m_view.OptionsSelection.MultiSelect = true;
            m_grid.MainView = m_view;
            m_grid.Dock = DockStyle.Fill;
            m_view.DoubleClick += OnDoubleClick;
            // Raised with this control as sender on each grid selection change; the null check
            // skips it when nobody listens.
            m_view.SelectionChanged += (s, e) => SelectionChanged?.Invoke(this, EventArgs.Empty);
            Controls.Add(m_grid);
        }

        /// <summary> The grid's rows. </summary>
        public GridView View
        {
            get { return m_view; }
        }

        public ExplorerSelectionSet SelectionSet
        {
            get
            {
                // Builds a new set on every read from the selected rows' explorer objects, in the
                // grid's selected order. Handles that do not give a Row are skipped.
                ArrayList selected = new ArrayList();
                foreach (int handle in m_view.GetSelectedRows())
                {
                    Row row = m_view.GetRow(handle) as Row;
                    if (row != null)
                        selected.Add(row.Object);
                }
                return new ExplorerSelectionSet(selected);
            }
        }

        public event EventHandler SelectionChanged;

        Control ActiveControlObject.Control
        {
            get { return this; }
        }

        ISelectionProvider IExplorerControl.SelectionProvider
        {
            get { return this; }
        }

        /// <summary> The folder view has no view settings of its own. </summary>
        ICustomizer ActiveControlObject.Customizer
        {
            get { return null; }
        }

        CommandProviderSet ActiveControlObject.CommandProviders
        {
            get { return new CommandProviderSet(); }
        }

        /// <summary> Focuses the row of the object; the callback tells whether the folder holds it. </summary>
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            List<Row> rows = m_grid.DataSource as List<Row>;
            // The index in the data list is used as the grid row handle. It is -1 when there is no
            // list or no row's object equals the selection; focus then stays where it was, and the
            // callback gets false.
            int index = rows == null ? -1 : rows.FindIndex(r => Equals(r.Object, selection));
            if (index >= 0)
                m_view.FocusedRowHandle = index;
            if (callback != null)
                callback(index >= 0);
        }

        public void Activate(IExplorerObject activatedObject)
        {
            m_folder = activatedObject as DocFolder;
            ((IExplorerControl)this).Refresh();
            ExplorerApp.Application.DataChange += OnDataChange;
        }

        public void Deactivate()
        {
            ExplorerApp.Application.DataChange -= OnDataChange;
            m_folder = null;
            // Clearing the data source empties the grid, so no rows of the old folder stay shown
            // or selectable.
            m_grid.DataSource = null;
        }

        void IExplorerControl.Refresh()
        {
            List<Row> rows = new List<Row>();
            if (m_folder != null)
            {
                // The user id is read once per listing and given to every row, so each file's
                // status is worked out for the connection's user.
                long userId = VaultUtils.Connection.UserID;
                foreach (IExplorerObject item in m_folder.GetContainedObjects())
                    rows.Add(new Row(item, userId));
            }
            m_grid.DataSource = rows;
        }

        /// <summary> Lists the folder again; the selected rows stay selected (a changed file is listed as its new version, by the same name). </summary>
        private void OnDataChange(object sender, DataChangeEventArgs e)
        {
            // Selection is kept by name, not by object, because Refresh makes new rows and a
            // changed file returns as a new version that equals nothing old. Example: with A and B
            // selected, after A is listed as version 3, rows A and B are selected again. Any row
            // that shares a selected name is selected too.
            List<string> selected = new List<string>();
            foreach (int handle in m_view.GetSelectedRows())
                selected.Add(((Row)m_view.GetRow(handle)).Name);
            ((IExplorerControl)this).Refresh();
            List<Row> rows = (List<Row>)m_grid.DataSource;
            // When nothing was selected, the selection is left as Refresh left it.
            if (selected.Count > 0)
                m_view.ClearSelection();
            for (int i = 0; i < rows.Count; i++)
            {
                if (selected.Contains(rows[i].Name))
                    m_view.SelectRow(i);
            }
        }

        /// <summary> Opens the folder of the row. </summary>
        public void OpenRow(int rowHandle)
        {
            Row row = m_view.GetRow(rowHandle) as Row;
            // Only folder rows open; for a file row this does nothing.
            if (row != null && row.Object is DocFolder)
                ExplorerApp.Application.ExplorerForm.OpenObject(row.Object);
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            OpenRow(m_view.FocusedRowHandle);
        }

        /// <summary> One line of the grid. </summary>
        public class Row
        {
            internal Row(IExplorerObject item, long userId)
            {
                Object = item;
                Name = item.Name;
                // An item that is neither a DocFolder nor a FileExplorerObject gets only its name.
                // Kind, Status and Version stay null, and Modified stays DateTime.MinValue.
                Folder folder = item is DocFolder ? ((DocFolder)item).Folder : null;
                File file = item is FileExplorerObject ? ((FileExplorerObject)item).File : null;
                if (folder != null)
                {
                    Kind = "Folder";
                    // The Modified column shows a folder's creation date; Status and Version stay
                    // empty for folders.
                    Modified = folder.CreateDate;
                    CreatedBy = folder.CreateUserName;
                }
                else if (file != null)
                {
                    Kind = "File";
                    Status = FileStatusUtilities.GetStatus(file, userId).Description;
                    Version = file.VerNum.ToString();
                    Modified = file.ModDate;
                    CreatedBy = file.CreateUserName;
                }
            }

            public IExplorerObject Object { get; private set; }

            public string Name { get; private set; }

            public string Kind { get; private set; }

            public string Status { get; private set; }

            public string Version { get; private set; }

            public DateTime Modified { get; private set; }

            public string CreatedBy { get; private set; }
        }
    }
}
