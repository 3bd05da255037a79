/*
 * Shows a modal WinForms dialog built entirely in code and turns its outcome into a Results
 * object. SelectVaultFiles climbs from the given folder to its root, or asks the server for the
 * root, and builds the folder tree with children loaded only on expand. It then preselects the
 * start folder through SelectPath. Choosing a folder or a filter refills the list with the
 * matching latest versions. Closing with OK is refused until the input is complete and the
 * optional validator agrees, and only that accepted close fills the results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using Connectivity.Request.Document.Request.Folder;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The vault file picker: a folder tree and the latest files of the chosen folder, shown by
    /// type filter; in save mode a file name is typed instead of picked.
    /// </summary>
    public class SelectVaultEntityWrapper
    {
        public class Settings
        {
            public enum Mode
            {
                Browse,
                Save
            }

            public string Title { get; set; }
            public Mode DialogMode { get; set; }
            public List<Filter> FilterList { get; set; }
            public bool UseDefaultFilters { get; set; }
            public Folder CurrentFolder { get; set; }
            public File CurrentFile { get; set; }
            public Action<ArrayList> DisplayRestrictionsFormAction { get; set; }
            /// <summary>
            /// On by default, but ignored in save mode, where the list allows one selection only.
            /// </summary>
            public bool Multiselect { get; set; } = true;
            public string HelpContext { get; set; }
            public string PersistenceKey { get; set; }
            public IWin32Window Parent { get; set; }
            public bool ShowRevisions { get; set; }
            public bool ShowLatestRevision { get; set; } = true;
            public bool ShowReleaseBiased { get; set; }
            /// <summary>
            /// When set, it is asked on OK with the selected files; answering false keeps the
            /// dialog open.
            /// </summary>
            public Func<SelectEntityResults, bool> ValidateHandler { get; set; }
        }

        public class Results
        {
            /// <summary>
            /// Starts true and turns false only when an OK close passes every check, so any other
            /// close reads as cancelled.
            /// </summary>
            public bool Cancelled { get; internal set; } = true;
            public Folder CurrentFolder { get; internal set; }
            public string SelectedFileName { get; internal set; }
            public List<File> SelectedFiles { get; internal set; } = new List<File>();
            public bool Latest { get; internal set; } = true;
            /// <summary>
            /// Holds the picked versions themselves, while SelectedFiles holds their files in the
            /// same order.
            /// </summary>
            internal List<FileVersion> SelectedFileVersions { get; set; } = new List<FileVersion>();

            public FileVersion[] GetSelectedFilesAsFileVersionArray()
            {
                return SelectedFileVersions.ToArray();
            }
        }

        public Results SelectVaultFiles(Settings settings)
        {
            // Walks parent links up to the top folder so the tree always starts at a root, even
            // when the start folder lies deep.
            Folder root = settings.CurrentFolder;
            while (root != null && root.GetParentFolder() != null)
                root = root.GetParentFolder();
            // With no start folder, the root comes from a server request instead.
            if (root == null)
            {
                GetRootFolder request = new GetRootFolder(VaultUtils.Connection);
                request.Execute(new RequestContext());
                root = request.Result;
            }

            // The start folder, or the root when none is given, is also the folder that SelectPath
            // preselects.
            Results results = new Results { CurrentFolder = settings.CurrentFolder ?? root };
            // Copies the caller's list so that adding the catch-all filter never changes the
            // settings. Because the catch-all is added when the list is empty, the filter box is
            // never empty and index 0 below is always valid.
            List<Filter> filters = new List<Filter>(settings.FilterList ?? new List<Filter>());
            if (settings.UseDefaultFilters || filters.Count == 0)
                filters.Add(new Filter("*.*", "*.*", null));
            bool save = settings.DialogMode == Settings.Mode.Save;

            using (Form form = new Form { Text = settings.Title, Width = 640, Height = 440, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 220, HideSelection = false };
                // Save mode turns multiselect off, since only one name can be saved.
                ListView list = new ListView { Dock = DockStyle.Fill, View = View.List, MultiSelect = settings.Multiselect && !save, HideSelection = false };
                Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 64 };
                TextBox name = new TextBox { Left = 8, Top = 8, Width = 300, Visible = save };
                ComboBox types = new ComboBox { Left = 8, Top = 36, Width = 300, DropDownStyle = ComboBoxStyle.DropDownList };
                Button ok = new Button { Text = "OK", Left = 440, Top = 34, DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "Cancel", Left = 528, Top = 34, DialogResult = DialogResult.Cancel };
                types.Items.AddRange(filters.ToArray());
                types.SelectedIndex = 0;
                bottom.Controls.AddRange(new Control[] { name, types, ok, cancel });
                // The Fill list goes first because WinForms docks controls in reverse order, so
                // the list takes the space that the left tree and bottom panel leave over.
                form.Controls.AddRange(new Control[] { list, tree, bottom });
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                // Shared by the tree and filter handlers: it empties the list and shows the latest
                // versions of the selected folder whose names match the chosen filter. Each item
                // keeps its version in Tag for the closing check.
                Action fill = delegate
                {
                    list.Items.Clear();
                    Folder folder = tree.SelectedNode == null ? null : (Folder)tree.SelectedNode.Tag;
                    if (folder == null)
                        return;
                    Filter filter = (Filter)types.SelectedItem;
                    foreach (FileVersion version in folder.GetLatestFileVersions(File.Attributes.None))
                        if (filter.Matches(version.Name))
                            list.Items.Add(new ListViewItem(version.Name) { Tag = version });
                };
                Func<Folder, TreeNode> node = null;
                node = delegate(Folder folder)
                {
                    TreeNode n = new TreeNode(folder.Name) { Tag = folder };
                    // A folder with children gets one empty placeholder node, so its expand glyph
                    // shows before any children are loaded.
                    if (folder.NumberOfChildren > 0)
                        n.Nodes.Add(new TreeNode());
                    return n;
                };
                tree.BeforeExpand += delegate(object sender, TreeViewCancelEventArgs e)
                {
                    // A single child with a null Tag marks the placeholder. It is swapped for the
                    // real subfolders on the first expand only, so later expands do not query the
                    // server again.
                    if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag == null)
                    {
                        e.Node.Nodes.Clear();
                        foreach (Folder child in ((Folder)e.Node.Tag).GetFolders())
                            e.Node.Nodes.Add(node(child));
                    }
                };
                tree.AfterSelect += delegate { fill(); };
                types.SelectedIndexChanged += delegate { fill(); };
                list.SelectedIndexChanged += delegate
                {
                    // In save mode, picking an existing file copies its name into the name box,
                    // which can then still be edited.
                    if (save && list.SelectedItems.Count > 0)
                        name.Text = list.SelectedItems[0].Text;
                };
                // Runs on every close but checks only OK. Setting Cancel keeps the dialog open, as
                // when OK is pressed with an empty name in save mode or with nothing selected in
                // browse mode.
                form.FormClosing += delegate(object sender, FormClosingEventArgs e)
                {
                    if (form.DialogResult != DialogResult.OK)
                        return;
                    List<FileVersion> versions = list.SelectedItems.Cast<ListViewItem>().Select(i => (FileVersion)i.Tag).ToList();
                    if ((save && name.Text.Trim().Length == 0) || (!save && versions.Count == 0) || tree.SelectedNode == null)
                    {
                        e.Cancel = true;
                        return;
                    }
                    if (settings.ValidateHandler != null)
                    {
                        // Each version is fetched again from the server by its id to build a
                        // FileIteration, so this makes one call per selected version.
                        IEnumerable<IEntity> entities = versions.Select(v => (IEntity)new FileIteration(VaultUtils.Connection, VaultUtils.DocumentService.GetFileById(v.Id)));
                        if (!settings.ValidateHandler(new SelectEntityResults(entities.ToList())))
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    results.Cancelled = false;
                    results.CurrentFolder = (Folder)tree.SelectedNode.Tag;
                    results.SelectedFileVersions = versions;
                    results.SelectedFiles = versions.Select(v => v.File).ToList();
                    // Save mode returns the trimmed typed name. Browse mode returns the first
                    // selected version's name, which is never null because the selection was
                    // checked above.
                    results.SelectedFileName = save ? name.Text.Trim() : (versions.Count > 0 ? versions[0].Name : null);
                };

                TreeNode rootNode = node(root);
                tree.Nodes.Add(rootNode);
                // This runs after the BeforeExpand handler is attached, because SelectPath expands
                // nodes and relies on it to load their children.
                tree.SelectedNode = SelectPath(rootNode, results.CurrentFolder);
                // The dialog is modal; the closing handler writes into results through the closure
                // before the call returns.
                form.ShowDialog(settings.Parent);
            }
            return results;
        }

        /// <summary> Expands the tree down to a folder and answers its node (the root when it is not found). </summary>
        private static TreeNode SelectPath(TreeNode rootNode, Folder folder)
        {
            // Builds the chain from the top folder down to the target, for example [$, A, B] for B
            // under A. Skip(1) drops the top folder because it is the tree's root node. A null
            // folder gives an empty chain, so the root is returned.
            List<Folder> path = new List<Folder>();
            for (Folder f = folder; f != null; f = f.GetParentFolder())
                path.Insert(0, f);
            TreeNode current = rootNode;
            foreach (Folder step in path.Skip(1))
            {
                current.Expand();
                TreeNode next = current.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Tag != null && ((Folder)n.Tag).Id == step.Id);
                // When a step has no matching child node, the walk stops and returns the deepest
                // node it found.
                if (next == null)
                    break;
                current = next;
            }
            return current;
        }
    }
}
