/*
 * A check-box ListView and a status label form the grid. StartUp stores the gatherer, columns and
 * customizer, rebuilds the columns after Name and calls Gather. Setting
 * CurrentRelationshipConfiguration gathers again only once StartUp has supplied a gatherer, while
 * SetDefaultSettings just stores the settings for the next gather. Gather rebuilds the entity list
 * and the rows with m_filling raised, so OnItemChecked ignores the checks it sets, then reports
 * every row's state. A check the user makes is either reverted, for a locked entity, or reported
 * for that one entity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The relationship grid of the document commands (change state, revision, category, sync
    /// properties): the selected entities and those their gatherer finds, one checkable row each.
    /// Changing the relationship settings gathers again and reports the entities added and removed;
    /// checking rows reports the new check states keyed by entity id.
    /// </summary>
    public class FileRelationshipGrid : UserControl
    {
        public delegate void EntityCheckStateChangedDelegate(object sender, EntityCheckStateChangedEventArgs e);

        public delegate void EntityCollectionChangedDelegate(object sender, EntityCollectionChangedEventArgs e);

        /// <summary> The check states that changed, keyed by entity id. </summary>
        public class EntityCheckStateChangedEventArgs : EventArgs
        {
            /// <summary>
            /// The dictionary is kept by reference, so a handler that edits it changes what later
            /// handlers of the same event see.
            /// </summary>
            public EntityCheckStateChangedEventArgs(Dictionary<long, bool> entityCheckStates)
            {
                EntityCheckStates = entityCheckStates;
            }

            public Dictionary<long, bool> EntityCheckStates { get; private set; }
        }

        /// <summary> The grid's entities after a gather, and those it gained and lost. </summary>
        public class EntityCollectionChangedEventArgs : EventArgs
        {
            /// <summary>
            /// The sequences are stored as passed; Gather passes lists it builds for each gather.
            /// </summary>
            public EntityCollectionChangedEventArgs(IEnumerable<IEntity> newEntityCollection, IEnumerable<IEntity> addedEntities, IEnumerable<IEntity> removedEntities)
            {
                NewEntityCollection = newEntityCollection;
                AddedEntities = addedEntities;
                RemovedEntities = removedEntities;
            }

            public IEnumerable<IEntity> NewEntityCollection { get; private set; }
            public IEnumerable<IEntity> AddedEntities { get; private set; }
            public IEnumerable<IEntity> RemovedEntities { get; private set; }
        }

        private readonly ListView m_list;
        private readonly Label m_status;
        /// <summary>
        /// The entities of the last gather in row order, with no duplicates; it is kept only to
        /// work out what the next gather adds and removes.
        /// </summary>
        private readonly List<IEntity> m_entities = new List<IEntity>();
        private IEntityRelationshipGatherer m_gatherer;
        private IEntityLookAndFeelCustomizer m_customizer;
        private RelationshipGridColumns m_columns;
        /// <summary>
        /// Never null: every setter turns null into a configuration with RelationshipOptions.None.
        /// </summary>
        private RelationshipConfiguration m_configuration = new RelationshipConfiguration(RelationshipOptions.None);
        /// <summary>
        /// True while the grid itself sets check states, so OnItemChecked does not report them as
        /// user changes.
        /// </summary>
        private bool m_filling;

        public FileRelationshipGrid()
        {
            // HideSelection off keeps the selected row shown when focus leaves the list;
            // FocusedEntity falls back to the selected rows.
            m_list = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true, HideSelection = false };
            // Column 0 is the row text; StartUp removes and re-adds only the columns after it.
            m_list.Columns.Add("Name", 300);
            m_list.ItemChecked += OnItemChecked;
            m_status = new Label { Dock = DockStyle.Bottom, Height = 20, Visible = false };
            Controls.Add(m_list);
            Controls.Add(m_status);
            ShowCheckboxes = true;
        }

        public event EntityCheckStateChangedDelegate EntityCheckStateChanged;
        public event EntityCollectionChangedDelegate EntityCollectionChanged;
        public event EventHandler UpdateViewStarted;
        public event EventHandler UpdateViewCompleted;
        public event EventHandler RelationshipOptionsChangedEvent;

        /// <summary> The name the grid's saved layout goes under. </summary>
        public string Context { get; set; }

        public bool BindDesignVisualizationFilesToParent { get; set; }
        public bool IsIncludeAttachmentsOptionEnabled { get; set; }
        public bool IsIncludeDependentsButtonVisible { get; set; }
        public bool IsIncludeLibraryFilesSettingEnabled { get; set; }
        public bool IsIncludeParentsButtonVisible { get; set; }
        public bool IsIncludeRelatedDocsSettingEnabled { get; set; }
        public bool IsSettingsButtonVisible { get; set; }
        public bool ShowElementsContextMenu { get; set; }
        public bool ShowHelp { get; set; }

        public bool IsStatusInfoVisible
        {
            get { return m_status.Visible; }
            set { m_status.Visible = value; }
        }

        public string StatusInfo
        {
            get { return m_status.Text; }
            set { m_status.Text = value; }
        }

        public bool ShowCheckboxes
        {
            get { return m_list.CheckBoxes; }
            set { m_list.CheckBoxes = value; }
        }

        /// <summary> True when a column shows a value that is in error. </summary>
        public bool HasColumnErrors { get; set; }

        /// <summary> The control that shows the rows. </summary>
        public Control ViewControl
        {
            get { return m_list; }
            // The list is the grid's own view: a designer's assignment (null) leaves it.
            set { }
        }

        public RelationshipConfiguration CurrentRelationshipConfiguration
        {
            get { return m_configuration; }
            set
            {
                // The event fires before the new gather, so its handlers run while the rows still
                // show the old settings.
                m_configuration = value ?? new RelationshipConfiguration(RelationshipOptions.None);
                RelationshipOptionsChangedEvent?.Invoke(this, EventArgs.Empty);
                if (m_gatherer != null)
                    Gather();
            }
        }

        /// <summary> The entities whose rows are checked (all of them when no check boxes show). </summary>
        public List<IEntity> CheckedEntities
        {
            get
            {
                // Each row's Tag is its entity, so the result follows row order; with check boxes
                // hidden every row counts.
                return m_list.Items.Cast<ListViewItem>().Where(i => !ShowCheckboxes || i.Checked).Select(i => (IEntity)i.Tag).ToList();
            }
        }

        public IEntity FocusedEntity
        {
            get
            {
                // Without a focused row, the first selected row is used; with neither, the result
                // is null.
                ListViewItem item = m_list.FocusedItem ?? (m_list.SelectedItems.Count > 0 ? m_list.SelectedItems[0] : null);
                return item == null ? null : (IEntity)item.Tag;
            }
        }

        /// <summary> The settings the first gather runs with. </summary>
        public void SetDefaultSettings(RelationshipConfiguration configuration)
        {
            // Unlike the property setter, this raises no event and does not gather; the settings
            // take effect at the next Gather, for example the one StartUp runs.
            m_configuration = configuration ?? new RelationshipConfiguration(RelationshipOptions.None);
        }

        /// <summary> Gathers the entities and fills the grid. </summary>
        public void StartUp(IEntityRelationshipGatherer gatherer, RelationshipGridColumns columns, IEntityLookAndFeelCustomizer customizer)
        {
            m_gatherer = gatherer;
            // A null column set is replaced so that ListViewColumns can be read here and in
            // FillItem.
            m_columns = columns ?? new RelationshipGridColumns();
            m_customizer = customizer;
            // The list shows the Name column, then the extra columns of the list view.
            while (m_list.Columns.Count > 1)
                m_list.Columns.RemoveAt(1);
            // Columns are added in ListViewColumns order, the same order in which FillItem writes
            // the sub-items.
            foreach (RelationshipGridColumn column in m_columns.ListViewColumns)
                m_list.Columns.Add(column.Caption, column.Width);
            Gather();
        }

        public void RefreshFocusedEntity()
        {
            // Only the focused row is refreshed; with none focused, nothing changes.
            ListViewItem item = m_list.FocusedItem;
            if (item != null)
                FillItem(item, (IEntity)item.Tag);
        }

        public void RefreshAllEntities()
        {
            foreach (ListViewItem item in m_list.Items)
                FillItem(item, (IEntity)item.Tag);
        }

        /// <summary> The id the check states are keyed by: the entity's iteration id. </summary>
        public static long GetEntityId(IEntity entity)
        {
            // File versions and folders give their Id. Other entities are read by reflection,
            // first EntityIterationId and then Id, and converted with Convert.ToInt64. A null
            // entity, or one with neither property, gives 0, so all such entities share key 0.
            Connectivity.Services.Document.FileVersion fileVersion = entity as Connectivity.Services.Document.FileVersion;
            if (fileVersion != null)
                return fileVersion.Id;
            Connectivity.Services.Document.Folder folder = entity as Connectivity.Services.Document.Folder;
            if (folder != null)
                return folder.Id;
            System.Reflection.PropertyInfo id = entity == null ? null : entity.GetType().GetProperty("EntityIterationId") ?? entity.GetType().GetProperty("Id");
            return id == null ? 0 : Convert.ToInt64(id.GetValue(entity, null));
        }

        private void Gather()
        {
            // If GatherRelationships throws, the events and the row rebuild below are skipped, and
            // UpdateViewCompleted is not raised.
            UpdateViewStarted?.Invoke(this, EventArgs.Empty);
            List<IEntity> before = new List<IEntity>(m_entities);
            m_gatherer.GatherRelationships(m_configuration);
            List<IEntity> after = new List<IEntity>();
            // The initial selection comes first, then the gathered files, and null collections
            // count as empty. Nulls and repeats are skipped by Equals; for example, selected {A}
            // with gathered {A, B} gives [A, B].
            foreach (IEntity entity in (m_gatherer.InitialSelectedEntities ?? Enumerable.Empty<IEntity>())
                .Concat(m_gatherer.AllGatheredFiles == null ? Enumerable.Empty<IEntity>() : m_gatherer.AllGatheredFiles.Keys))
            {
                if (entity != null && !after.Contains(entity))
                    after.Add(entity);
            }
            m_entities.Clear();
            m_entities.AddRange(after);
            // Both lists are compared with Equals; for example, before [A, B] and after [A, C]
            // give added [C] and removed [B].
            List<IEntity> added = after.Where(e => !before.Contains(e)).ToList();
            List<IEntity> removed = before.Where(e => !after.Contains(e)).ToList();
            // This is raised before the rows are rebuilt, so handlers still find the old rows in
            // the list.
            EntityCollectionChanged?.Invoke(this, new EntityCollectionChangedEventArgs(after, added, removed));

            // The guard covers clearing and refilling the rows, so none of the checks set here
            // reach OnItemChecked.
            m_filling = true;
            m_list.BeginUpdate();
            m_list.Items.Clear();
            foreach (IEntity entity in after)
            {
                ListViewItem item = new ListViewItem { Tag = entity };
                FillItem(item, entity);
                // Without a customizer, every row starts checked.
                item.Checked = m_customizer == null || m_customizer.GetInitialCheckState(entity);
                m_list.Items.Add(item);
            }
            m_list.EndUpdate();
            m_filling = false;

            // After a gather, every row's state is reported at once. Rows whose entities give the
            // same id collapse into one entry that keeps the first row's state.
            EntityCheckStateChanged?.Invoke(this, new EntityCheckStateChangedEventArgs(
                m_list.Items.Cast<ListViewItem>().GroupBy(i => GetEntityId((IEntity)i.Tag)).ToDictionary(g => g.Key, g => g.First().Checked)));
            UpdateViewCompleted?.Invoke(this, EventArgs.Empty);
        }

        private void FillItem(ListViewItem item, IEntity entity)
        {
            // The sub-items are cleared first, so refreshing an existing row replaces its column
            // values rather than appending to them.
            item.SubItems.Clear();
            // The row text is the entity's ToString; a null value gives an empty string.
            item.Text = Convert.ToString(entity);
            if (m_columns != null)
            {
                foreach (RelationshipGridColumn column in m_columns.ListViewColumns)
                    item.SubItems.Add(Convert.ToString(column.GetColumnValue(entity)));
            }
            // With no customizer, the row has no tool tip.
            item.ToolTipText = m_customizer == null ? null : m_customizer.GetToolTip(entity);
        }

        private void OnItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Changes made by Gather, or by the revert below, are not reported.
            if (m_filling)
                return;
            IEntity entity = (IEntity)e.Item.Tag;
            // A locked entity goes back to its initial state without an event; for example, a
            // locked row that starts checked and is unchecked by the user is checked again.
            if (m_customizer != null && m_customizer.IsCheckStateLocked(entity) && e.Item.Checked != m_customizer.GetInitialCheckState(entity))
            {
                m_filling = true;
                e.Item.Checked = m_customizer.GetInitialCheckState(entity);
                m_filling = false;
                return;
            }
            // A user's change is reported as a one-entry dictionary keyed by GetEntityId.
            EntityCheckStateChanged?.Invoke(this, new EntityCheckStateChangedEventArgs(
                new Dictionary<long, bool> { { GetEntityId(entity), e.Item.Checked } }));
        }
    }
}
