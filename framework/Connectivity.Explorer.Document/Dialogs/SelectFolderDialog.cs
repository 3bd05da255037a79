using System;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Lets the user pick a vault folder from the folder tree under a root, optionally starting at
    /// a given folder path and, once enabled, creating a new folder under the picked one.
    /// </summary>
    public class SelectFolderDialog : XtraExplorerDialog
    {
        private readonly Folder m_rootFolder;
        private readonly TreeView m_tree;
        private readonly Button m_newFolderButton;
        private Folder m_closedFolder;

        public SelectFolderDialog()
            : this(RequestWrapper.GetRootFolderRequestWrapper())
        {
        }

        public SelectFolderDialog(Folder rootFolder)
            : this(rootFolder, rootFolder.FullName)
        {
        }

        public SelectFolderDialog(Folder rootFolder, string initialFolderPath)
            : this(rootFolder, initialFolderPath, string.Empty)
        {
        }

        /// <param name="caption">the dialog's caption; a default one when empty</param>
        public SelectFolderDialog(Folder rootFolder, string initialFolderPath, string caption)
        {
            m_rootFolder = rootFolder;
            InitialFolderPath = initialFolderPath ?? rootFolder.FullName;
            Text = string.IsNullOrEmpty(caption) ? "Select Folder" : caption;
            Width = 400;
            Height = 450;
            m_tree = new TreeView { Left = 10, Top = 10, Width = 365, Height = 340, HideSelection = false };
            m_tree.BeforeExpand += (sender, e) => FillChildren(e.Node);
            m_newFolderButton = new Button { Text = "New Folder...", Left = 10, Top = 365, Width = 100, Visible = false };
            m_newFolderButton.Click += (sender, e) => CreateFolder();
            Button okButton = new Button { Text = "OK", Left = 210, Top = 365, DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", Left = 295, Top = 365, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { m_tree, m_newFolderButton, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;

            // Under Mono the tree picks its first node again once the closed dialog is hidden, so the pick is kept at closing.
            FormClosing += (sender, e) => m_closedFolder = m_tree.SelectedNode == null ? null : (Folder)m_tree.SelectedNode.Tag;

            TreeNode rootNode = AddNode(m_tree.Nodes, rootFolder);
            m_tree.SelectedNode = rootNode;
            SelectPath(rootNode, InitialFolderPath);
        }

        /// <summary> The folder path the dialog started at. </summary>
        public string InitialFolderPath { get; private set; }

        /// <summary> The folder picked in the tree. </summary>
        public Folder SelectedFolder
        {
            get { return m_closedFolder ?? (m_tree.SelectedNode == null ? null : (Folder)m_tree.SelectedNode.Tag); }
        }

        public string SelectedFolderPath
        {
            get { return SelectedFolder == null ? null : SelectedFolder.FullName; }
        }

        /// <summary> Whether a folder was created in the dialog. </summary>
        public bool NewFolderCreated { get; private set; }

        /// <summary> Shows the button that creates a folder under the picked one. </summary>
        public void EnableNewFolder()
        {
            m_newFolderButton.Visible = true;
        }

        /// <summary> Creates a folder of the given name under the picked folder and picks it. </summary>
        public Folder CreateFolder(string name)
        {
            TreeNode parent = m_tree.SelectedNode ?? m_tree.Nodes[0];
            Folder folder = ((Folder)parent.Tag).AddFolder(name, false);
            NewFolderCreated = true;
            FillChildren(parent);
            TreeNode node = AddNode(parent.Nodes, folder);
            m_tree.SelectedNode = node;
            return folder;
        }

        private void CreateFolder()
        {
            using (Form prompt = new Form { Text = "New Folder", Width = 300, Height = 120, FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                TextBox name = new TextBox { Left = 10, Top = 10, Width = 265 };
                Button ok = new Button { Text = "OK", Left = 200, Top = 40, DialogResult = DialogResult.OK };
                prompt.Controls.AddRange(new Control[] { name, ok });
                prompt.AcceptButton = ok;
                if (prompt.ShowDialog(this) == DialogResult.OK && name.Text.Trim().Length > 0)
                    CreateFolder(name.Text.Trim());
            }
        }

        private static TreeNode AddNode(TreeNodeCollection nodes, Folder folder)
        {
            foreach (TreeNode existing in nodes)
            {
                if (((Folder)existing.Tag).Id == folder.Id)
                    return existing;
            }
            TreeNode node = new TreeNode(folder.Name) { Tag = folder };
            node.Nodes.Add(new TreeNode());
            nodes.Add(node);
            return node;
        }

        /// <summary> Replaces the placeholder child with the folder's subfolders, once. </summary>
        private static void FillChildren(TreeNode node)
        {
            if (node.Nodes.Count == 1 && node.Nodes[0].Tag == null)
            {
                node.Nodes.Clear();
                foreach (Folder child in ((Folder)node.Tag).GetFolders())
                    AddNode(node.Nodes, child);
            }
        }

        /// <summary> Walks down the tree to the folder of the path and picks it. </summary>
        private void SelectPath(TreeNode node, string path)
        {
            Folder folder = (Folder)node.Tag;
            if (string.Equals(folder.FullName, path, StringComparison.OrdinalIgnoreCase))
            {
                m_tree.SelectedNode = node;
                return;
            }
            if (!path.StartsWith(folder.FullName.TrimEnd('/') + "/", StringComparison.OrdinalIgnoreCase))
                return;
            FillChildren(node);
            foreach (TreeNode child in node.Nodes)
                SelectPath(child, path);
        }
    }
}
