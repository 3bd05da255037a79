/*
 * Builds a dialog that lists Inventor project (.ipj) files and lets the user make one of them the
 * active project, which callers read from SelectedProjectFileName. The constructor fills the tree
 * in two passes: first the projects reported by the Apprentice file locations, with the editor's
 * default project made active, then every .ipj found recursively under the selected folder. Paths
 * are matched case-insensitively, so a file seen in both passes gets a single node. Each node's
 * Tag holds the full path, which serves both for duplicate lookup and as the result.
 * UpdateActiveProjectFlag is the one place where the active choice changes. The OK, Cancel and
 * close paths either validate the chosen file or fall back to the default project, and
 * m_isYesToCancelButton stops FormClosing from asking for confirmation a second time.
 */
using System;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Inventor;
using InventorApprenticeWrapper;
using Connectivity.Common;
using BulkUpload.Forms;
using BulkUpload.Model;
using BulkUpload.Properties;

namespace BulkUpload
{
    /// <summary>
    /// Summary description for SelectProjectsDlg.
    /// </summary>
    public sealed class SelectProjectsDlg : CommonForm
    {
        #region Construction and Destruction

        /// <summary>
        /// Layout is adjusted after InitializeComponent because the wrapped label height is only
        /// known once its text and width are applied.
        /// </summary>
        public SelectProjectsDlg(string selectedFolderPath)
        {
            SelectedProjectFileName = String.Empty;

            InitializeComponent();

            //adjust the illumination label size based on the top panel size. Set width of the label in a way = width of panel-left margin-right margin, height adjusted to contain one or more lines of the label. left = right margin = (location in screen of illumination label - location of container label)
            System.Drawing.Size size = new System.Drawing.Size(this.topPanel.Width - 2 * (this.illuminationLabel.Location.X - this.Location.X), 0);
            // A zero height in MaximumSize leaves the height unconstrained, so only the label
            // width is capped and any extra text wraps onto more lines.
            this.illuminationLabel.MaximumSize = size;
            // The panel takes the label's height so that every wrapped line of the label stays
            // visible.
            this.topPanel.Height = this.illuminationLabel.Height;

            // recaluclate height and move projectTreeList down based on the top panel size
            int deltaHeight = this.topPanel.Location.Y + this.topPanel.Height - this.projectTreeList.Location.Y;
            // deltaHeight is how far the panel's bottom reaches into the tree; for example, a
            // panel at Y=0 with height 100 over a tree at Y=80 gives 20, so the tree moves down 20
            // and shrinks by 20, keeping its bottom edge in place. A zero or negative value leaves
            // the tree untouched.
            if (deltaHeight > 0)
            {
                this.projectTreeList.Location = new System.Drawing.Point(this.projectTreeList.Location.X, 
                    this.projectTreeList.Location.Y + deltaHeight);

                this.projectTreeList.Size = new System.Drawing.Size(this.projectTreeList.Size.Width,
                    this.projectTreeList.Size.Height - deltaHeight);
            }

            // Set the min size of the form based on the illumination label width, keeping the same margin at the left and right edges
            System.Drawing.Size newMinSize = new System.Drawing.Size(this.illuminationLabel.Width + 2 * (this.illuminationLabel.Location.X - this.Location.X), this.MinimumSize.Height);
            // The minimum width is the label width plus the same margin on both sides, so the form
            // cannot shrink until the label text is clipped; the minimum height is kept.
            this.MinimumSize = newMinSize;

            // Node state and select image indexes refer to this shared list; the legend pictures
            // use the same CheckMark and Exclaim images so they match the icons shown on the rows.
            this.projectTreeList.StateImageList = ImageMgr.Instance.Images;
            this.projectTreeList.SelectImageList = ImageMgr.Instance.Images;
            this.CheckedPictureBox.Image = ImageMgr.Instance.Images.Images[(int)ImageMgr.SelectImageIndex.CheckMark];
            this.ExclaimPictureBox.Image = ImageMgr.Instance.Images.Images[(int)ImageMgr.SelectImageIndex.Exclaim];

            // Stored for later use by the Browse handler. The editor pass must run before the
            // folder pass so the folder pass can find duplicates and mark them; a single project
            // found in the folder then overrides the editor default as the active one.
            m_selectedFolderPath = selectedFolderPath;
            PopulateProjectsInEditor();
            PopulateProjectsInSelectedFolder(selectedFolderPath);

            Connectivity.Common.CommonLookAndFeel.SetAppearanceFont(this.projectTreeList.Appearance);

            // Assign an appearance when hovering in FocusedRow.
            this.projectTreeList.Tag = UILookAndFeel.GetHighlightledRowAppearance2();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Full path of the active project. It is set by UpdateActiveProjectFlag or, on the
        /// fallback paths, to the Apprentice file-locations file.
        /// </summary>
        public string SelectedProjectFileName { get; private set; } 

        #endregion
        #region Event Handlers

        // Handling the Browse button
        private void browseButton_Click(object sender, EventArgs e)
        {
            string[] fileNames;
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // The dialog opens in the process's current directory, not in the selected folder.
                dlg.InitialDirectory = System.IO.Directory.GetCurrentDirectory();
                dlg.Filter = GeneralUtils.ResourceUtil.GetString("IDS_PROJECT_FILE_FILTER");
                dlg.FilterIndex = 0;
                dlg.Multiselect = true;

                if (DialogResult.OK != dlg.ShowDialog())
                {
                    return;
                }

                fileNames = dlg.FileNames;
            }

            // Each picked file either gets a new node or reuses an existing one, and is made
            // active either way, so after a multi-selection the last file processed is the active
            // project.
            foreach (string fileName in fileNames)
            {
                TreeListNode existingProjectNode;
                if (!IsProjectAddedBefore(fileName, out existingProjectNode))
                {
                    bool isProjectInSelectedFolder = false;
                    // Case-insensitive prefix test; for example, C:\Work\Sub\a.ipj under the
                    // folder C:\Work gets the Exclaim mark.
                    if (fileName.ToLower().StartsWith(m_selectedFolderPath.ToLower()))
                    {
                        isProjectInSelectedFolder = true;
                    }
                    AddTreeListItem(fileName, true, isProjectInSelectedFolder);
                }
                else
                {
                    // A file that is already listed only becomes active, so no duplicate node is
                    // added.
                    UpdateActiveProjectFlag(existingProjectNode);
                }
            }
        }

        // OK normally, file not valid if not exist
        private void okButton_Click(object sender, EventArgs e)
        {
            //check that this is a valid project file
            try
            {
                // Any exception from constructing or loading the file is treated as an unusable
                // project.
                IPJFile ipjFile = new IPJFile(SelectedProjectFileName);
                ipjFile.Load(SelectedProjectFileName);

                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception)
            {
                DialogResult result = MessageBox.Show(this,
                    Resources.IDS_UNSUPPORTED_PROJECT_FILE,
                    Resources.IDS_CANNOT_LOAD_PROJECT_FILE,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);

                // No falls back to the default project and closes with OK; Yes leaves the dialog
                // open so the user can pick another file.
                if (DialogResult.No == result)
                {
                    useDefaultProject();

                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            string caption = GeneralUtils.ResourceUtil.GetString("IDS_CONFIRM_CANCEL_CAPTION");
            string text = GeneralUtils.ResourceUtil.GetString("IDS_CONFIRM_CANCEL_TEXT");
            if (DialogResult.Yes == MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
            {
                // If not selected '-One-', use the default project file
                useDefaultProject();

                // Set before Close so that FormClosing sees the cancel as already confirmed and
                // does not ask again.
                m_isYesToCancelButton = true;
                DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        // use the Inventor default project.
        private void useDefaultProject()
        {
            // The finally block releases the COM server even when reading FileLocations throws;
            // the exception still propagates to the caller.
            ApprenticeServerComponent localApprentice = null;
            try
            {
                localApprentice = new ApprenticeServerComponentClass();

                SelectedProjectFileName = localApprentice.FileLocations.FileLocationsFile;
            }
            finally
            {
                if (localApprentice != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(localApprentice);
                }
            }
        }

        private void projectTreeList_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left click on a row changes the active project; clicks that hit no node are
            // ignored.
            bool isLeftButtonDown = MouseButtons.Left == e.Button;
            if (isLeftButtonDown)
            {
                TreeListNode node = (sender as TreeList).CalcHitInfo(new System.Drawing.Point(e.X, e.Y)).Node;
                if (node != null)
                {
                    UpdateActiveProjectFlag(node);
                }
            }
        }

        private void projectTreeList_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
        {
            // The cell value is a boxed bool, so Equals(true) selects only the row flagged by
            // UpdateActiveProjectFlag. This keeps that row highlighted after focus moves
            // elsewhere.
            if (e.Node != null && e.Node["HighlightBackgroundColumn"].Equals(true))
            {
                e.Appearance.Assign(UILookAndFeel.GetHighlightledRowAppearance2());
            }
        }

        private void projectFileInfoToolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != this.projectTreeList)
            {
                return;
            }

            var info = this.projectTreeList.CalcHitInfo(e.ControlMousePosition);
            var treeListNode = info.Node;
            if (treeListNode == null)
            {
                return;
            }

            string tooltipText = null;
            // The active check runs second, so a folder project that is also active shows the
            // active text.
            if (ImageMgr.SelectImageIndex.Exclaim == (ImageMgr.SelectImageIndex)treeListNode.StateImageIndex)
            {
                tooltipText = GeneralUtils.ResourceUtil.GetString("IDS_IPJ_INFO_IN_SELECTED_FOLDER");
            }

            if (ImageMgr.SelectImageIndex.CheckMark == (ImageMgr.SelectImageIndex)treeListNode.SelectImageIndex)
            {
                tooltipText = GeneralUtils.ResourceUtil.GetString("IDS_IPJ_INFO_ACTIVE");
            }

            if (!string.IsNullOrEmpty(tooltipText))
            {
                // The node Id is the tooltip's object key, so the tooltip refreshes when the mouse
                // moves to another row.
                DevExpress.Utils.ToolTipControlInfo tooltipInfo = new DevExpress.Utils.ToolTipControlInfo(info.Node.Id, tooltipText);
                e.Info = tooltipInfo;
            }
        }

        // Prevent closing the window in case of pressing ecs button or close button
        private void SelectProjectsDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including Esc and the title-bar button. It is skipped after a
            // confirmed cancel or an OK result, because those paths have already set
            // SelectedProjectFileName.
            if (!m_isYesToCancelButton && DialogResult.OK != this.DialogResult)
            {
                string caption = GeneralUtils.ResourceUtil.GetString("IDS_CONFIRM_CANCEL_CAPTION");
                string text = GeneralUtils.ResourceUtil.GetString("IDS_CONFIRM_CANCEL_TEXT");
                if (DialogResult.Yes == MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                {
                    // If not selected '-One-', use the default project file
                    var apprenticeServerComponent = new ApprenticeServerComponentClass();
                    SelectedProjectFileName = apprenticeServerComponent.FileLocations.FileLocationsFile;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(apprenticeServerComponent);

                    // Leaves SelectedProjectFileName set to the default project even though the
                    // dialog result is Cancel.
                    DialogResult = DialogResult.Cancel;
                    return;
                }

                // Answering No keeps the dialog open.
                e.Cancel = true;
            }
        }

        #endregion event handlers

        #region Helpers
        // Project Editor None Project, Use current Editor Project as default value
        private void PopulateProjectsInEditor()
        {
            // The wrapper fills nCount and fileLocs by reference, and nCount bounds the loop
            // below; empty entries are skipped.
            int nCount = 0;
            string[] fileLocs = new string[1];

            InventorApprenticeWrapper.ApprenticeFileLocations.ProjectFiles(ref nCount, ref fileLocs);
            ApprenticeServerComponent apprentice = new ApprenticeServerComponentClass();
            string defaultIpjFile = apprentice.FileLocations.FileLocationsFile;
            bool isDefaultProjectAdded = false;
            for (int i = 0; i < nCount; i++)
            {
                string fileName = (string)fileLocs.GetValue(i);
                if (!String.IsNullOrEmpty(fileName))
                {
                    // Check if the Project file is the Editors default project file, so to set as active project.
                    // Make sure the default project file is the first item in the list.
                    if (!String.IsNullOrEmpty(defaultIpjFile))
                    {
                        // Case-insensitive match against the default project; the matching entry
                        // is added as active, every other entry as inactive.
                        if (defaultIpjFile.ToLower() == fileName.ToLower())
                        {
                            isDefaultProjectAdded = true;
                            // Add the Editor Default Project with Active setting.
                            AddTreeListItem(fileName, true, false);
                            continue;
                        }
                    }
                    AddTreeListItem(fileName, false, false);
                }
            }

            // Make sure the default project is added, in case the default project is not in the list.
            // Set it in active.
            if (!isDefaultProjectAdded && !String.IsNullOrEmpty(defaultIpjFile))
            {
                // A default project that is not in the list is appended last and made active.
                AddTreeListItem(defaultIpjFile, true, false);
            }

            System.Runtime.InteropServices.Marshal.ReleaseComObject(apprentice);
        }

        private void PopulateProjectsInSelectedFolder(string selectedFolderPath)
        {
            DirectoryInfo diFolder = new DirectoryInfo(selectedFolderPath);
            // Searches every subdirectory of the selected folder.
            FileInfo[] fileProjects = diFolder.GetFiles("*.ipj", SearchOption.AllDirectories);
            bool isActiveProject = false;
            // Only exactly one project in the folder is made active automatically; with zero or
            // several, the editor default stays active.
            if (fileProjects.Length == 1)
            {
                isActiveProject = true;
            }

            for (int iFile = 0; iFile < fileProjects.Length; iFile++)
            {
                string projectFileName = fileProjects[iFile].FullName;

                TreeListNode existingProjectNode;
                if (IsProjectAddedBefore(projectFileName, out existingProjectNode))
                {
                    // An already listed project gains the Exclaim mark to show that it also lives
                    // in the selected folder.
                    existingProjectNode.StateImageIndex = (int)ImageMgr.SelectImageIndex.Exclaim;
                    // when selected folder has only one project, make sure use this project as active project
                    if (isActiveProject)
                    {
                        UpdateActiveProjectFlag(existingProjectNode);
                    }
                    continue;
                }
                AddTreeListItem(projectFileName, isActiveProject, true);
            }
        }

        /// <summary>
        /// Linear scan of the top-level nodes comparing Tag paths case-insensitively; on false,
        /// existingProjectNode is null.
        /// </summary>
        private bool IsProjectAddedBefore(string ipjFileFullName, out TreeListNode existingProjectNode)
        {
            bool isProjectAddedBefore = false;
            existingProjectNode = null;
            foreach (TreeListNode node in this.projectTreeList.Nodes)
            {
                if ((node.Tag as string).ToLower() == ipjFileFullName.ToLower())
                {
                    existingProjectNode = node;
                    isProjectAddedBefore = true;
                    break;
                }
            }
            return isProjectAddedBefore;
        }

        private void AddTreeListItem(string fileFullName, bool isActiveFile, bool isProjectInSelectedFolder)
        {
            FileInfo projectFileInfo = new FileInfo(fileFullName);
            string projectFileName = projectFileInfo.Name;
            // Drops only the last extension, so C:\P\Site.A.ipj shows as "Site.A".
            string projectName = projectFileName.Substring(0, projectFileName.LastIndexOf('.'));
            string locationName = projectFileInfo.DirectoryName;

            // Values map in column order to ProjectName, ProjectLocation and
            // HighlightBackgroundColumn, so isActiveFile seeds the highlight flag.
            object[] items = new object[] { projectName, locationName , isActiveFile};

            // A parent id of -1 appends the node at root level, keeping the list flat for the
            // top-level scans.
            TreeListNode node = this.projectTreeList.AppendNode(items, -1);
            node.Tag = fileFullName;
            node.ImageIndex = -1;

            if (isProjectInSelectedFolder)
            {
                node.StateImageIndex = (int)ImageMgr.SelectImageIndex.Exclaim;
            }

            // Activating through UpdateActiveProjectFlag clears the check mark and highlight from
            // whichever node was active before.
            if (isActiveFile)
            {
                UpdateActiveProjectFlag(node);
            }
        }

        /// <summary>
        /// Update the select mark and the highlight of the active project in the projectTreeList
        /// </summary>
        /// <param name="activeNode"></param>
        private void UpdateActiveProjectFlag(TreeListNode activeNode)
        {
            // Leaves the check mark on activeNode alone, so at most one row shows as active.
            foreach (TreeListNode node in this.projectTreeList.Nodes)
            {
                if (activeNode != node)
                {
                    node.SelectImageIndex = -1;
                }
                else
                {
                    node.SelectImageIndex = (int)ImageMgr.SelectImageIndex.CheckMark;
                }
	        }

            // If previous active node exists, remove the highlight
            if (m_previousActiveNode != null)
            {
                // Clears the highlight flag so that CustomDrawNodeCell stops painting the previous
                // row.
                m_previousActiveNode["HighlightBackgroundColumn"] = false;
            }

            // Active the highlight
            activeNode["HighlightBackgroundColumn"] = true;

            // Store current active node
            m_previousActiveNode = activeNode;
            // Make sure the node is on selected state. So, it will apply the highlight background color we set.
            this.projectTreeList.FocusedNode = activeNode;

            // Store current active project file.
            SelectedProjectFileName = activeNode.Tag as string;

            // Make sure the project file is selected to enable the OK button.
            this.okButton.Enabled = true;
        }
        #endregion Helpers

        #region Private variables
        /// <summary>
        /// Set only when the Cancel button's confirmation is answered Yes.
        /// </summary>
        private bool m_isYesToCancelButton = false;
        /// <summary>
        /// Last node whose highlight flag was set, cleared on the next activation.
        /// </summary>
        private TreeListNode m_previousActiveNode = null;
        /// <summary>
        /// Folder passed to the constructor, used by Browse to decide on the Exclaim mark.
        /// </summary>
        private string m_selectedFolderPath = string.Empty;
        #endregion
        /// <summary>
        /// The icon is applied on Load, after the resources have been applied in
        /// InitializeComponent.
        /// </summary>
        private void SelectProjectsDlg_Load(object sender, EventArgs e)
        {
            this.Icon = GeneralUtils.ResourceUtil.GetCommonIcon();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Button okButton;
        private TreeListEx projectTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn projectNameTreeListColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn projectLocationTreeListColumn;
        /// <summary>
        /// Bound to HighlightBackgroundColumn, the field written by UpdateActiveProjectFlag and
        /// read by CustomDrawNodeCell.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn isFolderProjectTreeListColumn;
        private System.Windows.Forms.PictureBox CheckedPictureBox;
        private System.Windows.Forms.PictureBox ExclaimPictureBox;
        private System.Windows.Forms.Label CheckLabel;
        private System.Windows.Forms.Label ExclaimLabel;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Label illuminationLabel;
        private DevExpress.Utils.ToolTipController projectFileInfoToolTipController;
        private System.Windows.Forms.Button cancelButton;

        /// <summary>
        /// Designer-generated setup that creates the controls, applies localized resources and
        /// wires every event handler used above; the constructor depends on the sizes it sets.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectProjectsDlg));
            this.browseButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.projectTreeList = new TreeListEx();
            this.projectNameTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.projectLocationTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.isFolderProjectTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.projectFileInfoToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.CheckedPictureBox = new System.Windows.Forms.PictureBox();
            this.ExclaimPictureBox = new System.Windows.Forms.PictureBox();
            this.CheckLabel = new System.Windows.Forms.Label();
            this.ExclaimLabel = new System.Windows.Forms.Label();
            this.topPanel = new System.Windows.Forms.Panel();
            this.illuminationLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.projectTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckedPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExclaimPictureBox)).BeginInit();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // browseButton
            // 
            resources.ApplyResources(this.browseButton, "browseButton");
            this.browseButton.Name = "browseButton";
            this.projectFileInfoToolTipController.SetSuperTip(this.browseButton, null);
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.projectFileInfoToolTipController.SetSuperTip(this.okButton, null);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // projectTreeList
            // 
            resources.ApplyResources(this.projectTreeList, "projectTreeList");
            this.projectTreeList.Appearance.FocusedRow.BackColor = System.Drawing.SystemColors.Highlight;
            this.projectTreeList.Appearance.FocusedRow.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.projectTreeList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.projectTreeList.Appearance.FocusedRow.Options.UseForeColor = true;
            this.projectTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.projectNameTreeListColumn,
            this.projectLocationTreeListColumn,
            this.isFolderProjectTreeListColumn});
            this.projectTreeList.Name = "projectTreeList";
            this.projectTreeList.OptionsMenu.EnableColumnMenu = false;
            this.projectTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.projectTreeList.OptionsView.ShowHorzLines = false;
            this.projectTreeList.OptionsView.ShowIndicator = false;
            this.projectTreeList.OptionsView.ShowRoot = false;
            this.projectTreeList.OptionsView.ShowVertLines = false;
            this.projectTreeList.ToolTipController = this.projectFileInfoToolTipController;
            this.projectTreeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.projectTreeList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.projectTreeList_MouseDown);
            this.projectTreeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.projectTreeList_CustomDrawNodeCell);
            // 
            // projectNameTreeListColumn
            // 
            resources.ApplyResources(this.projectNameTreeListColumn, "projectNameTreeListColumn");
            this.projectNameTreeListColumn.FieldName = "ProjectName";
            this.projectNameTreeListColumn.Name = "projectNameTreeListColumn";
            this.projectNameTreeListColumn.OptionsColumn.AllowEdit = false;
            this.projectNameTreeListColumn.OptionsColumn.AllowMove = false;
            this.projectNameTreeListColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // projectLocationTreeListColumn
            // 
            resources.ApplyResources(this.projectLocationTreeListColumn, "projectLocationTreeListColumn");
            this.projectLocationTreeListColumn.FieldName = "ProjectLocation";
            this.projectLocationTreeListColumn.Name = "projectLocationTreeListColumn";
            this.projectLocationTreeListColumn.OptionsColumn.AllowEdit = false;
            this.projectLocationTreeListColumn.OptionsColumn.AllowMove = false;
            this.projectLocationTreeListColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // isFolderProjectTreeListColumn
            // 
            resources.ApplyResources(this.isFolderProjectTreeListColumn, "isFolderProjectTreeListColumn");
            this.isFolderProjectTreeListColumn.FieldName = "HighlightBackgroundColumn";
            this.isFolderProjectTreeListColumn.Name = "isFolderProjectTreeListColumn";
            this.isFolderProjectTreeListColumn.OptionsColumn.AllowEdit = false;
            this.isFolderProjectTreeListColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // projectFileInfoToolTipController
            // 
            this.projectFileInfoToolTipController.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.projectFileInfoToolTipController.Appearance.BorderColor = System.Drawing.Color.Black;
            this.projectFileInfoToolTipController.Appearance.Options.UseBackColor = true;
            this.projectFileInfoToolTipController.Appearance.Options.UseBorderColor = true;
            this.projectFileInfoToolTipController.AppearanceTitle.BorderColor = System.Drawing.Color.Black;
            this.projectFileInfoToolTipController.AppearanceTitle.Options.UseBorderColor = true;
            this.projectFileInfoToolTipController.ShowShadow = false;
            this.projectFileInfoToolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.projectFileInfoToolTipController_GetActiveObjectInfo);
            // 
            // CheckedPictureBox
            // 
            resources.ApplyResources(this.CheckedPictureBox, "CheckedPictureBox");
            this.CheckedPictureBox.Name = "CheckedPictureBox";
            this.projectFileInfoToolTipController.SetSuperTip(this.CheckedPictureBox, null);
            this.CheckedPictureBox.TabStop = false;
            // 
            // ExclaimPictureBox
            // 
            resources.ApplyResources(this.ExclaimPictureBox, "ExclaimPictureBox");
            this.ExclaimPictureBox.Name = "ExclaimPictureBox";
            this.projectFileInfoToolTipController.SetSuperTip(this.ExclaimPictureBox, null);
            this.ExclaimPictureBox.TabStop = false;
            // 
            // CheckLabel
            // 
            resources.ApplyResources(this.CheckLabel, "CheckLabel");
            this.CheckLabel.Name = "CheckLabel";
            this.projectFileInfoToolTipController.SetSuperTip(this.CheckLabel, null);
            // 
            // ExclaimLabel
            // 
            resources.ApplyResources(this.ExclaimLabel, "ExclaimLabel");
            this.ExclaimLabel.Name = "ExclaimLabel";
            this.projectFileInfoToolTipController.SetSuperTip(this.ExclaimLabel, null);
            // 
            // topPanel
            // 
            resources.ApplyResources(this.topPanel, "topPanel");
            this.topPanel.BackColor = System.Drawing.Color.White;
            this.topPanel.Controls.Add(this.illuminationLabel);
            this.topPanel.MinimumSize = new System.Drawing.Size(657, 80);
            this.topPanel.Name = "topPanel";
            this.projectFileInfoToolTipController.SetSuperTip(this.topPanel, null);
            // 
            // illuminationLabel
            // 
            resources.ApplyResources(this.illuminationLabel, "illuminationLabel");
            this.illuminationLabel.BackColor = System.Drawing.Color.White;
            this.illuminationLabel.ForeColor = System.Drawing.Color.Black;
            this.illuminationLabel.MinimumSize = new System.Drawing.Size(640, 39);
            this.illuminationLabel.Name = "illuminationLabel";
            this.projectFileInfoToolTipController.SetSuperTip(this.illuminationLabel, null);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.projectFileInfoToolTipController.SetSuperTip(this.cancelButton, null);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // SelectProjectsDlg
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.ExclaimLabel);
            this.Controls.Add(this.CheckLabel);
            this.Controls.Add(this.ExclaimPictureBox);
            this.Controls.Add(this.CheckedPictureBox);
            this.Controls.Add(this.projectTreeList);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.browseButton);
            this.MinimizeBox = false;
            this.Name = "SelectProjectsDlg";
            this.ShowInTaskbar = false;
            this.projectFileInfoToolTipController.SetSuperTip(this, null);
            this.Load += new System.EventHandler(this.SelectProjectsDlg_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectProjectsDlg_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.projectTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckedPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExclaimPictureBox)).EndInit();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
