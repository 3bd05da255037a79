/*
 * Shows the view model's directory tree as a checkbox TreeView and keeps the check marks and the
 * view model's selection in step in both directions. LoadFolderView clears the tree and both
 * lookup dictionaries, then walks RootDirectory with a visitor that adds one node per directory or
 * file. Each child node is attached under its parent's node, found through m_directoryDictionary.
 * Checking a node pushes the new state into the view model. The view model's selection-collection
 * events push check marks back onto the nodes, and a change to the target location renames the
 * root node. Right-clicking a node opens a directory or file context menu.
 */
#region Using Directives

using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Connectivity.Explorer;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Util;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Vault.Currency;

using Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles;

#endregion

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddFiles
{
    public partial class AddToVaultFolderViewControl : System.Windows.Forms.UserControl
    {
        #region Member variables

        // View-Model
        private ViewModel m_addFilesViewModel = null;

        #endregion Member variables

        #region Constructor, Destructor and Dispose

        /// <summary>
        /// Only builds the designer controls; the internal constructor chains here so the tree
        /// exists before it subscribes to the view model.
        /// </summary>
        private AddToVaultFolderViewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// addFilesViewModel must not be null. Only PropertyChanged is subscribed here; the
        /// selection-collection events are subscribed in the Load handler, once the nodes exist.
        /// </summary>
        internal AddToVaultFolderViewControl(ViewModel addFilesViewModel)
            : this()
        {
            m_addFilesViewModel = addFilesViewModel;
            m_addFilesViewModel.PropertyChanged += m_addFilesViewModel_PropertyChanged;
        }

        /// <summary>
        /// Renames the root node when the target location changes. It does nothing while the tree
        /// holds no root node at index 0.
        /// </summary>
        void m_addFilesViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the target-location property is handled; every other property change is
            // ignored.
            if (e.PropertyName == "TargetLocationInVault")
            {
                if (m_treeView.Nodes.Count == 0)
                {
                    return;
                }

                TreeNode rootNode = m_treeView.Nodes[0];

                // With no root directory, the root node is labelled with the bare "$" path instead
                // of a computed vault path.
                if(m_addFilesViewModel.RootDirectory != null)
                {
                    rootNode.Text = m_addFilesViewModel.VaultPath(m_addFilesViewModel.RootDirectory);
                }
                else
                {
                    // Set to Vault root $
                    m_treeView.Nodes[0].Text = "$";
                }
            }
        }

        #endregion Constructor, Destructor and Dispose

        #region Form Load

        private void AddToVaultFolderViewControl_Load(object sender, EventArgs e)
        {
            // The tree is filled and the events are wired only at run time, not while the control
            // is hosted in the forms designer.
            if (!this.DesignMode)
            {
                // Init Image List
                m_treeView.ImageList = m_imageInfoList.ImageList;

                // Load the folder view from a DTO
                LoadFolderView();

                // These subscriptions come after LoadFolderView, so each event can find nodes for
                // the items it reports in the dictionaries.
                m_addFilesViewModel.SelectedDirectoriesCollectionChanged += this.m_addFilesViewModel_SelectedDirectoriesCollectionChanged;
                m_addFilesViewModel.SelectedFilesCollectionChanged += this.m_addFilesViewModel_SelectedFilesCollectionChanged;

                // The tree stays empty when RootDirectory is null, so there may be no node to
                // expand.
                if(m_treeView.Nodes.Count != 0)
                {
                    // Make sure the nodes are expanded
                    TreeContextMenuUtils.ExpandAll(m_treeView.Nodes[0]);

                    // Then scroll into view
                    m_treeView.Nodes[0].EnsureVisible();
                }
            }
        }

        /// <summary>
        /// AfterCheck stays attached here, so each Checked change made below also runs
        /// m_treeView_AfterCheck. The Checked guards skip nodes already in the requested state,
        /// which raises no further event for them.
        /// </summary>
        private void m_addFilesViewModel_SelectedFilesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (object newItem in e.NewItems)
                {
                    File addedFile = newItem as File;
                    // The dictionary indexer throws KeyNotFoundException for a file with no node,
                    // so every reported file must have been loaded. The null test only covers a
                    // null value stored in the dictionary.
                    TreeNode addNode = m_fileDictionary[addedFile];

                    if ((addNode != null) && (!addNode.Checked))
                    {
                        addNode.Checked = true;
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (object oldItem in e.OldItems)
                {
                    File removedFile = oldItem as File;
                    TreeNode removedNode = m_fileDictionary[removedFile];

                    if ((removedNode != null) && (removedNode.Checked))
                    {
                        removedNode.Checked = false;
                    }
                }
            }
        }

        private void m_addFilesViewModel_SelectedDirectoriesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // AfterCheck is detached while nodes are updated, so these check changes are not sent
            // back to the view model through SetSelectedState. It is re-attached at the end.
            m_treeView.AfterCheck -= m_treeView_AfterCheck;
            if(e.NewItems != null)
            {
                foreach(object newItem in e.NewItems)
                {
                    Directory addedDirectory = newItem as Directory;
                    TreeNode addNode = m_directoryDictionary[addedDirectory];

                    if ((addNode != null) && (!addNode.Checked))
                    {
                        addNode.Checked = true;
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (object oldItem in e.OldItems)
                {
                    Directory removedDirectory = oldItem as Directory;
                    TreeNode removedNode = m_directoryDictionary[removedDirectory];

                    if ((removedNode != null) && (removedNode.Checked))
                    {
                        removedNode.Checked = false;
                    }
                }
            }
            m_treeView.AfterCheck += m_treeView_AfterCheck;
        }
        #endregion Form Load
        #region Load Data

        /// <summary>
        /// Adds one directory node. The root directory shows its vault path and every other
        /// directory shows its folder name. The initial check mark comes from the view model, so a
        /// reload keeps earlier selections.
        /// </summary>
        private void LoadFolderViewVisitImplementation(Directory directory)
        {
            // Get the image for the directory
            ImageInfo dir16ImageInfo = FrameworkImages.GetImageInfo(FrameworkImages.ImageIds16.Folder);
            int imageIndex = m_imageInfoList.GetImageIndex(dir16ImageInfo);

            string nodeText;
            // Only the directory equal to RootDirectory gets the vault-path label. With
            // RootDirectory set to a folder named "Plans", the node shows VaultPath(root) rather
            // than "Plans".
            if(directory == m_addFilesViewModel.RootDirectory)
            {
                // Set the Vault path as the final element's (root) name
                nodeText = m_addFilesViewModel.VaultPath(directory);
            }
            else
            {
                // Get the directory's name
                nodeText = directory.DirectoryInfo.Name;
            }

            // Create the new tree node
            TreeNode treeNode = new TreeNode(nodeText, imageIndex, imageIndex);

            // Check if this is selected already (i.e. this is a reload)
            treeNode.Checked = m_addFilesViewModel.IsSelected(directory);
            treeNode.Tag = directory;

            // create the tree hierarchy
            if (directory.Parent != null)
            {
                // The parent's node must already be in the dictionary, so the visitor has to visit
                // a parent before its children. Otherwise the indexer throws KeyNotFoundException.
                m_directoryDictionary[directory.Parent].Nodes.Add(treeNode);
            }
            else
            {
                m_treeView.Nodes.Add(treeNode);
            }

            // Registering the node lets later children and selection events find it. Add throws
            // ArgumentException if the same directory is visited twice.
            m_directoryDictionary.Add(directory, treeNode);
        }

        /// <summary>
        /// Adds one file node. The image key is the lower-cased extension, dot included, so "A.RVT"
        /// and "b.rvt" both use the key ".rvt".
        /// </summary>
        private void LoadFolderViewVisitImplementation(File file)
        {
            // Get the image for the file
            var dir16ImageInfo = new ImageInfo(file.FileInfo.Extension.ToLower(), ExplorerApp.ImageManager.FindExtensionImage("stock16x16", file.FileInfo.Name));
            int imageIndex = m_imageInfoList.GetImageIndex(dir16ImageInfo);

            // Create the new tree node
            TreeNode treeNode = new TreeNode(file.FileInfo.Name, imageIndex, imageIndex);

            // Check if this is selected already (i.e. this is a reload)
            treeNode.Checked = m_addFilesViewModel.IsSelected(file);

            treeNode.Tag = file;

            // create the tree hierarchy
            if (file.Parent != null)
            {
                m_directoryDictionary[file.Parent].Nodes.Add(treeNode);
            }
            else
            {
                m_treeView.Nodes.Add(treeNode);
            }

            // Lets SelectedFilesCollectionChanged find this file's node later. A duplicate file
            // throws ArgumentException.
            m_fileDictionary.Add(file, treeNode);
        }

        private void LoadFolderView()
        {
            // Both dictionaries are cleared so a reload does not fail on duplicate Add calls for
            // the same items.
            m_fileDictionary.Clear();
            m_directoryDictionary.Clear();

            // AfterCheck is detached so the initial Checked values taken from IsSelected are not
            // sent back to the view model. BeginUpdate holds off repainting until the whole tree
            // is built.
            m_treeView.AfterCheck -= new TreeViewEventHandler(m_treeView_AfterCheck);
            m_treeView.BeginUpdate();
            m_treeView.Nodes.Clear();

            if (m_addFilesViewModel.RootDirectory != null)
            {
                // The visit order set by Accept decides whether each parent lookup in the visit
                // methods succeeds.
                m_addFilesViewModel.RootDirectory.Accept(new LoadFolderViewVisitor(this));
            }

            m_treeView.EndUpdate();
            m_treeView.AfterCheck += new TreeViewEventHandler(m_treeView_AfterCheck);
        }

        /// <summary>
        /// Forwards each visit to the control's matching overload, so the visit logic can use the
        /// control's private fields.
        /// </summary>
        private class LoadFolderViewVisitor : IDirectoryVisitor
        {
            AddToVaultFolderViewControl m_addToVaultFolderViewControl;

            public LoadFolderViewVisitor(AddToVaultFolderViewControl addToVaultFolderViewControl)
            {
                m_addToVaultFolderViewControl = addToVaultFolderViewControl;
            }

            public void Visit(Directory directory)
            {
                m_addToVaultFolderViewControl.LoadFolderViewVisitImplementation(directory);
            }

            public void Visit(File file)
            {
                m_addToVaultFolderViewControl.LoadFolderViewVisitImplementation(file);
            }
        }

        #endregion Load Data

        #region TreeView Events

        // Handle the tick box checks
        void m_treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Check if this is a Directory (Folder)
            Directory directory = e.Node.Tag as Directory;
            // Directory changes are passed with a third argument of true. Files use the
            // two-argument overload.
            if (directory != null)
            {
                m_addFilesViewModel.SetSelectedState(directory, e.Node.Checked, true);
                return;
            }
    
            // Check if this is a File
            File selectedFile = e.Node.Tag as File;
            // A node whose Tag is neither a Directory nor a File reaches this call with a null
            // file.
            m_addFilesViewModel.SetSelectedState(selectedFile, e.Node.Checked);
        }

        private ContextMenuStrip GetDirectoryContextMenu(TreeNode node)
        {
            Directory currentDirectory = node.Tag as Directory;
            if (currentDirectory == null)
            {
                return null;
            }
            // The directory menu receives the node itself. The file menu receives only the node's
            // current check state.
            return new DirectoryContextMenuStrip(m_addFilesViewModel, currentDirectory, node);
        }

        private ContextMenuStrip GetFileContextMenu(TreeNode node)
        {
            File currentFile = node.Tag as File;
            if (currentFile == null)
            {
                return null;
            }
            return new FileContextMenuStrip(m_addFilesViewModel, currentFile, node.Checked);
        }

        private void m_treeView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only the right button opens a menu; clicks on empty space return without changing
            // the selection.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                TreeNode node = m_treeView.GetNodeAt(e.X, e.Y);
                if (node == null)
                {
                    return;
                }

                // The clicked node is selected before the menu opens, so the highlighted node is
                // the one the menu acts on.
                m_treeView.SelectedNode = node;

                ContextMenuStrip contextMenu = null;
                if (node.Tag is Directory)
                {
                    contextMenu = GetDirectoryContextMenu(node);
                }
                else if (node.Tag is File)
                {
                    contextMenu = GetFileContextMenu(node);
                }

                // contextMenu stays null when the node's Tag is neither type, and then no menu is
                // shown.
                if (contextMenu != null)
                {
                    contextMenu.Show(m_treeView, e.X, e.Y);
                }
            }
        }

        #endregion TreeView Events
    }
}
