/*
 * Shows a modal tree of vault folders that loads lazily. Each node with server children gets one
 * empty placeholder child so that it can be expanded, and opening the node replaces the
 * placeholder with the sorted subfolders. The roots are expanded to the configured depth before
 * the dialog shows. The settings' handler decides whether a folder can be picked, both when a node
 * is selected and again when OK closes the dialog.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms
{
    public static partial class Library
    {
        /// <summary>
        /// Shows the vault's folders as a tree below the settings' roots (the vault's root when none
        /// are given; children read when a node opens) and returns the folder picked with OK; null
        /// when cancelled. A folder the settings' handler refuses cannot be picked.
        /// </summary>
        public static SelectVaultFolderResults SelectVaultFolder(SelectVaultFolderSettings settings)
        {
            using (Form form = new Form { Text = "Select Folder", Width = 420, Height = 480, StartPosition = FormStartPosition.CenterParent })
            {
                TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = false };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Controls.Add(tree);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                // Children load before each expansion; LoadChildren skips a node whose children
                // are already loaded.
                tree.BeforeExpand += (s, e) => LoadChildren(settings, e.Node);
                // The picked folder is kept as selected: once the form has closed, Mono's tree no longer tells its selected node.
                Folder selected = null;
                // The assignment records the node's folder before CanSelect checks it, so the OK
                // button follows the handler's answer for the current node.
                tree.AfterSelect += (s, e) => ok.Enabled = CanSelect(settings, selected = e.Node.Tag as Folder);
                List<Folder> roots = settings.RootFolders.Count > 0 ? settings.RootFolders
                    : new List<Folder> { new Folder(settings.Connection, settings.Connection.WebServiceManager.DocumentService.GetFolderRoot()) };
                foreach (Folder root in roots)
                {
                    TreeNode node = CreateNode(settings, root);
                    tree.Nodes.Add(node);
                    Expand(settings, node, settings.InitialLevelsOfTreeExpansion);
                }

                if (form.ShowDialog() != DialogResult.OK)
                    return null;
                // No selection, or a folder the handler refuses, gives null even after OK.
                return CanSelect(settings, selected) ? new SelectVaultFolderResults(selected) : null;
            }
        }

        private static bool CanSelect(SelectVaultFolderSettings settings, Folder folder)
        {
            if (folder == null)
                return false;
            var handler = settings.OptionsExtensibility.CanSelectFolderHandler;
            // Without a handler any folder may be picked; the handler receives the folder and its
            // full name.
            return handler == null || handler(folder, folder.FullName);
        }

        private static TreeNode CreateNode(SelectVaultFolderSettings settings, Folder folder)
        {
            TreeNode node = new TreeNode(folder.EntityName) { Tag = folder };
            // Empty colors leave the node in the tree's default colors unless the row style
            // handler sets others.
            var style = new SelectVaultFolderSettings.RowStyle { BackColor = System.Drawing.Color.Empty, ForeColor = System.Drawing.Color.Empty };
            settings.OptionsExtensibility.GetRowStyleHandler?.Invoke(style, folder);
            node.BackColor = style.BackColor;
            node.ForeColor = style.ForeColor;
            // The placeholder has no tag, and that is how LoadChildren tells it apart from a
            // loaded child.
            if (folder.ServerFolder.NumClds > 0)
                node.Nodes.Add(new TreeNode());
            return node;
        }

        private static void Expand(SelectVaultFolderSettings settings, TreeNode node, int levels)
        {
            // Levels count down once per tree level: with 2, a root loads and expands its
            // children, each child does the same with 1, and the grandchildren stop at 0 and stay
            // collapsed.
            if (levels <= 0)
                return;
            LoadChildren(settings, node);
            node.Expand();
            foreach (TreeNode child in node.Nodes)
                Expand(settings, child, levels - 1);
        }

        private static void LoadChildren(SelectVaultFolderSettings settings, TreeNode node)
        {
            Folder folder = node.Tag as Folder;
            // A first child with a Folder tag means the children are already loaded; a node
            // without a folder is left alone.
            if (folder == null || (node.Nodes.Count > 0 && node.Nodes[0].Tag != null))
                return;
            node.Nodes.Clear();
            // A null answer counts as no subfolders.
            var children = settings.Connection.WebServiceManager.DocumentService.GetFoldersByParentId(folder.ServerFolder.Id, false)
                ?? new Autodesk.Connectivity.WebServices.Folder[0];
            foreach (var child in children.OrderBy(c => c.Name))
                node.Nodes.Add(CreateNode(settings, new Folder(settings.Connection, child)));
        }
    }
}
