/*
 * Shows the gathered folders and files in a two-column tree, Name and Included, under a toolbar
 * with Add Folder, Refresh and Delete. The toolbar buttons do no work here: each click is passed
 * on as an event to the owner. Only delete acts on the data itself, removing the focused node's
 * folder or file from the DataCenter and then from the tree. The delete button follows the tree's
 * focus: it is enabled while a node is focused and disabled after clearing or removing. Tree nodes
 * carry their SourceFolder or SourceFile in Tag, and the lookup methods match nodes by that
 * reference.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BulkUpload.BApp;
using BulkUpload.Model;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace BulkUpload
{
    /// <summary>
    /// The gather step's view of the data sources: a toolbar (add folder, refresh, delete) over a
    /// tree of the gathered folders and their files. Selecting a node and deleting takes it out of
    /// the gathered data.
    /// </summary>
    public class ExplorerControl : UserControl
    {
        private readonly BarManager m_barManager = new BarManager();
        private readonly BarButtonItem m_addBarButtonItem = new BarButtonItem();
        private readonly BarButtonItem m_refreshBarButtonItem = new BarButtonItem();
        private readonly BarButtonItem m_deleteBarButtonItem = new BarButtonItem();
        private readonly TreeList m_treeList = new TreeList();
        private readonly TreeListColumn m_nameColumn = new TreeListColumn();
        private readonly TreeListColumn m_countColumn = new TreeListColumn();
        /// <summary>
        /// Data of the node last remembered by RestoreFocusedFolder; it is kept between calls, so a
        /// rebuilt tree with no focused node can still be refocused.
        /// </summary>
        private object m_focusedData;

        public ExplorerControl()
        {
            m_nameColumn.FieldName = "Name";
            m_nameColumn.Caption = "Name";
            m_nameColumn.Width = 450;
            m_countColumn.FieldName = "Count";
            m_countColumn.Caption = "Included";
            // The value arrays in AddFolder fill columns in this order: name first, then the
            // included count.
            m_treeList.Columns.AddRange(new[] { m_nameColumn, m_countColumn });
            m_treeList.Dock = DockStyle.Fill;
            // Focusing any node enables Delete, and clearing the focus disables it.
            m_treeList.FocusedNodeChanged += (s, e) => EnableDeleteBarButtonItem = e.Node != null;
            Controls.Add(m_treeList);

            m_addBarButtonItem.Name = "m_addBarButtonItem";
            m_addBarButtonItem.Caption = "Add Folder";
            // The sender of each event is this control, not the bar item.
            m_addBarButtonItem.ItemClick += (s, e) => Raise(AddProjectsButtonClick, e);
            m_refreshBarButtonItem.Name = "m_refreshBarButtonItem";
            m_refreshBarButtonItem.Caption = "Refresh";
            m_refreshBarButtonItem.ItemClick += (s, e) => Raise(RefreshButtonClick, e);
            m_deleteBarButtonItem.Name = "m_deleteBarButtonItem";
            m_deleteBarButtonItem.Caption = "Delete";
            m_deleteBarButtonItem.ItemClick += (s, e) => Raise(DeleteButtonClick, e);
            // Disabled until a node gets focus, since there is nothing to delete yet.
            m_deleteBarButtonItem.Enabled = false;
            m_barManager.Items.AddRange(new BarItem[] { m_addBarButtonItem, m_refreshBarButtonItem, m_deleteBarButtonItem });
            Bar bar = new Bar { BarName = "explorerBar", DockStyle = BarDockStyle.Top };
            bar.LinksPersistInfo.AddRange(new[] { new LinkPersistInfo(m_addBarButtonItem), new LinkPersistInfo(m_refreshBarButtonItem), new LinkPersistInfo(m_deleteBarButtonItem) });
            m_barManager.Bars.Add(bar);
            m_barManager.Form = this;
        }

        public event ButtonClickHandler AddProjectsButtonClick;

        public event ButtonClickHandler RefreshButtonClick;

        public event ButtonClickHandler DeleteButtonClick;

        public bool EnableDeleteBarButtonItem
        {
            set { m_deleteBarButtonItem.Enabled = value; }
        }

        /// <summary>The tree of the gathered data; nodes carry their SourceFolder or SourceFile in Tag.</summary>
        public TreeList TreeList
        {
            get { return m_treeList; }
        }

        /// <summary>
        /// With no subscribers, a click does nothing.
        /// </summary>
        private void Raise(ButtonClickHandler handler, ItemClickEventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }

        public void ClearDisplayData()
        {
            m_treeList.ClearNodes();
            // No node remains focused, so the focus handler may not fire to turn Delete off.
            EnableDeleteBarButtonItem = false;
        }

        public void AddFolders(List<SourceFolder> folders)
        {
            // One update batch spans the whole recursive build, so the tree redraws once.
            m_treeList.BeginUpdate();
            foreach (SourceFolder folder in folders)
                AddFolder(folder, null);
            m_treeList.EndUpdate();
        }

        /// <summary>
        /// Builds depth-first: for each folder, its sub-folders are added before its files. Root
        /// folders show DisplayName and other folders show Name.
        /// </summary>
        private void AddFolder(SourceFolder folder, TreeListNode parent)
        {
            RootFolder root = folder as RootFolder;
            string name = root != null ? root.DisplayName : folder.Name;
            TreeListNode node = m_treeList.AppendNode(new object[] { name, folder.IncludedObjectsCount }, parent);
            node.Tag = folder;
            foreach (SourceFolder child in folder.Folders)
                AddFolder(child, node);
            foreach (SourceFile file in folder.Files)
            {
                // File nodes get no count, so their Included cell stays blank.
                TreeListNode fileNode = m_treeList.AppendNode(new object[] { file.Name, null }, node);
                fileNode.Tag = file;
            }
        }

        /// <summary>Opens the folder's node, so the files it includes show.</summary>
        public void UpdateInclusionTreeList(SourceFolder folder)
        {
            // Tags are compared by reference. Each match is expanded and focused, so if several
            // nodes match, the last one keeps the focus.
            foreach (TreeListNode node in m_treeList.AllNodes())
            {
                if (node.Tag == folder)
                {
                    node.Expanded = true;
                    m_treeList.FocusedNode = node;
                }
            }
        }

        /// <summary>The project file is not shown as data to upload.</summary>
        public void RemoveIPJFileFromUI(IPJFile projectFile)
        {
            if (projectFile == null)
                return;
            foreach (TreeListNode node in m_treeList.AllNodes())
            {
                // Top-level nodes sit in the tree's own collection, and all other nodes sit in
                // their parent's.
                if (node.Tag == projectFile)
                    (node.ParentNode == null ? m_treeList.Nodes : node.ParentNode.Nodes).Remove(node);
            }
        }

        /// <summary>Takes the focused folder or file out of the gathered data and the tree.</summary>
        public void RemoveSelectedObjects()
        {
            // With nothing focused, the call does nothing.
            TreeListNode node = m_treeList.FocusedNode;
            if (node == null)
                return;
            DataCenter dataCenter = BApplication.Instance.DataCenter;
            // The data is removed before the node. A Tag that is neither a folder nor a file only
            // loses its node.
            SourceFolder folder = node.Tag as SourceFolder;
            if (folder != null)
                dataCenter.RemoveFolder(folder);
            SourceFile file = node.Tag as SourceFile;
            if (file != null)
                dataCenter.RemoveFile(file);
            (node.ParentNode == null ? m_treeList.Nodes : node.ParentNode.Nodes).Remove(node);
            m_treeList.FocusedNode = null;
            EnableDeleteBarButtonItem = false;
        }

        /// <summary>Focuses again the node of the data focused before the tree was rebuilt.</summary>
        public void RestoreFocusedFolder()
        {
            // When a node is focused, its data becomes the target. Otherwise the target remembered
            // earlier is used.
            if (m_treeList.FocusedNode != null)
                m_focusedData = m_treeList.FocusedNode.Tag;
            foreach (TreeListNode node in m_treeList.AllNodes())
            {
                if (m_focusedData != null && node.Tag == m_focusedData)
                    m_treeList.FocusedNode = node;
            }
        }

        /// <summary>Draws folder names in bold, as the gather step's tree does.</summary>
        public static void CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Static, so any tree's draw event can use it. The test is HasChildren, so folder
            // nodes with no sub-folders or files are drawn in the regular font, and file nodes
            // never turn bold.
            if (e.Node != null && e.Node.HasChildren && e.Appearance != null)
                e.Appearance.Font = new Font(Control.DefaultFont, FontStyle.Bold);
        }
    }
}
