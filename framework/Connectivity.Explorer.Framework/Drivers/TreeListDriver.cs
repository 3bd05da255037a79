using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// A placeholder row of an explorer tree: a header, or the stand-in child that gives a node
    /// whose children are not loaded yet its expand button.
    /// </summary>
    public class TreeListHeader : IExplorerObject
    {
        public TreeListHeader(string name, ImageInfo image)
        {
            Name = name;
            Image = image;
        }

        public string Name { get; private set; }

        public ImageInfo Image { get; private set; }

        public object ContainedObject
        {
            get { return null; }
        }

        public void RefreshState()
        {
        }
    }

    /// <summary>
    /// Shows explorer objects in a tree list. Each object added gets a key (a cookie) and a parent
    /// key (-1 for a root); Apply builds the nodes, their cells filled by the property provider
    /// for the layout's columns. The tree's selection is passed on to the selection set.
    /// </summary>
    public partial class TreeListDriver : BaseDriver
    {
        private class Entry
        {
            public long Key;
            public long ParentKey;
            public IExplorerObject Object;
            public ImageInfo Image;
            public TreeListNode Node;
        }

        protected TreeList m_treeList;
        private readonly List<Entry> m_entries = new List<Entry>();
        private readonly Dictionary<long, Entry> m_entriesByKey = new Dictionary<long, Entry>();
        private long m_nextKey;
        private int m_drawSuspends;
        private bool m_dragDropEnabled;

        public TreeListDriver(TreeList treeList, string contextName)
        {
            m_treeList = treeList;
            Customizer = CreateCustomizer(treeList, contextName);
            m_treeList.SelectionChanged += (s, e) => OnSelectionChanged();
            m_treeList.ShowingEditor += OnShowingEditor;
            m_treeList.MouseUp += (s, e) =>
            {
                MouseUp?.Invoke(this, e);
                ShowExplorerObjectMenu(m_treeList, e);
            };
        }

        /// <summary> The layout of the tree; drivers with their own layout rules override it. </summary>
        protected virtual DevExpressCustomizer CreateCustomizer(TreeList treeList, string contextName)
        {
            return new TreeDevExpressCustomizer(treeList, contextName);
        }

        public event EventHandler SelectionChanged;

        public event MouseEventHandler MouseUp;

        /// <summary> Editing of a cell is about to start; a driver can refuse it (e.Cancel). </summary>
        protected virtual void OnShowingEditor(object sender, CancelEventArgs e)
        {
        }

        /// <summary> The explorer object a node shows (its Tag). </summary>
        public static IExplorerObject GetExplorerObjectFromNode(TreeListNode node)
        {
            return node == null ? null : node.Tag as IExplorerObject;
        }

        /// <summary> True while Apply builds the nodes. </summary>
        public bool IsPopulating { get; private set; }

        /// <summary> A node the context menu acts on instead of the focused one; null for none. </summary>
        public TreeListNode OverrideFocusedNode { get; set; }

        /// <summary> Set while an edited cell holds a value that failed validation. </summary>
        public bool HasValidateError { get; set; }

        public bool HasNodes()
        {
            return m_treeList.Nodes.Count > 0;
        }

        public bool IsDragDropEnabled
        {
            get { return m_dragDropEnabled; }
        }

        /// <summary> Adds an object under the object of parentKey (-1 for a root); returns its key. </summary>
        public long AddObject(IExplorerObject obj, long parentKey, ImageInfo image)
        {
            Entry entry = new Entry { Key = m_nextKey++, ParentKey = parentKey, Object = obj, Image = image };
            m_entries.Add(entry);
            m_entriesByKey[entry.Key] = entry;
            return entry.Key;
        }

        public long AddObject(IExplorerObject obj, long parentKey)
        {
            return AddObject(obj, parentKey, null);
        }

        /// <summary> Adds a header row (a placeholder child) under parentKey. </summary>
        public long AddHeader(long parentKey, string name, ImageInfo image)
        {
            return AddObject(new TreeListHeader(name, image), parentKey, image);
        }

        /// <summary> Removes every node of the object, and what stands under them. </summary>
        public void DeleteObject(IExplorerObject obj)
        {
            foreach (Entry entry in m_entries.Where(e => Equals(e.Object, obj)).ToList())
                RemoveEntry(entry);
        }

        private void RemoveEntry(Entry entry)
        {
            foreach (Entry child in m_entries.Where(e => e.ParentKey == entry.Key).ToList())
                RemoveEntry(child);
            m_entries.Remove(entry);
            m_entriesByKey.Remove(entry.Key);
            if (entry.Node != null)
            {
                TreeListNodes siblings = entry.Node.ParentNode != null ? entry.Node.ParentNode.Nodes : m_treeList.Nodes;
                siblings.Remove(entry.Node);
            }
        }

        public void ClearObjects()
        {
            m_entries.Clear();
            m_entriesByKey.Clear();
            m_treeList.ClearNodes();
        }

        public ICollection GetObjects()
        {
            return new ArrayList(m_entries.Where(e => !(e.Object is TreeListHeader)).Select(e => e.Object).ToList());
        }

        /// <summary> Builds the nodes not built yet, with the layout's columns, and the cells of every node. </summary>
        public virtual void Apply()
        {
            IsPopulating = true;
            try
            {
                Customizer.Apply();
                PropertyProvider.PropertyRetrievalValues values = GetValues(m_entries.Select(e => e.Object).Where(o => !(o is TreeListHeader)));
                m_treeList.BeginUpdate();
                foreach (Entry entry in m_entries)
                {
                    TreeListNode parentNode = null;
                    Entry parent;
                    if (entry.ParentKey >= 0 && m_entriesByKey.TryGetValue(entry.ParentKey, out parent))
                        parentNode = parent.Node;
                    if (entry.Node == null)
                    {
                        entry.Node = m_treeList.AppendNode(new object[m_treeList.Columns.Count], parentNode);
                        entry.Node.Tag = entry.Object;
                        ApplyNodeImage(entry.Node, entry.Image);
                    }
                    for (int i = 0; i < m_treeList.Columns.Count; i++)
                    {
                        string field = m_treeList.Columns[i].FieldName;
                        object value = entry.Object is TreeListHeader
                            ? (i == 0 ? entry.Object.Name : null)
                            : (values != null ? values.GetValue(entry.Object, field) : null);
                        entry.Node.SetValue(i, value);
                    }
                }
                m_treeList.EndUpdate();
            }
            finally
            {
                IsPopulating = false;
            }
            // As the tree's own population, completion is told once the caller is done with the new nodes.
            if (m_treeList.IsHandleCreated)
                m_treeList.BeginInvoke(new Action(OnPopulateComplete));
            else
                OnPopulateComplete();
        }

        public TreeListNode GetTreeNodeFromKey(long key)
        {
            Entry entry;
            return m_entriesByKey.TryGetValue(key, out entry) ? entry.Node : null;
        }

        /// <summary> The key of a node; -1 when the driver did not add it. </summary>
        public long GetTreeKeyFromNode(TreeListNode node)
        {
            Entry entry = m_entries.FirstOrDefault(e => e.Node == node);
            return entry != null ? entry.Key : -1L;
        }

        /// <summary> The keys of every node that shows the object. </summary>
        public List<long> GetTreeKeysFromExplorerObject(IExplorerObject obj)
        {
            return m_entries.Where(e => Equals(e.Object, obj)).Select(e => e.Key).ToList();
        }

        public object GetFocusedObject()
        {
            return GetExplorerObjectFromNode(OverrideFocusedNode ?? m_treeList.FocusedNode);
        }

        public List<IExplorerObject> GetSelectedObjects()
        {
            return m_treeList.Selection.Select(GetExplorerObjectFromNode).Where(o => o != null).ToList();
        }

        public void SetFocus(TreeListNode node)
        {
            if (node == null)
                return;
            m_treeList.Selection.Clear();
            m_treeList.Selection.Add(node);
            m_treeList.FocusedNode = node;
        }

        public void SetFocus(IExplorerObject obj)
        {
            Entry entry = m_entries.FirstOrDefault(e => Equals(e.Object, obj));
            if (entry != null)
                SetFocus(entry.Node);
        }

        public void SuspendDraw()
        {
            if (m_drawSuspends++ == 0)
                m_treeList.BeginUpdate();
        }

        public void ResumeDraw()
        {
            if (m_drawSuspends > 0 && --m_drawSuspends == 0)
                m_treeList.EndUpdate();
        }

        public void EnableDragDrop()
        {
            m_dragDropEnabled = true;
            m_treeList.AllowDrop = true;
        }

        public void DisableDragDrop()
        {
            m_dragDropEnabled = false;
            m_treeList.AllowDrop = false;
        }

        /// <summary> Turns the tree's own cell drawing handlers off while many cells change. </summary>
        public void DisconnectCustomDrawEvents()
        {
            SuspendDraw();
        }

        public void ReconnectCustomDrawEvents(bool invalidate)
        {
            ResumeDraw();
            if (invalidate)
                m_treeList.Invalidate();
        }

        private void OnSelectionChanged()
        {
            if (SelectionLocked)
                return;
            UpdateSelectionSet(GetSelectedObjects());
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }
    }
}
