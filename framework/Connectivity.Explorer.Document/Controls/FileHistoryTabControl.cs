/*
 * Shows the version history of the file activated in the explorer, with a combo box that narrows
 * the list through one of the history filters registered with IHistoryPanelProviderService.
 * Activate stores the file and rebuilds the grid, a filter change rebuilds it again, and
 * Deactivate empties it. Every rebuild reads the versions again, wraps them for the filter, and
 * binds the plain FileVersion objects to the grid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Document.Services;
using Connectivity.Explorer.Framework;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The file's "History" tab of the document plug-in, registered as page "File.History": the
    /// selected file's versions, newest first; all of them, or those that the history filter
    /// chosen above the list keeps (the filters the plug-ins add to the history panel's service).
    /// </summary>
    public class FileHistoryTabControl : TabPageControl, IExplorerControl
    {
        /// <summary>
        /// The filters are read once, when the control is built; combo index i + 1 stands for
        /// m_filters[i], because index 0 is "All Versions".
        /// </summary>
        private readonly IList<IHistoryFilterProvider> m_filters = CommonApp.Instance.Services.Get<IHistoryPanelProviderService>().Filters;
        private readonly ComboBoxEdit m_filter = new ComboBoxEdit { Dock = DockStyle.Top };
        private readonly GridControl m_grid = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView m_view = new GridView();
        private readonly ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();
        private Connectivity.Services.Document.File m_file;

        public FileHistoryTabControl()
        {
            Text = "History";
            m_filter.Properties.Items.Add("All Versions");
            foreach (IHistoryFilterProvider filter in m_filters)
                m_filter.Properties.Items.Add(filter.DisplayName);
            m_filter.SelectedIndex = 0;
            // Each filter change re-reads the versions from the file rather than filtering the
            // rows already shown.
            m_filter.SelectedIndexChanged += (s, e) => ((IExplorerControl)this).Refresh();
            // Columns bind by property name on the FileVersion objects bound in Refresh.
            m_view.Columns.AddVisible("VersionNumber", "Version");
            m_view.Columns.AddVisible("CheckInDate", "Checked In");
            m_view.Columns.AddVisible("CreateUserName", "Created By");
            m_view.Columns.AddVisible("Comment", "Comment");
            m_grid.MainView = m_view;
            Controls.Add(m_grid);
            Controls.Add(m_filter);
        }

        public Control Control
        {
            get { return this; }
        }

        public ExplorerSelectionSet SelectionSet
        {
            get { return m_selectionSet; }
        }

        public ISelectionProvider SelectionProvider
        {
            get { return m_selectionSet; }
        }

        public ICustomizer Customizer
        {
            get { return null; }
        }

        public CommandProviderSet CommandProviders
        {
            get { return new CommandProviderSet(); }
        }

        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
        }

        public void Activate(IExplorerObject activatedObject)
        {
            FileExplorerObject file = activatedObject as FileExplorerObject;
            // Activating anything that is not a file clears the stored file, so Refresh shows an
            // empty grid.
            m_file = file == null ? null : (Connectivity.Services.Document.File)file.ContainedObject;
            ((IExplorerControl)this).Refresh();
        }

        public void Deactivate()
        {
            m_file = null;
            m_grid.DataSource = null;
        }

        void IExplorerControl.Refresh()
        {
            List<FileVersionExplorerObject> versions = m_file == null ? new List<FileVersionExplorerObject>()
                : m_file.GetVersions().Select(v => new FileVersionExplorerObject(v)).Reverse().ToList();
            if (m_filter.SelectedIndex > 0)
                versions = m_filters[m_filter.SelectedIndex - 1].FilterFileVersions(versions);
            // The grid binds the plain FileVersion objects, not the explorer wrappers the filters
            // work on.
            m_grid.DataSource = versions.Select(v => v.FileVersion).ToList();
        }
    }
}
