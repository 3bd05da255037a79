/*
 * Shows one CAD source file in up to three tabs: its dependencies, the files that use it, and its
 * duplicate copies, which the user can mark and archive. UpdateTabControl hands the file to each
 * shown tab, and the two dependency trees then fetch children lazily through handlers that build
 * DependencyNode objects from the shared DataCenter. Duplicate rows are built at once, mapped to
 * files, and marked one at a time through SelectDuplicateNode. Status filter criteria become flags
 * in m_filterState, checked per node by NodeFilterHandle. Set CurrentSourceFile first, since the
 * duplicate label reads it rather than the passed file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BulkUpload.Model;

using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Autodesk.Connectivity.WebServices;

namespace BulkUpload
{
    /// <summary>
    /// All file data comes from the application-wide DataCenter reached through
    /// BApp.BApplication.Instance. The control itself keeps only the duplicate-tab selection state
    /// and the parsed filter flags.
    /// </summary>
    public class FileDependenciesControl : UserControl
    {
        /// <summary>
        /// Maps every row of the duplicate tree (root, duplicate and parent rows alike) to the file
        /// it shows. Keys are row objects, so the map is emptied together with the tree's nodes in
        /// UpdateDuplicateTab. Entries from an earlier file never survive a rebuild.
        /// </summary>
        private readonly Dictionary<TreeListNode, SourceFile> m_duplicateTreeListNodeToFile = new Dictionary<TreeListNode, SourceFile>();
        /// <summary>
        /// Duplicate rows the user has marked for archiving, in marking order. Its count enables
        /// the archive button and appears in the archive warning. Rows are added and removed singly
        /// only by SelectDuplicateNode, and UpdateDuplicateTab clears the whole list.
        /// </summary>
        private readonly List<TreeListNode> m_selectedDuplicateNodes = new List<TreeListNode>();

        /// <summary>
        /// Has no value for the where-used tab, so CurrentPage can never select that tab.
        /// </summary>
        public enum Page
        {
            DependencyPage = 0,
            DuplicatePage,
        }

        /// <summary>
        /// Write-only. After ShowDuplicateTabOnly, setting DependencyPage throws because that tab
        /// has been removed from the control.
        /// </summary>
        public Page CurrentPage
        {
            set
            {
                // Only a page whose tab is currently shown can be selected. Anything else throws.
                if (value == Page.DuplicatePage && m_tabControl.TabPages.Contains(tabDuplicate))
                    m_tabControl.SelectedTab = tabDuplicate;
                else if (value == Page.DependencyPage && m_tabControl.TabPages.Contains(tabDependencies))
                    m_tabControl.SelectedTab = tabDependencies;
                else
                    throw new ArgumentNullException("value");
            }
        }

        /// <summary>
        /// Only UpdateDuplicateLabel reads this value. Nothing in the control sets it, so the owner
        /// must assign it.
        /// </summary>
        public SourceFile CurrentSourceFile { private get; set; }

        /// <summary>
        /// Only the state-image click handler and the context menu read this flag. While it is
        /// true, both stop the user from changing archive marks.
        /// </summary>
        public bool ScanInProgress { private get; set; }

        public FileDependenciesControl()
        {
            // The flag is set before the designer code runs, so no handler sees a scan in progress
            // during construction.
            ScanInProgress = false;

            // The designer method creates the tree lists and columns. Everything below uses those
            // fields, so this call has to come first.
            InitializeComponent();

            // The state-image indices used in this control, such as the marks on duplicate rows,
            // refer to this shared image list.
            m_fileDependenciesTreeList.StateImageList = ImageMgr.Instance.Images;

            // With a SourceFile as DataSource, the tree calls this handler for each node it
            // expands. Children are therefore built only when the user opens a branch.
            m_fileDependenciesTreeList.VirtualTreeGetChildNodes += GetDependencyChildNodes;
            m_fileDependenciesTreeList.VirtualTreeGetCellValue += VirtualTreeGetCellValue;
            // The BeforeExpand and AfterExpand handlers pair BeginUpdate with EndUpdate, so
            // filling a node's children redraws the tree once.
            m_fileDependenciesTreeList.BeforeExpand += BeforeNodeExpand;
            m_fileDependenciesTreeList.AfterExpand += AfterNodeExpand;

            // Replaces the Status column's filter list with the fixed status items that
            // FillStatusFilterCriteriaByValue recognises.
            m_fileDependenciesTreeList.ShowFilterPopupCheckedListBox += ShowFilterPopupCheckedListBox;

            // NodeFilterHandle decides visibility from the flags of a file's children instead of
            // from the cell text.
            m_fileDependenciesTreeList.FilterNode += NodeFilterHandle;

            // The where-used tree shares the cell-value and expand handlers, but the designer
            // gives it statusTreeListColumn where the dependency tree has
            // dependencyStatusTreeListColumn.
            m_whereUsedFileTreeList.StateImageList = ImageMgr.Instance.Images;

            // The where-used tree reuses the virtual-tree handlers, but its children are the files
            // that reference the node, so it grows upward from the selected file.
            m_whereUsedFileTreeList.VirtualTreeGetChildNodes += GetDependencyParentNodes;
            m_whereUsedFileTreeList.VirtualTreeGetCellValue += VirtualTreeGetCellValue;
            m_whereUsedFileTreeList.BeforeExpand += BeforeNodeExpand;
            m_whereUsedFileTreeList.AfterExpand += AfterNodeExpand;

            m_tabControl.ShowToolTips = true;
            // Duplicate rows show only a state image. That image is what StateImageClick toggles
            // between the marked and unmarked icons.
            m_duplicateFileTreeList.SelectImageList = null;
            m_duplicateFileTreeList.StateImageList = ImageMgr.Instance.Images;

            // The same shared font setting is applied to all three trees.
            Connectivity.Common.CommonLookAndFeel.SetAppearanceFont(m_fileDependenciesTreeList.Appearance);
            Connectivity.Common.CommonLookAndFeel.SetAppearanceFont(m_duplicateFileTreeList.Appearance);
            Connectivity.Common.CommonLookAndFeel.SetAppearanceFont(m_whereUsedFileTreeList.Appearance);

        }

        /// <summary>
        /// The designer wires this handler to both dependency trees but not to the duplicate tree,
        /// which sets its state images per node.
        /// </summary>
        private void TreeList_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            // The icon is chosen from the text in the FileName cell.
            string filename = e.Node.GetDisplayText("FileName");
            // The lookup takes the displayed name, so the icon follows the file's name as shown
            // and not its status.
            e.NodeImageIndex = ImageMgr.Instance.GetFileImageIndex(filename);
        }

        /// <summary>
        /// Bit flags of the unresolved statuses checked in the Status column filter. enumNone means
        /// no status filter is active.
        /// </summary>
        private CADDependencyData.ChildFilterParams m_filterState;

        /// <summary>
        /// Called by the tree once for each node while filtering.
        /// </summary>
        private void NodeFilterHandle(object sender, FilterNodeEventArgs e)
        {
            DataCenter dataCenter = BApp.BApplication.Instance.DataCenter;
            // The node's path column identifies its file. The first DataCenter entry whose path
            // matches, ignoring case, is used.
            string fullPath = e.Node.GetValue(lastSaveFullPathTreeListColumn) as string;

            SourceFile sourceFile = dataCenter.CADDependentFiles.FirstOrDefault(f => f.FullPath.Equals(fullPath, StringComparison.OrdinalIgnoreCase));
            if (sourceFile == null)
                return;

            CADDependencyData dependencyData = dataCenter.GetDependencyData(sourceFile);
            if (dependencyData == null || dependencyData.Dependencies == null)
                return;
            // TryGetValue leaves files null when the file has no entry, which the next check
            // treats like an empty list.
            List<ChildDependency> files; dependencyData.Dependencies.ParentFileToChildDependencies.TryGetValue(sourceFile, out files);

            if (files == null || files.Count == 0)
                return;

            // The filter state is rebuilt from the column's current criteria for every node, so
            // checking or unchecking items takes effect without any other notification.
            UpdateFilterState();
            // A node is hidden only while some status filter is active and none of the checked
            // flags occur among its children. For example, with Missing and CannotRead checked, a
            // file whose children only have InvalidFormat problems is hidden.
            if (m_filterState != CADDependencyData.ChildFilterParams.enumNone && 
                (m_filterState & dependencyData.AnyChildFilterParams) == 0)
                e.Node.Visible = false;
            else
                e.Node.Visible = true;

            // Marking the event handled replaces the default filter for this node. Nodes that
            // returned earlier (no matching file, no data, no children) keep the tree list's own
            // filtering.
            e.Handled = true;
        }

        /// <summary>
        /// Runs for every cell, and only Status cells are changed. Tag type selects the rule: a
        /// SourceFile row uses the file's scan status, and a ChildDependency row uses its own
        /// dependency status.
        /// </summary>
        private void TreeList_GetCustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            if (e.Column.FieldName == "Status")
            {
                bool failedToScan = false;
                if (e.Node.Tag is SourceFile)
                {
                    SourceFile sourceFile = (e.Node.Tag as SourceFile);
                    CADDependencyData dependencyData = BApp.BApplication.Instance.DataCenter.GetDependencyData(sourceFile);
                    // Only a failed scan gets the hyperlink editor. Unscanned files count as not
                    // failed here.
                    if (dependencyData != null &&
                        CADDependencyData.ScanStatusType.enumSucessfullyScanned != dependencyData.ScanStatus &&
                        CADDependencyData.ScanStatusType.enumUnscanned != dependencyData.ScanStatus)
                    {
                        failedToScan = true;
                    }
                }
                else if (e.Node.Tag is ChildDependency) //it is child node
                {
                    ChildDependency child = (e.Node.Tag as ChildDependency);
                    // Child rows use their own dependency status rather than the scan status of
                    // the file.
                    if (child.SuccessfulDependencyStatus() == false)
                        failedToScan = true;
                }
                // Cells that are not failures keep the column's default editor, because
                // RepositoryItem is left unchanged.
                if (failedToScan)
                    e.RepositoryItem = unresolvedRepositoryItemHyperLinkEdit;
            }
        }

        /// <summary>
        /// Called each time the user opens a column's filter drop-down. Other columns keep the
        /// default list.
        /// </summary>
        private void ShowFilterPopupCheckedListBox(object sender, FilterPopupCheckedListBoxEventArgs e)
        {
            if (e.Column == null)
                return;

            if (e.Column.FieldName == "Status")
            {
                // The popup is limited to the three unresolved statuses, each using its resource
                // string as both value and caption. FillStatusFilterCriteriaByValue matches
                // exactly these strings.
                e.CheckedComboBox.Items.Clear(); //remove the default "(Blanks)" item
                e.CheckedComboBox.SelectAllItemVisible = false;

                // Each item's value equals its caption, so the criteria built from a checked item
                // carry this resource string as the compared value.
                e.CheckedComboBox.Items.Add(new FilterItem(GeneralUtils.ResourceUtil.GetString("IDS_FILE_RESOLVE_MISSING"), GeneralUtils.ResourceUtil.GetString("IDS_FILE_RESOLVE_MISSING")));
                e.CheckedComboBox.Items.Add(new FilterItem(GeneralUtils.ResourceUtil.GetString("IDS_FILE_INVALID_FORMAT"), GeneralUtils.ResourceUtil.GetString("IDS_FILE_INVALID_FORMAT")));
                e.CheckedComboBox.Items.Add(new FilterItem(GeneralUtils.ResourceUtil.GetString("IDS_FILE_CANNOT_READ"), GeneralUtils.ResourceUtil.GetString("IDS_FILE_CANNOT_READ")));
            }
        }

        /// <summary>
        /// A click on a row's state image toggles that row's archive mark. SelectDuplicateNode
        /// ignores rows that are not duplicates or are already archived.
        /// </summary>
        private void duplicateTreeList_StateImageClick(object sender, NodeClickEventArgs e)
        {
            // Selection is frozen during a scan. The node comes from FocusedNode rather than the
            // event arguments.
            if (ScanInProgress)
                return;

            TreeListNode node = (sender as TreeList).FocusedNode;

            // BeginUpdate and EndUpdate bracket the icon change so the row redraws once.
            m_duplicateFileTreeList.BeginUpdate();

            if (m_selectedDuplicateNodes.Contains(node))
                SelectDuplicateNode(node, false);
            else
                SelectDuplicateNode(node, true);

            m_duplicateFileTreeList.EndUpdate();
        }

        /// <summary>
        /// Handles the duplicate tree only. A right click opens the mark menu, and a left click
        /// adjusts the row highlight, which is separate from the archive marks.
        /// </summary>
        private void DuplicateTreeList_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Control.MousePosition is in screen coordinates, which is what ShowPopup takes.
                ShowUpDuplicateContextMenu(Control.MousePosition);
            }
            else if (e.Button == MouseButtons.Left)
            {
                // With Shift or Ctrl held, the tree list's own multi-select handling decides the
                // selection. A plain left click on a row narrows the selection to that row only.
                if ((ModifierKeys&(Keys.Shift|Keys.Control)) != 0)
                {
                    return;
                }
                TreeList treeList=(TreeList) sender;
                // e.Location is in the tree's client coordinates, which is what CalcHitInfo
                // expects. A click outside any row leaves the highlight as it was.
                TreeListHitInfo hit = treeList.CalcHitInfo(e.Location);
                if (hit.Node == null)
                {
                    return;
                }
                treeList.Selection.Clear();
                hit.Node.Selected = true;
                return;
            }
        }
        
        /// <summary>
        /// Rebuilt each time the pointer enters the tab control, so changes to the duplicate-check
        /// settings appear on the next hover.
        /// </summary>
        private void fileDependencieslTabControl_MouseEnter(object sender, EventArgs e)
        {
            string tooltips = string.Empty;

            // Each enabled check adds one indented line. For example, name and size checks give a
            // header line followed by two indented lines.
            if (Model.Settings.Instance.DuplicateFileNameCheck)
                tooltips += "    " + GeneralUtils.ResourceUtil.GetString("IDS_DUPLICATE_TAB_FILENAME") + Environment.NewLine;
            if (Model.Settings.Instance.DuplicateFileSizeCheck)
                tooltips += "    " + GeneralUtils.ResourceUtil.GetString("IDS_DUPLICATE_TAB_FILESIZE") + Environment.NewLine;
            if (Model.Settings.Instance.DuplicateCreationTimeCheck)
                tooltips += "    " + GeneralUtils.ResourceUtil.GetString("IDS_DUPLICATE_TAB_CREATIONTIME") + Environment.NewLine;
            if (Model.Settings.Instance.DuplicateLastWriteTimeCheck)
                tooltips += "    " + GeneralUtils.ResourceUtil.GetString("IDS_DUPLICATE_TAB_LASTWRITETIME") + Environment.NewLine;
            if (Model.Settings.Instance.DuplicateLastAccessTimeCheck)
                tooltips += "    " + GeneralUtils.ResourceUtil.GetString("IDS_DUPLICATE_TAB_LASTACCESSTIME") + Environment.NewLine;

            if (!string.IsNullOrEmpty(tooltips))
            {
                // The trailing newline after the last enabled criterion is removed. With no
                // criteria enabled, the tooltip is blank.
                tooltips = tooltips.Substring(0, tooltips.Length - Environment.NewLine.Length);
                tabDuplicate.ToolTipText = GeneralUtils.ResourceUtil.GetString("IDS_DUPLICATE_TAB_HEADER") + Environment.NewLine + tooltips;
            }
            else
            {
                tabDuplicate.ToolTipText = string.Empty;
            }
        }

        /// <summary>
        /// Acts on the highlighted rows of the tree list, not on the archive marks. Each
        /// highlighted duplicate becomes marked, and other rows are skipped.
        /// </summary>
        private void DuplicateTreeList_ContextMenuSelectButtonClick(object sender, ItemClickEventArgs e)
        {
            m_duplicateFileTreeList.BeginUpdate();

            foreach (TreeListNode selectedNode in m_duplicateFileTreeList.Selection)
                SelectDuplicateNode(selectedNode, true);

            m_duplicateFileTreeList.EndUpdate();
        }

        /// <summary>
        /// Removes the archive mark from every highlighted row that has one. Rows without a mark
        /// are left as they are.
        /// </summary>
        private void DuplicateTreeList_ContextMenuUnselectButtonClick(object sender, ItemClickEventArgs e)
        {
            m_duplicateFileTreeList.BeginUpdate();

            foreach (TreeListNode selectedNode in m_duplicateFileTreeList.Selection)
                SelectDuplicateNode(selectedNode, false);

            m_duplicateFileTreeList.EndUpdate();
        }

        /// <summary>
        /// Marks every unarchived duplicate row of the current file, whatever is highlighted.
        /// </summary>
        private void DuplicateTreeList_ContextMenuSelectAllButtonClick(object sender, ItemClickEventArgs e)
        {
            m_duplicateFileTreeList.BeginUpdate();

            // Root and parent rows are also visited, and SelectDuplicateNode skips them.
            foreach (TreeListNode key in m_duplicateTreeListNodeToFile.Keys)
                SelectDuplicateNode(key, true);

            m_duplicateFileTreeList.EndUpdate();
        }

        /// <summary>
        /// Clears every archive mark. Rows that are not duplicates are visited but ignored.
        /// </summary>
        private void DuplicateTreeList_ContextMenuUnselectAllButtonClick(object sender, ItemClickEventArgs e)
        {
            m_duplicateFileTreeList.BeginUpdate();

            foreach (TreeListNode key in m_duplicateTreeListNodeToFile.Keys)
                SelectDuplicateNode(key, false);

            m_duplicateFileTreeList.EndUpdate();
        }

        /// <summary>
        /// Archives the marked duplicates after a warning that gives the number of files and the
        /// number of distinct files that reference them. The progress dialog runs the archive
        /// command, and its completion handler updates the duplicate rows.
        /// </summary>
        private void archiveButton_Click(object sender, EventArgs e)
        {
            DataCenter dataCenter = BApp.BApplication.Instance.DataCenter;
            List<SourceFile> fileToBeArchived = new List<SourceFile>();
            // Affected parents are gathered in a set, so a parent that references several selected
            // duplicates is counted once. For example, two selected copies both used by P give an
            // affected count of 1.
            HashSet<SourceFile> duplicateFilesToBeFixed = new HashSet<SourceFile>();
            foreach (var node in m_selectedDuplicateNodes)
            {
                // Every marked node is a key in the map, because both are filled by
                // AddDuplicateTreeListNode and SelectDuplicateNode and are cleared together.
                SourceFile file = m_duplicateTreeListNodeToFile[node];
                fileToBeArchived.Add(file);
                List<SourceFile> parents = null;
                // FileToParentFiles lists the files that reference a given file. A copy with no
                // entry adds nothing to the affected count.
                dataCenter.FileToParentFiles.TryGetValue(file, out parents);
                if (parents != null)
                {
                    foreach (SourceFile parent in parents)
                    {
                        if (!duplicateFilesToBeFixed.Contains(parent))
                            duplicateFilesToBeFixed.Add(parent);
                    }
                }
            }
            StringBuilder sb = new StringBuilder();
            // The first line of the warning carries the number of marked copies.
            sb.AppendFormat(String.Format(GeneralUtils.ResourceUtil.GetString("IDS_ARCHIVE_WARNING_FILESTOBEARCHIVE") + System.Environment.NewLine, m_selectedDuplicateNodes.Count));
            // The affected-files line appears only when at least one marked copy is referenced by
            // another file.
            if (duplicateFilesToBeFixed.Count > 0)
                sb.AppendFormat(GeneralUtils.ResourceUtil.GetString("IDS_ARCHIVE_WARNING_FILESTOBEAFFECTED") + System.Environment.NewLine, duplicateFilesToBeFixed.Count);
            sb.Append(GeneralUtils.ResourceUtil.GetString("IDS_ARCHIVE_WARNING_CONFIRM"));
            // Answering No returns before the command handler is attached or anything is archived.
            if (MessageBox.Show(this, sb.ToString(), GeneralUtils.ResourceUtil.GetString("IDS_WARNINGDIALOG_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                return;
            
            //register archive command
            ArchiveCommand archiveCommand = CommandMgr.Instance.LookupCommand(typeof(ArchiveCommand)) as ArchiveCommand;
            // The completion handler stays attached only while the progress dialog is open. It is
            // detached afterwards, so repeated archive clicks do not stack handlers on the shared
            // command.
            archiveCommand.CommandCompleted += ArchiveCommand_OnCompleted;
            // The dialog receives the files and the DataCenter's SelectConePath. The using block
            // disposes the dialog once it closes.
            using (ArchiveProgressDialog archiveProgressDlg = new ArchiveProgressDialog(fileToBeArchived, BApp.BApplication.Instance.DataCenter.SelectConePath))
            {
                DialogResult archiveResult = archiveProgressDlg.ShowDialog();
                if (archiveResult == DialogResult.OK)
                {
                    // The scan report is updated only when the dialog returns OK. After any other
                    // result, only the rows refreshed by the completion handler change.
                    UpdateScanTreeList(fileToBeArchived);                    
                    (WizardController.Instance.CurrentControl as DataScanReportFixControl).SelectAllNodes();
                }
            }
            archiveCommand.CommandCompleted -= ArchiveCommand_OnCompleted;
        }

        /// <summary>
        /// Runs when the archive command finishes, while the progress dialog is still open. It
        /// reads each file's ArchiveStatus afterwards, so root and parent rows also show their
        /// current status text.
        /// </summary>
        private void ArchiveCommand_OnCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            m_duplicateFileTreeList.BeginUpdate();

            // Every row's status text is refreshed, and archived duplicates are deselected. This
            // keeps them out of the selection and stops them from being archived again.
            foreach (KeyValuePair<TreeListNode, SourceFile> pair in m_duplicateTreeListNodeToFile)
            {
                // Status here is the duplicate tree's Status column field, and GetStatusString
                // turns the enum into its display text.
                pair.Key.SetValue(Status, ArchiveCommand.GetStatusString(pair.Value.ArchiveStatus));
                if (pair.Value.ArchiveStatus == ArchiveStatus.Archived)
                    SelectDuplicateNode(pair.Key, false);
            }

            m_duplicateFileTreeList.EndUpdate();
            
        }

        /// <summary>
        /// The duplicate label and archive button sit outside the tabs, so they are shown only
        /// while the duplicate tab is selected.
        /// </summary>
        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_tabControl.SelectedTab != tabDuplicate)
                ShowDuplicateControls(false);
            else
                ShowDuplicateControls(true);
        }

        /// <summary>
        /// Only TreeListEx senders are handled. The null-conditional call skips any other sender.
        /// </summary>
        private void AfterNodeExpand(object sender, NodeEventArgs e)
        {
            (sender as TreeListEx)?.EndUpdate();
        }


        private void BeforeNodeExpand(object sender, BeforeExpandEventArgs e)
        {
            (sender as TreeListEx)?.BeginUpdate();
        }

        /// <summary>
        /// Shared by both dependency trees, whose columns are the same column objects, so comparing
        /// by reference works for either tree. Each call supplies one cell of a DependencyNode.
        /// </summary>
        private void VirtualTreeGetCellValue(object sender, VirtualTreeGetCellValueInfo e)
        {
            DependencyNode node = e.Node as DependencyNode;

            if (e.Column == fileNameTreeListColumn)
            {
                e.CellData = node.FileName;
            }
            else if (e.Column == statusIconTreeListColumn)
            {
                // The node holds an image index, and the picture column needs the image itself.
                e.CellData = ImageMgr.Instance.GetIndexImage(node.StatusImageIndex);
            }
            else if (e.Column == dependencyStatusTreeListColumn || e.Column == statusTreeListColumn)
            {
                // In the dependency tree this string is a child's dependency status. In the
                // where-used tree it is the parent file's scan status, as set by the node builders
                // below.
                e.CellData = node.StatusString;
            }
            else if (e.Column == lastSaveFullPathTreeListColumn)
            {
                e.CellData = node.LastSavedFullPath;
            }
            else if (e.Column == isFileScanSuccessful)
            {
                // A branch path of size one marks the root node, which is never highlighted.
                // Deeper nodes are highlighted when their file is in ConifyConflictFileList.
                if (node.BranchPath.Count == 1)
                {
                    e.CellData = false;
                }
                else
                {
                    DataCenter dataCenter = BApp.BApplication.Instance.DataCenter;
                    e.CellData = dataCenter.ConifyConflictFileList.Contains(node.SourceFile);
                }
            }
        }

        /// <summary>
        /// The data source SourceFile yields exactly one child, the root DependencyNode for that
        /// file. Each DependencyNode then yields its file's direct dependencies.
        /// </summary>
        private void GetDependencyChildNodes(object sender, VirtualTreeGetChildNodesInfo e)
        {
            if (e.Node is SourceFile)
            {
                SourceFile file = e.Node as SourceFile;
                DependencyNode rootNode = GetRootNode(file);
                if (rootNode != null)
                    rootNode.BranchPath.Add(rootNode.LastSavedFullPath.ToUpper());
                e.Children = new[] { rootNode };
            }
            else if (e.Node is DependencyNode)
            {
                DependencyNode node = e.Node as DependencyNode;

                List<DependencyNode> children = GetImmediateChildrenNodes(node.SourceFile);
                if (children != null)
                {
                    children.ForEach((DependencyNode child) => { child.BranchPath = new HashSet<string>(node.BranchPath); });
                    // Each child gets its own copy of the parent's branch path, so sibling
                    // branches never share one set. A child whose upper-cased path is already on
                    // that branch is dropped, which stops circular references from expanding
                    // forever. For example, if A references B and B references A, expanding B
                    // under A yields A, whose path is already in {A, B}, so it is removed.
                    children.RemoveAll((DependencyNode child) => { return !child.BranchPath.Add(child.LastSavedFullPath.ToUpper()); });
                }
                e.Children = children;
            }
        }

        /// <summary>
        /// Mirrors GetDependencyChildNodes. The first level is the selected file, and each later
        /// level lists the files that reference the node above.
        /// </summary>
        private void GetDependencyParentNodes(object sender, VirtualTreeGetChildNodesInfo e)
        {
            if (e.Node is SourceFile)
            {
                SourceFile file = e.Node as SourceFile;
                DependencyNode rootNode = GetRootNode(file);
                if (rootNode != null)
                    rootNode.BranchPath.Add(rootNode.LastSavedFullPath.ToUpper());
                e.Children = new[] { rootNode };
            }
            else if (e.Node is DependencyNode)
            {
                DependencyNode node = e.Node as DependencyNode;
                // A null result, when no file references this one, is passed on as the node's
                // children.
                List<DependencyNode> parents = GetImmediateParentNodes(node.SourceFile);
                if (parents != null)
                {
                    parents.ForEach((DependencyNode parent) => { parent.BranchPath = new HashSet<string>(node.BranchPath); });
                    // This is the same cycle guard as for children, applied upward. A parent
                    // already on the branch from the root is dropped, so mutual references between
                    // files end the where-used chain instead of repeating.
                    parents.RemoveAll((DependencyNode parent) => { return !parent.BranchPath.Add(parent.LastSavedFullPath.ToUpper()); });
                }
                e.Children = parents;
            }
        }

        /// <summary>
        /// Lets the scan report show the new archive state of the archived files. The current
        /// wizard control must be a DataScanReportFixControl.
        /// </summary>
        private static void UpdateScanTreeList(ICollection<SourceFile> archivedFiles)
        {
            (WizardController.Instance.CurrentControl as DataScanReportFixControl).UpdateArchiveStatus(archivedFiles);
        }

        /// <summary>
        /// Stored in each duplicate row's Tag. Root is the shown file, Duplicate is a copy of it,
        /// and Parent is a file that references that copy. Invalid stands only for a missing parent
        /// in GetDuplicateTreeListNodeType.
        /// </summary>
        enum DuplicateTreeListNodeType
        {
            Root,
            Duplicate,
            Parent,
            Invalid,
        }

        /// <summary>
        /// Enables each menu entry only if it would change something, then shows the menu at the
        /// given screen point.
        /// </summary>
        private void ShowUpDuplicateContextMenu(Point position)
        {
            bool enableSelectButton = false;
            bool enableUnselectButton = false;
            bool enableSelectAllButton = false;
            bool enableUnselectAllButton = false;

            // While a scan runs, every menu entry stays disabled. The other conditions follow the
            // rules of SelectDuplicateNode: only unarchived, unselected duplicates can be
            // selected, and only selected duplicates can be unselected.
            if (!ScanInProgress)
            {
                // Each loop stops at the first row that qualifies, so one highlighted markable row
                // is enough to enable Select.
                foreach (TreeListNode selectedNode in m_duplicateFileTreeList.Selection)
                {
                    if ((DuplicateTreeListNodeType)selectedNode.Tag == DuplicateTreeListNodeType.Duplicate &&
                        !m_duplicateTreeListNodeToFile[selectedNode].IsArchived &&
                        !m_selectedDuplicateNodes.Contains(selectedNode))
                    {
                        enableSelectButton = true;
                        break;
                    }
                }

                foreach (TreeListNode selectedNode in m_duplicateFileTreeList.Selection)
                {
                    if ((DuplicateTreeListNodeType)selectedNode.Tag == DuplicateTreeListNodeType.Duplicate &&
                        m_selectedDuplicateNodes.Contains(selectedNode))
                    {
                        enableUnselectButton = true;
                        break;
                    }
                }

                // Select All is enabled when any duplicate of the current file is still unarchived
                // and unmarked, whichever rows are highlighted.
                foreach (TreeListNode key in m_duplicateTreeListNodeToFile.Keys)
                {
                    if ((DuplicateTreeListNodeType)key.Tag == DuplicateTreeListNodeType.Duplicate &&
                        !m_duplicateTreeListNodeToFile[key].IsArchived &&
                        !m_selectedDuplicateNodes.Contains(key))
                    {
                        enableSelectAllButton = true;
                        break;
                    }
                }

                // Any marked row means Unselect All has something to clear.
                if (m_selectedDuplicateNodes.Count > 0)
                    enableUnselectAllButton = true;
            }

            m_duplicateContextMenuSelectButton.Enabled = enableSelectButton;
            m_duplicateContextMenuUnselectButton.Enabled = enableUnselectButton;
            m_duplicateContextMenuSelectAllButton.Enabled = enableSelectAllButton;
            m_duplicateContextMenuUnselectAllButton.Enabled = enableUnselectAllButton;

            duplicatePopUpMenu.ShowPopup(position);
        }

        /// <summary>
        /// Only Duplicate rows take part. Archived files cannot be selected, and the selection list
        /// never holds a node twice. The archive button is refreshed after every call.
        /// </summary>
        private void SelectDuplicateNode(TreeListNode node, bool isSelected)
        {
            // Every Tag in the duplicate tree is a DuplicateTreeListNodeType set by
            // AddDuplicateTreeListNode, so this cast holds for any row of that tree.
            if ((DuplicateTreeListNodeType)node.Tag != DuplicateTreeListNodeType.Duplicate)
                return;

            if (isSelected)
            {
                // Already archived copies are never marked, so each archive run includes only
                // files that are not yet archived.
                if (m_duplicateTreeListNodeToFile[node].IsArchived)
                    return;

                if (!m_selectedDuplicateNodes.Contains(node))
                {
                    // Image 15 marks the row. Unmarking restores 14, the image duplicate rows
                    // start with.
                    node.StateImageIndex = 15;
                    m_selectedDuplicateNodes.Add(node);
                }
            }
            else //unselect
            {
                if (m_selectedDuplicateNodes.Contains(node))
                {
                    node.StateImageIndex = 14;
                    m_selectedDuplicateNodes.Remove(node);
                }
            }
            // Called on every path that gets past the type and archive checks, including calls
            // that change nothing, so the button always matches the list count.
            UpdateArchiveButton();
        }

        /// <summary>
        /// Rebuilds the duplicate tree for the given file: the file as root, each other copy
        /// beneath it, and under each copy the files that reference it.
        /// </summary>
        private void UpdateDuplicateTab(SourceFile file)
        {
            // Rows, selection and the node map are cleared before the null and no-duplicate
            // checks. A file change therefore never leaves stale selections or an enabled archive
            // button.
            m_duplicateFileTreeList.ClearNodes();
            m_selectedDuplicateNodes.Clear();
            m_duplicateTreeListNodeToFile.Clear();

            // The label reads CurrentSourceFile, not the file argument, so the two must refer to
            // the same file for the count to match the rows.
            UpdateDuplicateLabel();
            UpdateArchiveButton();

            if (file == null)
                return;

            if (!file.HasDuplicate)
                return;

            // The count comes from DuplicateFiles. HasDuplicate is checked first and decides
            // whether any rows are built.
            ICollection<SourceFile> duplicateFiles = file.DuplicateFiles;
            
            m_duplicateFileTreeList.BeginUpdate();

            // Passing a null parent makes this row the Root, so the copies added below become
            // Duplicate rows.
            TreeListNode root = AddDuplicateTreeListNode(null, file);
            foreach (SourceFile duplicateFile in duplicateFiles)
            {
                // The shown file is listed among its own duplicates, so it is skipped here and
                // appears only as the root. The path comparison is case-sensitive.
                if(duplicateFile.FullPath!=file.FullPath)
                    AddDuplicateTreeListNode(root, duplicateFile);
            }
            // The root opens to show the copies, while each copy stays collapsed as set in
            // AddDuplicateTreeListNode.
            root.Expanded = true;
            m_duplicateFileTreeList.EndUpdate();
        }

        /// <summary>
        /// Appends one row under parentNode, tags it with its derived type, maps it to the file
        /// and, for Duplicate rows only, recurses once to add the referencing files. Returns the
        /// new row.
        /// </summary>
        private TreeListNode AddDuplicateTreeListNode(TreeListNode parentNode, SourceFile file)
        {
            // The five values fill the columns in the order the designer adds them: location,
            // size, creation time, last write time and status.
            TreeListNode node = m_duplicateFileTreeList.AppendNode(new object[]
            {
                    file.FullPath,
                    file.Size,
                    file.CreationTime,
                    file.LastWriteTime,
                    ArchiveCommand.GetStatusString(file.ArchiveStatus),
            }, parentNode);

            // The node type follows from the parent's type. No parent gives Root, a Root parent
            // gives Duplicate, and a Duplicate parent gives Parent. Only Duplicate rows are
            // selectable for archiving.
            DuplicateTreeListNodeType rootNodeType = GetDuplicateTreeListNodeType(parentNode);

            node.Tag = rootNodeType;
            // Duplicate rows start with state image 14, the unselected mark that
            // SelectDuplicateNode toggles with 15. Other rows show the icon for their file type.
            node.StateImageIndex = rootNodeType == DuplicateTreeListNodeType.Duplicate ? 14 : ImageMgr.Instance.GetFileImageIndex(file.Name);

            // Every row is mapped here, including the root and the parent rows. Code that walks
            // all keys therefore relies on SelectDuplicateNode to ignore rows that are not
            // duplicates.
            m_duplicateTreeListNodeToFile.Add(node, file);
            
            // Only Duplicate rows get child rows, namely the files that reference that copy.
            // Parent rows are added without recursing, so the tree is at most three levels deep.
            if (rootNodeType == DuplicateTreeListNodeType.Duplicate)
            {
                List<SourceFile> duplicateFileParents=null;
                // A copy that no file references gets no child rows but is still listed and can be
                // marked.
                BApp.BApplication.Instance.DataCenter.FileToParentFiles.TryGetValue(file, out duplicateFileParents);
                if (duplicateFileParents != null)
                {
                    foreach (SourceFile parentFile in duplicateFileParents)
                    {
                        AddDuplicateTreeListNode(node, parentFile);
                    }
                }
                // Copies start collapsed, so the root shows a flat list of copies until the user
                // opens one.
                node.Expanded = false;
            }

            return node;
        }

        /// <summary>
        /// Derives a row's type from its parent's Tag. For example, a null parent gives Root, a
        /// Root parent gives Duplicate and a Duplicate parent gives Parent.
        /// </summary>
        private static DuplicateTreeListNodeType GetDuplicateTreeListNodeType(TreeListNode parentNode)
        {
            DuplicateTreeListNodeType parentType;
            if (parentNode == null)
            {
                parentType = DuplicateTreeListNodeType.Invalid;
            }
            else
            {
                parentType = (DuplicateTreeListNodeType)parentNode.Tag ;
            }

            // The Root default also covers a parent tagged Parent or Invalid.
            // AddDuplicateTreeListNode never adds such children.
            var retVal = DuplicateTreeListNodeType.Root;
            if (parentNode == null)
            {
                //no parent, root node
                retVal = DuplicateTreeListNodeType.Root;
            }
            else if (parentType == DuplicateTreeListNodeType.Root)
            {
                // parent is root, it is duplicate node
                retVal = DuplicateTreeListNodeType.Duplicate;
            }
            else if (parentType == DuplicateTreeListNodeType.Duplicate)
            {
                // parent is duplicate, it is parent type
                retVal = DuplicateTreeListNodeType.Parent;
            }

            return retVal;
        }

        /// <summary>
        /// Collects the full paths of all ancestors of a node, nearest first. For example, with a
        /// top-level A holding B, which holds C, starting from C gives B's path and then A's. The
        /// top-level node's path is added as its child's parent, and the walk then stops at that
        /// node.
        /// </summary>
        private static void GetAllParentsNodePath(ref List<string> parentNodesPath, TreeListNode parentNode)
        {
            // The walk stops at a node with no parent. The starting node's own path is never
            // added, and ancestors are appended nearest first.
            if (parentNode.ParentNode == null)
            {
                return;
            }

            // Ancestor tags of other types add no path, but the walk still continues upward.
            if (parentNode.ParentNode.Tag is SourceFile)
            {
                parentNodesPath.Add(((SourceFile)parentNode.ParentNode.Tag).FullPath);
            }
            else if (parentNode.ParentNode.Tag is AcadDependency)
            {
                parentNodesPath.Add(((AcadDependency)parentNode.ParentNode.Tag).LastSavedFullPath);
            }
            else if (parentNode.ParentNode.Tag is InventorDependency)
            {
                parentNodesPath.Add(((InventorDependency)parentNode.ParentNode.Tag).LastSavedFullPath);
            }

            GetAllParentsNodePath(ref parentNodesPath, parentNode.ParentNode);
        }



        /// <summary>
        /// Updates only the tabs that are currently present. A tab that ShowDuplicateTabOnly
        /// removed keeps its old DataSource until this is called again after ShowAllTabs.
        /// </summary>
        public void UpdateTabControl(SourceFile sourceFile)
        {
            //update data source
            if (m_tabControl.TabPages.Contains(tabDependencies))
            {
                // When the data source is already this file, the tree is refreshed so the virtual
                // tree queries its children again. Otherwise the new file is assigned.
                if (m_fileDependenciesTreeList.DataSource == sourceFile)
                {
                    m_fileDependenciesTreeList.RefreshDataSource();
                }
                else
                {
                    m_fileDependenciesTreeList.DataSource = sourceFile;
                }
            }

            if (m_tabControl.TabPages.Contains(tabDuplicate))
                UpdateDuplicateTab(sourceFile);

            if (m_tabControl.TabPages.Contains(tabWhereUsed))
            {
                if (m_whereUsedFileTreeList.DataSource == sourceFile)
                {
                    m_whereUsedFileTreeList.RefreshDataSource();
                }
                else
                {
                    m_whereUsedFileTreeList.DataSource = sourceFile;
                }
            }
        }
        /// <summary>
        /// Builds the single top node of either dependency tree for the given file. It returns null
        /// for a null file.
        /// </summary>
        private DependencyNode GetRootNode(SourceFile sourceFile)
        {
            DependencyNode retVal = null;
            if (sourceFile != null)
            {
                DataCenter dataCenter = BApp.BApplication.Instance.DataCenter;
                // The dependency map's SyncRoot is held while reading, so other code that locks
                // the same object cannot change the entry mid-read.
                lock (BApp.BApplication.Instance.DataCenter.CADDependentFilesToDependencyData.SyncRoot)
                {
                    var dependencyData = dataCenter.GetDependencyData(sourceFile);
                    // 12 is the default image. It becomes 10 when no dependency data exists or
                    // when the scan ended in a state other than success or unscanned.
                    int imageIndex = 12;

                    // Index 10 is used when there is no dependency data or when the scan neither
                    // succeeded nor is still pending. An unscanned file keeps 12, like a
                    // successful one.
                    if(dependencyData==null)
                        imageIndex = 10;
                    else if ((dependencyData.ScanStatus != CADDependencyData.ScanStatusType.enumSucessfullyScanned) && 
                        (CADDependencyData.ScanStatusType.enumUnscanned != dependencyData.ScanStatus))
                    {
                        imageIndex = 10;
                    }

                    string fullPath = sourceFile.FullPath;
                    // The root shows the file's own status string. Child nodes show their
                    // dependency status, and where-used nodes show scan status.
                    string statusString = sourceFile.GetFileStatusString();

                    retVal = new DependencyNode(sourceFile)
                    {
                        StatusImageIndex = imageIndex,
                        StatusString = statusString,
                        LastSavedFullPath = fullPath
                    };
                }
            }

            return retVal;
        }

        /// <summary>
        /// Builds one node for each file that references childFile, each with an image chosen from
        /// its scan state as in GetRootNode. It returns null for a null file or when nothing
        /// references it.
        /// </summary>
        private List<DependencyNode> GetImmediateParentNodes(SourceFile childFile)
        {
            List<DependencyNode> retVal = null;
            if (childFile == null)
            {
                return null;
            }
            DataCenter dataCenter = BApp.BApplication.Instance.DataCenter;
            // The parent map's SyncRoot is held for the whole read. No parents returns null, which
            // leaves the node without children in the where-used tree.
            lock (dataCenter.FileToParentFiles.SyncRoot)
            {
                List<SourceFile> parents = null;
                dataCenter.FileToParentFiles.TryGetValue(childFile, out parents);
                if (parents == null || parents.Count == 0)
                {
                    return null;
                }

                retVal = new List<DependencyNode>();

                foreach (SourceFile parent in parents)
                {
                    // Where-used nodes show the parent's scan status. Their path is the parent's
                    // FullPath, which the cycle guard upper-cases.
                    string scanStatus = parent.GetScanStatusString();
                    string fullPath = parent.FullPath;
                    var dependencyData = dataCenter.GetDependencyData(parent);
                    int imageIndex = 12;

                    if (dependencyData == null)
                        imageIndex = 10;
                    else if ((dependencyData.ScanStatus != CADDependencyData.ScanStatusType.enumSucessfullyScanned) &&
                        (CADDependencyData.ScanStatusType.enumUnscanned != dependencyData.ScanStatus))
                    {
                        imageIndex = 10;
                    }


                    DependencyNode node = new DependencyNode(parent)
                    {
                        StatusImageIndex = imageIndex,
                        StatusString = scanStatus,
                        LastSavedFullPath = fullPath
                    };

                    retVal.Add(node);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Builds one node for each direct dependency of parentFile. It returns null when the file,
        /// its dependency data, its dependency set or its child list is missing.
        /// </summary>
        private List<DependencyNode> GetImmediateChildrenNodes(SourceFile parentFile)
        {
            List<DependencyNode> retVal = null;
            if (parentFile != null)
            {
                DataCenter dataCenter = BApp.BApplication.Instance.DataCenter;
                // The same lock as GetRootNode, on the dependency map's SyncRoot, is held while
                // the child list is read.
                lock (BApp.BApplication.Instance.DataCenter.CADDependentFilesToDependencyData.SyncRoot)
                {
                    CADDependencyData dependencyData = dataCenter.GetDependencyData(parentFile);
                    if (dependencyData != null)
                    {
                        Dependencies dependencies = dependencyData.Dependencies;
                        if (dependencies != null)
                        {
                            List<ChildDependency> children;
                            dependencies.ParentFileToChildDependencies.TryGetValue(parentFile, out children);
                            if (children != null)
                            {
                                retVal = new List<DependencyNode>();
                                foreach (ChildDependency child in children)
                                {
                                    // The node's SourceFile is the dependent file, which
                                    // GetDependencyChildNodes expands in turn.
                                    SourceFile file = child.DependentFile;
                                    int nodeImageIndex = 12;
                                    string fileStatus = child.GetChildDependencyStatusString();
                                    string lastSavedFullPath = string.Empty;
                                    // The child's dependency status may overwrite the image index
                                    // and the path through the ref arguments. The path starts
                                    // empty and is used for the cycle guard and the path column.
                                    child.CheckErrorDependencyStatus(ref nodeImageIndex, ref lastSavedFullPath);

                                    DependencyNode node = new DependencyNode(file)
                                    {
                                        StatusImageIndex = nodeImageIndex,
                                        StatusString = fileStatus,
                                        LastSavedFullPath = lastSavedFullPath
                                    };
                                    retVal.Add(node);
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// After this call, only the duplicate tab exists, so UpdateTabControl fills only that tab
        /// and CurrentPage accepts only DuplicatePage.
        /// </summary>
        public void ShowDuplicateTabOnly()
        {
            m_tabControl.TabPages.Clear();
            m_tabControl.TabPages.Add(tabDuplicate);
            // The label and button are shown directly because the only tab is the duplicate tab.
            ShowDuplicateControls(true);
        }

        /// <summary>
        /// Restores all three tabs in fixed order and selects the dependencies tab.
        /// </summary>
        public void ShowAllTabs()
        {
            m_tabControl.TabPages.Clear();
            m_tabControl.TabPages.Add(tabDependencies);
            m_tabControl.TabPages.Add(tabDuplicate);
            m_tabControl.TabPages.Add(tabWhereUsed);

            // The duplicate controls are hidden explicitly because the dependencies tab is
            // selected here, whatever SelectedIndexChanged does.
            m_tabControl.SelectedTab = tabDependencies;
            ShowDuplicateControls(false);
        }

        /// <summary>
        /// Controls the visibility of the duplicate label and archive button together.
        /// </summary>
        private void ShowDuplicateControls(bool bVisible)
        {
            m_duplicateLabel.Visible = bVisible;
            m_archiveButton.Visible = bVisible;
        }

        /// <summary>
        /// Disabling the tab control disables every tree inside it as well.
        /// </summary>
        public void EnableTabs(bool enabled)
        {
            m_tabControl.Enabled = enabled;
        }

        /// <summary>
        /// Example: a file with three DuplicateFiles entries shows the label formatted with 2. A
        /// null CurrentSourceFile or null DuplicateFiles clears the text.
        /// </summary>
        private void UpdateDuplicateLabel()
        {
            if (CurrentSourceFile == null)
            {
                m_duplicateLabel.Text = string.Empty;
                return;
            }

            ICollection<SourceFile> duplicates = CurrentSourceFile.DuplicateFiles;
            // DuplicateFiles includes the current file, so the label shows one less. For example,
            // three entries give two copies. With one entry or fewer, the label stays empty.
            if (duplicates != null && duplicates.Count > 1)
                m_duplicateLabel.Text = string.Format(GeneralUtils.ResourceUtil.GetString("IDS_DUPLICATE_FILENUMBER_LABEL"), duplicates.Count - 1);
            else
                m_duplicateLabel.Text = string.Empty;
        }

        /// <summary>
        /// Reads only dependencyStatusTreeListColumn, the Status column of the dependency tree, so
        /// filters on other columns never set flags.
        /// </summary>
        private void UpdateFilterState()
        {
            // The state resets to none before parsing, so clearing the column filter leaves no
            // flags set.
            m_filterState = CADDependencyData.ChildFilterParams.enumNone;

            // The criteria take one of three shapes: a single Equal operator, a group of such
            // operators, or an In operator with a list of values. All three are read, and each
            // Status value found adds its flag.
            BinaryOperator twoOperand = dependencyStatusTreeListColumn.FilterInfo.FilterCriteria as BinaryOperator;
            if (twoOperand != null)
                FillFilterCriterias(twoOperand);

            GroupOperator aggregated = dependencyStatusTreeListColumn.FilterInfo.FilterCriteria as GroupOperator;
            if (aggregated != null)
            {
                foreach (DevExpress.Data.Filtering.CriteriaOperator operandItem in aggregated.Operands)
                {
                    // Operands that are not BinaryOperator become null and are ignored by
                    // FillFilterCriterias.
                    BinaryOperator innerOperand = operandItem as BinaryOperator;
                    FillFilterCriterias(innerOperand);
                }
            }

            InOperator inOperator = dependencyStatusTreeListColumn.FilterInfo.FilterCriteria as InOperator;
            if (inOperator != null)
                FillFilterCriterias(inOperator);
        }

        /// <summary>
        /// Handles one Status = value comparison. Any other property, operator or operand shape is
        /// ignored.
        /// </summary>
        private void FillFilterCriterias(BinaryOperator filterCriteria)
        {
            if (filterCriteria != null)
            {
                OperandProperty operandProperty = filterCriteria.LeftOperand as OperandProperty;
                OperandValue operandValue = filterCriteria.RightOperand as OperandValue;

                if (operandProperty != null && operandValue != null)
                {
                    if (operandProperty.PropertyName.Equals("Status") && (filterCriteria.OperatorType == BinaryOperatorType.Equal))
                    {
                        FillStatusFilterCriteriaByValue(operandValue.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Handles Status In (list). Each listed value adds its flag, so checking two items in the
        /// popup sets two flags.
        /// </summary>
        private void FillFilterCriterias(InOperator filterCriteria)
        {
            if (filterCriteria != null)
            {
                OperandProperty operandProperty = filterCriteria.LeftOperand as OperandProperty;
                var operands = filterCriteria.Operands;

                if (operandProperty != null && operands != null)
                {
                    if (operandProperty.PropertyName.Equals("Status"))
                    {
                        foreach (DevExpress.Data.Filtering.CriteriaOperator operand in operands)
                        {
                            OperandValue operandValue = operand as OperandValue;
                            FillStatusFilterCriteriaByValue(operandValue.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches one filter value against the three popup strings and adds the matching flag. A
        /// value matching none adds nothing.
        /// </summary>
        private void FillStatusFilterCriteriaByValue(object filterValue)
        {
            // Values are compared with the same resource strings that the filter popup offers. If
            // an item's text changes there, it must change here too, or that item stops filtering.
            if (filterValue.Equals(GeneralUtils.ResourceUtil.GetString("IDS_FILE_RESOLVE_MISSING")))
            {
                m_filterState |= CADDependencyData.ChildFilterParams.enumContainsMissingFiles;
            }
            else if (filterValue.Equals(GeneralUtils.ResourceUtil.GetString("IDS_FILE_INVALID_FORMAT")))
            {
                m_filterState |= CADDependencyData.ChildFilterParams.enumContainsInvalidFormatFiles;
            }
            else if (filterValue.Equals(GeneralUtils.ResourceUtil.GetString("IDS_FILE_CANNOT_READ")))
            {
                m_filterState |= CADDependencyData.ChildFilterParams.enumContainsUnableToReadFiles;
            }
        }

        /// <summary>
        /// Enabled exactly when at least one duplicate row is marked.
        /// </summary>
        private void UpdateArchiveButton()
        {
            if (m_selectedDuplicateNodes.Count > 0)
                m_archiveButton.Enabled = true;
            else
                m_archiveButton.Enabled = false;
        }

        /// <summary>
        /// Disposes the designer's component container, which holds the tooltip controller, popup
        /// menu and bar manager, before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileDependenciesControl));
            this.scanResultToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.tabDependencies = new System.Windows.Forms.TabPage();
            this.m_fileDependenciesTreeList = new BulkUpload.TreeListEx();
            this.fileNameTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.statusIconTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.statusIconRepositoryItemPictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.statusTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.dependencyStatusTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.lastSaveFullPathTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.isFileScanSuccessful = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.unresolvedRepositoryItemHyperLinkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.tabDuplicate = new System.Windows.Forms.TabPage();
            this.m_duplicateFileTreeList = new BulkUpload.TreeListEx();
            this.FileLocation = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.FileSize = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.CreationTime = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.LastWriteTime = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.Status = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tabWhereUsed = new System.Windows.Forms.TabPage();
            this.m_whereUsedFileTreeList = new BulkUpload.TreeListEx();
            this.m_archiveButton = new System.Windows.Forms.Button();
            this.m_duplicateLabel = new System.Windows.Forms.Label();
            this.duplicatePopUpMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.m_duplicateContextMenuSelectButton = new DevExpress.XtraBars.BarButtonItem();
            this.m_duplicateContextMenuUnselectButton = new DevExpress.XtraBars.BarButtonItem();
            this.m_duplicateContextMenuSelectAllButton = new DevExpress.XtraBars.BarButtonItem();
            this.m_duplicateContextMenuUnselectAllButton = new DevExpress.XtraBars.BarButtonItem();
            this.duplicatePopUpManager = new DevExpress.XtraBars.BarManager(this.components);
            this.m_tabControl.SuspendLayout();
            this.tabDependencies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_fileDependenciesTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusIconRepositoryItemPictureEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unresolvedRepositoryItemHyperLinkEdit)).BeginInit();
            this.tabDuplicate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_duplicateFileTreeList)).BeginInit();
            this.tabWhereUsed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_whereUsedFileTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.duplicatePopUpMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.duplicatePopUpManager)).BeginInit();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.Controls.Add(this.tabDependencies);
            this.m_tabControl.Controls.Add(this.tabDuplicate);
            this.m_tabControl.Controls.Add(this.tabWhereUsed);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.scanResultToolTipController.SetSuperTip(this.m_tabControl, null);
            this.m_tabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
            this.m_tabControl.MouseEnter += new System.EventHandler(this.fileDependencieslTabControl_MouseEnter);
            // 
            // tabDependencies
            // 
            this.tabDependencies.Controls.Add(this.m_fileDependenciesTreeList);
            resources.ApplyResources(this.tabDependencies, "tabDependencies");
            this.tabDependencies.Name = "tabDependencies";
            this.scanResultToolTipController.SetSuperTip(this.tabDependencies, null);
            this.tabDependencies.UseVisualStyleBackColor = true;
            // 
            // m_fileDependenciesTreeList
            // 
            resources.ApplyResources(this.m_fileDependenciesTreeList, "m_fileDependenciesTreeList");
            this.m_fileDependenciesTreeList.Appearance.SelectedRow.BackColor = System.Drawing.SystemColors.Highlight;
            this.m_fileDependenciesTreeList.Appearance.SelectedRow.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.m_fileDependenciesTreeList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.m_fileDependenciesTreeList.Appearance.SelectedRow.Options.UseForeColor = true;
            this.m_fileDependenciesTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.fileNameTreeListColumn,
            this.statusIconTreeListColumn,
            this.dependencyStatusTreeListColumn,
            this.lastSaveFullPathTreeListColumn,
            this.isFileScanSuccessful});
            this.m_fileDependenciesTreeList.Name = "m_fileDependenciesTreeList";
            this.m_fileDependenciesTreeList.OptionsMenu.EnableColumnMenu = false;
            this.m_fileDependenciesTreeList.OptionsView.ShowFocusedFrame = false;
            this.m_fileDependenciesTreeList.OptionsView.ShowHorzLines = false;
            this.m_fileDependenciesTreeList.OptionsView.ShowVertLines = false;
            this.m_fileDependenciesTreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.statusIconRepositoryItemPictureEdit,
            this.unresolvedRepositoryItemHyperLinkEdit});
            this.m_fileDependenciesTreeList.ToolTipController = this.scanResultToolTipController;
            this.m_fileDependenciesTreeList.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.TreeList_GetStateImage);
            this.m_fileDependenciesTreeList.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.TreeList_GetCustomNodeCellEdit);
            this.m_fileDependenciesTreeList.OptionsBehavior.EnableFiltering = true;
            this.m_fileDependenciesTreeList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
            this.m_fileDependenciesTreeList.OptionsFilter.ColumnFilterPopupRowCount = 40;
            // 
            // fileNameTreeListColumn
            // 
            resources.ApplyResources(this.fileNameTreeListColumn, "fileNameTreeListColumn");
            this.fileNameTreeListColumn.FieldName = "FileName";
            this.fileNameTreeListColumn.Name = "fileNameTreeListColumn";
            this.fileNameTreeListColumn.OptionsColumn.AllowEdit = false;
            this.fileNameTreeListColumn.OptionsColumn.AllowFocus = false;
            this.fileNameTreeListColumn.OptionsColumn.AllowMove = false;
            this.fileNameTreeListColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // statusIconTreeListColumn
            // 
            this.statusIconTreeListColumn.ColumnEdit = this.statusIconRepositoryItemPictureEdit;
            this.statusIconTreeListColumn.FieldName = "StatusIcon";
            this.statusIconTreeListColumn.Name = "statusIconTreeListColumn";
            this.statusIconTreeListColumn.OptionsColumn.AllowFocus = false;
            this.statusIconTreeListColumn.OptionsColumn.AllowMove = false;
            this.statusIconTreeListColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.statusIconTreeListColumn.OptionsColumn.FixedWidth = true;
            resources.ApplyResources(this.statusIconTreeListColumn, "statusIconTreeListColumn");
            // 
            // statusIconRepositoryItemPictureEdit
            // 
            this.statusIconRepositoryItemPictureEdit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.statusIconRepositoryItemPictureEdit.CustomHeight = 10;
            this.statusIconRepositoryItemPictureEdit.Name = "statusIconRepositoryItemPictureEdit";
            // 
            // statusTreeListColumn
            // 
            resources.ApplyResources(this.statusTreeListColumn, "statusTreeListColumn");
            this.statusTreeListColumn.FieldName = "Status";
            this.statusTreeListColumn.Name = "statusTreeListColumn";
            this.statusTreeListColumn.OptionsColumn.AllowFocus = false;
            this.statusTreeListColumn.OptionsColumn.AllowMove = false;
            this.statusTreeListColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // dependencyStatusTreeListColumn
            // 
            resources.ApplyResources(this.dependencyStatusTreeListColumn, "dependencyStatusTreeListColumn");
            this.dependencyStatusTreeListColumn.FieldName = "Status";
            this.dependencyStatusTreeListColumn.Name = "dependencyStatusTreeListColumn";
            this.dependencyStatusTreeListColumn.OptionsColumn.AllowFocus = false;
            this.dependencyStatusTreeListColumn.OptionsColumn.AllowMove = false;
            this.dependencyStatusTreeListColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.dependencyStatusTreeListColumn.OptionsFilter.FilterPopupMode = DevExpress.XtraTreeList.FilterPopupMode.CheckedList;
            // 
            // lastSaveFullPathTreeListColumn
            // 
            resources.ApplyResources(this.lastSaveFullPathTreeListColumn, "lastSaveFullPathTreeListColumn");
            this.lastSaveFullPathTreeListColumn.FieldName = "LastSaveFullPath";
            this.lastSaveFullPathTreeListColumn.Name = "lastSaveFullPathTreeListColumn";
            this.lastSaveFullPathTreeListColumn.OptionsColumn.AllowFocus = false;
            this.lastSaveFullPathTreeListColumn.OptionsColumn.AllowMove = false;
            this.lastSaveFullPathTreeListColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // isFileScanSuccessful
            // 
            resources.ApplyResources(this.isFileScanSuccessful, "isFileScanSuccessful");
            this.isFileScanSuccessful.FieldName = "HighlightBackgroundColumn";
            this.isFileScanSuccessful.Name = "isFileScanSuccessful";
            this.isFileScanSuccessful.OptionsColumn.AllowFocus = false;
            this.isFileScanSuccessful.OptionsColumn.AllowMove = false;
            // 
            // unresolvedRepositoryItemHyperLinkEdit
            // 
            resources.ApplyResources(this.unresolvedRepositoryItemHyperLinkEdit, "unresolvedRepositoryItemHyperLinkEdit");
            this.unresolvedRepositoryItemHyperLinkEdit.Name = "unresolvedRepositoryItemHyperLinkEdit";
            // 
            // tabDuplicate
            // 
            this.tabDuplicate.Controls.Add(this.m_duplicateFileTreeList);
            resources.ApplyResources(this.tabDuplicate, "tabDuplicate");
            this.tabDuplicate.Name = "tabDuplicate";
            this.scanResultToolTipController.SetSuperTip(this.tabDuplicate, null);
            this.tabDuplicate.UseVisualStyleBackColor = true;
            // 
            // m_duplicateFileTreeList
            // 
            resources.ApplyResources(this.m_duplicateFileTreeList, "m_duplicateFileTreeList");
            this.m_duplicateFileTreeList.Appearance.HideSelectionRow.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.m_duplicateFileTreeList.Appearance.HideSelectionRow.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.m_duplicateFileTreeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_duplicateFileTreeList.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.m_duplicateFileTreeList.Appearance.SelectedRow.BackColor = System.Drawing.SystemColors.Highlight;
            this.m_duplicateFileTreeList.Appearance.SelectedRow.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.m_duplicateFileTreeList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.m_duplicateFileTreeList.Appearance.SelectedRow.Options.UseForeColor = true;
            this.m_duplicateFileTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.FileLocation,
            this.FileSize,
            this.CreationTime,
            this.LastWriteTime,
            this.Status});
            this.m_duplicateFileTreeList.Name = "m_duplicateFileTreeList";
            this.m_duplicateFileTreeList.OptionsMenu.EnableColumnMenu = false;
            this.m_duplicateFileTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_duplicateFileTreeList.OptionsSelection.MultiSelect = true;
            this.m_duplicateFileTreeList.OptionsView.ShowHorzLines = false;
            this.m_duplicateFileTreeList.OptionsView.ShowIndentAsRowStyle = true;
            this.m_duplicateFileTreeList.OptionsView.ShowIndicator = false;
            this.m_duplicateFileTreeList.OptionsView.ShowVertLines = false;
            this.m_duplicateFileTreeList.StateImageClick += new DevExpress.XtraTreeList.NodeClickEventHandler(this.duplicateTreeList_StateImageClick);
            this.m_duplicateFileTreeList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DuplicateTreeList_MouseUp);
            // 
            // FileLocation
            // 
            resources.ApplyResources(this.FileLocation, "FileLocation");
            this.FileLocation.FieldName = "Location";
            this.FileLocation.Name = "FileLocation";
            this.FileLocation.OptionsColumn.AllowEdit = false;
            this.FileLocation.OptionsColumn.AllowFocus = false;
            this.FileLocation.OptionsColumn.AllowMove = false;
            this.FileLocation.OptionsColumn.ReadOnly = true;
            // 
            // FileSize
            // 
            resources.ApplyResources(this.FileSize, "FileSize");
            this.FileSize.FieldName = "Size";
            this.FileSize.Name = "FileSize";
            this.FileSize.OptionsColumn.AllowEdit = false;
            this.FileSize.OptionsColumn.AllowFocus = false;
            this.FileSize.OptionsColumn.AllowMove = false;
            this.FileSize.OptionsColumn.ReadOnly = true;
            // 
            // CreationTime
            // 
            resources.ApplyResources(this.CreationTime, "CreationTime");
            this.CreationTime.FieldName = "Creation";
            this.CreationTime.Name = "CreationTime";
            this.CreationTime.OptionsColumn.AllowEdit = false;
            this.CreationTime.OptionsColumn.AllowFocus = false;
            this.CreationTime.OptionsColumn.AllowMove = false;
            this.CreationTime.OptionsColumn.ReadOnly = true;
            // 
            // LastWriteTime
            // 
            resources.ApplyResources(this.LastWriteTime, "LastWriteTime");
            this.LastWriteTime.FieldName = "Modified";
            this.LastWriteTime.Name = "LastWriteTime";
            this.LastWriteTime.OptionsColumn.AllowEdit = false;
            this.LastWriteTime.OptionsColumn.AllowFocus = false;
            this.LastWriteTime.OptionsColumn.AllowMove = false;
            this.LastWriteTime.OptionsColumn.ReadOnly = true;
            // 
            // Status
            // 
            resources.ApplyResources(this.Status, "Status");
            this.Status.FieldName = "Status";
            this.Status.Name = "Status";
            this.Status.OptionsColumn.AllowEdit = false;
            this.Status.OptionsColumn.AllowFocus = false;
            this.Status.OptionsColumn.AllowMove = false;
            this.Status.OptionsColumn.ReadOnly = true;
            // 
            // tabWhereUsed
            // 
            this.tabWhereUsed.Controls.Add(this.m_whereUsedFileTreeList);
            resources.ApplyResources(this.tabWhereUsed, "tabWhereUsed");
            this.tabWhereUsed.Name = "tabWhereUsed";
            this.tabWhereUsed.UseVisualStyleBackColor = true;
            // 
            // m_whereUsedFileTreeList
            // 
            resources.ApplyResources(this.m_whereUsedFileTreeList, "m_whereUsedFileTreeList");
            this.m_whereUsedFileTreeList.Appearance.SelectedRow.BackColor = System.Drawing.SystemColors.Highlight;
            this.m_whereUsedFileTreeList.Appearance.SelectedRow.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.m_whereUsedFileTreeList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.m_whereUsedFileTreeList.Appearance.SelectedRow.Options.UseForeColor = true;
            this.m_whereUsedFileTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.fileNameTreeListColumn,
            this.statusIconTreeListColumn,
            this.statusTreeListColumn,
            this.lastSaveFullPathTreeListColumn,
            this.isFileScanSuccessful});
            this.m_whereUsedFileTreeList.Name = "m_whereUsedFileTreeList";
            this.m_whereUsedFileTreeList.OptionsMenu.EnableColumnMenu = false;
            this.m_whereUsedFileTreeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.m_whereUsedFileTreeList.OptionsView.ShowHorzLines = false;
            this.m_whereUsedFileTreeList.OptionsView.ShowVertLines = false;
            this.m_whereUsedFileTreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.statusIconRepositoryItemPictureEdit,
            this.unresolvedRepositoryItemHyperLinkEdit});
            this.m_whereUsedFileTreeList.ToolTipController = this.scanResultToolTipController;
            this.m_whereUsedFileTreeList.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.TreeList_GetStateImage);
            this.m_whereUsedFileTreeList.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.TreeList_GetCustomNodeCellEdit);
            // 
            // m_archiveButton
            // 
            resources.ApplyResources(this.m_archiveButton, "m_archiveButton");
            this.m_archiveButton.Name = "m_archiveButton";
            this.scanResultToolTipController.SetSuperTip(this.m_archiveButton, null);
            this.m_archiveButton.UseVisualStyleBackColor = true;
            this.m_archiveButton.Click += new System.EventHandler(this.archiveButton_Click);
            // 
            // m_duplicateLabel
            // 
            resources.ApplyResources(this.m_duplicateLabel, "m_duplicateLabel");
            this.m_duplicateLabel.Name = "m_duplicateLabel";
            this.scanResultToolTipController.SetSuperTip(this.m_duplicateLabel, null);
            // 
            // duplicatePopUpMenu
            // 
            this.duplicatePopUpMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_duplicateContextMenuSelectButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_duplicateContextMenuUnselectButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_duplicateContextMenuSelectAllButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_duplicateContextMenuUnselectAllButton)});
            this.duplicatePopUpMenu.Manager = this.duplicatePopUpManager;
            this.duplicatePopUpMenu.Name = "duplicatePopUpMenu";
            // 
            // m_duplicateContextMenuSelectButton
            // 
            resources.ApplyResources(this.m_duplicateContextMenuSelectButton, "m_duplicateContextMenuSelectButton");
            this.m_duplicateContextMenuSelectButton.Id = 6;
            this.m_duplicateContextMenuSelectButton.Name = "m_duplicateContextMenuSelectButton";
            this.m_duplicateContextMenuSelectButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DuplicateTreeList_ContextMenuSelectButtonClick);
            // 
            // m_duplicateContextMenuUnselectButton
            // 
            resources.ApplyResources(this.m_duplicateContextMenuUnselectButton, "m_duplicateContextMenuUnselectButton");
            this.m_duplicateContextMenuUnselectButton.Id = 7;
            this.m_duplicateContextMenuUnselectButton.Name = "m_duplicateContextMenuUnselectButton";
            this.m_duplicateContextMenuUnselectButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DuplicateTreeList_ContextMenuUnselectButtonClick);
            // 
            // m_duplicateContextMenuSelectAllButton
            // 
            resources.ApplyResources(this.m_duplicateContextMenuSelectAllButton, "m_duplicateContextMenuSelectAllButton");
            this.m_duplicateContextMenuSelectAllButton.Id = 8;
            this.m_duplicateContextMenuSelectAllButton.Name = "m_duplicateContextMenuSelectAllButton";
            this.m_duplicateContextMenuSelectAllButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DuplicateTreeList_ContextMenuSelectAllButtonClick);
            // 
            // m_duplicateContextMenuUnselectAllButton
            // 
            resources.ApplyResources(this.m_duplicateContextMenuUnselectAllButton, "m_duplicateContextMenuUnselectAllButton");
            this.m_duplicateContextMenuUnselectAllButton.Id = 9;
            this.m_duplicateContextMenuUnselectAllButton.Name = "m_duplicateContextMenuUnselectAllButton";
            this.m_duplicateContextMenuUnselectAllButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DuplicateTreeList_ContextMenuUnselectAllButtonClick);
            // 
            // duplicatePopUpManager
            // 
            this.duplicatePopUpManager.DockingEnabled = false;
            this.duplicatePopUpManager.Form = this;
            this.duplicatePopUpManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_duplicateContextMenuSelectButton,
            this.m_duplicateContextMenuUnselectButton,
            this.m_duplicateContextMenuSelectAllButton,
            this.m_duplicateContextMenuUnselectAllButton});
            this.duplicatePopUpManager.MaxItemId = 10;
            // 
            // FileDependenciesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_duplicateLabel);
            this.Controls.Add(this.m_archiveButton);
            this.Controls.Add(this.m_tabControl);
            this.Name = "FileDependenciesControl";
            this.scanResultToolTipController.SetSuperTip(this, null);
            this.m_tabControl.ResumeLayout(false);
            this.tabDependencies.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_fileDependenciesTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusIconRepositoryItemPictureEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unresolvedRepositoryItemHyperLinkEdit)).EndInit();
            this.tabDuplicate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_duplicateFileTreeList)).EndInit();
            this.tabWhereUsed.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_whereUsedFileTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.duplicatePopUpMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.duplicatePopUpManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private DevExpress.Utils.ToolTipController scanResultToolTipController;
        private System.Windows.Forms.TabControl m_tabControl;
        private System.Windows.Forms.TabPage tabDependencies;
        /// <summary>
        /// A TreeListEx, which the expand handlers cast their sender to before calling BeginUpdate
        /// and EndUpdate.
        /// </summary>
        private BulkUpload.TreeListEx m_fileDependenciesTreeList;
        /// <summary>
        /// This column object, like the icon, path and highlight columns, is added to both
        /// dependency trees by the designer, so VirtualTreeGetCellValue can compare columns by
        /// reference for either tree.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn fileNameTreeListColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn statusIconTreeListColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit statusIconRepositoryItemPictureEdit;
        /// <summary>
        /// Used only in the where-used tree, where it shows parent scan status.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn statusTreeListColumn;
        /// <summary>
        /// Used only in the dependency tree. Its filter popup is a checked list, and
        /// UpdateFilterState parses its FilterCriteria.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn dependencyStatusTreeListColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn lastSaveFullPathTreeListColumn;
        /// <summary>
        /// Its field is HighlightBackgroundColumn. VirtualTreeGetCellValue fills it with true for
        /// files in the DataCenter's ConifyConflictFileList, except at the root.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn isFileScanSuccessful;
        /// <summary>
        /// Assigned per cell by TreeList_GetCustomNodeCellEdit to Status cells whose scan or
        /// dependency failed.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit unresolvedRepositoryItemHyperLinkEdit;
        private System.Windows.Forms.TabPage tabDuplicate;
        private BulkUpload.TreeListEx m_duplicateFileTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn FileLocation;
        private DevExpress.XtraTreeList.Columns.TreeListColumn FileSize;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CreationTime;
        private DevExpress.XtraTreeList.Columns.TreeListColumn LastWriteTime;
        /// <summary>
        /// The duplicate tree's status column, written again by ArchiveCommand_OnCompleted after
        /// each archive run.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn Status;
        /// <summary>
        /// Hosts the four items of duplicatePopUpMenu. ShowUpDuplicateContextMenu sets each item's
        /// Enabled state before the menu opens.
        /// </summary>
        private DevExpress.XtraBars.BarManager duplicatePopUpManager;
        private DevExpress.XtraBars.BarButtonItem m_duplicateContextMenuSelectButton;
        private DevExpress.XtraBars.BarButtonItem m_duplicateContextMenuUnselectButton;
        private DevExpress.XtraBars.BarButtonItem m_duplicateContextMenuSelectAllButton;
        private DevExpress.XtraBars.BarButtonItem m_duplicateContextMenuUnselectAllButton;
        private System.Windows.Forms.Label m_duplicateLabel;
        /// <summary>
        /// Shown only with the duplicate tab and enabled only while at least one duplicate is
        /// marked.
        /// </summary>
        private System.Windows.Forms.Button m_archiveButton;
        private DevExpress.XtraBars.PopupMenu duplicatePopUpMenu;
        private System.Windows.Forms.TabPage tabWhereUsed;
        /// <summary>
        /// Fed by GetDependencyParentNodes, so expanding a node lists the files that reference it.
        /// </summary>
        private BulkUpload.TreeListEx m_whereUsedFileTreeList;

        #endregion

    }
}
