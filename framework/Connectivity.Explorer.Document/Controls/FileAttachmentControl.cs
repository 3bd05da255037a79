using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.Document.Presenter;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The grid of the files attached to an object (change order, comment, item): one row a file
    /// version. Attaching and detaching go through the holder (OnAttachedFiles, OnDetachedFiles),
    /// which says which files it took; hot cells of other plug-ins are registered by property.
    /// </summary>
    public class FileAttachmentControl : UserControl, INavigatorHandler, IHotCellHandlerRegister
    {
        public delegate List<FileVersion> SendNewAttachedFiles(List<FileVersionAndPin> newAttachedFiles);

        public delegate List<FileVersionExplorerObject> SendNewDetachedFiles(IList newDetachedFiles);

        private readonly GridControl m_gridControl = new GridControl();
        private readonly GridView m_gridView = new GridView();
        private readonly GridDriver m_driver;
        private readonly ExplorerSelectionContainer m_selection = new ExplorerSelectionContainer();
        private readonly Dictionary<string, IHotCellHandler> m_hotCellHandlers = new Dictionary<string, IHotCellHandler>();

        public event SendNewAttachedFiles OnAttachedFiles;

        public event SendNewDetachedFiles OnDetachedFiles;

        /// <summary> Raised when a hot cell led from a row to another object. </summary>
        public event Action<IExplorerObject, IExplorerObject> Navigated;

        /// <summary> Raised when the focused file version changes (null when none is focused). </summary>
        public event Action<FileVersion> FocusedFileChanged;

        public FileAttachmentControl(string serviceName)
        {
            m_gridControl.MainView = m_gridView;
            m_gridControl.Dock = DockStyle.Fill;
            Controls.Add(m_gridControl);
            m_driver = new GridDriver(m_gridControl, serviceName);
            m_selection.DefaultType = typeof(FileVersionExplorerObject);
            m_driver.SelectionSet = m_selection;
            m_gridControl.Tag = m_driver;
            m_driver.FocusChanged += (sender, focused) =>
            {
                FileVersionExplorerObject row = focused as FileVersionExplorerObject;
                FocusedFileChanged?.Invoke(row == null ? null : row.FileVersion);
            };
            m_driver.MouseUp += OnGridMouseUp;
        }

        public FileAttachmentControl()
            : this("File Attachments Grid")
        {
        }

        public GridDriver Driver
        {
            get { return m_driver; }
        }

        public ExplorerSelectionContainer SelectionSet
        {
            get { return m_selection; }
        }

        /// <summary> Shows the file versions (the rows keep their order). </summary>
        public void SetFileVersions(IEnumerable<FileVersion> fileVersions)
        {
            m_driver.ClearObjects();
            foreach (FileVersion fileVersion in fileVersions)
                m_driver.AddObject(new FileVersionExplorerObject(fileVersion));
            m_driver.Apply();
        }

        /// <summary> The file versions shown. </summary>
        public List<FileVersion> GetFileVersions()
        {
            List<FileVersion> result = new List<FileVersion>();
            foreach (IExplorerObject row in m_driver.GetObjects())
            {
                FileVersionExplorerObject file = row as FileVersionExplorerObject;
                if (file != null)
                    result.Add(file.FileVersion);
            }
            return result;
        }

        /// <summary> Focuses and selects the row of the file version with the id, when it is shown. </summary>
        public void SetDefaultFileVersion(long fileVersionId)
        {
            foreach (IExplorerObject row in m_driver.GetObjects())
            {
                FileVersionExplorerObject file = row as FileVersionExplorerObject;
                if (file != null && file.FileVersion.Id == fileVersionId)
                {
                    m_driver.SetSelection(row, null);
                    return;
                }
            }
        }

        /// <summary> Offers the files to the holder and adds the ones it took; returns those. </summary>
        public List<FileVersion> AttachFiles(List<FileVersionAndPin> files)
        {
            List<FileVersion> attached = OnAttachedFiles != null ? OnAttachedFiles(files) : files.ConvertAll(f => f.File);
            foreach (FileVersion fileVersion in attached ?? new List<FileVersion>())
            {
                FileVersionExplorerObject row = new FileVersionExplorerObject(fileVersion);
                if (!m_driver.ContainsObject(row))
                    m_driver.AddObject(row);
            }
            m_driver.Apply();
            return attached;
        }

        /// <summary> Offers the selected rows to the holder for detaching and removes the ones it let go. </summary>
        public List<FileVersionExplorerObject> DetachSelectedFiles()
        {
            List<IExplorerObject> selected = m_driver.GetSelectedObjects();
            List<FileVersionExplorerObject> detached = OnDetachedFiles != null
                ? OnDetachedFiles(selected)
                : selected.ConvertAll(o => o as FileVersionExplorerObject).FindAll(o => o != null);
            foreach (FileVersionExplorerObject row in detached ?? new List<FileVersionExplorerObject>())
                m_driver.DeleteObject(row);
            m_driver.Apply();
            return detached;
        }

        public void Register(Dictionary<string, IHotCellHandler> keyToHandlerMap)
        {
            foreach (KeyValuePair<string, IHotCellHandler> entry in keyToHandlerMap)
                m_hotCellHandlers[entry.Key] = entry.Value;
        }

        public void Navigate(IExplorerObject source, IExplorerObject target)
        {
            Navigated?.Invoke(source, target);
        }

        private void OnGridMouseUp(object sender, MouseEventArgs e)
        {
            GridHitInfo hit = m_gridView.CalcHitInfo(e.Location);
            if (!hit.InRow || hit.Column == null)
                return;
            IHotCellHandler handler;
            if (!m_hotCellHandlers.TryGetValue(hit.Column.FieldName, out handler))
                return;
            IExplorerObject row = m_driver.GetRowExplorerObject(hit.RowHandle);
            PropertyDefinition definition = m_driver.PropertyProvider != null ? m_driver.PropertyProvider.Definitions[hit.Column.FieldName] : null;
            object value = m_gridView.GetRowCellValue(hit.RowHandle, hit.Column);
            if (row == null || definition == null || !handler.IsHotCell(row, definition, value))
                return;
            IHotCellNavigatorHandler navigator = handler as IHotCellNavigatorHandler;
            if (navigator != null)
                navigator.Navigate(this, row, definition, value);
            else
                handler.OnHotCellClicked(row, definition, value, (ModifierKeys & Keys.Shift) != 0);
        }
    }
}
