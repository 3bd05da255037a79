/*
 * Presents the pending download and remove actions of a workspace sync as a wizard page and runs
 * the sync when the wizard's Next (Finish) button is pressed. The same file entries appear both as
 * a grouped tree and as a flat grid. Populate reads the view model's files, wraps each in a
 * FileActionWrapper and hangs it under a node for its action type; remove types also share one
 * extra root node. The grid gets the same wrapper list. Checking in either view funnels into
 * SetCheckedNode, which asks the view model to change participation, reloads wrapper states,
 * recomputes parent tri-states and counters, and repopulates when needed. The node dictionaries
 * and counters are rebuilt on every Populate, and Init must run Populate before
 * InitFileTypeImageList, which reads the wrappers Populate registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Path = System.IO.Path;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces;
using Autodesk.DataManagement.Client.Framework.Vault.Internal;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.WorkspaceSync;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using ExplorerApp = Connectivity.Explorer.Framework.ExplorerApp;
using VaultBase = Connectivity.Application.VaultBase;
using FileVersion = Connectivity.Services.Document.FileVersion;
using ActionType = Connectivity.Explorer.WorkspaceSync.ViewModel.ActionType;
using File = Connectivity.Explorer.WorkspaceSync.ViewModel.File;
using ShowButtonModeEnum = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;

namespace Connectivity.Explorer.WorkspaceSyncGUI
{
    /// <summary>
    /// As a wizard page it answers the wizard's Next and Back callbacks; both views display the
    /// same FileActionWrapper objects, so a change made through one view is seen by the other after
    /// a refresh.
    /// </summary>
    public class WorkSpaceSyncSyncActionsControl : System.Windows.Forms.UserControl, ThemedWizardDialog.IPage
    {
        /// <summary>
        /// Set only by the constructor that takes a wizard; the parameterless constructor leaves it
        /// null, and the Load handler reads it only outside design mode.
        /// </summary>
        private ThemedWizardDialog m_wizard;
        /// <summary>
        /// One tree node per displayed action type, used to attach each file node under its action
        /// group; cleared at the start of every Populate.
        /// </summary>
        private Dictionary<ActionType, TreeListNode> m_hashActionToNode = new Dictionary<ActionType, TreeListNode>();
        /// <summary>
        /// Maps each file wrapper to its tree node so a grid row, which holds the same wrapper
        /// object, can find its node. FileActionWrapper does not override equality, so lookups are
        /// by reference, and only file wrappers are ever added as keys.
        /// </summary>
        private Dictionary<FileActionWrapper, TreeListNode> m_hashWrapperToNode = new Dictionary<FileActionWrapper, TreeListNode>();
        /// <summary>
        /// Per action type, the wrappers currently counted in the download and remove totals; a
        /// wrapper is counted when it enters its list and uncounted only when it leaves, so it is
        /// never counted twice.
        /// </summary>
        private Dictionary<ActionType, List<FileActionWrapper>> m_hashActionsToCheckedFiles = new Dictionary<ActionType, List<FileActionWrapper>>();
        /// <summary>
        /// Bold variant of the icon title font, created once in the constructor and used for the
        /// welcome label.
        /// </summary>
        private Font m_boldFont;
        /// <summary>
        /// Replaced wholesale when the settings dialog produces a new view model, after which
        /// Populate rebuilds both views from it.
        /// </summary>
        private ViewModel m_viewModel;
        /// <summary>
        /// Images keyed by file extension, file classification name or action type name; rebuilt by
        /// InitFileTypeImageList after each Populate that can bring new file types.
        /// </summary>
        private FileTypeImageList m_fileTypeImageList;
        /// <summary>
        /// Holds just two images, keyed by bool.TrueString and bool.FalseString, matching the
        /// strings FileActionWrapper.VaultStatusModifier returns.
        /// </summary>
        private FileTypeImageList m_vaultStatusModifierImageList;
        /// <summary>
        /// Shared parent for every remove-type action group, created lazily on the first remove
        /// file Populate meets; stays null when there are none.
        /// </summary>
        private TreeListNode m_removeNode;

        /// <summary>
        /// Running totals shown in m_actionCountLabel, kept by UpdateCheckedNodesCount and reset to
        /// zero at the start of each Populate.
        /// </summary>
        private int m_removedFilesNum;
        private int m_downloadedFilesNum;

        /// <summary>
        /// Sets up appearance only; the wizard and view model come from the other constructor,
        /// which chains to this one.
        /// </summary>
        public WorkSpaceSyncSyncActionsControl()
        {
            InitializeComponent();

            // This handler runs alongside OnTreeListMouseUp, which InitializeComponent also
            // attaches to MouseUp.
            m_treeList.MouseUp += new MouseEventHandler(TreeContextMenuUtils.ShowGenericTreeContextMenu);

            m_radioButtonTreeView.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.TreeViewImage);
            m_radioButtonListView.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.ListViewImage);
			m_settingButton.Image = WorkspaceSyncImages.GetImage(WorkspaceSyncImages.ImageIds16.AdminOptionsImage);

			// Under a non-default theme the four check-state images are replaced in the same
			// order, because OnTreeListGetSelectImage picks them purely by index 0 to 3.
			if (!Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.IsDefault)
            {
                m_nodeCheckImageList.Images.Clear();
                m_nodeCheckImageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.CheckBoxData));
                m_nodeCheckImageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.CheckBoxDataChecked));
                m_nodeCheckImageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.CheckBoxDataUnchecked));
                m_nodeCheckImageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.CheckBoxDataLocked));
            }

            Font family = Connectivity.Common.SystemFonts.IconTitleFont;
            // The derived font keeps every style bit of the icon title font and adds bold.
            m_boldFont = FontUtils.CreateDerivativeFont(family, family.Style | FontStyle.Bold);
            m_welcomeLabel.Font = m_boldFont;
        }

        /// <summary>
        /// The wizard's DataModel is read with an as-cast, so m_viewModel is null if the model is
        /// not a ViewModel.
        /// </summary>
        public WorkSpaceSyncSyncActionsControl(ThemedWizardDialog wizard)
            : this()
        {
            m_wizard = wizard;
            m_viewModel = wizard.DataModel as ViewModel;
            // Cancel saves the identity cache with false, while a completed Finish saves it with
            // true.
            m_wizard.CancelButtonEvent += new EventHandler(this.m_wizard_CancelButtonEvent);
        }

        #region IPage Members

        /// <summary>
        /// Runs the whole sync on Finish. It persists the current settings, runs a single
        /// SynchronizeAction through a modal progress dialog, then turns the wizard into a
        /// close-only page and saves the identity cache.
        /// </summary>
        public bool OnNextButtonPressed(ThemedWizardDialog wizard)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("WorkSpaceSyncWizard_FinishButtonClicked");

            PersistedSettings settings = new PersistedSettings(m_viewModel.WorkspaceSyncSettings);
            settings.Save();

            // Create a master data object.
            WorkspaceSyncData info = new WorkspaceSyncData();
            info.ViewModel = m_viewModel;
            info.actions = new List<IViewModelAction>();
            // The list holds exactly one action; the view model's DeleteFolders flag is passed
            // through to it.
            SynchronizeAction action = new SynchronizeAction(ConnectionManager.Instance.Connection, true, m_viewModel.DeleteFolders);
            info.actions.Add(action);

            // A single indeterminate step, so the dialog shows activity rather than a percentage
            // while the files are processed.
            List<StepInformation> steps = new List<StepInformation>(1);
            steps.Add(new StepInformation(Resource.RefreshLocalProgressLabel, StepInformation.StepType.Indeterminate));
            // ShowDialog is modal, so everything after this block runs only once the dialog has
            // closed; the using block then disposes the dialog.
            using (MultiStepProgressForm progressBar = new MultiStepProgressForm(steps, Resource.ProgressDialogTitle, string.Empty, string.Empty))
            {
                info.ProgressBarReporter = progressBar;

                progressBar.Text1 = Resource.DownloadDeleteProgressText;
                // Starts the per-file counter text at zero of zero.
                progressBar.Text2 = string.Format(Resource.FilesIncrementProgressText, 0, 0);

                // The work is done by the static handler on WorkSpaceSyncCommand, which receives
                // the whole WorkspaceSyncData through Argument, including this dialog as its
                // progress reporter.
                progressBar.DoWork += new DoWorkEventHandler(WorkSpaceSyncCommand.m_progressBar_DoWork);
                progressBar.Argument = info;
                progressBar.ShowDialog();
            }

            // After the sync only Cancel stays visible; it is relabelled as a close button and
            // made the accept button, so Enter closes the wizard.
            wizard.BackButtonStyle.Enabled = true;
            wizard.NextButtonStyle.Visible = false;
            wizard.BackButtonStyle.Visible = false;
            wizard.AcceptButton = wizard.CancelButton;
            wizard.CancelButtonStyle.Text = Resource.WorkspaceSyncCloseButton;

            m_viewModel.SaveIdentityCache(ConnectionManager.Instance.Connection, true);

            return true;
        }

        /// <summary>
        /// Back needs no cleanup here and is always allowed.
        /// </summary>
        public bool OnBackButtonPressed(ThemedWizardDialog wizard)
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Order matters: Populate must fill m_hashWrapperToNode before InitFileTypeImageList
        /// registers an image for each file type found there.
        /// </summary>
        private void Init()
        {
            Populate();

            InitVaultStatusImageList();

            InitFileTypeImageList();

            InitVaultStatusModifierImageList();

            SetFont();
        }

        private void SetFont()
        {
            Font prFont = Connectivity.Common.SystemFonts.IconTitleFont;
            
            foreach (AppearanceObject appearance in this.m_treeList.Appearance)
            {
                appearance.Font = prFont;
            }
        }

        /// <summary>
        /// Cell values are given in column order, name then local path. The wrapper stored in Tag
        /// is what every draw, image and check handler reads back from a node.
        /// </summary>
        private TreeListNode AddNode(FileActionWrapper wrapper, TreeListNode parent)
        {
            TreeListNode node = m_treeList.AppendNode(new object[] { wrapper.Name, wrapper.LocalPath }, parent);
            node.Tag = wrapper;
            return node;
        }

        /// <summary>
        /// Records tree selection and focus as string keys that survive ClearNodes: file nodes by
        /// full path, group nodes by display name. For example, an action group is keyed by its
        /// localized action text and the remove root by the remove resource string.
        /// </summary>
        private void GetTreeViewSelection(List<string> preSelection, ref string preFocuse)
        {
            // Save TreeList selection, as this will be lost when populated
            foreach (TreeListNode node in this.m_treeList.Selection)
            {
                if (node.Tag != null)
                {
                    FileActionWrapper wrapper = node.Tag as FileActionWrapper;
                    string nodeToSelect = wrapper.File == null ? wrapper.Name : wrapper.File.FileInfo.FullName;

                    preSelection.Add(nodeToSelect);
                }
            }

            // Save TreeList focus, as this will be lost when populated
            if (this.m_treeList.FocusedNode != null)
            {
                // Every node is created through AddNode with a wrapper in Tag, so the focused node
                // always yields one here.
                FileActionWrapper wrapper = this.m_treeList.FocusedNode.Tag as FileActionWrapper;
                preFocuse = wrapper.File == null ? wrapper.Name : wrapper.File.FileInfo.FullName;
            }
        }
        
        /// <summary>
        /// Keys grid rows by full file path only; the grid holds file wrappers exclusively, so the
        /// File check just guards against a null entry.
        /// </summary>
        private void GetGridViewSelection(List<string> preSelectedFiles, ref string preFocusedFile)
        {
            foreach (int rowHandle in this.m_gridView.GetSelectedRows())
            {
                FileActionWrapper wrapper = this.m_gridView.GetRow(rowHandle) as FileActionWrapper;

                if(wrapper.File != null)
                { 
                    preSelectedFiles.Add(wrapper.File.FileInfo.FullName); 
                }
            }

            // With no focused row the lookup yields null, which leaves preFocusedFile empty.
            FileActionWrapper focusedRow = this.m_gridView.GetRow(this.m_gridView.FocusedRowHandle) as FileActionWrapper;
            if (focusedRow != null && focusedRow.File != null)
            {
                preFocusedFile = focusedRow.File.FileInfo.FullName;
            }
        }

        /// <summary>
        /// Records the expansion of nodes that have children, keyed by wrapper name; leaf file
        /// nodes are not recorded. When two groups share a name, only the first one met is kept.
        /// </summary>
        private void GetNodeExpandedState(TreeListNode node, ref Dictionary<string, bool> nodesToExpandedState)
        {
            if (node.HasChildren)
            {
                FileActionWrapper wrapper = node.Tag as FileActionWrapper;
                if (wrapper != null && !nodesToExpandedState.ContainsKey(wrapper.Name))
                {
                    nodesToExpandedState.Add(wrapper.Name, node.Expanded);
                }

                foreach (TreeListNode childNode in node.Nodes)
                {
                    this.GetNodeExpandedState(childNode, ref nodesToExpandedState);
                }
            }
        }

        /// <summary>
        /// Reapplies the saved expansion by name. A group absent from the map, such as an action
        /// type that just appeared, opens expanded by default, while a group the user collapsed
        /// stays collapsed.
        /// </summary>
        private void SetParentNodesExpanded(TreeListNode node, Dictionary<string, bool> nodesToExpandedState)
        {
            if (node.HasChildren)
            {
                FileActionWrapper wrapper = node.Tag as FileActionWrapper;
                if (nodesToExpandedState.ContainsKey(wrapper.Name))
                {
                    node.Expanded = nodesToExpandedState[wrapper.Name];
                }
                else
                {
                    node.Expanded = true;
                }

                foreach (TreeListNode node2 in node.Nodes)
                {
                    this.SetParentNodesExpanded(node2, nodesToExpandedState);
                }
            }
        }
        
        /// <summary>
        /// Rebuilds both views from m_viewModel. It saves expansion, selection and focus as name or
        /// path keys first, then recreates every node, row and counter, and finally restores what
        /// still matches.
        /// </summary>
        private void Populate()
        {
            List<FileActionWrapper> wrappers = new List<FileActionWrapper>();

            Dictionary<string, bool> nodesToExpandedState = new Dictionary<string, bool>();
            // Expansion must be read before ClearNodes destroys the nodes that hold it.
            foreach (TreeListNode node in this.m_treeList.Nodes)
            {
                this.GetNodeExpandedState(node, ref nodesToExpandedState);
            }

            // Save TreeList selection, as this will be lost when populated
            List<TreeListNode> selectedTreeViewNodes = new List<TreeListNode>();
            TreeListNode treeViewFocusedNode = null;
            List<string> treeviewPreSelectedFiles = new List<string>();
            string treeviewPreFocusedFile = String.Empty;
            this.GetTreeViewSelection(treeviewPreSelectedFiles, ref treeviewPreFocusedFile);            

            // Save ListView selection, as this will be lost when populated
            List<int> gridViewSelectedRows = new List<int>();
            int gridViewRowToFocus = -1;
            List<string> gridviewPreSelectedFiles = new List<string>();
            string gridviewPreFocusedFile = String.Empty;
            this.GetGridViewSelection(gridviewPreSelectedFiles, ref gridviewPreFocusedFile);

            // All shared state is reset together; the counters are rebuilt by the
            // UpdateCheckedNodesCount calls in the loop below.
            m_treeList.ClearNodes();
            m_hashActionToNode.Clear();
            m_hashWrapperToNode.Clear();
            m_hashActionsToCheckedFiles.Clear();
            m_removeNode = null;

            m_removedFilesNum = 0;
            m_downloadedFilesNum = 0;

            // i counts only displayed files, so it equals the wrapper's index in the list that
            // becomes the grid's data source; the saved grid selection is matched by that index.
            int i = 0;
            foreach (File file in m_viewModel.GetFiles())
            {
                ActionType actionType = file.Action;

                // Do not display certain action types.
                if (this.IsDownloadAction(actionType) || this.IsRemoveAction(actionType))
                {
                    // The first file of each action type creates that type's group node; later
                    // files of the same type reuse it.
                    if (!m_hashActionToNode.ContainsKey(actionType))
                    {
                        TreeListNode parentNode = null;
                        // Remove-type groups nest under the shared remove root; download groups
                        // keep a null parent and sit at the top level.
                        if (IsRemoveAction(file.Action))
                        {
                            if(m_removeNode == null)
                            {
                                m_removeNode = AddNode(new FileActionWrapper(Resource.ActionRemove), null);
                            }
                            parentNode = m_removeNode;
                            // The remove root is matched by its resource text, the same key
                            // GetTreeViewSelection records for it.
                            if (treeviewPreSelectedFiles.Contains(Resource.ActionRemove))
                            {
                                selectedTreeViewNodes.Add(m_removeNode);
                            }
                            if (treeviewPreFocusedFile.CompareTo(Resource.ActionRemove) == 0)
                            {
                                treeViewFocusedNode = m_removeNode;
                            }
                        }

                        // An action wrapper's Name is its localized action text, which also serves
                        // as its selection and expansion key.
                        FileActionWrapper wrapper = new FileActionWrapper(actionType);
                        TreeListNode node = AddNode(wrapper, parentNode);
                        m_hashActionToNode.Add(actionType, node);

                        if (treeviewPreSelectedFiles.Contains(wrapper.Name))
                        {
                            selectedTreeViewNodes.Add(node);
                        }
                        if (treeviewPreFocusedFile.CompareTo(wrapper.Name) == 0)
                        {
                            treeViewFocusedNode = node;
                        }
                    }

                    FileActionWrapper childWrapper = new FileActionWrapper(file);
                    // Must set IdentityCache before check status of the file
                    childWrapper.SetLocalFileIdentityCache(m_viewModel.IdentityCache);
                    TreeListNode childNode = AddNode(childWrapper, m_hashActionToNode[actionType]);
                    m_hashWrapperToNode.Add(childWrapper, childNode);
                    // A locked file is shown unchecked even when the view model includes it; the
                    // Checked setter changes only the wrapper, not the file's IncludeInSync.
                    if (childWrapper.Checked && file.Locked)
                        childWrapper.Checked = false;    
                    wrappers.Add(childWrapper);

                    // Uses the same full-path key that GetTreeViewSelection and
                    // GetGridViewSelection recorded.
                    string childFilePath = childWrapper.File.FileInfo.FullName;
                    if (treeviewPreSelectedFiles.Contains(childFilePath))
                    {
                        selectedTreeViewNodes.Add(childNode);
                    }
                    if (treeviewPreFocusedFile.CompareTo(childFilePath) == 0)
                    {
                        treeViewFocusedNode = childNode;
                    }

                    if (gridviewPreSelectedFiles.Contains(childFilePath))
                    {
                        gridViewSelectedRows.Add(i);
                    }
                    if (gridviewPreFocusedFile.CompareTo(childFilePath) == 0)
                    {
                        gridViewRowToFocus = i;
                    }
                    i++;

                    // Update checked state of parent node
                    this.SetCheckedParentNodes(this.m_hashWrapperToNode[childWrapper], childWrapper.CheckState);

                    // Passing true means this call can only add to the counters, which start from
                    // zero in this pass.
                    this.UpdateCheckedNodesCount(childWrapper, true);
                }
            }

            // Grid columns bind to the wrapper properties named in their FieldName, so grid and
            // tree show the same objects.
            m_gridControl.DataSource = wrappers;

            // Any focus or selection left after rebinding is cleared, so only the saved state is
            // applied below.
            this.m_gridView.FocusedRowHandle = -1;
            this.m_gridView.ClearSelection();

            this.m_treeList.Selection.Remove(this.m_treeList.FocusedNode);
            this.m_treeList.FocusedNode = null;            

            // An empty map means there was no earlier tree, as on the first Populate, so
            // everything is expanded.
            if (nodesToExpandedState.Count > 0)
            {
                foreach (TreeListNode node in this.m_treeList.Nodes)
                {
                    this.SetParentNodesExpanded(node, nodesToExpandedState);
                }
            }
            else
            {
                this.m_treeList.ExpandAll();
            }

            // Restore ListView selection that was lost after populate
            foreach (int rowHandle in gridViewSelectedRows)
            {
                // Saved list indexes are turned into row handles with GetRowHandle before
                // selecting; an index of -1 gives no valid handle.
                this.m_gridView.SelectRow(this.m_gridView.GetRowHandle(rowHandle));
            }
            this.m_gridView.FocusedRowHandle = this.m_gridView.GetRowHandle(gridViewRowToFocus);

            // Restore TreeList selection that was lost after populate
            this.m_treeList.Selection.Add(selectedTreeViewNodes);
            // A null focused node, meaning nothing matched, leaves the tree without focus.
            this.m_treeList.SetFocusedNode(treeViewFocusedNode);

            // The resource text receives the removed count first and the downloaded count second.
            m_actionCountLabel.Text = string.Format(Resource.ActionCountLabelText, this.m_removedFilesNum, this.m_downloadedFilesNum);
        }

        /// <summary>
        /// Shared by the tree and grid draw handlers. Checked-out files take the text style
        /// registered for their checkout state, and the LocalPath column gets path-style ellipsis
        /// trimming.
        /// </summary>
        private void CustomeDrawNodeCell(FileActionWrapper wrapper, AppearanceObject appearance, string fieldName, bool allowTextColoring)
        {
            if (wrapper != null && wrapper.File != null)
            {
                if (wrapper.File.VaultFile != null && wrapper.File.VaultFile.CheckedOut)
                {
                    _ = VaultExplorerAppBase.Instance;
                    // When not connected the id stays 0, so a checkout is styled as another user's
                    // unless its user id is also 0.
                    long currentUserId = 0;
                    if (ConnectionManager.Instance.Connection != null && ConnectionManager.Instance.Connection.IsConnected)
                        currentUserId = ConnectionManager.Instance.Connection.UserID;

                    System.Collections.Generic.Dictionary<FileStatus, FileStatusTextStyle> dictionary = CommonApp.Instance.Services.Get<System.Collections.Generic.Dictionary<FileStatus, FileStatusTextStyle>>();
                    if (dictionary != null)
                    {
                        // The lookup key sets only the checkout state; every other field keeps the
                        // default of a new FileStatus.
                        FileStatus fileStatus = new FileStatus();
                        if (wrapper.File.VaultFile.CheckedOutUserId == currentUserId)
                            fileStatus.CheckoutState = FileStatus.CheckoutStateEnum.CheckedOut_User;
                        else
                            fileStatus.CheckoutState = FileStatus.CheckoutStateEnum.CheckedOut_OtherUser;

                        FileStatusTextStyle fileStatusTextStyle = null;
                        if (dictionary.TryGetValue(fileStatus, out fileStatusTextStyle))
                        {
                            // Callers pass false for selected rows, so a selected row keeps its
                            // selection text color while still getting the font style.
                            if (allowTextColoring)
                            {
                                if (fileStatusTextStyle.TextColor != null)
                                {
                                    appearance.ForeColor = fileStatusTextStyle.TextColor.Value;
                                }
                            }

                            // Each style flag is optional and applies only when present and true;
                            // for example, bold true with italic unset gives a bold font.
                            FontStyle style = FontStyle.Regular;
                            if (fileStatusTextStyle.BoldText != null)
                            {
                                if (fileStatusTextStyle.BoldText.Value)
                                {
                                    style |= FontStyle.Bold;
                                }
                            }
                            if (fileStatusTextStyle.ItalicText != null)
                            {
                                if (fileStatusTextStyle.ItalicText.Value)
                                {
                                    style |= FontStyle.Italic;
                                }
                            }
                            if (fileStatusTextStyle.UnderlineText != null)
                            {
                                if (fileStatusTextStyle.UnderlineText.Value)
                                {
                                    style |= FontStyle.Underline;
                                }
                            }
                            if (fileStatusTextStyle.StrikeoutText != null)
                            {
                                if (fileStatusTextStyle.StrikeoutText.Value)
                                {
                                    style |= FontStyle.Strikeout;
                                }
                            }
                            appearance.Font = FontUtils.CreateDerivativeFont(appearance.GetFont(), style);
                        }
                    }

                }

                // EllipsisPath trims the middle of the path, so a long local path keeps its drive
                // and last folder visible.
                if (fieldName.CompareTo("LocalPath") == 0)
                {
                    TextOptions textOptions = appearance.TextOptions;
                    if (textOptions.Trimming != Trimming.EllipsisPath)
                    {
                        textOptions.Trimming = Trimming.EllipsisPath;
                    }
                }
            }
        }

        /// <summary>
        /// The VaultStatus column shows the image whose value matches the wrapper's VaultStatus
        /// string. ShowOnlyInEditor keeps the combo button hidden, and the column is not editable
        /// anyway.
        /// </summary>
        private void InitVaultStatusImageList()
        {
            ExplorerImageList images = new ExplorerImageList();
            FileStatusUtilities.FillImageList(images);

            DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox imageComboBox = images.CreateRepositoryItem();
            this.m_gridControl.RepositoryItems.Add(imageComboBox);
            this.m_vaultStatusGridColumn.ColumnEdit = imageComboBox;
            this.m_vaultStatusGridColumn.ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
        }

        /// <summary>
        /// Builds the type icons in three passes: every file type among the current wrappers, then
        /// one generic image for each ActionType name not yet present, then the three
        /// classification images. Group nodes have no file type and are drawn by action name in
        /// OnTreeListGetStateImage.
        /// </summary>
        private void InitFileTypeImageList()
        {
            m_fileTypeImageList = new FileTypeImageList();

            // Only file wrappers are keys of m_hashWrapperToNode, so group wrappers register
            // nothing here.
            foreach (FileActionWrapper wrapper in m_hashWrapperToNode.Keys)
            {
                if (!StringUtils.IsNullOrEmpty(wrapper.FileType))
                {
                    m_fileTypeImageList.CheckTag(wrapper.FileType);
                }
            }

            // Covers every value of the enum, including None, which is the action of the name-only
            // remove root.
            foreach (ActionType action in Enum.GetValues(typeof(ActionType)))
            {
                string actionTypeString = action.ToString();
                if (m_fileTypeImageList.GetIndex(actionTypeString) == -1)
                {
                    m_fileTypeImageList.AddImage(Resource.WorkspaceSync_16, actionTypeString);
                }
            }

            m_fileTypeImageList.AddImage(() => FrameworkImages.GetImage(FrameworkImages.ImageIds16.ImageFile), FileClassification.DesignVisualization.ToString());
            m_fileTypeImageList.AddImage(() => FrameworkImages.GetImage(FrameworkImages.ImageIds16.TextFile), FileClassification.DesignDocument.ToString());
            m_fileTypeImageList.AddImage(() => FrameworkImages.GetImage(FrameworkImages.ImageIds16.InventorFile), FileClassification.DesignRepresentation.ToString());

            // Create an image list. We need to get Images from ExplorerImageList.ImageList for our tree list
            ImageList imageList = new ImageList();
            // Copying the images in order keeps each image's index equal to what
            // m_fileTypeImageList.GetIndex returns, which OnTreeListGetStateImage relies on.
            foreach (System.Drawing.Image image in m_fileTypeImageList.Images)
            {
                imageList.Images.Add(image);
            }
            m_treeList.StateImageList = imageList;

            // Set GridView's file type column repositoryItem 
            DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox imageComboBox = m_fileTypeImageList.CreateRepositoryItem();
            m_gridControl.RepositoryItems.Add(imageComboBox);
            m_fileTypeGridColumn.ColumnEdit = imageComboBox;
            m_fileTypeGridColumn.ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
        }

        /// <summary>
        /// Maps the wrapper's "True" or "False" modifier string directly to an image for the
        /// VaultStatusModifier column.
        /// </summary>
        private void InitVaultStatusModifierImageList()
        {
            m_vaultStatusModifierImageList = new FileTypeImageList();

            m_vaultStatusModifierImageList.AddImage(() => { return FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.VaultStatusEditedLocalFile); }, bool.TrueString);
            m_vaultStatusModifierImageList.AddImage(() => { return FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.CheckmarkSmall); }, bool.FalseString);

            DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox imageComboBox = m_vaultStatusModifierImageList.CreateRepositoryItem();
            this.m_gridControl.RepositoryItems.Add(imageComboBox);
            this.m_vaultStatusModifierGridColumn.ColumnEdit = imageComboBox;
            this.m_vaultStatusModifierGridColumn.ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
        }

        /// <summary>
        /// Updates the number of selected sync actions and checked actions.
        /// </summary>
        /// <param name="node">The node.</param>
        private void UpdateChildCheckedNodeCount(TreeListNode node)
        {
            foreach (TreeListNode childNode in node.Nodes)
            {
                this.UpdateCheckedNodesCount((FileActionWrapper)childNode.Tag, false);
                UpdateChildCheckedNodeCount(childNode);
            }
        }

        /// <summary>
        /// Updates the number of selected sync actions.
        /// </summary>
        private void UpdateCheckedNodesCount(FileActionWrapper wrapper, bool populating)
        {
            // Group wrappers have an empty FileName and are never counted; wrappers whose action
            // is None are skipped as well.
            if (wrapper == null || StringUtils.IsNullOrEmpty(wrapper.FileName) || wrapper.Action == ActionType.None)
                return;

            ActionType action = wrapper.Action;
            string actionString = wrapper.ActionString;
            bool isDownloadAction = this.IsDownloadAction(action);
            bool isRemoveAction = this.IsRemoveAction(action);
            // A fresh list is used when the action has no entry yet; it is stored back at the end.
            List<FileActionWrapper> wrappers = new List<FileActionWrapper>();
            if (m_hashActionsToCheckedFiles.ContainsKey(action))
            {
                wrappers = m_hashActionsToCheckedFiles[action];
            }

            if(wrapper.Checked && !wrappers.Contains(wrapper))
            {
                if (isDownloadAction)
                {
                    this.m_downloadedFilesNum++;
                }
                else if (isRemoveAction)
                {
                    this.m_removedFilesNum++;
                }
                wrappers.Add(wrapper);
            }
            else if(!wrapper.Checked && wrappers.Contains(wrapper) && !populating)
            {
                if (isDownloadAction && this.m_downloadedFilesNum > 0)
                {
                    this.m_downloadedFilesNum--;
                }
                else if (isRemoveAction && this.m_removedFilesNum > 0)
                {
                    this.m_removedFilesNum--;
                }
                wrappers.Remove(wrapper);
            }

            // Saves the files with the current action being checked in the dictionary to avoid unnecessary iteration through all children while switching to Populating mode. 
            if (m_hashActionsToCheckedFiles.ContainsKey(action))
            {
                m_hashActionsToCheckedFiles[action] = wrappers;
            }
            else
            {
                m_hashActionsToCheckedFiles.Add(action, wrappers);
            }
        }
        
        /// <summary>
        /// Determines whether the specified action type is a remove action.
        /// </summary>
        /// <param name="actionType">Type of the action.</param>
        /// <returns>
        /// 	<c>true</c> if the specified action type is a remove action; otherwise, <c>false</c>.
        /// </returns>
        private bool IsRemoveAction(ActionType actionType)
        {
            // These four action types make up the remove group and feed m_removedFilesNum.
            if (actionType == ActionType.RemoveExpiredNonVaulted
                    || actionType == ActionType.RemoveExpiredVaulted
                    || actionType == ActionType.RemoveExpiredVaultedHidden
                    || actionType == ActionType.DeleteRemovedFromVault)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified action type is a download action.
        /// </summary>
        /// <param name="actionType">Type of the action.</param>
        /// <returns>
        /// 	<c>true</c> if the specified action type is a download action; otherwise, <c>false</c>.
        /// </returns>
        private bool IsDownloadAction(ActionType actionType)
        {
            // These two action types feed m_downloadedFilesNum; together with the remove types
            // they are the only actions Populate displays.
            if (actionType == ActionType.DownloadNew || actionType == ActionType.DownloadOverwrite)
            {
                return true;
            }

            return false;
        }

        #region Event Handler

        /// <summary>
        /// Init runs here rather than in a constructor, so the wizard and view model set by the
        /// wizard constructor are available; design-time loading skips it.
        /// </summary>
        private void WorkSpaceSyncSyncActionsControl_Load(object sender, System.EventArgs e)
        {

            if (!base.DesignMode && System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
            {
                m_wizard.BackButtonStyle.Visible = false;
                m_wizard.NextButtonStyle.Enabled = true;
                // This is the last page, so Next is relabelled as Finish and Back is hidden.
                m_wizard.NextButtonStyle.Text = Resource.workspaceSyncWizardNextButtonFinish;
                Init();
            }
        }

        private void m_wizard_CancelButtonEvent(object sender, System.EventArgs e)
        {
            m_viewModel.SaveIdentityCache(ConnectionManager.Instance.Connection, false);
        }

        /// <summary>
        /// The two check buttons share GroupIndex 1, so pressing the list button unchecks this one
        /// and this handler also switches to the grid.
        /// </summary>
        private void m_radioButtonTreeView_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_radioButtonTreeView.Checked)
            {
                this.m_gridControl.Visible = false;
                this.m_treeList.Visible = true;
                // Both views share the same wrapper objects, so the view being shown is refreshed
                // to pick up changes made in the other.
                this.m_treeList.Refresh();
            }
            else
            {
                this.m_treeList.Visible = false;
                this.m_gridControl.Visible = true;
                this.m_gridControl.RefreshDataSource();
            }
        }

        private void OnTreeListCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            FileActionWrapper wrapper = e.Node.Tag as FileActionWrapper;
            // Selected nodes are drawn without status text coloring.
            CustomeDrawNodeCell(wrapper, e.Appearance, e.Column.FieldName, !e.Node.Selected);
        }

        private void OnGridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            FileActionWrapper wrapper = this.m_gridView.GetRow(e.RowHandle) as FileActionWrapper;
            CustomeDrawNodeCell(wrapper, e.Appearance, e.Column.FieldName, !this.m_gridView.IsRowSelected(e.RowHandle));
        }

        /// <summary>
        /// A left click on a row that is already selected opens its editor directly, so the check
        /// box reacts to one click; a click on an unselected row only selects it.
        /// </summary>
        private void OnGridControlMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left && this.m_gridView.IsSizingState)
            {
                return;
            }

            GridHitInfo hitInfo = this.m_gridView.CalcHitInfo(e.Location);
            if (hitInfo.InRow)
            {
                int rowHandle = this.m_gridView.FocusedRowHandle;
                if (!this.m_gridView.IsRowSelected(rowHandle))
                {
                    return;
                }

                FileActionWrapper row = this.m_gridView.GetRow(rowHandle) as FileActionWrapper;
                if (row != null)
                {
                    this.m_gridView.ShowEditorByMouse(null);
                }  
            }
        }

        /// <summary>
        /// Cancels the editor for rows that cannot be excluded. With more than one row selected,
        /// the check toggle is applied to the whole selection at once instead of through the
        /// editor.
        /// </summary>
        private void OnShowingEditor(object sender, CancelEventArgs e)
        {
            FileActionWrapper wrapper = this.m_gridView.GetRow(this.m_gridView.FocusedRowHandle) as FileActionWrapper;
            if (wrapper != null && !wrapper.CanBeExcluded)
            {
                e.Cancel = true;
            }

            if (this.m_gridView.GetSelectedRows().Length > 1)
            {
                this.OnFileCheckedChanged(sender, e);
            }            
        }

        /// <summary>
        /// Trims the column-header menu only. Items are removed from the highest index down, so
        /// each removal leaves the lower indexes still valid.
        /// </summary>
        private void m_gridView_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            if (this.m_gridView.VisibleColumns.Count <= 0)
            {
                return;
            }

            GridHitInfo hitInfo = this.m_gridView.CalcHitInfo(e.Point);
            if (hitInfo.InColumnPanel)
            {
                e.Menu.Items.RemoveAt(6);
                e.Menu.Items.RemoveAt(4);
                e.Menu.Items.RemoveAt(3);
                e.Menu.Items.RemoveAt(2);
            }
        }

        /// <summary>
        /// Non-excludable rows get a fresh disabled, read-only check editor in the Checked column;
        /// all other rows keep m_checkEdit, whose CheckedChanged leads to OnFileCheckedChanged.
        /// </summary>
        private void OnCustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column.FieldName.CompareTo("Checked") == 0)
            {
                RepositoryItemCheckEdit repositoryItemCheckEdit = new RepositoryItemCheckEdit();
                FileActionWrapper row = this.m_gridView.GetRow(e.RowHandle) as FileActionWrapper;
                if (repositoryItemCheckEdit != null && row != null && !row.CanBeExcluded)
                {
                    repositoryItemCheckEdit.Enabled = false;
                    repositoryItemCheckEdit.ReadOnly = true;
                    e.RepositoryItem = repositoryItemCheckEdit;
                }
            }
        }

        /// <summary>
        /// The focused row decides the new state, and every selected row's tree node is passed
        /// along so SetCheckedNode applies that same state to all of them.
        /// </summary>
        private void OnFileCheckedChanged(object sender, System.EventArgs e)
        {
            FileActionWrapper wrapper = m_gridView.GetRow(m_gridView.FocusedRowHandle) as FileActionWrapper;
            
            if(wrapper != null && m_hashWrapperToNode.ContainsKey(wrapper))
            {
                using (new CurrentCursorChanger(Cursors.WaitCursor))
                {
                    ArrayList checkedNodes = new ArrayList();
                    int[] selectedRows = m_gridView.GetSelectedRows();
                    if (selectedRows.Length > 0)
                    {
                        foreach(int rowHandle in selectedRows)
                        {
                            FileActionWrapper row = this.m_gridView.GetRow(rowHandle) as FileActionWrapper;
                            if (row != null && m_hashWrapperToNode.ContainsKey(wrapper))
                            {
                                checkedNodes.Add(m_hashWrapperToNode[row]);
                            }
                        }
                    }
                    SetCheckedNode(m_hashWrapperToNode[wrapper], checkedNodes);
                }
                
                // The wrappers changed outside the grid's editors, so the grid re-reads them.
                m_gridControl.RefreshDataSource();
            }
        }

        /// <summary>
        /// Space toggles the focused node together with the current selection; BeginUpdate and
        /// EndUpdate batch the repaint.
        /// </summary>
        private void OnTreeListKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyData == Keys.Space)
            {
                this.m_treeList.BeginUpdate();
                this.SetCheckedNode(this.m_treeList.FocusedNode, new ArrayList(this.m_treeList.Selection));
                this.m_treeList.EndUpdate();
            }
        }

        /// <summary>
        /// A plain left click on a cell or expand button drops a multi-selection, so a later toggle
        /// affects only the clicked node. A click on the state image keeps the selection, so the
        /// whole selection toggles.
        /// </summary>
        private void OnTreeListMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TreeListHitInfo hitInfo = m_treeList.CalcHitInfo(new Point(e.X, e.Y));
            if (e.Button == MouseButtons.Left && ModifierKeys != Keys.Control)
            {
                if (this.m_treeList.Selection.Count > 1
                    && (hitInfo.HitInfoType == HitInfoType.Cell || hitInfo.HitInfoType == HitInfoType.Button))
                {
                    this.m_treeList.Selection.Clear();
                }
            }
        }

        /// <summary>
        /// Toggling happens only when the left button is released over a node's state image;
        /// SetCheckedNode always includes the clicked node even if it is not selected.
        /// </summary>
        private void OnTreeListMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.m_treeList.BeginUpdate();
                TreeListHitInfo hitInfo = m_treeList.CalcHitInfo(new Point(e.X, e.Y));
                if (hitInfo.HitInfoType == HitInfoType.StateImage)
                {
                    this.SetCheckedNode(hitInfo.Node, new ArrayList(this.m_treeList.Selection));
                }
                this.m_treeList.EndUpdate();
            }
        }

        private void m_treeList_PopupMenuShowing(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e)
        {
            if (this.m_treeList.VisibleColumns.Count <= 0)
            {
                return;
            }

            TreeListHitInfo hitInfo = this.m_treeList.CalcHitInfo(e.Point);
            if (hitInfo.HitInfoType == HitInfoType.ColumnButton)
            {
                // Only the column-button menu is trimmed, by one item.
                e.Menu.Items.RemoveAt(2);
            }
        }

        private void OnTreeListGetStateImage(object sender, GetStateImageEventArgs e)
        {
            FileActionWrapper wrapper = e.Node.Tag as FileActionWrapper;
            if (wrapper != null)
            {
                // Group wrappers have no file type and fall back to their action name, which
                // InitFileTypeImageList registered; the remove root has action None and so uses
                // the image registered for "None".
                string fileType = StringUtils.IsNullOrEmpty(wrapper.FileType) ? wrapper.Action.ToString() : wrapper.FileType;
                e.NodeImageIndex = m_fileTypeImageList.GetIndex(fileType);
            }
        }

        /// <summary>
        /// Maps the check state to m_nodeCheckImageList: 0 for unchecked, 1 for checked, 3 for
        /// checked but not excludable, and 2 for indeterminate.
        /// </summary>
        private void OnTreeListGetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            CheckState state = this.GetCheckState(e.Node.Tag);
            if (state == CheckState.Unchecked)
            {
                e.NodeImageIndex = 0;
            }
            else if (state == CheckState.Checked)
            {
                FileActionWrapper wrapper = e.Node.Tag as FileActionWrapper;
                if (wrapper != null && !wrapper.CanBeExcluded)
                {
                    e.NodeImageIndex = 3;
                }
                else
                {
                    e.NodeImageIndex = 1;
                }
            }
            else
            {
                e.NodeImageIndex = 2;
            }
        }

        /// <summary>
        /// On OK, builds a fresh view model from the edited settings and prepares it. Only if
        /// preparation succeeds are the settings persisted and the model swapped into this page and
        /// the wizard; otherwise the current model stays.
        /// </summary>
        private void OnSettingButtonClick(object sender, System.EventArgs e)
        {
            using (WorkspaceSyncSettingsForm form = new WorkspaceSyncSettingsForm())
            {
                form.SettingsDataModel = new WorkspaceSyncSettingsForm.SettingsWrapper(m_viewModel.WorkspaceSyncSettings);
                form.DataModel = m_viewModel;
                form.ShowDialog();
                if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    ViewModel viewModel = new ViewModel(HiddenFilesVisibility.Setting, VaultUtils.CommandMultiSiteSyncProvider);
                    viewModel.WorkspaceSyncSettings = new ViewModel.Settings(form.SettingsDataModel.OriginalViewModel);

                    if (WorkSpaceSyncCommand.PrepareViewModel(viewModel))
                    {
                        using (new CurrentCursorChanger(Cursors.WaitCursor))
                        {
                            PersistedSettings settings = new PersistedSettings(viewModel.WorkspaceSyncSettings);
                            settings.Save();

                            // The model must be swapped before Populate reads it, and
                            // InitFileTypeImageList runs after Populate so it sees the new
                            // wrappers.
                            m_viewModel = viewModel;
                            m_wizard.DataModel = viewModel;
                            Populate();
                            InitFileTypeImageList();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shortens the LocalPath tooltip in either view. A path longer than 60 characters becomes
        /// "..." plus its last 57 characters, 60 in total; a 75-character path loses its first 18
        /// characters. Shorter paths keep the default tooltip.
        /// </summary>
        private void OnToolTipControllerBeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
            bool isColumnCellToolTipInfo = false;
            FileActionWrapper wrapper = null;

            if (e.SelectedControl != null && e.SelectedControl == this.m_gridControl)
            {
                CellToolTipInfo info = e.SelectedObject as CellToolTipInfo;
                if (info != null)
                {
                    wrapper = this.m_gridView.GetRow(info.RowHandle) as FileActionWrapper;
                    isColumnCellToolTipInfo = info.Column.FieldName.CompareTo("LocalPath") == 0;
                }
            }
            else if (e.SelectedControl != null && e.SelectedControl == this.m_treeList)
            {
                TreeListCellToolTipInfo info = e.SelectedObject as TreeListCellToolTipInfo;
                if (info != null)
                {
                    wrapper = info.Node.Tag as FileActionWrapper;
                    isColumnCellToolTipInfo = info.Column.FieldName.CompareTo("LocalPath") == 0;
                }
            }

            if (isColumnCellToolTipInfo && wrapper != null && wrapper.File != null)
            {
                string path = wrapper.LocalPath;
                if (path.Length > 60)
                {
                    e.ToolTip = "..." + path.Substring(path.Length - 57);
                }
            }
        }

        /// <summary>
        /// Supplies grid tooltips only. A VaultStatus cell shows the description of the combo item
        /// matching the row's status string, or the unknown-status description if none matches. A
        /// VaultStatusModifier cell gets a tooltip only when the local file is edited.
        /// </summary>
        private void OnToolTipControllerGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            GridHitInfo hitInfo = this.m_gridView.CalcHitInfo(e.ControlMousePosition);
            if (hitInfo != null && hitInfo.InRow && hitInfo.Column != null)
            {
                FileActionWrapper wrapper = this.m_gridView.GetRow(hitInfo.RowHandle) as FileActionWrapper;
                if (hitInfo.Column.FieldName.CompareTo("VaultStatus") == 0)
                {
                    RepositoryItemImageComboBox imageComboBox = hitInfo.Column.ColumnEdit as RepositoryItemImageComboBox;
                    if (imageComboBox != null && wrapper != null && wrapper.File != null)
                    {
                        ImageComboBoxItem item = imageComboBox.Items.GetItem(wrapper.VaultStatus);
                        string tooltipText = string.Empty;
                        if (item != null)
                        {
                            tooltipText = item.Description;
                        }
                        else
                        {
                            tooltipText = FileStatusUtilities.UnknownFileStatusImageStyle.Description;
                        }

                        // The "Cell" key ties the tooltip to this row and column.
                        e.Info = new ToolTipControlInfo(new CellToolTipInfo(hitInfo.RowHandle, hitInfo.Column, "Cell"), tooltipText);
                    }
                }
                else if (hitInfo.Column.FieldName.CompareTo("VaultStatusModifier") == 0 && hitInfo.Column.ColumnEdit is RepositoryItemImageComboBox && wrapper != null && wrapper.File != null && wrapper.VaultStatusModifier == bool.TrueString)
                {
                    e.Info = new ToolTipControlInfo(new CellToolTipInfo(hitInfo.RowHandle, hitInfo.Column, "Cell"), Resource.propDefVaultStatusModifier_LocalFileModified);
                }
            }
        }

        #endregion

        /// <summary>
        /// A non-excludable, unlocked wrapper always reports Checked regardless of its stored
        /// state; a locked one reports its stored state, which Populate set to unchecked. Anything
        /// that is not a wrapper reports Unchecked.
        /// </summary>
        private CheckState GetCheckState(object obj)
        {
            FileActionWrapper wrapper = obj as FileActionWrapper;
            if (wrapper != null)
            {
                if (!wrapper.CanBeExcluded && !wrapper.Locked)
                {
                    return CheckState.Checked;
                }

                return wrapper.CheckState;
            }

            return CheckState.Unchecked;
        }

        /// <summary>
        /// Handed to ChangeParticipationAction, which calls it with a message to show to the user.
        /// </summary>
        private void LockedFileParticipationChangeWarning(string message)
        {
            Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(message, Resource.WorkspaceSyncRestrictionsTitle, ButtonConfiguration.Ok);
        }

        /// <summary>
        /// Toggles a node and the given selection to one shared target state. Checked or
        /// indeterminate becomes unchecked, anything else becomes checked; for example, a group
        /// with two of three children checked is indeterminate, so a click unchecks all of them.
        /// The view model decides which files actually change, and the display follows what it
        /// accepted.
        /// </summary>
        private void SetCheckedNode(TreeListNode node, ArrayList selectedNodes)
        {
            FileActionWrapper rowTag = node.Tag as FileActionWrapper;
            CheckState checkState = this.GetCheckState(node.Tag);

            if (checkState == CheckState.Indeterminate || checkState == CheckState.Checked)
            {
                checkState = CheckState.Unchecked;
            }
            else
            {
                checkState = CheckState.Checked;
            }

            List<FileActionWrapper> affectedFileActionWrappers = new List<FileActionWrapper>();

            // The clicked node is always included, even when it is not part of the selection.
            if (!selectedNodes.Contains(node))
            {
                selectedNodes.Add(node);
            }

            foreach (TreeListNode currentNode in selectedNodes)
            {
                this.SetCheckedNodeState(currentNode, checkState, affectedFileActionWrappers);
            }

            // Group wrappers have no file and are left out; only real files go to the
            // participation change.
            List<File> limitedToFiles = new List<File>(affectedFileActionWrappers.Count);

            foreach (FileActionWrapper wrapper in affectedFileActionWrappers)
            {
                if (wrapper.File != null)
                {
                    limitedToFiles.Add(wrapper.File);
                }
            }

            ChangeParticipationAction changeParticipationAction
                = new ChangeParticipationAction(
                    checkState == CheckState.Checked,
                    limitedToFiles,
                    LockedFileParticipationChangeWarning);

            changeParticipationAction.Execute(m_viewModel);
            // Read before the wrappers are refreshed, so Populate can run last, after the counts
            // and label are updated.
            bool repopulateRequired = changeParticipationAction.RepopulateRequired;

            List<TreeListNode> nodesToReevaluate = new List<TreeListNode>();

            foreach (FileActionWrapper wrapper in affectedFileActionWrappers)
            {
                // The state is reread from the file's IncludeInSync, so the wrapper shows what the
                // view model accepted rather than what was requested; a file the action left
                // excluded stays unchecked.
                wrapper.UpdateCheckState();

                UpdateCheckedNodesCount(wrapper, false);

                // Only file wrappers reach this list, because SetCheckedNodeState sets a group's
                // state before comparing it, so the lookup always finds a node.
                TreeListNode wrapperParent = this.m_hashWrapperToNode[wrapper].ParentNode;
                if (wrapperParent != null)
                {
                    // A focused or selected parent was already set directly by
                    // SetCheckedNodeState, so only other parents are recomputed from this child.
                    if (!wrapper.Locked && !wrapperParent.Focused && !wrapperParent.Selected)
                    {                        
                        this.SetCheckedParentNodes(this.m_hashWrapperToNode[wrapper], wrapper.CheckState);
                    }

                    if (wrapperParent.Focused || wrapperParent.Selected)
                    {
                        if (wrapper.Locked || !wrapper.CanBeExcluded)
                        {
                            if (!nodesToReevaluate.Contains(wrapperParent))
                            {
                                nodesToReevaluate.Add(wrapperParent);
                            }
                        }
                    }
                }
            }

            // A selected parent with a locked or non-excludable child is recomputed from every
            // unlocked child, so it can turn indeterminate where its children did not follow the
            // requested state.
            foreach (TreeListNode parent in nodesToReevaluate)
            {
                foreach (TreeListNode child in parent.Nodes)
                {
                    FileActionWrapper wrapper = child.Tag as FileActionWrapper;

                    if (!wrapper.Locked)
                    {
                        this.SetCheckedParentNodes(child, wrapper.CheckState);
                    }
                }
            }

            if (repopulateRequired)
            {
                Populate();
            }

            m_actionCountLabel.Text = string.Format(Resource.ActionCountLabelText, this.m_removedFilesNum, this.m_downloadedFilesNum);
        }

        /// <summary>
        /// Sets group wrappers to the requested state directly. File wrappers are collected when
        /// their state differs but are not changed here; the view model changes them later. For
        /// example, unchecking the remove root sets it and its action groups to Unchecked and
        /// collects every checked file beneath them.
        /// </summary>
        private void SetCheckedNodeState(TreeListNode node, CheckState check, List<FileActionWrapper> affectedFileActionWrappers)
        {
            FileActionWrapper wrapper = node.Tag as FileActionWrapper;

            if (wrapper.File == null)
            {
                wrapper.UpdateCheckState(check);
            }

            if (check != wrapper.CheckState)
            {
                if (!affectedFileActionWrappers.Contains(wrapper))
                {
                    affectedFileActionWrappers.Add(wrapper);
                }
            }

            // Recursion visits every descendant, so a top-level group reaches files two levels
            // down.
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                this.SetCheckedNodeState(node.Nodes[i], check, affectedFileActionWrappers);
            }

            // After its children are handled, a group pushes its new state up to its ancestors.
            if (((FileActionWrapper)(node.Tag)).File == null)
            {
                this.SetCheckedParentNodes(node, check);
            }
        }

        /// <summary>
        /// Recomputes the parent's tri-state from its children and then continues upward. The
        /// parent becomes indeterminate when a child's state differs from check and that child is
        /// locked, or neither focused nor selected; selected children are being set to the same
        /// state in this operation. With check Checked and an unselected Unchecked sibling, the
        /// parent becomes Indeterminate.
        /// </summary>
        private void SetCheckedParentNodes(TreeListNode node, CheckState check)
        {
            if (node.ParentNode != null)
            {
                FileActionWrapper wrapper = (node.ParentNode.Tag as FileActionWrapper);
                if (wrapper == null)
                {
                    return;
                }

                // Reset first, then set true if any child can be excluded; a parent is
                // non-excludable only when all its children are, and then GetCheckState reports it
                // checked.
                wrapper.CanBeExcluded = false;

                bool indeterminateState = false;

                for (int i = 0; i < node.ParentNode.Nodes.Count; i++)
                {
                    CheckState state;
                    TreeListNode childNode = node.ParentNode.Nodes[i];
                    // A node without a tag counts as unchecked.
                    if (childNode.Tag == null)
                    {
                        state = CheckState.Unchecked;
                    }
                    else
                    {
                        state = this.GetCheckState(childNode.Tag);
                    }

                    FileActionWrapper childWrapper = childNode.Tag as FileActionWrapper;
                    if (childWrapper != null)
                    {
                        if (!indeterminateState && (!check.Equals(state)))
                        {
                            if ((!childNode.Focused && !childNode.Selected) || childWrapper.Locked)
                            {
                                indeterminateState = !indeterminateState;
                            }
                        }

                        if (!wrapper.CanBeExcluded && ((FileActionWrapper)(childNode.Tag)).CanBeExcluded)
                        {
                            wrapper.CanBeExcluded = true;
                        }

                        // The parent and its ancestors are rewritten on each child pass; the value
                        // left after the last child is the one that stays.
                        wrapper.UpdateCheckState(indeterminateState ? CheckState.Indeterminate : check);
                        SetCheckedParentNodes(node.ParentNode, indeterminateState ? CheckState.Indeterminate : check);
                    }
                }
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.GroupControl m_groupBox;
        private System.Windows.Forms.Label m_instructionsLabel;
        private System.Windows.Forms.Label m_welcomeLabel;
        private DevExpress.XtraTreeList.TreeList m_treeList;
        private DevExpress.XtraEditors.CheckButton m_radioButtonTreeView;
        private DevExpress.XtraEditors.CheckButton m_radioButtonListView;
        private DevExpress.XtraGrid.GridControl m_gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_fileTreeListColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_fileCheckEdit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_localPathTreeListColumn;
        /// <summary>
        /// Used as the tree's SelectImageList; OnTreeListGetSelectImage indexes into its four check
        /// images.
        /// </summary>
        private System.Windows.Forms.ImageList m_nodeCheckImageList;
        private DevExpress.XtraGrid.Columns.GridColumn m_checkStatusGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_checkEdit;
        private DevExpress.XtraGrid.Columns.GridColumn m_vaultStatusGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_fileGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_actionGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_localPathGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_fileTypeGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_gridFileTypeImageComboBox;
        private DevExpress.XtraEditors.SimpleButton m_settingButton;
        private System.Windows.Forms.Label m_actionCountLabel;
        private DevExpress.Utils.ToolTipController m_toolTipController;
        private DevExpress.XtraGrid.Columns.GridColumn m_vaultStatusModifierGridColumn;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkSpaceSyncSyncActionsControl));
            this.m_groupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_actionCountLabel = new System.Windows.Forms.Label();
            this.m_settingButton = new SimpleButton();
            this.m_gridControl = new DevExpress.XtraGrid.GridControl();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_vaultStatusGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_fileTypeGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gridFileTypeImageComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_fileGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_actionGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_localPathGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_checkStatusGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_checkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.m_vaultStatusModifierGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.m_radioButtonTreeView = new DevExpress.XtraEditors.CheckButton();
            this.m_radioButtonListView = new DevExpress.XtraEditors.CheckButton();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_treeList = new DevExpress.XtraTreeList.TreeList();
            this.m_fileTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_localPathTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_fileCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.m_nodeCheckImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_instructionsLabel = new System.Windows.Forms.Label();
            this.m_welcomeLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBox)).BeginInit();
            this.m_groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridFileTypeImageComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_fileCheckEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // m_groupBox
            // 
            resources.ApplyResources(this.m_groupBox, "m_groupBox");
            this.m_groupBox.Controls.Add(this.m_actionCountLabel);
            this.m_groupBox.Controls.Add(this.m_settingButton);
            this.m_groupBox.Controls.Add(this.m_gridControl);
            this.m_groupBox.Controls.Add(this.m_treeList);
            this.m_groupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.m_groupBox.Name = "m_groupBox";
            // 
            // m_actionCountLabel
            // 
            resources.ApplyResources(this.m_actionCountLabel, "m_actionCountLabel");
            this.m_actionCountLabel.Name = "m_actionCountLabel";
            // 
            // m_settingButton
            // 
            resources.ApplyResources(this.m_settingButton, "m_settingButton");
            this.m_settingButton.ImageOptions.Image = Resource.AdminOptionsImage;
            this.m_settingButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.m_settingButton.Name = "m_settingButton";
            this.m_settingButton.Click += new System.EventHandler(this.OnSettingButtonClick);
            // 
            // m_gridControl
            // 
            resources.ApplyResources(this.m_gridControl, "m_gridControl");
            this.m_gridControl.MainView = this.m_gridView;
            this.m_gridControl.Name = "m_gridControl";
            this.m_gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_checkEdit,
            this.m_gridFileTypeImageComboBox});
            this.m_gridControl.ToolTipController = this.m_toolTipController;
            this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView,
            this.gridView2});
            this.m_gridControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnGridControlMouseClick);
            // 
            // m_gridView
            // 
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_vaultStatusGridColumn,
            this.m_fileTypeGridColumn,
            this.m_fileGridColumn,
            this.m_actionGridColumn,
            this.m_localPathGridColumn,
            this.m_checkStatusGridColumn,
            this.m_vaultStatusModifierGridColumn});
            this.m_gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_gridView.GridControl = this.m_gridControl;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_gridView.OptionsCustomization.AllowFilter = false;
            this.m_gridView.OptionsNavigation.UseTabKey = false;
            this.m_gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_gridView.OptionsSelection.MultiSelect = true;
            this.m_gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnGridViewCustomDrawCell);
            this.m_gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.OnCustomRowCellEdit);
            this.m_gridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.m_gridView_PopupMenuShowing);
            this.m_gridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.OnShowingEditor);
            // 
            // m_vaultStatusGridColumn
            // 
            this.m_vaultStatusGridColumn.FieldName = "VaultStatus";
            resources.ApplyResources(this.m_vaultStatusGridColumn, "m_vaultStatusGridColumn");
            this.m_vaultStatusGridColumn.Name = "m_vaultStatusGridColumn";
            this.m_vaultStatusGridColumn.OptionsColumn.AllowEdit = false;
            this.m_vaultStatusGridColumn.OptionsColumn.AllowSize = false;
            this.m_vaultStatusGridColumn.OptionsColumn.FixedWidth = true;
            this.m_vaultStatusGridColumn.OptionsColumn.ShowCaption = false;
            // 
            // m_fileTypeGridColumn
            // 
            this.m_fileTypeGridColumn.ColumnEdit = this.m_gridFileTypeImageComboBox;
            this.m_fileTypeGridColumn.FieldName = "FileType";
            resources.ApplyResources(this.m_fileTypeGridColumn, "m_fileTypeGridColumn");
            this.m_fileTypeGridColumn.Name = "m_fileTypeGridColumn";
            this.m_fileTypeGridColumn.OptionsColumn.AllowEdit = false;
            this.m_fileTypeGridColumn.OptionsColumn.AllowSize = false;
            this.m_fileTypeGridColumn.OptionsColumn.FixedWidth = true;
            this.m_fileTypeGridColumn.OptionsColumn.ShowCaption = false;
            // 
            // m_gridFileTypeImageComboBox
            // 
            this.m_gridFileTypeImageComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_gridFileTypeImageComboBox.Buttons"))))});
            resources.ApplyResources(this.m_gridFileTypeImageComboBox, "m_gridFileTypeImageComboBox");
            this.m_gridFileTypeImageComboBox.Name = "m_gridFileTypeImageComboBox";
            // 
            // m_fileGridColumn
            // 
            this.m_fileGridColumn.FieldName = "FileName";
            resources.ApplyResources(this.m_fileGridColumn, "m_fileGridColumn");
            this.m_fileGridColumn.Name = "m_fileGridColumn";
            this.m_fileGridColumn.OptionsColumn.AllowEdit = false;
            // 
            // m_actionGridColumn
            // 
            this.m_actionGridColumn.FieldName = "ActionString";
            resources.ApplyResources(this.m_actionGridColumn, "m_actionGridColumn");
            this.m_actionGridColumn.Name = "m_actionGridColumn";
            this.m_actionGridColumn.OptionsColumn.AllowEdit = false;
            // 
            // m_localPathGridColumn
            // 
            this.m_localPathGridColumn.FieldName = "LocalPath";
            resources.ApplyResources(this.m_localPathGridColumn, "m_localPathGridColumn");
            this.m_localPathGridColumn.Name = "m_localPathGridColumn";
            this.m_localPathGridColumn.OptionsColumn.AllowEdit = false;
            // 
            // m_checkStatusGridColumn
            // 
            this.m_checkStatusGridColumn.ColumnEdit = this.m_checkEdit;
            this.m_checkStatusGridColumn.FieldName = "Checked";
            resources.ApplyResources(this.m_checkStatusGridColumn, "m_checkStatusGridColumn");
            this.m_checkStatusGridColumn.Name = "m_checkStatusGridColumn";
            this.m_checkStatusGridColumn.OptionsColumn.AllowSize = false;
            this.m_checkStatusGridColumn.OptionsColumn.FixedWidth = true;
            this.m_checkStatusGridColumn.OptionsColumn.ShowCaption = false;
            this.m_checkStatusGridColumn.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
            // 
            // m_checkEdit
            // 
            this.m_checkEdit.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            resources.ApplyResources(this.m_checkEdit, "m_checkEdit");
            this.m_checkEdit.Name = "m_checkEdit";
            this.m_checkEdit.CheckedChanged += new System.EventHandler(this.OnFileCheckedChanged);
            // 
            // m_vaultStatusModifierGridColumn
            // 
            this.m_vaultStatusModifierGridColumn.FieldName = "VaultStatusModifier";
            resources.ApplyResources(this.m_vaultStatusModifierGridColumn, "m_vaultStatusModifierGridColumn");
            this.m_vaultStatusModifierGridColumn.Name = "m_vaultStatusModifierGridColumn";
            this.m_vaultStatusModifierGridColumn.OptionsColumn.AllowEdit = false;
            this.m_vaultStatusModifierGridColumn.OptionsColumn.AllowSize = false;
            this.m_vaultStatusModifierGridColumn.OptionsColumn.FixedWidth = true;
            this.m_vaultStatusModifierGridColumn.OptionsColumn.ShowCaption = false;
            // 
            // m_toolTipController
            // 
            this.m_toolTipController.BeforeShow += new DevExpress.Utils.ToolTipControllerBeforeShowEventHandler(this.OnToolTipControllerBeforeShow);
            this.m_toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.OnToolTipControllerGetActiveObjectInfo);
            // 
            // m_radioButtonTreeView
            // 
            this.m_radioButtonTreeView.Checked = true;
            this.m_radioButtonTreeView.GroupIndex = 1;
            this.m_radioButtonTreeView.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.m_radioButtonTreeView, "m_radioButtonTreeView");
            this.m_radioButtonTreeView.Name = "m_radioButtonTreeView";
            this.m_radioButtonTreeView.CheckedChanged += new System.EventHandler(this.m_radioButtonTreeView_CheckedChanged);
            // 
            // m_radioButtonListView
            // 
            this.m_radioButtonListView.GroupIndex = 1;
            this.m_radioButtonListView.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.m_radioButtonListView, "m_radioButtonListView");
            this.m_radioButtonListView.Name = "m_radioButtonListView";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.m_gridControl;
            this.gridView2.Name = "gridView2";
            // 
            // m_treeList
            // 
            resources.ApplyResources(this.m_treeList, "m_treeList");
            this.m_treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_fileTreeListColumn,
            this.m_localPathTreeListColumn});
            this.m_treeList.Name = "m_treeList";
            this.m_treeList.OptionsBehavior.ResizeNodes = false;
            this.m_treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_treeList.OptionsSelection.MultiSelect = true;
            this.m_treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_fileCheckEdit});
            this.m_treeList.SelectImageList = this.m_nodeCheckImageList;
            this.m_treeList.ToolTipController = this.m_toolTipController;
            this.m_treeList.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.OnTreeListGetStateImage);
            this.m_treeList.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.OnTreeListGetSelectImage);
            this.m_treeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.OnTreeListCustomDrawNodeCell);
            this.m_treeList.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.m_treeList_PopupMenuShowing);
            this.m_treeList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnTreeListKeyUp);
            this.m_treeList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTreeListMouseDown);
            this.m_treeList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnTreeListMouseUp);
            // 
            // m_fileTreeListColumn
            // 
            this.m_fileTreeListColumn.FieldName = "Name";
            resources.ApplyResources(this.m_fileTreeListColumn, "m_fileTreeListColumn");
            this.m_fileTreeListColumn.Name = "m_fileTreeListColumn";
            this.m_fileTreeListColumn.OptionsColumn.AllowEdit = false;
            this.m_fileTreeListColumn.OptionsColumn.AllowMove = false;
            this.m_fileTreeListColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.m_fileTreeListColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            // 
            // m_localPathTreeListColumn
            // 
            this.m_localPathTreeListColumn.FieldName = "LocalPath";
            resources.ApplyResources(this.m_localPathTreeListColumn, "m_localPathTreeListColumn");
            this.m_localPathTreeListColumn.Name = "m_localPathTreeListColumn";
            this.m_localPathTreeListColumn.OptionsColumn.AllowEdit = false;
            this.m_localPathTreeListColumn.OptionsColumn.AllowMove = false;
            this.m_localPathTreeListColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.m_localPathTreeListColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            // 
            // m_fileCheckEdit
            // 
            this.m_fileCheckEdit.AllowGrayed = true;
            resources.ApplyResources(this.m_fileCheckEdit, "m_fileCheckEdit");
            this.m_fileCheckEdit.Name = "m_fileCheckEdit";
            // 
            // m_nodeCheckImageList
            // 
            this.m_nodeCheckImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_nodeCheckImageList.ImageStream")));
            this.m_nodeCheckImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.m_nodeCheckImageList.Images.SetKeyName(0, "");
            this.m_nodeCheckImageList.Images.SetKeyName(1, "");
            this.m_nodeCheckImageList.Images.SetKeyName(2, "");
            this.m_nodeCheckImageList.Images.SetKeyName(3, "");
            // 
            // m_instructionsLabel
            // 
            resources.ApplyResources(this.m_instructionsLabel, "m_instructionsLabel");
            this.m_instructionsLabel.Name = "m_instructionsLabel";
            // 
            // m_welcomeLabel
            // 
            resources.ApplyResources(this.m_welcomeLabel, "m_welcomeLabel");
            this.m_welcomeLabel.Name = "m_welcomeLabel";
            // 
            // WorkSpaceSyncSyncActionsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_radioButtonListView);
            this.Controls.Add(this.m_radioButtonTreeView);
            this.Controls.Add(this.m_groupBox);
            this.Controls.Add(this.m_instructionsLabel);
            this.Controls.Add(this.m_welcomeLabel);
            this.Name = "WorkSpaceSyncSyncActionsControl";
            this.Load += new System.EventHandler(this.WorkSpaceSyncSyncActionsControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBox)).EndInit();
            this.m_groupBox.ResumeLayout(false);
            this.m_groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridFileTypeImageComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_fileCheckEdit)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// A wrapper class is created around individual Sync actions. 
        /// As actions are treated different then its child files in operation, this wrapper is used to manage both (action and file) 'processing logic'. 
        /// This wrapper is used as 'action' at the top level (Remove, Download) and as 'child file' at lower level.
        /// </summary>
        public class FileActionWrapper
        {
            private File m_file;
            private ActionType m_actionType;
            private IFileIdentityCache m_localFileIdentityCache;
            /// <summary>
            /// Group wrappers start checked until SetCheckedParentNodes assigns them a computed
            /// state; file wrappers overwrite it from IncludeInSync in their constructor.
            /// </summary>
            private CheckState m_checkState = CheckState.Checked;
            /// <summary>
            /// A file wrapper's id is its file's hash code and its parent id is the numeric value
            /// of its action; an action wrapper's id is that same numeric value and its parent id
            /// is 0, so the pair links each file to its action. A name-only wrapper leaves both at
            /// 0.
            /// </summary>
            private int m_id;
            private int m_parentId;
            private string m_wrapperName = string.Empty;
            /// <summary>
            /// Used only by group wrappers; a file wrapper always reports its file's CanBeExcluded,
            /// so setting it has no visible effect there.
            /// </summary>
            private bool m_canBeExcluded = true;

            /// <summary>
            /// The file must be non-null, since its action and IncludeInSync are read immediately.
            /// </summary>
            public FileActionWrapper(File file)
            {
                this.m_file = file;
                this.m_parentId = Convert.ToInt32(this.m_file.Action);
                this.m_id = this.m_file.GetHashCode();
                this.UpdateCheckState();
            }

            public FileActionWrapper(ActionType actionType)
            {
                this.m_actionType = actionType;
                this.m_id = Convert.ToInt32(actionType);
                this.m_parentId = 0;
            }

            /// <summary>
            /// A name-only wrapper keeps action None, so Name returns the given name; Populate uses
            /// it for the shared remove root.
            /// </summary>
            public FileActionWrapper(string name)
            {
                this.m_wrapperName = name;
            }

            /// <summary>
            /// Group wrappers are never locked.
            /// </summary>
            public bool Locked
            {
                get
                {
                    if (this.m_file == null)
                    {
                        return false;
                    }
                    return this.m_file.Locked;
                }
            }

            public bool CanBeExcluded
            {
                get
                {
                    if (this.m_file != null)
                    {
                        return this.m_file.CanBeExcluded;
                    }
                    return this.m_canBeExcluded;
                }
                set
                {
                    this.m_canBeExcluded = value;
                }
            }

            public int ID
            {
                get { return this.m_id; }
            }

            public int ParentID
            {
                get { return this.m_parentId; }
            }

            public CheckState CheckState
            {
                get { return this.m_checkState; }
            }

            /// <summary>
            /// Returns name of the file if "File" is found otherwise return the Action type string.
            /// </summary>
            public string Name
            {
                // A file wrapper takes its file name, an action wrapper its localized action text,
                // and a name-only wrapper its stored name.
                get
                {
                    if (this.m_file == null)
                    {
                        if (this.m_actionType != ActionType.None)                    
                        {
                            return this.GetActionString(this.m_actionType);
                        }
                        
                        return m_wrapperName;
                    }
                    return m_file.FileInfo.Name;
                }
            }

            /// <summary>
            /// Group wrappers keep their stored action; the name-only remove root reports None.
            /// </summary>
            public ActionType Action
            {
                get
                {
                    if (this.m_file != null)
                    {
                        return this.m_file.Action;
                    }
                    return m_actionType;
                }
            }

            /// <summary>
            /// For the name-only remove root this falls to the default branch of GetActionString.
            /// </summary>
            public string ActionString
            {
                get
                {
                    if (this.m_file != null)
                    {
                        return this.GetActionString(this.m_file.Action);
                    }
                    return this.GetActionString(this.m_actionType);
                }
            }

            public string LocalPath
            {
                get
                {
                    if (this.m_file != null)
                    {
                        // Shows the containing folder rather than the full path; group wrappers
                        // show an empty string.
                        return this.m_file.FileInfo.DirectoryName;
                    }
                    return string.Empty;
                }
            }

            public string FileName
            {
                get
                {
                    if (this.m_file != null)
                    {
                        return this.m_file.FileInfo.Name;
                    }
                    return string.Empty;
                }
            }

            public File File
            {
                get
                {
                    return m_file;
                }
            }

            /// <summary>
            /// Indeterminate also counts as checked; the setter can only produce Checked or
            /// Unchecked.
            /// </summary>
            public bool Checked
            {
                get
                {
                    return this.m_checkState != CheckState.Unchecked;
                }
                set
                {
                    this.m_checkState = value ? CheckState.Checked : CheckState.Unchecked;
                }
            }

            /// <summary>
            /// A file without an extension yields "."; a vault file of one of the three
            /// classifications yields the classification name; otherwise the extension is used, so
            /// "notes.txt" gives ".txt". Group wrappers go through the last line and get whatever
            /// extension their display name has, normally none.
            /// </summary>
            public string FileType
            {
                get
                {
                    if (this.m_file != null)
                    {
                        if (StringUtils.IsNullOrEmpty(Path.GetExtension(this.Name)))
                            return ".";

                        if (this.m_file.VaultFile != null)
                        {
                            if (this.m_file.VaultFile.FileVersion.FileClass == FileClassification.DesignVisualization)
                            {
                                return FileClassification.DesignVisualization.ToString();
                            }
                            else if (this.m_file.VaultFile.FileVersion.FileClass == FileClassification.DesignDocument)
                            {
                                return FileClassification.DesignDocument.ToString();
                            }
                            else if (this.m_file.VaultFile.FileVersion.FileClass == FileClassification.DesignRepresentation)
                            {
                                return FileClassification.DesignRepresentation.ToString();
                            }
                        }        
                    }
                    return Path.GetExtension(this.Name);
                }
            }

            /// <summary>
            /// Computes the status lazily, once, and stores it on the file, and only when an
            /// identity cache has been set; without one an empty status stays empty. Group wrappers
            /// report an empty string.
            /// </summary>
            public string VaultStatus
            {
                get
                {
                    if (m_file != null)
                    {
                        if (StringUtils.IsNullOrEmpty(this.m_file.VaultStatus) && m_localFileIdentityCache != null)
                        {
                            m_file.VaultStatus = CalculateFileStatus(m_localFileIdentityCache).ToString();
                        }

                        return m_file.VaultStatus;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }

            /// <summary>
            /// Returns "True" or "False" strings so the value matches the keys of the modifier
            /// image list; an empty or whitespace status is computed first.
            /// </summary>
            public string VaultStatusModifier
            {
                get
                {
                    if (m_file != null)
                    {
                        if (string.IsNullOrWhiteSpace(m_file.VaultStatus))
                        {
                            m_file.VaultStatus = CalculateFileStatus(m_localFileIdentityCache).ToString();
                        }

                        if (!CalculateVaultStatusModifier(m_file.VaultStatus))
                        {
                            return bool.FalseString;
                        }

                        return bool.TrueString;
                    }
                    else
                    {
                        return bool.FalseString;
                    }
                }
            }

            public void SetLocalFileIdentityCache(IFileIdentityCache fiCache)
            {
                this.m_localFileIdentityCache = fiCache;
            }

            /// <summary>
            /// Affects file wrappers only and mirrors the file's IncludeInSync; group wrappers keep
            /// their state.
            /// </summary>
            public void UpdateCheckState()
            {
                if (this.m_file != null)
                {
                    this.m_checkState = this.m_file.IncludeInSync ? CheckState.Checked : CheckState.Unchecked;
                }
            }

            /// <summary>
            /// Affects group wrappers only, so a file wrapper's state can change only through its
            /// file's IncludeInSync.
            /// </summary>
            public void UpdateCheckState(CheckState state)
            {
                if (this.m_file == null)
                {
                    this.m_checkState = state;
                }
            }

            private string GetActionString(ActionType actionType)
            {
                switch (actionType)
                {
                    case ActionType.RemoveExpiredNonVaulted:
                        return Resource.ActionRemoveExpiredNonVaulted;
                    case ActionType.RemoveExpiredVaulted:
                        return Resource.ActionRemoveExpiredVaulted;
                    case ActionType.RemoveExpiredVaultedHidden:
                        return Resource.ActionRemoveExpiredVaultedHidden;
                    case ActionType.DownloadNew:
                        return Resource.ActionDownloadNew;
                    case ActionType.DownloadOverwrite:
                        return Resource.ActionDownloadOverwrite;
                    case ActionType.DeleteRemovedFromVault:
                        return Resource.ActionRemoveDeletedFromVault;
                    default:
                        // Any other action, such as None, is rendered with its enum name between
                        // three asterisks, for example "***None***".
                        return "***" + actionType.ToString() + "***";
                }
            }

            public bool CalculateVaultStatusModifier(string fileStatusString)
            {
                FileStatus fileStatus = FileStatus.FromString(fileStatusString);
                return VaultFileStatusUtils.CalculateVaultStatusModifier(fileStatus.ToEntityStatus());
            }

            /// <summary>
            /// Builds a status from server and working-folder data. A file not on the server
            /// reports only NotInVault. Otherwise the checkout state is set and the file is looked
            /// up in the working folder mapped to its vault folder. The local copy's checksum and
            /// create time are compared against the latest version, then against older versions,
            /// and the lock and revision states are filled only where those comparisons succeeded.
            /// </summary>
            public FileStatus CalculateFileStatus(IFileIdentityCache identityCache)
            {
                FileStatus fileStatus = new FileStatus();
                if (this.m_file == null)
                {
                    return fileStatus;
                }

                if (!m_file.IsOnServer)
                {
                    fileStatus.VersionState = FileStatus.VersionStateEnum.NotInVault;
                    return fileStatus;
                }

                long currentUserId = 0;
                if (ConnectionManager.Instance.Connection != null && ConnectionManager.Instance.Connection.IsConnected)
                    currentUserId = ConnectionManager.Instance.Connection.UserID;
                if (this.m_file.VaultFile.CheckedOut)
                {
                    if (this.m_file.VaultFile.CheckedOutUserId == currentUserId)
                        fileStatus.CheckoutState = FileStatus.CheckoutStateEnum.CheckedOut_User;
                    else
                        fileStatus.CheckoutState = FileStatus.CheckoutStateEnum.CheckedOut_OtherUser;
                }
                else
                {
                    fileStatus.CheckoutState = FileStatus.CheckoutStateEnum.NotCheckedOut;
                }

                FileVersion angluarVaultVersion = null;
                string path = string.Empty;

                // Without a vault folder the path stays empty, which leads to the
                // NoWorkingFolderMapping error below.
                if (this.m_file.ContextFolder.VaultFolder != null)
                {
                    path = VaultExplorerAppBase.Instance.CurrentWorkingFolder.Retrieve(ConnectionManager.Instance.Connection, this.m_file.ContextFolder.VaultFolder.FullName);
                }

                if (path != null && path != string.Empty)
                {
                    // Existence is tested at the working-folder location under the vault name,
                    // while the identity below is read from the file's own FileInfo path.
                    string filePath = Path.Combine(path, this.m_file.VaultFile.Name);
                    // Same is the starting assumption; it is refined or replaced once the local
                    // copy is examined.
                    fileStatus.VersionState = FileStatus.VersionStateEnum.Same;

                    angluarVaultVersion = this.m_file.VaultFile.FileVersion;

                    try
                    {
                        if (new System.IO.FileInfo(filePath).Exists)
                        {
                            Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.FileIdentity.FileIdentityInfo fileIdentity = identityCache.GetFileIdentity(
                                new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(this.m_file.FileInfo.FullName), false);
                            Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.FileIdentity.Identity matchingIdentity = fileIdentity.GetCorrectIdentity(true);
                            // A checksum of -1 marks an identity without a checksum and sets an
                            // error state instead of a version state.
                            int checksum = (int)matchingIdentity.Checksum;
                            if (checksum == -1)
                            {
                                fileStatus.ErrorState = FileStatus.ErrorStateEnum.NoFileChecksum;
                            }
                            else
                            {
                                if (checksum == this.m_file.VaultFile.FileVersion.Checksum
                                    && matchingIdentity.CreateTime == this.m_file.VaultFile.FileVersion.CreateDate)
                                {
                                    fileStatus.VersionState = FileStatus.VersionStateEnum.Same;
                                }
                                else
                                {
                                    fileStatus.VersionState = FileStatus.VersionStateEnum.Different;

                                    List<FileVersion> allFileVersions = this.m_file.AllFileVersions ?? new List<FileVersion>();
                                    // The sorted list holds only non-cloaked versions keyed by
                                    // version number; SortedList.Add throws on a duplicate key, so
                                    // those numbers must be unique.
                                    SortedList<int, FileVersion> sortedFileVersions = new SortedList<int, FileVersion>(new FileVersionNumberComparer());

                                    foreach (FileVersion version in allFileVersions)
                                    {
                                        if (!version.File.Cloaked)
                                        {
                                            sortedFileVersions.Add(version.VersionNumber, version);
                                        }
                                    }

                                    // Walks the sorted list from its last entry back and stops at
                                    // the first match. With versions 1 to 5 and a local copy
                                    // matching version 3, the state becomes Older and version 3 is
                                    // used for the revision checks; with no match it stays
                                    // Different.
                                    for (int i = sortedFileVersions.Count - 1; i > -1; i--)
                                    {
                                        if (checksum == sortedFileVersions.Values[i].Checksum
                                            && matchingIdentity.CreateTime == sortedFileVersions.Values[i].CreateDate)
                                        {
                                            fileStatus.VersionState = FileStatus.VersionStateEnum.Older;
                                            angluarVaultVersion = sortedFileVersions.Values[i];
                                            break;
                                        }
                                    }
                                }
                            }

                            // Local edits are known only when the cache has an identity and no
                            // error was set; if the original cached identity still applies, the
                            // file is unedited.
                            if (!fileIdentity.HasCacheIdentity || fileStatus.ErrorState != FileStatus.ErrorStateEnum.Ok)
                            {
                                fileStatus.LocalEditsState = FileStatus.LocalEditsStateEnum.Unknown;
                            }
                            else if (fileIdentity.CanUseOriginalCacheIdentity)
                            {
                                fileStatus.LocalEditsState = FileStatus.LocalEditsStateEnum.Unedited;
                            }
                            else
                            {
                                fileStatus.LocalEditsState = FileStatus.LocalEditsStateEnum.Edited;
                            }
                        }
                        else
                        {
                            fileStatus.VersionState = FileStatus.VersionStateEnum.MissingFromWorkingFolder;
                        }
                    }
                    catch (PathTooLongException)
                    {
                        fileStatus.ErrorState = FileStatus.ErrorStateEnum.WorkingFolderFilenameTooLong;
                    }
                }
                else
                {
                    fileStatus.ErrorState = FileStatus.ErrorStateEnum.NoWorkingFolderMapping;
                }

                // Lock state stays Unknown unless there is no error, the checkout state is known,
                // and the version is Same or MissingFromWorkingFolder.
                fileStatus.LockState = FileStatus.LockStateEnum.Unknown;
                if (fileStatus.ErrorState == FileStatus.ErrorStateEnum.Ok && fileStatus.CheckoutState != FileStatus.CheckoutStateEnum.Unknown)
                {
                    if (fileStatus.VersionState == FileStatus.VersionStateEnum.Same
                        || fileStatus.VersionState == FileStatus.VersionStateEnum.MissingFromWorkingFolder)
                    {
                        if (this.m_file.VaultFile.Locked)
                        {
                            fileStatus.LockState = FileStatus.LockStateEnum.ExclusiveLockHeld;
                        }
                        else
                        {
                            fileStatus.LockState = FileStatus.LockStateEnum.NotLocked;
                        }
                    }
                }

                // Revision checks are skipped when the application lacks the "Revisions"
                // capability. They also need no error and a version state of Same or Older, so the
                // version examined is either the latest version or the older one matched above.
                if (ExplorerApp.Application.Capabilities.IsCapabilitySupported("Revisions"))
                {
                    if (fileStatus.ErrorState == FileStatus.ErrorStateEnum.Ok
                        && fileStatus.VersionState != FileStatus.VersionStateEnum.NotInVault
                        && fileStatus.VersionState != FileStatus.VersionStateEnum.MissingFromWorkingFolder
                        && fileStatus.VersionState != FileStatus.VersionStateEnum.Different)
                    {
                        if (angluarVaultVersion.RevisionInfo.IsTipRevision)
                        {
                            fileStatus.RevisionState = FileStatus.RevisionStateEnum.TipRevision;
                        }
                        else
                        {
                            fileStatus.RevisionState = FileStatus.RevisionStateEnum.NotTipRevision;
                        }

                        // A version is consumable when it is the tip released version of its
                        // revision, or the tip version of a revision that has no released version.
                        if (angluarVaultVersion.RevisionInfo.IsTipReleasedOfCurrentRevision
                            || (angluarVaultVersion.RevisionInfo.IsTipVersionOfCurrentRevision && !angluarVaultVersion.RevisionInfo.HasReleasedVersion))
                        {
                            fileStatus.ConsumableState = FileStatus.ConsumableStateEnum.Consumable;
                        }
                        else
                        {
                            fileStatus.ConsumableState = FileStatus.ConsumableStateEnum.NotConsumable;
                        }
                    }
                }

                return fileStatus;
            }
        }
    }
}
