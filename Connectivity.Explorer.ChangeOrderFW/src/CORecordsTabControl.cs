using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The "Records" tab of a change order: the items and files the order changes, listed through
    /// the associated-record viewers, with the additions, removals and item-related property edits
    /// that are not saved yet.
    /// </summary>
    public class CORecordsTabControl : UserControl, ActiveControlObject
    {
        public const string SERVICE_NAME = "Change Order Records Grid";

        /// <summary> The kinds of records a change order holds. </summary>
        public enum RecordType
        {
            Item,
            File
        }

        /// <summary> Told the item revisions and file versions the tab lists after they changed. </summary>
        public delegate void RecordsChangedDelegate(List<ItemRevision> itemRevList, List<FileVersion> fileVersionList);

        public event RecordsChangedDelegate OnRecordsChanged;

        private GridControl m_gridControl;
        private GridView m_gridView;
        private GridDriver m_gridDriver;
        private ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();

        private ComponentMode m_mode = ComponentMode.PREVIEW_MODE;
        private ChangeOrder m_currentCO;
        private bool m_dirty;

        /// <summary> Every record of the order, as last read or changed. </summary>
        private List<ICOAssociatedRecord> m_allRecords = new List<ICOAssociatedRecord>();
        /// <summary> The master ids the order held when it was read, per kind. </summary>
        private Dictionary<RecordType, List<long>> m_originalRecordIDs = NewIdLists();
        /// <summary> Records removed from the order and not saved yet, per kind. </summary>
        private Dictionary<RecordType, List<ICOAssociatedRecord>> m_deleteRecords = NewRecordLists();

        public CORecordsTabControl()
        {
            m_gridControl = new GridControl();
            m_gridView = new GridView();
            m_gridControl.MainView = m_gridView;
            m_gridControl.Dock = DockStyle.Fill;
            Controls.Add(m_gridControl);

            m_gridDriver = new GridDriver(m_gridControl, SERVICE_NAME);
            m_selectionSet.DefaultType = typeof(ICOAssociatedRecord);
            m_gridControl.Tag = m_gridDriver;
            m_gridDriver.SelectionSet = m_selectionSet;

            EditedPropertyHash = new Dictionary<string, object>();
            UpdatedPropertyHash = new Dictionary<string, object>();
        }

        private static Dictionary<RecordType, List<long>> NewIdLists()
        {
            return new Dictionary<RecordType, List<long>> { { RecordType.Item, new List<long>() }, { RecordType.File, new List<long>() } };
        }

        private static Dictionary<RecordType, List<ICOAssociatedRecord>> NewRecordLists()
        {
            return new Dictionary<RecordType, List<ICOAssociatedRecord>> { { RecordType.Item, new List<ICOAssociatedRecord>() }, { RecordType.File, new List<ICOAssociatedRecord>() } };
        }

        /// <summary> The viewer that lists files and items together. </summary>
        private static ICOAssociatedRecordViewer Viewer
        {
            get { return COAssociatedRecordViwerFactory.Instance.GetProviders(true)[0]; }
        }

        public ComponentMode Mode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                m_gridDriver.UpdateDockedPropertiesGrid = (!DesignMode && m_mode == ComponentMode.PREVIEW_MODE);
            }
        }

        public ChangeOrder CurrentCO
        {
            get { return m_currentCO; }
            set { m_currentCO = value; }
        }

        /// <summary> Set when the listed records changed, until the files tab has taken the change. </summary>
        public bool RecordDataChanged { get; set; }

        /// <summary> Item-related property values edited in the grid, by "itemMasterId systemName". </summary>
        public Dictionary<string, object> EditedPropertyHash { get; private set; }

        /// <summary> Item-related property values to save with the order, by "itemMasterId systemName". </summary>
        public Dictionary<string, object> UpdatedPropertyHash { get; private set; }

        /// <summary> The listed item revisions. </summary>
        public List<ItemRevision> ItemRevList
        {
            get { return m_allRecords.OfType<COAssociatedRecordItem>().Select(r => r.CurrentItemRev).ToList(); }
        }

        /// <summary> The listed file versions. </summary>
        public List<FileVersion> FileVersionList
        {
            get { return m_allRecords.OfType<COAssociatedRecordFile>().Select(r => r.CurrentFileVersion).ToList(); }
        }

        public List<ItemRevision> SelectedItemRevs
        {
            get { return SelectedRecords().OfType<COAssociatedRecordItem>().Select(r => r.CurrentItemRev).ToList(); }
        }

        public List<FileVersion> SelectedFileRevs
        {
            get { return SelectedRecords().OfType<COAssociatedRecordFile>().Select(r => r.CurrentFileVersion).ToList(); }
        }

        private IEnumerable<ICOAssociatedRecord> SelectedRecords()
        {
            List<ICOAssociatedRecord> selected = new List<ICOAssociatedRecord>();
            foreach (object obj in m_gridDriver.GetSelectedObjects())
            {
                ICOAssociatedRecord record = obj as ICOAssociatedRecord;
                if (record != null)
                    selected.Add(record);
            }
            return selected;
        }

        /// <summary>
        /// Records of an approved order may be edited by a user with an activity to do on it.
        /// </summary>
        public bool IsEditAllowedInApprovedECOForCurrentUser
        {
            get
            {
                if (m_currentCO == null)
                    return false;
                return m_currentCO.Activities != null && m_currentCO.Activities.Count > 0;
            }
        }

        /// <summary> Lists the records of the current order, read afresh from the server. </summary>
        public void Populate()
        {
            m_gridDriver.ClearObjects();
            m_allRecords.Clear();
            m_deleteRecords = NewRecordLists();
            m_originalRecordIDs = NewIdLists();
            if (m_currentCO == null)
                return;

            ICOAssociatedRecordViewer viewer = Viewer;
            viewer.Excption = null;
            List<ICOAssociatedRecord> records = viewer.GetAssociatedRecords(m_currentCO, m_allRecords, true);
            if (viewer.Excption != null)
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(viewer.Excption, null);

            foreach (ICOAssociatedRecord record in records)
            {
                m_originalRecordIDs[record is COAssociatedRecordItem ? RecordType.Item : RecordType.File].Add(record.RecordMasterId);
            }
            ShowRecords();
        }

        private void ShowRecords()
        {
            m_gridDriver.ClearObjects();
            PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ICOAssociatedRecord));
            if (m_gridDriver.Customizer.State.Columns.Count == 0)
            {
                foreach (string key in RecordColumns(provider))
                    m_gridDriver.Customizer.State.Columns.Add(key);
            }
            m_gridDriver.SetContext(provider, null, true);
            m_gridDriver.AddObjects(new List<IExplorerObject>(m_allRecords.Cast<IExplorerObject>()));
            m_gridDriver.Apply();
        }

        /// <summary>
        /// The columns of the records, each once: the order's own ones (Title and Attachments, which show the item's or
        /// the file's own title and attachments in their place), then the files' properties, then the items'.
        /// </summary>
        private static IEnumerable<string> RecordColumns(PropertyProvider provider)
        {
            COAssociatedRecordObjectType type = (COAssociatedRecordObjectType)provider.DefinitionProvider;
            PropertyProvider files = type.AssociatedFilesPropertyProvider;
            PropertyProvider items = type.AssociatedItemsPropProvider;
            List<string> own = provider.Definitions.Keys.Where(k => !files.Definitions.ContainsKey(k) && !items.Definitions.ContainsKey(k)).ToList();
            IEnumerable<string> shownInOwn = own.SelectMany(k => new[] {
                type.GetMappedSourcePropertyDefKey(typeof(Connectivity.Explorer.Document.FileExplorerObject), k),
                type.GetMappedSourcePropertyDefKey(typeof(ItemRevisionExplorerObject), k) });
            return own.Concat(files.Definitions.Keys).Concat(items.Definitions.Keys).Except(shownInOwn);
        }

        /// <summary> Adds item revisions found outside the tab (related items) to the order. </summary>
        public void ExternallyAddItem(List<ItemRevision> itemRevisions)
        {
            AddObjects(new System.Collections.ArrayList(itemRevisions.Select(r => new ItemRevisionExplorerObject(r)).ToList()));
        }

        /// <summary> Adds file versions found outside the tab (related files) to the order. </summary>
        public void ExternallyAddFile(List<FileVersion> fileVersions)
        {
            AddObjects(new System.Collections.ArrayList(fileVersions.Select(f => new Connectivity.Explorer.Document.FileVersionExplorerObject(f)).ToList()));
        }

        /// <summary> Adds the explorer objects (items, files) to the order, through the viewers. </summary>
        public void AddObjects(System.Collections.ArrayList selectedObjects)
        {
            if (m_currentCO == null)
                return;
            List<ICOAssociatedRecord> added = Viewer.AddSelectedObjects(m_currentCO, selectedObjects, m_deleteRecords, m_allRecords);
            if (added == null || added.Count == 0)
                return;
            m_allRecords.AddRange(added);
            RecordsChanged();
        }

        /// <summary> Takes the selected records off the order, through the viewers. </summary>
        public void RemoveSelectedObjects()
        {
            if (m_currentCO == null)
                return;
            List<IExplorerObject> removed = SelectedRecords().Cast<IExplorerObject>().ToList();
            if (removed.Count == 0)
                return;
            Viewer.RemoveSelectedObjects(m_currentCO, removed, m_originalRecordIDs, m_deleteRecords, m_allRecords);
            foreach (IExplorerObject obj in removed)
                m_allRecords.Remove((ICOAssociatedRecord)obj);
            RecordsChanged();
        }

        private void RecordsChanged()
        {
            m_dirty = true;
            RecordDataChanged = true;
            ShowRecords();
            if (OnRecordsChanged != null)
                OnRecordsChanged(ItemRevList, FileVersionList);
        }

        public bool IsDirty()
        {
            return m_dirty || EditedPropertyHash.Count > 0;
        }

        /// <summary> After the order was saved: what is listed is what the order holds. </summary>
        public void RecordsHaveSaved()
        {
            m_dirty = false;
            EditedPropertyHash.Clear();
            UpdatedPropertyHash.Clear();
            m_deleteRecords = NewRecordLists();
            m_originalRecordIDs = NewIdLists();
            foreach (ICOAssociatedRecord record in m_allRecords)
                m_originalRecordIDs[record is COAssociatedRecordItem ? RecordType.Item : RecordType.File].Add(record.RecordMasterId);
        }

        public void Clear()
        {
            m_gridDriver.ClearObjects();
            m_allRecords.Clear();
            m_deleteRecords = NewRecordLists();
            m_originalRecordIDs = NewIdLists();
            EditedPropertyHash.Clear();
            UpdatedPropertyHash.Clear();
            m_dirty = false;
        }

        /// <summary> The tab is hidden: its grid is emptied until it is populated again. </summary>
        public void Deactivate()
        {
            m_gridDriver.ClearObjects();
        }

        #region ActiveControlObject members

        public Control Control
        {
            get { return this; }
        }

        public ExplorerSelectionSet SelectionSet
        {
            get { return m_selectionSet; }
        }

        public ICustomizer Customizer
        {
            get { return m_gridDriver == null ? null : m_gridDriver.Customizer; }
        }

        public CommandProviderSet CommandProviders
        {
            get { return m_gridDriver == null ? null : m_gridDriver.DefaultProviderSet; }
        }

        #endregion
    }
}
