/*
 * Builds a tree of the files related to each visualization file and collects the related files
 * checked in after that visualization file was last modified. StartUp must be called after
 * construction. It fetches the tree data from FileViewDataComposer, fills m_newerFiles, builds a
 * DesignView and puts its tree list in the center panel. Two check buttons in one group switch
 * between that design tree and a flat ListView, which is built on first use from the same
 * newer-file list. Both views share BaseView's columns, state images, out-of-date marker and
 * copy-to-clipboard action, and ImageUtils supplies their images.
 */
namespace Connectivity.Explorer.DocumentPS
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Document.Objects;
    using Connectivity.Explorer.Document.ViewModel;
    using Connectivity.Explorer.Framework;
    using Connectivity.Explorer.Framework.Util;
    using Connectivity.Services.Document;

    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;

    using FrameworkImages = Connectivity.Explorer.Framework.FrameworkImages;

    /// <summary>
    /// Control for viewing a list of out of date related visualization attachments.
    /// </summary>
    public class OutOfDateVizRelationsControl : XtraUserControl
    {
        private ListView m_listView;
        private DesignView m_designView;

        private IFileRelationshipGatherer m_gatherer;
        /// <summary>
        /// Visualization files passed to StartUp, paired by index with the gatherer's design-view
        /// nodes: entry i is the parent of node i.
        /// </summary>
        private List<FileVersion> m_vizFiles;
        /// <summary>
        /// One list instance handed to both views, so the design view's status markers, the flat
        /// list and the clipboard text all show the same set.
        /// </summary>
        private List<FileVersion> m_newerFiles = new List<FileVersion>();

        private BarManager m_barManager;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip m_toolTip;
        private System.Windows.Forms.Panel m_centerPanel;
        private DevExpress.XtraEditors.CheckButton m_listViewButton;
        private DevExpress.XtraEditors.CheckButton m_designViewButton;

        /// <summary>
        /// Public constructor
        /// </summary>
        public OutOfDateVizRelationsControl()
        {
            this.InitializeComponent();

            // Sets tooltips and 16-pixel images here, replacing the images that
            // InitializeComponent assigned from resources.
            this.m_toolTip.SetToolTip(this.m_listViewButton, Resource.OutOfDateVizRelationsControl_Tooltip_ListView);
            this.m_toolTip.SetToolTip(this.m_designViewButton, Resource.OutOfDateVizRelationsControl_Tooltip_DesignView);

            this.m_designViewButton.ImageOptions.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.UsesView);
            this.m_listViewButton.ImageOptions.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.ListView);
        }

        /// <summary>
        /// Starts the control.
        /// </summary>
        /// <param name="gatherer">IFileRelationshipGatherer</param>
        /// <param name="vizFiles">List of FileVersion containing VIZ files</param>
        /// <param name="barManager"> A BarManager </param>
        public void StartUp(IFileRelationshipGatherer gatherer, List<FileVersion> vizFiles, BarManager barManager)
        {
            // These fields must be set before InitializeDesignView runs, because it reads
            // m_gatherer and m_vizFiles and passes barManager to the views.
            this.m_gatherer = gatherer;
            this.m_vizFiles = vizFiles;
            this.m_barManager = barManager;

            this.InitializeDesignView(barManager);
        }

        /// <summary>
        /// Walks each node tree against the LastModDate of the visualization file at the same
        /// index, so m_vizFiles must have at least as many entries as nodes. A dictionary keyed by
        /// version Id merges files reached under more than one visualization file before they are
        /// appended to m_newerFiles.
        /// </summary>
        private void InitializeNewerFiles(List<FileRelationshipTreeNode> nodes)
        {
            Dictionary<long, FileVersion> newerFiles = new Dictionary<long, FileVersion>();
            for (int i = 0; i < nodes.Count; i++)
            {
                this.CacheNewerFiles(nodes[i], this.m_vizFiles[i].LastModDate, newerFiles);
            }

            this.m_newerFiles.AddRange(newerFiles.Values);
        }

        /// <summary>
        /// Checks the node itself and then recurses into every child, so roots are tested too. Each
        /// node's Entity is expected to be a FileVersion. Unlike DesignView.BuildDesignView, this
        /// walk does not skip attachment children. A file is added at most once. If an earlier
        /// visit rejected it, a later visit can still add it. Example: a file checked in at 10:00
        /// is skipped under a visualization modified at 11:00, then added under one modified at
        /// 9:00.
        /// </summary>
        private void CacheNewerFiles(FileRelationshipTreeNode node, DateTime lastModDate, Dictionary<long, FileVersion> newerFiles)
        {
            FileVersion fileVersion = node.Entity as FileVersion;

            // Cloaked files are never counted as newer, so the status column and flat list never
            // show them.
            if (!newerFiles.ContainsKey(fileVersion.Id) && !fileVersion.File.Cloaked && (fileVersion.CheckInDate > lastModDate))
            {
                newerFiles.Add(fileVersion.Id, fileVersion);
            }

            if (node.Children != null && node.Children.Count > 0)
            {
                foreach (FileRelationshipTreeNode child in node.Children)
                {
                    this.CacheNewerFiles(child, lastModDate, newerFiles);
                }
            }
        }

        private void InitializeDesignView(BarManager barManager)
        {
            // The newer-file list must be filled before DesignView is constructed, because the
            // view's status column and copy action read that list.
            List<FileRelationshipTreeNode> nodes = FileViewDataComposer.GetDesignViewData(this.m_gatherer);

            this.InitializeNewerFiles(nodes);
            m_designView = new DesignView(m_newerFiles, barManager);
            m_designView.BuildView(nodes, this.m_vizFiles);

            this.SetViewControl(m_designView.ViewControl);
        }

        /// <summary>
        /// Clearing the panel only detaches the previous view's tree list. The views stay in their
        /// fields, so switching back reuses the same control without rebuilding it.
        /// </summary>
        private void SetViewControl(Control control)
        {
            if (this.m_centerPanel.Controls.Count > 0)
            {
                this.m_centerPanel.Controls.Clear();
            }

            if (control != null)
            {
                this.m_centerPanel.Controls.Add(control);

                // Removes the focus rectangle drawn around a TreeList's focused cell.
                if (control is TreeList)
                {
                    (control as TreeList).OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
                }

                // Set after the control is added, so it fills the panel whichever view is shown.
                control.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Both buttons share group index 1 and this handler, so one toggle raises it for the
        /// button being checked and again for the one being unchecked. Both calls read the same
        /// Checked state and show the same view.
        /// </summary>
        private void ViewButton_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_listViewButton.Checked == true)
            {
                // The flat list is created and filled only the first time it is chosen. Later
                // switches show that same instance.
                if (m_listView == null)
                {
                    m_listView = new ListView(m_newerFiles, m_barManager);
                    m_listView.BuildView();
                }

                this.SetViewControl(m_listView.ViewControl);
            }
            else
            {
                this.SetViewControl(m_designView.ViewControl);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The design-view button starts checked so the buttons match the design
        /// view that StartUp puts in the panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OutOfDateVizRelationsControl));
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_centerPanel = new System.Windows.Forms.Panel();
            this.m_listViewButton = new DevExpress.XtraEditors.CheckButton();
            this.m_designViewButton = new DevExpress.XtraEditors.CheckButton();
            this.SuspendLayout();
            // 
            // m_centerPanel
            // 
            resources.ApplyResources(this.m_centerPanel, "m_centerPanel");
            this.m_centerPanel.Name = "m_centerPanel";
            // 
            // m_listViewButton
            // 
            this.m_listViewButton.GroupIndex = 1;
            this.m_listViewButton.ImageOptions.Image = ((System.Drawing.Image)(Resource.ListView_16));
            this.m_listViewButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.m_listViewButton, "m_listViewButton");
            this.m_listViewButton.Name = "m_listViewButton";
            this.m_listViewButton.TabStop = false;
            this.m_listViewButton.CheckedChanged += new System.EventHandler(this.ViewButton_CheckedChanged);
            // 
            // m_designViewButton
            // 
            this.m_designViewButton.Checked = true;
            this.m_designViewButton.GroupIndex = 1;
            this.m_designViewButton.ImageOptions.Image = ((System.Drawing.Image)(Resource.UsesView_16));
            this.m_designViewButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.m_designViewButton, "m_designViewButton");
            this.m_designViewButton.Name = "m_designViewButton";
            this.m_designViewButton.CheckedChanged += new System.EventHandler(this.ViewButton_CheckedChanged);
            // 
            // OutOfDateVizRelationsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_designViewButton);
            this.Controls.Add(this.m_listViewButton);
            this.Controls.Add(this.m_centerPanel);
            resources.ApplyResources(this, "$this");
            this.Name = "OutOfDateVizRelationsControl";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Shared base for both views. It builds an unbound TreeList and its columns, gives rows
        /// file-type state images, marks newer files in an optional status column, and wires
        /// copy-to-clipboard to Ctrl+C and a right-click menu.
        /// </summary>
        private class BaseView
        {
            private const string StatusColumnName = "Status";
            private const string RevisionColumnName = "Revision";
            private const string LifeCycleStateColumnName = "LifecycleState";

            /// <summary>
            /// Static, so both views draw state images from one image list and get matching indexes
            /// from GetFileImageIndex.
            /// </summary>
            private static ImageUtils ImageUtils = new ImageUtils();
            private static readonly string FileNameColumnName = Resource.FileNameColumnName;

            /// <summary>
            /// True only for DesignView. It adds the status column and decides the layout of the
            /// node value arrays.
            /// </summary>
            private bool m_showStatus;
            /// <summary>
            /// True only for DesignView, so tree lines and expand buttons appear only in the nested
            /// design tree.
            /// </summary>
            private bool m_showRoot;
            protected List<FileVersion> m_newerFiles;

            protected TreeList m_treeList;
            private PopupMenu m_treeViewContextMenuStrip;
            private DevExpress.XtraBars.BarButtonItem m_treeCopyMenuItem;

            public BaseView(bool showStatus, bool showRoot, List<FileVersion> newerFiles, BarManager barManager)
            {
                m_showStatus = showStatus;
                m_showRoot = showRoot;
                m_newerFiles = newerFiles;

                InitializeTreeList();
                InitializeContextMenu(barManager);

                m_treeList.OptionsMenu.EnableColumnMenu = false;
                m_treeList.OptionsMenu.EnableNodeMenu = false;

                // Keyboard, mouse and drawing handlers are attached here, after InitializeTreeList
                // has created m_treeList.
                m_treeList.KeyDown += new KeyEventHandler(this.m_treeList_KeyDown);
                m_treeList.MouseUp += new MouseEventHandler(this.m_treeList_MouseUp);
                m_treeList.GetNodeDisplayValue += new GetNodeDisplayValueEventHandler(this.OnTreeListGetNodeDisplayValue);
                m_treeList.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(this.m_treeList_CustomDrawNodeCell);
            }

            /// <summary>
            /// Columns are added in a fixed order: file name, then status if enabled, then
            /// revision, then lifecycle state. colVisibleIndex counts through 0 to 3 with status,
            /// or 0 to 2 without. Node values are matched to columns by that position, so
            /// GetTreeListNodeData must produce values in the same order.
            /// </summary>
            private void InitializeTreeList()
            {
                m_treeList = new TreeList();
                m_treeList.OptionsMenu.EnableColumnMenu = false;
                m_treeList.OptionsPrint.PrintPageHeader = false;
                m_treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
                m_treeList.OptionsSelection.EnableAppearanceFocusedRow = false;
                m_treeList.OptionsView.ShowIndicator = false;
                m_treeList.OptionsView.ShowRoot = m_showRoot;
                m_treeList.OptionsView.AutoWidth = true;
                m_treeList.ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
                m_treeList.HorzScrollVisibility = ScrollVisibility.Never;
                // Each row's icon index comes from OnTreeListGetStateImage, which uses this same
                // shared list.
                m_treeList.StateImageList = ImageUtils.FileImageInfoList.ImageList;

                int colVisibleIndex = 0;
                List<TreeListColumn> colList = new List<TreeListColumn>();

                TreeListColumn fileNameColumn = new TreeListColumn();
                fileNameColumn.Caption = FileNameColumnName;
                fileNameColumn.Width = 250;
                fileNameColumn.MinWidth = 50;
                fileNameColumn.OptionsColumn.AllowEdit = false;
                fileNameColumn.OptionsColumn.AllowMove = false;
                fileNameColumn.OptionsColumn.ReadOnly = true;
                fileNameColumn.VisibleIndex = colVisibleIndex++;
                colList.Add(fileNameColumn);

                if (m_showStatus)
                {
                    TreeListColumn statusColumn = new TreeListColumn();
                    statusColumn.Caption = Resource.StatusColumn;
                    statusColumn.FieldName = BaseView.StatusColumnName;
                    statusColumn.Width = 50;
                    statusColumn.OptionsColumn.FixedWidth = true;
                    statusColumn.OptionsColumn.AllowEdit = false;
                    statusColumn.OptionsColumn.AllowSize = false;
                    statusColumn.OptionsColumn.AllowMove = false;
                    statusColumn.OptionsColumn.ReadOnly = true;
                    statusColumn.VisibleIndex = colVisibleIndex++;
                    colList.Add(statusColumn);
                }

                TreeListColumn revisionColumn = new TreeListColumn();
                revisionColumn.Caption = Resource.RevisionColumnName;
                revisionColumn.FieldName = RevisionColumnName;
                revisionColumn.Width = 60;
                revisionColumn.MinWidth = 50;

                // put the revision column centered by default
                revisionColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                revisionColumn.AppearanceCell.Options.UseTextOptions = true;

                revisionColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                revisionColumn.AppearanceHeader.Options.UseTextOptions = true;

                revisionColumn.OptionsColumn.AllowEdit = false;
                revisionColumn.OptionsColumn.AllowMove = false;
                revisionColumn.OptionsColumn.ReadOnly = true;
                revisionColumn.VisibleIndex = colVisibleIndex++;
                colList.Add(revisionColumn);

                TreeListColumn lifeCycleStateColumn = new TreeListColumn();
                lifeCycleStateColumn.Caption = Resource.LifecycleStateColumnName;
                lifeCycleStateColumn.FieldName = LifeCycleStateColumnName;
                lifeCycleStateColumn.Width = 100;
                lifeCycleStateColumn.MinWidth = 50;
                lifeCycleStateColumn.OptionsColumn.AllowEdit = false;
                lifeCycleStateColumn.OptionsColumn.AllowMove = false;
                lifeCycleStateColumn.OptionsColumn.ReadOnly = true;
                lifeCycleStateColumn.VisibleIndex = colVisibleIndex++;
                colList.Add(lifeCycleStateColumn);

                m_treeList.Columns.AddRange(colList.ToArray());

                m_treeList.GetStateImage +=
                    new GetStateImageEventHandler(this.OnTreeListGetStateImage);
            }

            /// <summary>
            /// The menu and its copy item belong to the given BarManager. m_treeList_MouseUp shows
            /// the menu on right click.
            /// </summary>
            private void InitializeContextMenu(BarManager manager)
            {
                m_treeViewContextMenuStrip = new PopupMenu(manager);
                m_treeCopyMenuItem = new DevExpress.XtraBars.BarButtonItem(manager,  Resource.OutOfDateVizCopyMenuItem);
                m_treeViewContextMenuStrip.ItemLinks.Add(m_treeCopyMenuItem);
                m_treeCopyMenuItem.ItemClick += new ItemClickEventHandler(M_treeCopyMenuItem_ItemClick);
            }

            private void M_treeCopyMenuItem_ItemClick(object sender, ItemClickEventArgs e)
            {
                this.CopyViewDataToClipBoard();
            }

            /// <summary>
            /// Gets the tree list field viewControl.
            /// </summary>
            /// <value>The tree list viewControl.</value>
            public Control ViewControl
            {
                get
                {
                    return m_treeList;
                }
            }

            /// <summary>
            /// Rows whose Tag is not a FileVersion keep the default state image.
            /// </summary>
            private void OnTreeListGetStateImage(object sender, GetStateImageEventArgs e)
            {
                FileVersion fileVersion = e.Node.Tag as FileVersion;
                if (fileVersion != null)
                {
                    e.NodeImageIndex = ImageUtils.GetFileImageIndex(fileVersion);
                }
            }

            private void m_treeList_KeyDown(object sender, KeyEventArgs e)
            {
                // ModifierKeys must equal Control exactly, so Ctrl+Shift+C or Ctrl+Alt+C does not
                // copy.
                if (Control.ModifierKeys == Keys.Control && e.KeyCode == Keys.C)
                {
                    this.CopyViewDataToClipBoard();
                    e.Handled = true;
                }
            }

            private void m_treeList_MouseUp(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Right)
                {
                    // The mouse position is relative to the tree list and is converted to screen
                    // coordinates for the popup.
                    m_treeViewContextMenuStrip.ShowPopup(m_treeList.PointToScreen(new Point(e.X, e.Y)));
                }
            }

            /// <summary>
            /// Copies every entry in the shared newer-file list, whichever view is shown and
            /// whatever is selected, not the rows on screen. Each file becomes one line of name,
            /// revision label and lifecycle state separated by tabs. An empty list copies an empty
            /// string.
            /// </summary>
            private void CopyViewDataToClipBoard()
            {
                StringBuilder allViewData = new StringBuilder();

                foreach (FileVersion m_newerFile in m_newerFiles)
                {
                    allViewData.Append(m_newerFile.Name);
                    allViewData.Append("\t");
                    allViewData.Append(m_newerFile.RevisionInfo.RevisionLabel);
                    allViewData.Append("\t");
                    allViewData.AppendLine(m_newerFile.LifecycleInfo.StateName);
                }

                ExplorerObjectClipboard.SetDataObject(allViewData.ToString(), true);
            }

            /// <summary>
            /// Builds the unbound value array for one row, in column order. Without status this is
            /// {name, revision, state}. With status a null goes in at index 1, giving {name, null,
            /// revision, state}. That null leaves the status cell empty unless
            /// m_treeList_CustomDrawNodeCell draws the marker.
            /// </summary>
            protected object[] GetTreeListNodeData(FileVersion fileVersion)
            {
                List<object> nodeData = new List<object>();
                nodeData.Add(fileVersion.Name);
                nodeData.Add(fileVersion.RevisionInfo.RevisionLabel);
                nodeData.Add(fileVersion.LifecycleInfo.StateName);

                if (m_showStatus)
                {
                    // insert a blank image for the status column before revision and lifecycle state columns
                    nodeData.Insert(1, null);
                }

                return nodeData.ToArray();
            }

            /// <summary>
            /// Fires once for each cell, so every column of a cloaked file's row shows the
            /// inaccessible text instead of its value. The null-conditional skips events that have
            /// no node.
            /// </summary>
            private void OnTreeListGetNodeDisplayValue(object sender, GetNodeDisplayValueEventArgs e)
            {
                FileVersion fileVersion = e.Node?.Tag as FileVersion;
                if (fileVersion != null && fileVersion.File.Cloaked)
                {
                    e.Value = Resource.FileRelationshipGrid_Inaccessible;
                }
            }

            /// <summary>
            /// Only the status column is custom drawn, and only DesignView has one. Rows in the
            /// shared newer-file list get the out-of-date image centered in the cell, and e.Handled
            /// stops default drawing. Other rows draw normally, and their status value is null.
            /// </summary>
            private void m_treeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
            {

                if (e.Column.FieldName == BaseView.StatusColumnName)
                {
                    FileVersion fileVersion = e.Node.Tag as FileVersion;
                    if (m_newerFiles.Contains(fileVersion))
                    {
                        Image oodImage = ImageUtils.OutOfDateImage;
                        e.Graphics.DrawImageUnscaled(oodImage, ImageUtils.GetImageBound(e.Bounds, oodImage.Size));
                        e.Handled = true;
                    }
                }

            }
        }

        /// <summary>
        /// Flat view: no status column and no root lines, one top-level row per newer file.
        /// </summary>
        private class ListView : BaseView
        {
            public ListView(List<FileVersion> newerFiles, BarManager barManager)
                : base(false, false, newerFiles, barManager)
            {
            }

            public void BuildView()
            {
                // Unbound loading is ended in finally, so the tree list leaves load mode even if
                // building a row throws.
                m_treeList.BeginUnboundLoad();

                try
                {
                    m_treeList.Nodes.Clear();
                    foreach (FileVersion fileVersion in m_newerFiles)
                    {
                        TreeListNode treeNode = m_treeList.AppendNode(this.GetTreeListNodeData(fileVersion), null);
                        treeNode.Tag = fileVersion;
                    }
                }
                finally
                {
                    m_treeList.EndUnboundLoad();
                }
            }
        }

        private class DesignView : BaseView
        {
            public DesignView(List<FileVersion> newerFiles, BarManager barManager) : base(true, true, newerFiles, barManager)
            {
            }

            /// <summary>
            /// Makes vizFiles[i] a top-level row and puts the entity of nodes[i] and its
            /// descendants beneath it. This gives three levels at least: visualization file,
            /// related root, then its children. Both lists are read by the same index. The whole
            /// tree is expanded before loading ends.
            /// </summary>
            public void BuildView(List<FileRelationshipTreeNode> nodes, List<FileVersion> vizFiles)
            {
                m_treeList.BeginUnboundLoad();

                try
                {
                    m_treeList.Nodes.Clear();

                    for (int i = 0; i < nodes.Count; i++)
                    {
                        FileVersion vizFile = vizFiles[i];
                        TreeListNode rootNode = m_treeList.AppendNode(this.GetTreeListNodeData(vizFile), null);
                        rootNode.Tag = vizFile;
                        this.BuildDesignView(nodes[i], rootNode);
                    }

                    m_treeList.ExpandAll();
                }
                finally
                {
                    m_treeList.EndUnboundLoad();
                }
            }

            /// <summary>
            /// Adds this node's FileVersion under parentNode, then recurses into children that are
            /// not attachments. An attachment child is dropped along with its whole subtree.
            /// </summary>
            private void BuildDesignView(FileRelationshipTreeNode node, TreeListNode parentNode)
            {
                FileVersion fileVersion = node.Entity as FileVersion;

                TreeListNode treeNode = m_treeList.AppendNode(this.GetTreeListNodeData(fileVersion), parentNode);
                treeNode.Tag = fileVersion;

                if (node.Children != null && node.Children.Count > 0)
                {
                    foreach (FileRelationshipTreeNode child in node.Children)
                    {
                        if (!child.IsAttachment)
                        {
                            this.BuildDesignView(child, treeNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds the image list used for row state icons and works out per-file icon indexes,
        /// centered image bounds and the out-of-date marker image.
        /// </summary>
        private class ImageUtils
        {
            ImageInfoList m_imageInfoList = new ImageInfoList(false);

            public ImageUtils()
            {
            }

            public ImageInfoList FileImageInfoList
            {
                get { return this.m_imageInfoList; }
            }

            public int GetFileImageIndex(FileVersion fileVersion)
            {
                // Cloaked files get the question icon instead of a file-type icon.
                if (fileVersion.File.Cloaked)
                {
                    // Inaccessible
                    return this.m_imageInfoList.GetImageIndex(FrameworkImages.ImageIds16.Question);
                }

                IExplorerObject explorerObject = new FileVersionExplorerObject(fileVersion);
                return this.m_imageInfoList.GetImageIndex(explorerObject.GetImage());
            }

            /// <summary>
            /// Centers an image of imageSize in rect using integer division. Example: rect (10, 20,
            /// 50, 18) and a 16x16 image give a top-left of (10 + 34/2, 20 + 2/2) = (27, 21). An
            /// image larger than the cell gets negative offsets and extends past the cell.
            /// </summary>
            public Rectangle GetImageBound(Rectangle rect, Size imageSize)
            {
                Point pt = new Point(rect.X + (rect.Width - imageSize.Width) / 2, (rect.Y + (rect.Height - imageSize.Height) / 2));
                return new Rectangle(pt.X, pt.Y, imageSize.Width, imageSize.Height);
            }

            public Image OutOfDateImage
            {
                get
                {
                    // The setting is read on every access, and each status cell draw reads it, so
                    // a changed setting shows on the next repaint.
                    if (Connectivity.Explorer.Document.Objects.UseLargeStatusIcons.Setting)
                    {
                        return DocumentImages.GetImage(DocumentImages.ImageIds16.OutOfDate);
                    }
                    else
                    {
                        return DocumentImages.GetImage(DocumentImages.ImageIds16.TaskIncompleteOverdue);
                    }

                }
            }
        }
    }
}
