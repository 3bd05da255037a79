using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;
using System.Drawing;

using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

using VDF = Autodesk.DataManagement.Client.Framework;
using BulkUpload.BApp;
using BulkUpload.Server;
using BulkUpload.Forms;
using BulkUpload.Model;
using Autodesk.DataManagement.Client.Framework.Library;

using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace BulkUpload
{
    /// <summary>
    /// Folder picker for an upload mapping. It lists only folders that suit the mapping type and
    /// loads subfolders on expansion. It lets the user create folders, and on OK it rejects
    /// reserved device names and folders without write permission.
    /// </summary>
    public class SetVaultFolderDlg : CommonForm
    {
        private IContainer components = null;
        private Label infoLabel;
        private Label folderLabel;
        private TreeList treeList;
        private Button okButton;
        private Button cancelButton;
        private Button newFolderButton;
        private TreeListColumn folderTreeListColumn;
        private ImageList imageList;
        private Label autoSizeLabel;
        private Button helpButton;
        private CheckBox m_checkBoxDirectMapping;

        private string m_folderFullName = string.Empty;
        private readonly Mapping m_mapping = null;
        // Used to deal with enable/diable mouse clicked event
        private Point m_mousePoint = new Point();
        private bool m_doubleLeftClicked = false;

        /// <summary>
        /// Initializes the dialog and populates the Vault folder tree.
        /// </summary>
        /// <param name="curSelectedFolder">string representing current selected folder</param>
        public SetVaultFolderDlg(string curSelectedFolder, Mapping mapping)
        {
            // Created first so callers always get a list, empty when no folder was made.
            NewlyCreatedFolderNames = new List<string>();

            InitializeComponent();

            Connectivity.Common.CommonLookAndFeel.SetAppearanceFont(treeList.Appearance);

            this.folderLabel.Text = curSelectedFolder;
            // mapping is dereferenced here, so it must not be null.
            string existing = SourceFolder.GetDirectoryNameFromFullPath(mapping.PhysicalPath);
            this.infoLabel.Text += GeneralUtils.ResourceUtil.GetString("IDS_SEMICOLON") + existing + GeneralUtils.ResourceUtil.GetString("IDS_SEMICOLON");

            treeList.StateImageList = ImageMgr.Instance.Images;

            // Must be assigned before PopulateTreeView, because EligibleFolder reads the mapping
            // type while the tree is built.
            this.m_mapping = mapping;
            PopulateTreeView();
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetVaultFolderDlg));
            this.infoLabel = new Label();
            this.folderLabel = new Label();
            this.treeList = new TreeList();
            this.folderTreeListColumn = new TreeListColumn();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.newFolderButton = new Button();
            this.imageList = new ImageList(this.components);
            this.autoSizeLabel = new Label();
            this.helpButton = new Button();
            this.m_checkBoxDirectMapping = new CheckBox();
            ((ISupportInitialize)(this.treeList)).BeginInit();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.AutoEllipsis = true;
            this.infoLabel.Cursor = Cursors.Default;
            this.infoLabel.Name = "infoLabel";
            // 
            // folderLabel
            // 
            resources.ApplyResources(this.folderLabel, "folderLabel");
            this.folderLabel.Name = "folderLabel";
            // 
            // treeList
            // 
            resources.ApplyResources(this.treeList, "treeList");
            this.treeList.Appearance.FocusedRow.BackColor = SystemColors.Highlight;
            this.treeList.Appearance.FocusedRow.ForeColor = SystemColors.HighlightText;
            this.treeList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeList.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeList.Columns.AddRange(new TreeListColumn[] { this.folderTreeListColumn });
            this.treeList.Name = "treeList";
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.MouseDown += new MouseEventHandler(this.treeList_MouseDown);
            this.treeList.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(this.treeList_CustomDrawNodeCell);
            this.treeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged);
            this.treeList.GetStateImage += new GetStateImageEventHandler(this.treeList_GetStateImage);
            this.treeList.BeforeExpand += new BeforeExpandEventHandler(this.treeList_BeforeExpand);
            this.treeList.DoubleClick += new EventHandler(this.treeList_DoubleClick);
            // 
            // folderTreeListColumn
            // 
            this.folderTreeListColumn.Name = "folderTreeListColumn";
            this.folderTreeListColumn.OptionsColumn.AllowEdit = false;
            resources.ApplyResources(this.folderTreeListColumn, "folderTreeListColumn");
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // newFolderButton
            // 
            resources.ApplyResources(this.newFolderButton, "newFolderButton");
            this.newFolderButton.Name = "newFolderButton";
            this.newFolderButton.UseVisualStyleBackColor = true;
            this.newFolderButton.Click += new EventHandler(this.newFolderButton_Click);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = Color.Transparent;
            // 
            // autoSizeLabel
            // 
            resources.ApplyResources(this.autoSizeLabel, "autoSizeLabel");
            this.autoSizeLabel.Name = "autoSizeLabel";
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new EventHandler(this.helpButton_Click);
            // 
            // m_checkBoxDirectMapping
            // 
            resources.ApplyResources(this.m_checkBoxDirectMapping, "m_checkBoxDirectMapping");
            this.m_checkBoxDirectMapping.Name = "m_checkBoxDirectMapping";
            this.m_checkBoxDirectMapping.UseVisualStyleBackColor = true;
            // 
            // SetVaultFolderDlg
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.m_checkBoxDirectMapping);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.autoSizeLabel);
            this.Controls.Add(this.newFolderButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.treeList);
            this.Controls.Add(this.folderLabel);
            this.Controls.Add(this.infoLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetVaultFolderDlg";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.SetVaultFolderDlg_Load);
            this.Resize += new EventHandler(this.SetVaultFolderDlg_Resize);
            ((ISupportInitialize)(this.treeList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Locates the tree node based on parent node and vault folder path.
        /// Assumes the following;
        /// 1. all folder names in vaultFolderPath is delimited by '/'.
        /// 2. when matching the folder names in vaultFolderPath with that of the folder name under the passed parentNode, 
        ///     each match is case-sensitive.
        /// </summary>
        /// <param name="parentNode">parent node whose children is matched with the corresponding part of the folder names in vaultFolderPath.</param>
        /// <param name="vaultFolderPath">the complete folder path in Vault</param>
        /// <returns>tree node corresponding to the passed parent node and vault folder path.</returns>
        private TreeListNode LocateNode(TreeListNode parentNode, string vaultFolderPath)
        {
            // gets the names of folders in vaultFolderPath and push them onto
            // Queue to lessen memory copying operation, instead of 
            // using String array and Array's method to return a sub-array 
            // (which allocates memory to store the sub-array, Array.Copy() is called within Array.GetRange() method).
            Queue<string> folderNamesPath = new Queue<string>(vaultFolderPath.Split('/'));
            // For "$/Designs/Part" the queue holds "$", "Designs" and "Part", and the first name
            // is matched against parentNode and its following siblings.
            return LocateNode(parentNode, ref folderNamesPath);
        }

      
        /// <summary>
        /// Locates the tree node based on parent node and folder names path; this is a overload version.
        /// It compares every tree nodes at the same level with the matched folder name in the 'folderNamesPath' queue recursively.
        /// Assumes the following;
        /// when matching the folder names in folderNamesPath queue with that of the folder name under the passed parentNode, 
        /// each match is case-sensitive.
        /// </summary>
        /// <param name="parentNode">parent node whose children is matched with the corresponding part of the folder names in folderNamesPath queue</param>
        /// <param name="folderNamesPath">folder names in a Queue; this queue will be modified in place,
        /// which is acceptable because other code can call LocateNode(TreeListNode parentNode, string vaultFolderPath) repeatedly (each time it re-creates new Queue).</param>
        /// <returns>Tree node corresponding to the passed parent node and folderNamesPath</returns>
        private TreeListNode LocateNode(TreeListNode parentNode, ref Queue<string> folderNamesPath)
        {
            TreeListNode matchedNode = parentNode;

            // peeks the top element of the queue
            string name = folderNamesPath.Peek();

            // Match the every tree nodes at the same level with 
            // the matched folder name in the 'folderNamesPath' queue recursively.
            while (matchedNode != null)
            {
                // if a tree node matched the folder name in the queue...
                if ((string)matchedNode[folderTreeListColumn] == name)
                {
                    // expands this node so we'll be able to compare its children.
                    matchedNode.Expanded = true;

                    // after done matched a folder name by comparing it with 
                    // its corresponding node, we remove the folder name in the queue
                    folderNamesPath.Dequeue();

                    // if queue is not empty, it implies that there are still names to be matched
                    // with this node's children by recursion.
                    if (folderNamesPath.Count != 0 && matchedNode.HasChildren)
                    {
                        // Nodes[0] is present because setting Expanded above raises BeforeExpand,
                        // whose handler creates a node's children the first time it is expanded.
                        return LocateNode(matchedNode.Nodes[0], ref folderNamesPath);
                    }
                    // otherwise queue is empty, it implies this node is matched exactly with the vault 
                    // folder path we're looking for.
                    else if (folderNamesPath.Count == 0)
                    {
                        return matchedNode;
                    }
                }
                else
                {
                    matchedNode = matchedNode.NextNode;
                }
            }

            // Null when no node at this level carries the name at the head of the queue.
            return matchedNode;
        }

        /// <summary>
        /// Given the Vault folder id and the parent node, creates the child nodes corresponding to the folder id in treeList.
        /// </summary>
        /// <param name="parentVaultFolderId">the id of the parent folder in Vault</param>
        /// <param name="parentNode">Node in treeList corresponding to the parentVaultFolderId</param>
        private void CreateFolderNodes(long parentVaultFolderId, TreeListNode parentNode)
        {
            // -1 means the level above the root: the only node created is the vault root itself,
            // which skips the eligibility check.
            List<SvrFolder> subFolders = (parentVaultFolderId == -1L) ? new List<SvrFolder> { SvrFolder.GetFolderRoot() } : SvrFolder.GetFoldersByParentId(parentVaultFolderId);
            foreach (SvrFolder subFolder in subFolders)
            {
                // The root folder is always shown. 
                // Prevent Project folders and Inventor Library not relevant to curent project folders from being displayed in tree view
                if (parentVaultFolderId == -1L || EligibleFolder(subFolder))
                {
                    TreeListNode subFolderNode = treeList.AppendNode(new object[] { subFolder.Name }, parentNode);
                    subFolderNode.Tag = subFolder;
                    // Taken from the server so the expand button shows before any children are
                    // loaded; treeList_BeforeExpand fills them in.
                    subFolderNode.HasChildren = subFolder.HasChildren;
                }
            }
        }

        private void PopulateTreeView()
        {
            treeList.BeginUpdate();

            // Rebuilds from scratch; also used after a folder is found missing during expansion.
            treeList.Nodes.Clear();  // Reset the entire treeview

            CreateFolderNodes(-1L, null);

            // After re-populating the vault folders, let's locate the folder named folderLabel.Text
            // so the user will not be confused. The old treeview remembers the folder 
            // that the user selected.
            treeList.Nodes[0].Expanded = true;
            if (!string.IsNullOrEmpty(folderLabel.Text))
            {
                // Re-focuses the folder named in folderLabel; when no such path is found, focus
                // stays where it is.
                TreeListNode fullySelectedNode = LocateNode(treeList.Nodes[0], folderLabel.Text);
                if (fullySelectedNode != null)
                {
                    treeList.FocusedNode = fullySelectedNode;
                }
            }
            else
            {
                treeList.FocusedNode = treeList.Nodes[0];
                // Called directly so the label, button states and VaultFolderNodeFocused are set
                // for the root even when no focus change is raised. The root is passed as the old
                // node too, because the handler reads OldNode's tag when a subscriber exists.
                treeList_FocusedNodeChanged(null, new FocusedNodeChangedEventArgs(treeList.Nodes[0], treeList.Nodes[0]));
            }

            treeList.EndUpdate();
        }

        /// <summary>
        /// Library mapping: the mapping must be a valid library and the folder flagged as a
        /// library. The folder must also lie under the Libraries folder but not under the Content
        /// Center folder.
        /// </summary>
        private bool EligibleLibraryFolder(SvrFolder curFolder, VaultStructureControl vaultStructure)
        {
            string curVaultFolder = curFolder.FullName;
            return (Mapping.MappingType.Library == this.m_mapping.Type)
                  && this.m_mapping.IsValidLib
                  && curFolder.IsLib
                  && !IsVaultFolderNestedInBUUProjectVaultPath(curVaultFolder, vaultStructure.ContentCenterFolderFullName)
                  && IsVaultFolderNestedInBUUProjectVaultPath(curVaultFolder, vaultStructure.LibrariesFolderFullName);
        }

        /// <summary>
        /// Work folder and undefined mappings accept any non-library folder while no Inventor files
        /// are counted. Once there is at least one, the folder must also lie under the Designs
        /// folder.
        /// </summary>
        private bool EligibleWorkFolderOrWorkspaceFolder(SvrFolder curFolder, VaultStructureControl vaultStructure)
        {
            string curVaultFolder = curFolder.FullName;
            bool result = (Mapping.MappingType.WorkFolder == this.m_mapping.Type) || (Mapping.MappingType.Undefined == this.m_mapping.Type);
            if (result)
            {
                result = !curFolder.IsLib
                    && (0L == BulkUpload.BApp.BApplication.Instance.DataCenter.InventorFilesCount
                        || (0L < BulkUpload.BApp.BApplication.Instance.DataCenter.InventorFilesCount
                            && IsVaultFolderNestedInBUUProjectVaultPath(curVaultFolder, vaultStructure.DesignsFolderFullName)));
            }
            return result;
        }

        /// <summary>
        /// Workgroup mapping: folders under the Designs or Libraries folder, excluding the Content
        /// Center folder and everything beneath it. The library flag is not checked here.
        /// </summary>
        private bool EligibleWorkgroupFolder(SvrFolder curFolder, VaultStructureControl vaultStructure)
        {
            string curVaultFolder = curFolder.FullName;
            return (Mapping.MappingType.Workgroup == this.m_mapping.Type)
                        && !IsVaultFolderNestedInBUUProjectVaultPath(curVaultFolder, vaultStructure.ContentCenterFolderFullName)
                        && (IsVaultFolderNestedInBUUProjectVaultPath(curVaultFolder, vaultStructure.DesignsFolderFullName)
                            || IsVaultFolderNestedInBUUProjectVaultPath(curVaultFolder, vaultStructure.LibrariesFolderFullName));
        }

        private bool EligibleFolder(SvrFolder curFolder)
        {
            // Precondition: the wizard's current control is the VaultStructureControl. The checks
            // below read its folder paths whenever the mapping type needs them, and a null here
            // would throw there.
            VaultStructureControl vaultStructure = (WizardController.Instance.CurrentControl as VaultStructureControl);
            if ((EligibleLibraryFolder(curFolder, vaultStructure)
                || EligibleWorkFolderOrWorkspaceFolder(curFolder, vaultStructure)
                || EligibleWorkgroupFolder(curFolder, vaultStructure))
                && !curFolder.Name.EndsWith("."))
            {
                return true;
            }
            return false;
        }

        private static bool IsVaultFolderNestedInBUUProjectVaultPath(string vaultFolder, string buuProjectVaultPath)
        {
            // Appending "/" to both paths makes only whole folder names match, and an equal path
            // counts as nested. For example, "$/Designs/Sub/" contains "$/Designs/" but
            // "$/DesignsOld/" does not. The match is case-sensitive and may occur anywhere in the
            // path, not only at its start.
            return ((vaultFolder + "/").IndexOf(buuProjectVaultPath + "/") != -1);
        }
        /// <summary>
        /// Text is set on autoSizeLabel and its width read back, so that width serves as the
        /// measured width of the text compared with folderLabel's width.
        /// </summary>
        private void AutoSizeText()
        {
            string lableText = m_folderFullName;
            this.autoSizeLabel.Text = lableText;
            int having = this.autoSizeLabel.Size.Width;
            int have = this.folderLabel.Size.Width;
            int nlen = this.autoSizeLabel.Text.Length;
            if (have >= having)
            {
                this.folderLabel.Text = lableText;
            }
            else
            {
                // Drops one character per pass until the text measures less than the available
                // width minus 9 pixels, which leaves room for "...". With 200 px available,
                // trimming stops once the text is narrower than 191 px. If nothing fits,
                // folderLabel keeps its previous text.
                for (int i = 0; i < nlen; ++i)
                {
                    lableText = lableText.Substring(0, lableText.Length - 1);
                    this.autoSizeLabel.Text = lableText;
                    having = this.autoSizeLabel.Size.Width;
                    if (having < (have - 9))
                    {
                        this.folderLabel.Text = lableText + "...";
                        break;
                    }
                }
            }
        }

        public SvrFolder SelectedVaultFolder
        {
            // Throws when no node is focused; yields null when the focused node's tag is not an
            // SvrFolder.
            get { return this.treeList.FocusedNode.Tag as SvrFolder; }
        }


        #region Added for "refresh" logic
        /// <summary>
        /// Gets a list of new folders created under Vault when this dialog is closing.
        /// </summary>
        public List<string> NewlyCreatedFolderNames
        {
            get;
            private set;
        }

        #endregion

        #region properties

        public bool EnableDirectMappingOption
        {
            set { m_checkBoxDirectMapping.Enabled = value; }
        }

        public bool DirectMappingOptionChecked
        {
            get { return m_checkBoxDirectMapping.Checked; }
            set { m_checkBoxDirectMapping.Checked = value; }
        }
        #endregion

        #region overrides

        protected override string GetHelpKeyWord()
        {
            return "HELPID_VAULTFOLDERORGANIZATION";
        }

        #endregion

        public class VaultFolderNodeFocusedEventArgs : EventArgs
        {
            public readonly bool IsRootFolder;
            public readonly bool IsLibraryFolder;
            public readonly bool WasPrevNodeLibraryFolder;

            public VaultFolderNodeFocusedEventArgs(bool isRootFolder, bool isLibraryFolder, bool wasPrevNodeLibraryFolder)
            {
                this.IsRootFolder = isRootFolder;
                this.IsLibraryFolder = isLibraryFolder;
                this.WasPrevNodeLibraryFolder = wasPrevNodeLibraryFolder;
            }
        }

        /// <summary>
        /// Raised when a new tree node is focused in the tree view control.
        /// </summary>
        public event EventHandler<VaultFolderNodeFocusedEventArgs> VaultFolderNodeFocused;



        #region Event Handlers

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;

            Close();
        }

        private bool DisplayErrorMsgIfSelectedFolderIsInaccessible()
        {
            string msg = null;

            //// Verify you have write permission to the selected folder 
            if (!SvrFolder.AllowWrite(this.SelectedVaultFolder))
            {
                // If you don't have write permission to the folder, we'll use the error message from the web
                // service.  We hard-code its error code 
                msg = ResourceUtil.GetVaultServiceErrorMessage(
                    ResourceUtil.VaultServiceErrorExceptionErrorCode.PermissionDenied);
            }

            if (null != msg)
            {
                MessageBox.Show(this,
                    msg,
                    GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }

            // True means a message was shown and the selection must not be accepted.
            return (null != msg);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Verifies whether all vault path has no reserved folder, 
            // if yes, pops up a dialog to explain and return so that user can
            // correct selection. otherwise the selected vault path is what we want. 
            var reservedFolderNames = new[]
            {
                "con",
                "prn",
                "aux",
                "clock$",
                "nul",
                "com1",
                "com2",
                "com3",
                "com4",
                "com5",
                "com6",
                "com7",
                "com8",
                "com9",
                "lpt1",
                "lpt2",
                "lpt3",
                "lpt4",
                "lpt5",
                "lpt6",
                "lpt7",
                "lpt8",
                "lpt9",
            };

            string vaultFullPath = this.SelectedVaultFolder.FullName.ToLower();
            if (!vaultFullPath.EndsWith("/"))
            {
                // Appending "/" lets the last segment match the "/name/" pattern too.
                vaultFullPath += "/";
            }
            for (int i = 0; i < reservedFolderNames.Length; ++i)
            {
                if (-1 != vaultFullPath.IndexOf("/" + reservedFolderNames[i] + "/"))
                {
                    string msg = string.Format(
                        GeneralUtils.ResourceUtil.GetString("IDS_VAULTSTRUCT_BADFOLDERNAME"),
                        reservedFolderNames[i]);
                    MessageBox.Show(this,
                        msg,
                        GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    // No DialogResult is set, so the dialog stays open for another choice.
                    return;
                }
            }

            if (DisplayErrorMsgIfSelectedFolderIsInaccessible())
            {
                // None keeps the dialog open after the permission message.
                this.DialogResult = DialogResult.None;
                return;
            }

            this.DialogResult = DialogResult.OK;

            Close();
        }

        private void newFolderButton_Click(object sender, EventArgs e)
        {
            try
            {
                //Call a method to see if we have already opened a connection 
                try
                {
                    // Used as a connection probe: if fetching the root fails, the error is logged,
                    // a connect-failed message is shown and nothing is created.
                    SvrFolder.GetFolderRoot();
                }
                catch (Exception err) // We don't have a connection!
                {
                    BApplication.Instance.LogFile.Log(err);
                    MessageBox.Show(this,
                            GeneralUtils.ResourceUtil.GetString("IDS_VAULTSTRUCT_CONNECTTOVAULTFAILED"),
                            GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                    return;
                }
                SvrFolder parentFolder = this.treeList.FocusedNode.Tag as SvrFolder;

                using (CreateFolderDlg dlg = new CreateFolderDlg(parentFolder.Name, parentFolder.IsLib))
                {
                    if (null != this.m_mapping)
                    {
                        string physicalPath = SourceFolder.GetDirectoryNameFromFullPath(this.m_mapping.PhysicalPath);

                        dlg.SetFocusText(physicalPath);
                    }

                    if (DialogResult.OK == dlg.ShowDialog())
                    {
                        // An existing name under the same parent is reported and nothing is
                        // created.
                        if (SvrFolder.IsSubFolderExists(parentFolder.Id, dlg.FolderName))
                        {
                            MessageBox.Show(this,
                                GeneralUtils.ResourceUtil.GetString("IDS_FOLDER_EXISTS"),
                                GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                            return;
                        }
                        // Expanding first loads the existing subfolders, so they are not skipped
                        // once the new node makes the child count nonzero.
                        treeList.FocusedNode.Expanded = true;
                        SvrFolder folder = SvrFolder.AddFolder(dlg.FolderName, parentFolder.Id, dlg.IsLibrary);

                        // Adds to refresh oject as the folder has been created successfully
                        NewlyCreatedFolderNames.Add(folder.FullName);

                        treeList.BeginUpdate();
                        // The new node goes under the focused node, which is the parent passed to
                        // AddFolder. Its HasChildren stays unset since the folder was just
                        // created.
                        TreeListNode childNode = treeList.AppendNode(new object[] { folder.Name }, treeList.FocusedNode.Id);
                        childNode.Tag = folder;
                        treeList.EndUpdate();

                        // select the new node
                        treeList.SetFocusedNode(childNode);
                    }
                }
            }
            catch (Exception ex)
            {
                BApplication.Instance.LogFile.Log(ex);
                // Vault service errors are turned into readable text by ExceptionParser; any other
                // exception shows its own Message.
                string errMessage = ex is VaultServiceErrorException
                                        ? ExceptionParser.GetMessage(ex as VaultServiceErrorException)
                                        : ex.Message;
                MessageBox.Show(this,
                    errMessage,
                    GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }
        }

        private void treeList_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            if ((e.Node.Tag as SvrFolder).IsLib)
            {
                // Library folders use one image whatever their expansion, and other folders switch
                // image when expanded. The indices refer to ImageMgr.Instance.Images, set as
                // StateImageList.
                e.NodeImageIndex = 17;
            }
            else if (e.Node.Expanded)
            {
                e.NodeImageIndex = 6;
            }
            else
            {
                e.NodeImageIndex = 13;
            }
        }

        private void treeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            ExplorerControl.CustomDrawNodeCell(sender, e);
        }

        private void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Both buttons start disabled. Any path below that doesn't enable them leaves
            // selection and folder creation off: a null node, a tag that is not an SvrFolder, or
            // an unlisted mapping type on a folder other than Content Center.
            this.newFolderButton.Enabled = false;
            this.okButton.Enabled = false;

            if (null == e.Node)
            {
                return;
            }

            SvrFolder newFolder = e.Node.Tag as SvrFolder;
            if (null != newFolder)
            {
                this.m_folderFullName = (e.Node.Tag as SvrFolder).FullName;
                AutoSizeText();

                // The vault root is recognised by its full name "$".
                bool isTreeRootFolder = ("$" == newFolder.FullName);

                if (!isTreeRootFolder)
                {
                    var vaultStructControl = WizardController.Instance.GetWizardControl(WizardStepType.VaultStructure) as
                                             VaultStructureControl;

                    // For any other mapping type only the Content Center folder can be chosen, and
                    // no folder can be created in it.
                    if (Mapping.MappingType.Library == this.m_mapping.Type
                        || Mapping.MappingType.Workgroup == this.m_mapping.Type
                        || Mapping.MappingType.Undefined == this.m_mapping.Type
                        || Mapping.MappingType.WorkFolder == this.m_mapping.Type
                        || Mapping.MappingType.MappedSharedServer == this.m_mapping.Type)
                    {
                        this.newFolderButton.Enabled = true;
                        this.okButton.Enabled = true;
                    }
                    else if (newFolder.FullName.Equals(vaultStructControl.ContentCenterFolderFullName))
                    {
                        this.newFolderButton.Enabled = false;
                        this.okButton.Enabled = true;
                    }
                }
                else
                {  // If it's the root folder $, then check if there are ipts, enable buttons.
                    // The root is acceptable only while no Inventor files are counted.
                    var isEnabled = BApplication.Instance.DataCenter.InventorFilesCount <= 0L;
                    this.newFolderButton.Enabled = isEnabled;
                    this.okButton.Enabled = isEnabled;
                }

                if (VaultFolderNodeFocused != null)
                {
                    // Assumes the previous node exists and carries an SvrFolder; a null OldNode or
                    // tag throws here.
                    var wasPrevNodeLibraryFolder = (e.OldNode.Tag as SvrFolder).IsLib;
                    VaultFolderNodeFocusedEventArgs args = new VaultFolderNodeFocusedEventArgs(isTreeRootFolder, newFolder.IsLib, wasPrevNodeLibraryFolder);
                    VaultFolderNodeFocused(this, args);
                }
            }
        }

        private void SetVaultFolderDlg_Resize(object sender, EventArgs e)
        {
            AutoSizeText();
        }

        private void treeList_DoubleClick(object sender, EventArgs e)
        {
            // Get the node at the current mouse point.
            var hitInfo = this.treeList.CalcHitInfo(m_mousePoint);

            // Allow a double X left click to handle the OK button honoring the folder selected for upload.
            if (m_doubleLeftClicked && (hitInfo.HitInfoType == HitInfoType.Cell) && (Control.ModifierKeys == Keys.None)
                && this.okButton.Enabled && hitInfo.Node != null)
            {
                // Accepts only a left double-click on a cell with no modifier keys, and only while
                // OK is enabled. okButton_Click still runs the reserved-name and permission
                // checks.
                this.okButton_Click(sender, e);
            }
        }

        private void treeList_MouseDown(object sender, MouseEventArgs e)
        {
            // This is an additional event to control the double left click on the cellek.
            m_doubleLeftClicked = (e.Button == System.Windows.Forms.MouseButtons.Left);
            // DoubleClick gets no mouse position or button, so MouseDown records both for
            // treeList_DoubleClick.
            m_mousePoint = new Point(e.X, e.Y);
        }
        #endregion

        #region "Help"

        private void helpButton_Click(object sender, EventArgs e)
        {
            HelpProvider.Instance().SendF1Key();
        }
        #endregion
        private void SetVaultFolderDlg_Load(object sender, EventArgs e)
        {
            this.Icon = GeneralUtils.ResourceUtil.GetCommonIcon();
        }

        private void treeList_BeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            try
            {
                var node = e.Node.Tag as SvrFolder;
                // Children are fetched only once per node: when the server reported children and
                // none have been created yet.
                if (e.Node.HasChildren && e.Node.Nodes.Count == 0)
                {
                    // folder not expanded yet, hence revisit the search in case of change 
                    CreateFolderNodes(node.Id, e.Node);
                }
            }
            catch (VaultServiceErrorException vex)
            {
                // For error code 1000 the folder-not-exist message is shown and the whole tree is
                // rebuilt from the root. Any other Vault error code is caught without a message.
                if (vex.ErrorCode == 1000)
                {
                    MessageBox.Show(this,
                            GeneralUtils.ResourceUtil.GetString("IDS_FOLDER_NOT_EXIST"),
                            GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                    PopulateTreeView();
                }
            }
        }
    }
}
