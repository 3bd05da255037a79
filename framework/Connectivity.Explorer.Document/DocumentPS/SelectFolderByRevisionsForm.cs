using System;
using System.Drawing;
using System.Windows.Forms;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// Picks a vault folder (its subfolders load on expand), and whether to take its files'
    /// revisions (released-biased) rather than their latest versions.
    /// (A form of the document-features plug-in, kept here so the plug-ins built before it share one copy.)
    /// </summary>
    public class SelectFolderByRevisionsForm : Form
    {
        private readonly TreeView m_tree = new TreeView();
        private readonly CheckBox m_revisions = new CheckBox();

        public SelectFolderByRevisionsForm(Folder rootFolder)
        {
            Text = "Select Folder";
            Size = new Size(360, 420);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;

            m_tree.Dock = DockStyle.Fill;
            m_tree.HideSelection = false;
            m_tree.BeforeExpand += (s, e) => LoadChildren(e.Node);
            m_tree.AfterSelect += (s, e) => SelectedFolder = e.Node.Tag as Folder;

            m_revisions.Text = "Get revisions";
            m_revisions.Dock = DockStyle.Bottom;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.Add(m_tree);
            Controls.Add(m_revisions);
            Controls.Add(buttons);

            if (rootFolder != null)
            {
                TreeNode root = NewNode(rootFolder);
                m_tree.Nodes.Add(root);
                root.Expand();
                m_tree.SelectedNode = root;
            }
        }

        /// <summary> The chosen folder, or null. </summary>
        public Folder SelectedFolder { get; private set; }

        /// <summary> Whether the folder's files are taken at their revisions. </summary>
        public bool GetRevisions
        {
            get { return m_revisions.Checked; }
        }

        private static TreeNode NewNode(Folder folder)
        {
            TreeNode node = new TreeNode(folder.Name) { Tag = folder };
            if (folder.NumberOfChildren > 0)
                node.Nodes.Add(new TreeNode());
            return node;
        }

        private static void LoadChildren(TreeNode node)
        {
            if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
                return;
            node.Nodes.Clear();
            foreach (Folder child in ((Folder)node.Tag).GetFolders())
                node.Nodes.Add(NewNode(child));
        }
    }
}
