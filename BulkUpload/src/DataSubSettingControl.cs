/*
 * Shows the files and folders picked for upload as a checkable tree and runs the upload from this
 * wizard step. Choosing a filter on the toolbar rebuilds the tree through one of the Populate
 * methods. Each of them starts with Init, which empties the tree and the node and dependency maps
 * and clears IsForUpload on files outside the conify conflict list. AppendFile, AppendFolder and
 * AppendNode then add the nodes, set IsForUpload on each added file and record the parent and
 * child links. UpdateFilterFiles works out the pending files and their root files from
 * m_dataToNode, and UpdateStatusOfButtonsInUI sets Next and the DWF options from that list.
 * StepNext checks the tree, shows UploadForm modally and marks the reported paths as uploaded;
 * once no file remains outside the IPJFile and conify conflict cases, it closes the wizard through
 * the Cancel button.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Windows.Forms;

using DevExpress.XtraTreeList.Nodes;

using Connectivity.Common;

using BulkUpload.Toolbars;
using BulkUpload.BApp;
using BulkUpload;
using BulkUpload.Forms;
using BulkUpload.Model;
using BulkUpload.Upload;
using BulkUpload.Utils;

using DWFGenerator;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace BulkUpload
{
    public sealed class DataSubSettingControl : WizardControl
    {
        /// <summary>
        /// Maps each shown SourceFile or SourceFolder to its tree node. It also serves as the
        /// "already in the tree" test, so each file and folder gets one node. UpdateFilterFiles and
        /// IsFilesUpload scan its keys to find the files that are shown.
        /// </summary>
        private Dictionary<Object, TreeListNode> m_dataToNode = new Dictionary<Object, TreeListNode>();
        /// <summary>
        /// Filled only from direct dependencies in GetChildFiles, through AddParentToChild. Check
        /// and uncheck propagation follow these links. Pairs are appended without a duplicate test,
        /// so a list can hold the same file twice; the propagation loops test IsForUpload before
        /// they recurse.
        /// </summary>
        private Dictionary<SourceFile, List<SourceFile>> m_parentsToChildren = new Dictionary<SourceFile, List<SourceFile>>();
        /// <summary>
        /// Reverse of m_parentsToChildren, built in the same AddParentToChild call. Init clears
        /// both maps together, so they always describe the same set of links.
        /// </summary>
        private Dictionary<SourceFile, List<SourceFile>> m_childrenToParents = new Dictionary<SourceFile, List<SourceFile>>();
        /// <summary>
        /// Keyed by the lower-cased full path, so DisableAllUploadedNode matches the paths reported
        /// by the upload form without regard to case. Init does not clear it, so entries survive
        /// filter changes; only StepBack empties it.
        /// </summary>
        private Dictionary<string, SourceFile> m_fileFullNameToSourceFile = new Dictionary<string, SourceFile>();
        /// <summary>
        /// Collects every path the upload form reports, appended after each upload, so it grows
        /// across repeated uploads.
        /// </summary>
        private List<String> m_uploadFiles = new List<string>();

        /// <summary>
        /// Subset of m_filterAllFiles chosen as root files by UpdateFilterFiles. The
        /// FilterRootFiles property hands out this same list, so callers see it refilled in place.
        /// </summary>
        private List<SourceFile> m_filterRootFiles = new List<SourceFile>();
        /// <summary>
        /// Files that have a node, are marked IsForUpload and are not yet uploaded, rebuilt by
        /// UpdateFilterFiles. It drives the Next and DWF control states.
        /// </summary>
        private List<SourceFile> m_filterAllFiles = new List<SourceFile>();

        /// <summary>
        /// These strings must equal the FieldName values set in InitializeComponent. Row arrays in
        /// AppendNode are positional in column order: FullName, Name, Check, Type, IsUploaded.
        /// </summary>
        private const String CHECK = "Check";
        private const String TYPE = "Type";
        private const String IS_UPLOADED = "IsUploaded";

        private WizardForm m_wizardForm;
        /// <summary>
        /// Stops StepNext from opening a second upload form. UploadToVault sets it, and this
        /// control clears it only in StepBack; outside code can clear it through the IsUploading
        /// setter.
        /// </summary>
        private Boolean m_isUploading;
        /// <summary>
        /// Set once nothing remains to upload. Cancel then closes the wizard rather than passing a
        /// plain cancel on to the FinalValidation step.
        /// </summary>
        private Boolean m_isSuccessfulUploaded = false;
        /// <summary>
        /// Set when this control starts its first upload; in auto mode Next is off from then on.
        /// </summary>
        private bool m_uploadOnce;

        private System.ComponentModel.IContainer components = null;
        private TopPanelControl topPanelControl;
        private DataSubSettingToolbar dataSubSettingToolbar;
        private TreeListEx dataTreeList;
        private Label informingLabel;
        private TreeListColumn fullNameTreeListColumn;
        private TreeListColumn nameTreeListColumn;
        private TreeListColumn checkTreeListColumn;
        private TreeListColumn typeTreeListColumn;
        private TreeListColumn isUploadedTreeListColumn;
        private CheckEdit m_dwfPublishCheckbox;
        private RadioButton m_localDwfPublishRadio;
        private RadioButton m_jobServerRadio;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel m_dwfPublishPanel;

        /// <summary>
        /// Fixes this step's place in the wizard: back goes to VaultStructure, next goes to Upload.
        /// Both image lists point at the same ImageMgr list, so the indices chosen in the image
        /// handlers below index into it.
        /// </summary>
        public DataSubSettingControl()
        {
            InitializeComponent();
            CommonLookAndFeel.SetAppearanceFont(this.dataTreeList.Appearance);
            this.NavigateStep = WizardStepType.DataSubSetting;
            this.NavigatePreviousTarget = WizardStepType.VaultStructure;
            this.NavigateNextTarget = WizardStepType.Upload;
            this.dataSubSettingToolbar.Visible = true;
            this.dataTreeList.SelectImageList = ImageMgr.Instance.Images;
            this.dataTreeList.StateImageList = ImageMgr.Instance.Images;
        }

        /// <summary>
        /// Chooses the node icon from the Type column. Folder nodes get one of two indices
        /// depending on whether they are expanded. For file rows AppendNode stores the file name in
        /// Type, so GetFileImageIndex receives a name such as "a.ipt" and not a type word.
        /// </summary>
        private void dataTreeList_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            String type = (String)e.Node.GetValue(TYPE);
            if (type.Equals("Folder"))
            {
                if (e.Node.Expanded)
                {
                    e.NodeImageIndex = 6;
                }
                else
                {
                    e.NodeImageIndex = 13;
                }
            }
            else if (type.Equals("Library"))
            {
                e.NodeImageIndex = 17;
            }
            else
            {
                e.NodeImageIndex = ImageMgr.Instance.GetFileImageIndex(type);
            }
        }

        /// <summary>
        /// Turns the Check column into an image: one index each for Unchecked, Checked and
        /// Indeterminate.
        /// </summary>
        private void dataTreeList_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            CheckState checkState = (CheckState)e.Node.GetValue(CHECK);
            if (CheckState.Unchecked == checkState)
            {
                e.NodeImageIndex = 14;
            }
            else if (CheckState.Checked == checkState)
            {
                e.NodeImageIndex = 15;
            }
            else
            {
                e.NodeImageIndex = 16;
            }

            // The IsUploaded cell holds a boxed bool, so comparing its text with true.ToString()
            // matches only true. An uploaded node then shows the Indeterminate index whatever its
            // check state.
            if (true.ToString() == e.Node[IS_UPLOADED].ToString())
            {
                e.NodeImageIndex = 16;
            }
        }

        private void dataTreeList_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Each filter option rebuilds the tree from scratch, and the isEverest flag matters only
        /// for ".dwg". For example, the drawing filter passes true, which keeps every ".idw" but
        /// only ".dwg" files of type EnumTypeEverestDwg; the AutoCAD filter passes false, which
        /// keeps only ".dwg" files of other types. A value that matches no option leaves the tree
        /// as it is, but the lists and buttons below are still recomputed.
        /// </summary>
        private void dataSubSettingToolbar_FilterValueChanged(object sender, EventArgs e)
        {
            if ((String)this.dataSubSettingToolbar.EditItem.EditValue == GeneralUtils.ResourceUtil.GetString("IDS_TYPE_ALL_DATA"))
            {
                PopulateAllTypeData();
            }
            else if ((String)this.dataSubSettingToolbar.EditItem.EditValue == GeneralUtils.ResourceUtil.GetString("IDS_TYPE_ASSEMBLE"))
            {
                PopulateSelectedTypeData(true, ".iam");
            }
            else if ((String)this.dataSubSettingToolbar.EditItem.EditValue == GeneralUtils.ResourceUtil.GetString("IDS_TYPE_DRAWING"))
            {
                PopulateSelectedTypeData(true, ".idw", ".dwg");
            }
            else if ((String)this.dataSubSettingToolbar.EditItem.EditValue == GeneralUtils.ResourceUtil.GetString("IDS_TYPE_PRESENTATION"))
            {
                PopulateSelectedTypeData(true, ".ipn");
            }
            else if ((String)this.dataSubSettingToolbar.EditItem.EditValue == GeneralUtils.ResourceUtil.GetString("IDS_TYPE_LIBRARY"))
            {
                PopulateLibraryFiles();
            }
            else if ((String)this.dataSubSettingToolbar.EditItem.EditValue == GeneralUtils.ResourceUtil.GetString("IDS_TYPE_CONTENTCENTER"))
            {
                PopulateContentCenterFiles();
            }
            else if ((String)this.dataSubSettingToolbar.EditItem.EditValue == GeneralUtils.ResourceUtil.GetString("IDS_TYPE_PART"))
            {
                PopulateSelectedTypeData(true, ".ipt");
            }
            else if ((String)this.dataSubSettingToolbar.EditItem.EditValue == GeneralUtils.ResourceUtil.GetString("IDS_TYPE_ALLTYPE"))
            {
                PopulateSelectedTypeData(true, ".iam", ".idw", ".ipn", ".ipt", ".dwg");
            }
            else if ((String)this.dataSubSettingToolbar.EditItem.EditValue == GeneralUtils.ResourceUtil.GetString("IDS_TYPE_ALL_AUTOCAD"))
            {
                PopulateSelectedTypeData(false, ".dws", ".dwt", ".dxf", ".dwg", ".dst", ".dgn");
            }
            UpdateFilterFiles();
            UpdateStatusOfButtonsInUI();
        }

        /// <summary>
        /// For selected rows CustomDrawNodeCell paints the cell itself and marks the event handled.
        /// The highlight appearance assigned afterwards covers uploaded rows drawn by the default
        /// painter.
        /// </summary>
        private void dataTreeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            this.CustomDrawNodeCell(sender, e);
            if (null != e.Node && true.Equals(e.Node[IS_UPLOADED]))
            {
                e.Appearance.Assign(UILookAndFeel.GetHighlightledRowAppearance());
            }
        }

        private void createDWFCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
           // Stores the choice globally first, so declining the prompt below, which sets Checked
           // to false, re-enters this handler and resets the flag and the radio buttons.
           BApplication.Instance.IsCreateDWFAttachmentEnabled = m_dwfPublishCheckbox.Checked;

            this.EnableDwfPublishRadioButtons();

            // Prompts only outside auto mode. The auto-mode value set in ResetDwfPublishControls
            // therefore passes without dialogs.
            if (m_dwfPublishCheckbox.Checked && !GlobalSettings.Instance.InAutoMode)
            {
                // EnableDwfPublishRadioButtons has just enabled the job server radio exactly when
                // CyleRiaervicesGateway.JobQueueEnabled is true. A disabled radio here therefore
                // means no job queue, and the user must confirm with Yes or the box is unchecked.
                if (!m_jobServerRadio.Enabled)
                {
                    DialogResult result = MessageBox.Show(this, GeneralUtils.ResourceUtil.GetString("IDS_DWF_CREATE_NOJOBSERVER_WARNING"),
                       GeneralUtils.ResourceUtil.GetString("IDS_DWF_CREATE_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (DialogResult.Yes != result)
                    {
                        m_dwfPublishCheckbox.Checked = false;
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(this, GeneralUtils.ResourceUtil.GetString("IDS_DWF_CREATE_JOBSERVER_INFO"),
                       GeneralUtils.ResourceUtil.GetString("IDS_DWF_CREATE_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Starts each rebuild from an empty tree. Files keep IsForUpload only if AppendNode adds
        /// them again, or if they are in the conify conflict list. Setting the checkbox to false
        /// raises its CheckedChanged handler, which resets the global DWF flag.
        /// m_fileFullNameToSourceFile is kept.
        /// </summary>
        private void Init()
        {
            dataTreeList.ClearNodes();
            m_dataToNode.Clear();
            m_childrenToParents.Clear();
            m_parentsToChildren.Clear();
            SetAllFilesNotUpload();
            m_dwfPublishCheckbox.Checked = false;
            m_localDwfPublishRadio.Checked = true;
        }

        private static void SetAllFilesNotUpload()
        {
            foreach (SourceFile file in BApplication.Instance.DataCenter.AllFiles)
            {      
                //if the backup conify file not in the mapped path
                if (!BApplication.Instance.DataCenter.ConifyConflictFileList.Contains(file))
                    file.IsForUpload = false;
            }
        }

        /// <summary>
        /// Entering the step always shows the full data view. Any earlier filter or check choice is
        /// discarded, because the Populate call runs Init.
        /// </summary>
        public override void StepIn()
        {
            PopulateAllTypeData();
            this.UpdateFilterFiles();
            UpdateStatusOfButtonsInUI();
        }

        /// <summary>
        /// Scans the pending list and stops at the first pending file that supports DWF publishing.
        /// By then the upload flag is already true. For example, [uploaded A, pending B without
        /// DWF, pending C with DWF] gives true for both after C. An empty list gives false for
        /// both, so outside auto mode Next is disabled along with the DWF checkbox.
        /// </summary>
        private void UpdateStatusOfButtonsInUI()
        {
            bool areNodesAvailableForUpload = false;
            bool areFilesForPublishingDwf = false;
            if (null != m_filterAllFiles && 0 < m_filterAllFiles.Count)
            {
                foreach (SourceFile file in m_filterAllFiles)
                {
                    if (!file.IsUploaded)
                    {
                        areNodesAvailableForUpload = true;
                        if (file.SupportDWFPublish)
                        {
                            areFilesForPublishingDwf = true;
                            break;
                        }
                    }
                }
            }

            // Runs before Next is set, and it always unchecks the DWF box. Any refresh of this
            // state, such as after a filter change or an upload, drops an earlier DWF choice
            // except the one auto mode applies.
            this.ResetDwfPublishControls(areFilesForPublishingDwf);
            if (GlobalSettings.Instance.InAutoMode)
            {
                // In auto mode Next stays enabled until this control's first upload; after it Next
                // is off whatever files remain.
                EnableNavigateNext = !m_uploadOnce;
            }
            else
            {
                this.EnableNavigateNext = areNodesAvailableForUpload;
            }
        }

        /// <summary>
        /// Resets the DWF group: the box is enabled only when a pending file supports DWF, it is
        /// unchecked, and the local radio is selected. Both radios are shown only when
        /// CyleRiaervicesGateway.JobQueueEnabled is true.
        /// </summary>
        private void ResetDwfPublishControls(bool isFileNotUploadedAndSupportDwfCreation)
        {
            m_dwfPublishCheckbox.Enabled = isFileNotUploadedAndSupportDwfCreation;
            m_dwfPublishCheckbox.Checked = false;
            bool isJobQueueEnabled = CyleRiaervicesGateway.JobQueueEnabled;
            m_localDwfPublishRadio.Visible = isJobQueueEnabled;
            m_localDwfPublishRadio.Checked = true;
            m_jobServerRadio.Visible = isJobQueueEnabled;
            EnableDwfPublishRadioButtons();

            // In auto mode, GlobalSettings.PublishDwf is applied once and then cleared. Later
            // resets in the same run leave the box unchecked.
            if (isFileNotUploadedAndSupportDwfCreation && GlobalSettings.Instance.InAutoMode)
            {
                m_dwfPublishCheckbox.Checked = GlobalSettings.Instance.PublishDwf;
                GlobalSettings.Instance.PublishDwf = false;
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Radios are usable only while the checkbox is both enabled and checked. The job server
        /// radio also needs JobQueueEnabled, so local publishing is always the available choice.
        /// </summary>
        private void EnableDwfPublishRadioButtons()
        {
            if (this.m_dwfPublishCheckbox.Enabled && this.m_dwfPublishCheckbox.Checked)
            {
                m_localDwfPublishRadio.Enabled = true;
                m_jobServerRadio.Enabled = CyleRiaervicesGateway.JobQueueEnabled;
            }
            else
            {
                m_localDwfPublishRadio.Enabled = false;
                m_jobServerRadio.Enabled = false;
            }
        }

        /// <summary>
        /// Cancel is set first and never set back to false here. Every path, including a finished
        /// upload, keeps the wizard on this step, and the wizard ends through the Cancel button
        /// instead.
        /// </summary>
        public override void StepNext(NavigateEventArgs e)
        {
            // if step does not succeed, cancel navigation
            e.Cancel = true;

            if (dataTreeList.Nodes.Count == 0)
            {
                MessageBox.Show(this, GeneralUtils.ResourceUtil.GetString("IDS_DATASUBSETTING_MESSAGEBOX_NODATA"),
                    GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            // IsFilesUpload also returns true for a tree that has folder nodes but no file nodes.
            // Such a tree gets the same "already uploaded" message.
            if (IsFilesUpload())
            {
                MessageBox.Show(this, GeneralUtils.ResourceUtil.GetString("IDS_DATASUBSETTING_MESSAGEBOX_UPLOADED"),
                    GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            // The warning shows at most once: the first pending DXF or normal DWG file triggers
            // it. OK carries on to the upload and Cancel stops the step. With no such file there
            // is no prompt.
            if (m_dwfPublishCheckbox.Checked && !DWFCreateCenter.IsTrueViewInstalled())
            {
                foreach (SourceFile sourceFile in this.m_filterAllFiles)
                {
                    if (sourceFile.Type == SourceFile.DocumentType.EnumTypeACADDXF
                        || sourceFile.Type == SourceFile.DocumentType.EnumTypeNormalDwg)
                    {
                        string trueViewWarningInfo = string.Format(GeneralUtils.ResourceUtil.GetString("IDS_WARNING_TRUEVIEW_UNINSTALLED"),
                            GeneralUtils.ResourceUtil.GetString("IDS_TRUE_VIEW"), GeneralUtils.ResourceUtil.GetString("IDS_TRUE_VIEW"));
                        if (DialogResult.Cancel != MessageBox.Show(this, trueViewWarningInfo,
                            GeneralUtils.ResourceUtil.GetString("IDS_WARNINGDIALOG_CAPTION"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                            break;
                        else
                            return;
                    }
                }

            }

            // otherwise shows upload form
            if (!m_isUploading)
            {
                // The guard is set in UploadToVault and cleared only in StepBack or through the
                // IsUploading setter, so a second Next press does not reach the upload again.
                this.UploadToVault();
            }
        }

        /// <summary>
        /// Opens the upload form modally at its minimum size. It then marks every reported path as
        /// uploaded and refreshes the buttons. If any file in DataCenter.AllFiles still needs
        /// upload, it returns and leaves the step open. Otherwise it switches the wizard into its
        /// finished state.
        /// </summary>
        private void UploadToVault()
        {
            // Read at upload time, so the radio position when Next is pressed decides how DWF
            // files are published.
            BApplication.Instance.IsUsingJobServerPublishDwf = m_jobServerRadio.Checked;
            m_isUploading = true;
            m_uploadOnce = true;

            using (UploadForm uploadForm = new UploadForm())
            {
                if (uploadForm.MinimumSize.Width != uploadForm.Width)
                {
                    uploadForm.Width = uploadForm.MinimumSize.Width;
                }
                if (uploadForm.MinimumSize.Height != uploadForm.Height)
                {
                    uploadForm.Height = uploadForm.MinimumSize.Height;
                }
                uploadForm.ShowDialog();
                // Runs after ShowDialog returns and before the using block disposes the form. The
                // path list is read while the form still exists.
                this.DisableAllUploadedNode(uploadForm.UploadProgressControl.AllUploadedFilePaths);
                m_uploadFiles.AddRange(uploadForm.UploadProgressControl.AllUploadedFilePaths);
            }

            // update buttons behavior depending on whether there are any files left to be uploaded
            this.UpdateStatusOfButtonsInUI();

            // parent cannot perform OK navigation because not all files is being uploaded
            List<SourceFile> allFiles = new List<SourceFile>(BApplication.Instance.DataCenter.AllFiles);
            // Checks every file in the data center, not only those shown under the current filter.
            // Uploading just a filtered subset therefore keeps the step open. IPJFile entries and
            // conify conflict files do not count.
            for (int i = 0; i < allFiles.Count; i++)
            {
                if (!(allFiles[i] is IPJFile) && !BApplication.Instance.DataCenter.ConifyConflictFileList.Contains(allFiles[i]) && !allFiles[i].IsUploaded)
                {
                    return;
                }
            }

            // nothing to upload any more (close upload form)
            this.EnableNavigateNext = false;
            m_dwfPublishCheckbox.Enabled = false;
            if (null != m_wizardForm)
            {
                m_wizardForm.NavigateCancel.Text = GeneralUtils.ResourceUtil.GetString("IDS_DATASUBSETTING_FINISHBUTTON_TEXT");
                m_isSuccessfulUploaded = true;
                this.EnableNavigatePrevious = false;
            }
            CommonLookAndFeel.SetAppearanceFont(this.dataTreeList.Appearance);
            // Clicking Cancel routes to Cancel with m_isSuccessfulUploaded already set. The wizard
            // then closes instead of offering a rollback.
            m_wizardForm.CancelButton.PerformClick();
        }

        /// <summary>
        /// Registers every scanned file in the path map, then adds the whole mapped folder tree.
        /// Conify conflict files are skipped, and so is a second file with the same path in any
        /// letter case. The lock uses the same SyncRoot as UpdateFilterFiles and IsFilesUpload.
        /// </summary>
        private void PopulateAllTypeData()
        {
            Init();
            dataSubSettingToolbar.ItemCaption = GeneralUtils.ResourceUtil.GetString("IDS_TYPE_ALL_DATA");
            DataCenter dataCenter = BApp.BApplication.Instance.DataCenter;
            foreach (SourceFile file in dataCenter.FilesFoundByScan)
            {
                String fullPath = file.FullPath;
                if (!BApplication.Instance.DataCenter.ConifyConflictFileList.Contains(file) && !m_fileFullNameToSourceFile.ContainsKey(fullPath.ToLower()))
                    m_fileFullNameToSourceFile.Add(fullPath.ToLower(), file);
            }
            RootFolder rootFolder = dataCenter.MappedFolder;
            lock (((ICollection)m_dataToNode).SyncRoot)
            {
                AppendFilesInFolder(rootFolder);
            }
            dataTreeList.ExpandAll();
        }

        /// <summary>
        /// Adds each dependent CAD file whose lower-cased name ends with one of the given
        /// extensions, together with its whole dependency tree. The view can therefore show files
        /// of other types, such as parts under an assembly. The ".dwg" test parses as (Type ==
        /// EnumTypeEverestDwg) == isEverest.
        /// </summary>
        private void PopulateSelectedTypeData(bool isEverest, params String[] type)
        {
            bool hasFile = false;
            Init();

            List<SourceFile> dependentFiles = BApp.BApplication.Instance.DataCenter.CADDependentFiles;

            foreach (SourceFile sourceFile in dependentFiles)
            {
                //if the conify backup conflict file not in mapped path
                if (BApplication.Instance.DataCenter.ConifyConflictFileList.Contains(sourceFile))
                    continue;
                // The extensions passed in are lower-case, so comparing against the lower-cased
                // name makes the match case-insensitive.
                var lowerCaseFileName = sourceFile.Name.ToLower();
                for (int i = 0; i < type.Length; i++)
                {
                    String fileType = type[i];
                    if (lowerCaseFileName.EndsWith(fileType))
                    {
                        // Checking whether document type is Everest drawing or.dwg type and isEverest flag is process or not
                        if (!fileType.Equals(".dwg") 
                            || sourceFile.Type == SourceFile.DocumentType.EnumTypeEverestDwg == isEverest)
                        {
                            AppendDependentFile(sourceFile);

                            if (!hasFile)
                            {
                                hasFile = true;
                            }
                        }
                    }
                }
            }
            dataTreeList.ExpandAll();
        }

        /// <summary>
        /// For each Library mapping, resolves its local folder and adds that folder's full subtree.
        /// Mappings whose folder cannot be found add nothing.
        /// </summary>
        private void PopulateLibraryFiles()
        {
            bool hasFile = false;
            Init();
            foreach (Mapping mapping in BApplication.Instance.DataCenter.CADMappingsIncludingFiles)
            {
                if (Mapping.MappingType.Library == mapping.Type)
                {
                    SourceFolder libraryFolder = GetMappedLibraryFolder(mapping);
                    if (null != libraryFolder)
                    {
                        this.AppendFilesInFolder(libraryFolder);
                        if (!hasFile)
                            hasFile = true;
                    }
                }
            }
            dataTreeList.ExpandAll();
        }

        /// <summary>
        /// Same as PopulateLibraryFiles, but it takes only mappings of type ContentCenter.
        /// </summary>
        private void PopulateContentCenterFiles()
        {
            bool hasFile = false;
            Init();
            foreach (Mapping mapping in BApplication.Instance.DataCenter.CADMappingsIncludingFiles)
            {
                if (Mapping.MappingType.ContentCenter == mapping.Type)
                {
                    SourceFolder libraryFolder = GetMappedLibraryFolder(mapping);
                    if (null != libraryFolder)
                    {
                        this.AppendFilesInFolder(libraryFolder);
                        if (!hasFile)
                            hasFile = true;
                    }
                }
            }
            dataTreeList.ExpandAll();
        }

        /// <summary>
        /// Rebuilds a local path from the mapping's VaultPath under ProjectLocalPath, always
        /// skipping the first segment. For example, "$/Libs/Std" with ProjectLocalPath "C:\Work"
        /// gives "C:\Work\Libs\Std\". Building stops at the first empty segment, so "$/Libs//Std"
        /// gives "C:\Work\Libs\".
        /// </summary>
        private static SourceFolder GetMappedLibraryFolder(Mapping mapping)
        {
            string[] folders = mapping.VaultPath.Split(new char[] { '/' });
            string mappedVaultPath = BApplication.Instance.VaultContext.DesignInfo.ProjectLocalPath + @"\";
            for (int i = 1; i < folders.Length; i++)
            {
                if (string.IsNullOrEmpty(folders[i]))
                    break;
                mappedVaultPath += folders[i] + @"\";
            }

            return FindFolder(BApplication.Instance.DataCenter.MappedFolder, mappedVaultPath);
        }

        /// <summary>
        /// Returns the mapped root if the path equals it, ignoring case. Otherwise, if ContainsPath
        /// holds, it walks down the root's children one path segment at a time, and any other path
        /// gives null.
        /// </summary>
        private static SourceFolder FindFolder(SourceFolder rootFolder, string folderPath)
        {
            SourceFolder sourceFolder;
            if (folderPath.ToLower() == rootFolder.FullPath.ToLower())
            {
                sourceFolder = rootFolder;
            }
            else if (SourceFolder.ContainsPath(rootFolder.FullPath, folderPath))
            {
                string[] folders = folderPath.Split(new char[] { '\\' });
                // Skips the drive segment of a local path, or the two empty segments and the
                // server name of a UNC path. For example, "\\srv\share\x" splits into "", "",
                // "srv", "share", "x", and the walk starts at "share".
                int startIndex = folderPath.StartsWith(@"\\") ? 3 : 1;
                sourceFolder = rootFolder;
                if (folders.Length > 0)
                {
                    // A segment with no matching child leaves sourceFolder where it is. Segments
                    // that name the root's own ancestors simply match nothing. For example, root
                    // "C:\Work\" and path "C:\Work\Libs\" try "Work" (no child), then "Libs"
                    // (found), then the trailing "" (skipped).
                    for (int j = startIndex; j < folders.Length; j++)
                    {
                        if (!String.IsNullOrEmpty(folders[j]))
                        {
                            foreach (SourceFolder folder in sourceFolder.Folders)
                            {
                                if (folder.Name.ToLower() == folders[j].ToLower())
                                {
                                    sourceFolder = folder;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                    sourceFolder = null;
            }
            else
            {
                sourceFolder = null;
            }
            return sourceFolder;
        }

        /// <summary>
        /// Adds a file, then recursively adds every dependency that has no node yet. In a reference
        /// cycle the recursion ends because AppendFile has already put the file into m_dataToNode
        /// before its dependencies are visited.
        /// </summary>
        private void AppendDependentFile(SourceFile file)
        {
            AppendFile(file);
            List<SourceFile> dependencies = GetChildFiles(file);

            if (null != dependencies)
            {
                foreach (SourceFile dependency in dependencies)
                {
                    if (!m_dataToNode.ContainsKey(dependency))
                    {
                        if (dependency.CanHaveDependencies())
                        {
                            AppendDependentFile(dependency);
                        }
                        else
                        {
                            AppendFile(dependency);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for files that cannot have dependencies, and otherwise a list that may be
        /// empty. The list gathers files recorded in BackUpForCircle for this file, leaving out
        /// duplicates and the file itself, plus its direct children. Only the direct children go
        /// through AddParentToChild, so check propagation sees just those links.
        /// </summary>
        private List<SourceFile> GetChildFiles(SourceFile file)
        {
            List<SourceFile> children = null;
            if (file.CanHaveDependencies())
            {
                children = new List<SourceFile>();
                Dependencies dependencies = BApplication.Instance.DataCenter.GetDependencyData(file).Dependencies;
                if (null != dependencies)
                {
                    //information of children deleted in BOM of part before upload  but still recorded in revit file
                    Dictionary<SourceFile, List<ChildDependency>> circleInfo;
                    if(BApp.BApplication.Instance.DataCenter.BackUpForCircle.TryGetValue(file,out circleInfo)&&circleInfo!=null)
                     {
                         foreach(KeyValuePair<SourceFile, List<ChildDependency>>  circle in circleInfo)
                         {
                               foreach(ChildDependency  child in circle.Value)                              
                                   if(!children.Contains(child.DependentFile) && !file.FullPath.ToLower().Equals(child.DependentFile.FullPath.ToLower()))
                                   children.Add(child.DependentFile);
                         }
                     }

                    List<ChildDependency> childFiles;
                    // The direct children are not checked against the BackUpForCircle files, so a
                    // child can appear twice in the result. AppendDependentFile skips files that
                    // already have nodes.
                    dependencies.ParentFileToChildDependencies.TryGetValue(file, out childFiles);
                    if (null != childFiles)
                    {
                        foreach (ChildDependency childFile in childFiles)
                        {
                            SourceFile child = childFile.DependentFile;
                            children.Add(child);
                            AddParentToChild(file,child);
                        }
                    
                    
                    }
                }
            }
            
            return children;
        }

        /// <summary>
        /// Appends the link in both directions and creates each list on first use. Calling it twice
        /// for the same pair A and B leaves B in A's list twice.
        /// </summary>
        private void AddParentToChild(SourceFile parent, SourceFile child)
        {

            List<SourceFile> children;
            if (!m_parentsToChildren.TryGetValue(parent, out children))
            {
                children = new List<SourceFile>();
                m_parentsToChildren.Add(parent, children);
            }
           
            List<SourceFile> parents;
            if (!m_childrenToParents.TryGetValue(child, out parents))
            {
                parents = new List<SourceFile>();
                m_childrenToParents.Add(child, parents);
            }

            children.Add(child);
            parents.Add(parent);

        }


        /// <summary>
        /// Depth-first walk: a folder's files come before its subfolders. GetChildFiles is called
        /// only for its side effect of recording dependency links, which the check propagation
        /// needs in folder views too; its return value is discarded.
        /// </summary>
        private void AppendFilesInFolder(SourceFolder folder)
        {
            List<SourceFile> files = folder.Files;
            if (null != files && 0 < files.Count)
            {
                foreach (SourceFile file in files)
                {
                    this.GetChildFiles(file);
                    this.AppendFile(file);
                }
            }

            List<SourceFolder> subFolders = folder.Folders;
            if (null != subFolders && 0 < subFolders.Count)
            {
                foreach (SourceFolder subFolder in subFolders)
                {
                    this.AppendFilesInFolder(subFolder);
                }
            }
        }

        private void AppendFile(SourceFile file)
        {
            // Skips null, IPJFile entries, files that already have a node, and files with no
            // ParentFolder. Only files that pass get IsForUpload set again after Init.
            if (null != file && !(file is IPJFile) && !m_dataToNode.ContainsKey(file))
            {
                SourceFolder folder = file.ParentFolder;
                if (null != folder)
                {
                    TreeListNode parentNode;
                    // The folder chain is created first, so a file node always sits under its own
                    // folder's node.
                    if (!m_dataToNode.TryGetValue(folder, out parentNode))
                    {
                        parentNode = AppendFolder(folder);
                    }
                    AppendNode(file, parentNode, false);
                }
            }
        }

        /// <summary>
        /// Builds the five-value row in column order. A file puts its Name into the Type column,
        /// which GetStateImage relies on. The project-local folder shows as "$" with an empty
        /// FullName. Every node starts Checked, and each file node gets IsForUpload true so the
        /// flag and the check agree.
        /// </summary>
        private TreeListNode AppendNode(object data, TreeListNode parentNode, bool isProjectLocalFolder)
        {
            object[] rowValues;
            if (data is SourceFile)
            {
                SourceFile sourceFile = data as SourceFile;
                rowValues = new object[] { sourceFile.FullPath, sourceFile.Name, CheckState.Checked, sourceFile.Name, sourceFile.IsUploaded };
            }
            else if (data is SourceFolder && isProjectLocalFolder)
            {
                rowValues = new object[] { String.Empty, "$", CheckState.Checked, "Folder", false };
            }
            else
            {
                SourceFolder sourceFolder = data as SourceFolder;
                // Changes the folder object itself: a folder with no name permanently takes its
                // full path as its name.
                if (sourceFolder.Name == null && sourceFolder.FullPath != null) sourceFolder.Name = sourceFolder.FullPath;
                rowValues = new object[] { sourceFolder.FullPath, sourceFolder.Name, CheckState.Checked, "Folder", false };
            }
            TreeListNode node = dataTreeList.AppendNode(rowValues, parentNode);
            if (data is SourceFile)
            {
                SourceFile sourceFile = (SourceFile)data;
                sourceFile.IsForUpload = true;
                if (!m_fileFullNameToSourceFile.ContainsKey(sourceFile.FullPath.ToLower()))
                    m_fileFullNameToSourceFile.Add(sourceFile.FullPath.ToLower(), sourceFile);
                // Only file nodes get a Tag. Check propagation uses the Tag to tell file nodes
                // from folder nodes.
                node.Tag = data;
            }
            // Dictionary.Add throws on a key that is already present, so every caller tests
            // m_dataToNode first.
            m_dataToNode.Add(data, node);
            return node;
        }

        /// <summary>
        /// Walks up the parent chain until it reaches a folder whose FullPath exactly equals
        /// ProjectLocalPath plus a backslash, in the same case; that folder becomes a root node.
        /// For example, "C:\Work\Libs\" creates "C:\Work\" first as "$", then Libs under it. If the
        /// chain ends without a match, AppendFolder(null) returns null and the top folder becomes a
        /// root node.
        /// </summary>
        private TreeListNode AppendFolder(SourceFolder folder)
        {
            TreeListNode node = null;
            if (null != folder && !m_dataToNode.TryGetValue(folder, out node))
            {
                if (BApplication.Instance.VaultContext.DesignInfo.ProjectLocalPath + @"\" == folder.FullPath)
                {
                    node = this.AppendNode(folder, null, true);
                }
                else
                {
                    TreeListNode parentNode = this.AppendFolder(folder.Parent);
                    node = this.AppendNode(folder, parentNode, false);
                }
            }
            return node;
        }

        /// <summary>
        /// Sets the node, pushes the state down through children and their dependency links, then
        /// recomputes every ancestor. BeginUpdate and EndUpdate batch the repaint.
        /// </summary>
        private void NodeCheckStateChanged(TreeListNode node, CheckState checkState)
        {
            this.dataTreeList.BeginUpdate();
            node[CHECK] = checkState;
            this.ChangeCheckStateOfChildNodes(node, checkState);
            ChangeCheckStateOfParentNodes(node, checkState);
            this.dataTreeList.EndUpdate();
        }

        /// <summary>
        /// Unchecking a file also unchecks any dependency no longer referenced by a checked parent,
        /// and every parent that references it. For example, if assembly A uses part B, unchecking
        /// B unchecks A as well. IsForUpload is cleared before recursing, and only files still
        /// marked for upload are followed, so cycles end.
        /// </summary>
        private void UncheckFileNode(TreeListNode fileNode)
        {
            if (null != fileNode && null != fileNode.Tag && fileNode.Tag is SourceFile)
            {
                this.NodeCheckStateChanged(fileNode, CheckState.Unchecked);
                SourceFile sourceFile = fileNode.Tag as SourceFile;
                sourceFile.IsForUpload = false;
                List<SourceFile> children;
                this.m_parentsToChildren.TryGetValue(sourceFile, out children);                
                if (null != children)
                {
                    foreach (SourceFile child in children)
                    {
                        TreeListNode childNode;
                        if (child.IsForUpload && m_dataToNode.TryGetValue(child, out childNode))
                        {
                            if (!IsReferencedByCheckedParent(child))
                            {
                                this.UncheckFileNode(childNode);
                            }
                        }
                    }
                }

                List<SourceFile> parents;
                m_childrenToParents.TryGetValue(sourceFile, out parents);    
                if (null != parents)
                {
                    foreach (SourceFile parent in parents)
                    {
                        TreeListNode parentNode;
                        if (parent.IsForUpload && m_dataToNode.TryGetValue(parent, out parentNode))
                        {
                            this.UncheckFileNode(parentNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when at least one recorded parent is still marked for upload. A file with no
        /// recorded parents returns false, so it gets unchecked along with its parent.
        /// </summary>
        private bool IsReferencedByCheckedParent(SourceFile file)
        {
            if (null != file)
            {
                List<SourceFile> parents;
                m_childrenToParents.TryGetValue(file, out parents); 

                if (null != parents)
                {
                    foreach (SourceFile parent in parents)
                    {
                        if (parent.IsForUpload)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Marks the file and then follows m_parentsToChildren, so it is the file's dependencies
        /// that get checked, each only while not yet marked. IsForUpload is set before recursing,
        /// so a cycle stops when it comes back to this file.
        /// </summary>
        private void CheckFileNode(TreeListNode fileNode)
        {
            if (null != fileNode && null != fileNode.Tag && fileNode.Tag is SourceFile)
            {
                this.NodeCheckStateChanged(fileNode, CheckState.Checked);
                SourceFile sourceFile = fileNode.Tag as SourceFile;
                sourceFile.IsForUpload = true;
                List<SourceFile> parents;
                this.m_parentsToChildren.TryGetValue(sourceFile, out parents);
                if (null != parents)
                {
                    foreach (SourceFile parent in parents)
                    {
                        TreeListNode parentNode;
                        if (!parent.IsForUpload && m_dataToNode.TryGetValue(parent, out parentNode))
                        {
                            this.CheckFileNode(parentNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Folder children recurse directly. File children go through CheckFileNode or
        /// UncheckFileNode, so dependency links are followed, and these can change files outside
        /// this subtree.
        /// </summary>
        private void ChangeCheckStateOfChildNodes(TreeListNode node, CheckState check)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                TreeListNode child = node.Nodes[i];
                child[CHECK] = check;
                if (child.Tag is SourceFile)
                {
                    if (CheckState.Checked == check)
                    {
                        this.CheckFileNode(child);
                    }
                    else
                    {
                        this.UncheckFileNode(child);
                    }
                }
                else
                {
                    this.ChangeCheckStateOfChildNodes(child, check);
                }
            }
        }

        /// <summary>
        /// Compares every sibling with the new state. Any difference makes the parent
        /// Indeterminate, otherwise the parent takes the new state. The recursion upward keeps
        /// comparing against the original state. For example, setting X Checked beside an unchecked
        /// Y makes the folder Indeterminate, and its own parent then sees an Indeterminate child
        /// and becomes Indeterminate too.
        /// </summary>
        private static void ChangeCheckStateOfParentNodes(TreeListNode node, CheckState check)
        {
            if (null != node.ParentNode)
            {
                bool isSameState = false;
                for (int i = 0; i < node.ParentNode.Nodes.Count; i++)
                {
                    if (!check.Equals(node.ParentNode.Nodes[i][CHECK]))
                    {
                        isSameState = true;
                        break;
                    }
                }

                node.ParentNode[CHECK] = isSameState ? CheckState.Indeterminate : check;
                ChangeCheckStateOfParentNodes(node.ParentNode, check);
            }
        }

        /// <summary>
        /// Rebuilds both lists from the files in m_dataToNode. A pending file becomes a root when
        /// one of these holds, tried in this order: it is listed in RootDependentFiles; it has no
        /// entry in FileToParentFiles; it is not a substitute and lies on a reference cycle back to
        /// itself; or none of its parents has a node without being a substitute. A parent counts as
        /// long as it has a node, checked or not.
        /// </summary>
        public void UpdateFilterFiles()
        {
            this.m_filterRootFiles.Clear();
            this.m_filterAllFiles.Clear();
            List<SourceFile> uploadedPathFiles = new List<SourceFile>();
            lock (((ICollection)m_dataToNode).SyncRoot)
            {
                foreach (Object objKey in m_dataToNode.Keys)
                {
                    SourceFile file = objKey as SourceFile;
                    if (null != file && file.IsForUpload && !file.IsUploaded)
                    {
                        m_filterAllFiles.Add(file);
                        // Members of a cycle already covered are skipped for the root test but
                        // stay in m_filterAllFiles. Which cycle member becomes the root depends on
                        // the order in which m_dataToNode yields its keys.
                        if (uploadedPathFiles.Contains(file))
                            continue;
                        if (BApplication.Instance.DataCenter.RootDependentFiles.Contains(file))
                        {
                            m_filterRootFiles.Add(file);
                        }
                        else
                        {

                            Dictionary<SourceFile, List<SourceFile>> FileToParent = BApplication.Instance.DataCenter.FileToParentFiles;
                            //if the file is orphan, it should be taken as a root file candidate
                            if (!FileToParent.ContainsKey(file))
                            {
                                m_filterRootFiles.Add(file);
                                continue;
                            }

                            else
                            {
                                List<SourceFile> circleFileTree = new List<SourceFile>();
                                List<SourceFile> circleTotalTree = new List<SourceFile>();
                                //if file is substitute, it's not taken as a root file candidate
                                if (!file.IsSubstitute && IsFileInsideCircleStartedWithRootFile(file, file, ref circleFileTree, ref circleTotalTree))
                                {
                                    m_filterRootFiles.Add(file);
                                    // Records every file visited on the cycle search. Later
                                    // members of the same cycle then do not also become roots.
                                    foreach (SourceFile totalfile in circleTotalTree)
                                    {
                                        if (!uploadedPathFiles.Contains(totalfile))
                                            uploadedPathFiles.Add(totalfile);
                                    }
                                    circleTotalTree.Clear();
                                    continue;
                                }
                               
                                bool parentForUpload = false;
                                foreach (SourceFile parent in FileToParent[file])
                                {
                                    if (m_dataToNode.ContainsKey(parent) && !parent.IsSubstitute)
                                        parentForUpload = true;
                                }
                                if (!parentForUpload)
                                {
                                    m_filterRootFiles.Add(file);
                                    continue;
                                }
                            }
                        }
                       
                    }
                }
            }
        }

        //find circle includes rootFile
        private bool IsFileInsideCircleStartedWithRootFile(SourceFile file, SourceFile rootFile, ref List<SourceFile> circleFileTree, ref List<SourceFile> circleTotalTree)
        {
            // Walks FileToParentFiles upward depth first. circleFileTree is the current path and
            // is copied for each branch; circleTotalTree collects every visited file. A parent
            // already on the path that is rootFile sets true, and a parent recursion returning
            // false stops the loop. For example, A with parent B and B with parent A gives true. A
            // with parents B and C, where C has none, finds true through B, then C's false result
            // ends the loop with false.
            bool result = false;
            Dictionary<SourceFile, List<SourceFile>> FileToParent = BApplication.Instance.DataCenter.FileToParentFiles;
            circleFileTree.Add(file);
            circleTotalTree.Add(file);
            //if there is any parent file directly or indirectly referring to rootFile
            List<SourceFile> parents;
            if (FileToParent.TryGetValue(file, out parents))
            {
                foreach (SourceFile parent in parents)
                {
                    //if a circle occurs
                    if (circleFileTree.Contains(parent))
                    {
                        //if the rootFile is inside the circle 
                        if (parent == rootFile)
                            result = true;
                    }
                    else
                    {
                        var circleFileTreeTemp = new List<SourceFile>(circleFileTree);
                        result = IsFileInsideCircleStartedWithRootFile(parent, rootFile, ref circleFileTreeTemp, ref circleTotalTree);
                        if (!result)
                            break; 
                        
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Paths not found in the path map are ignored. For each match, the model flag and the
        /// node's IsUploaded cell are both set, and the image and draw handlers read that cell.
        /// </summary>
        private void DisableAllUploadedNode(List<String> allUploadedFilePaths)
        {
            for (int i = 0; i < allUploadedFilePaths.Count; i++)
            {
                String filePath = allUploadedFilePaths[i];
                SourceFile sourceFile;
                if (m_fileFullNameToSourceFile.TryGetValue(filePath.ToLower(), out sourceFile))
                {
                    sourceFile.IsUploaded = true;
                    TreeListNode node;
                    if (m_dataToNode.TryGetValue(sourceFile, out node))
                    {
                        node[IS_UPLOADED] = true;
                    }
                }
            }
        }

        /// <summary>
        /// m_isUploading is cleared even when the user answers No. On Yes, the Cancel text is
        /// restored, the tree and path map are emptied and every file's upload result is reset.
        /// Navigation is then left to FinalValidation's StepBack with the same event arguments.
        /// </summary>
        public override void StepBack(NavigateEventArgs e)
        {
            this.m_isUploading = false;
            String drawingMsg = GeneralUtils.ResourceUtil.GetString("IDS_SUBSETTING_REVERT_WARNING");
            String caption = GeneralUtils.ResourceUtil.GetString("IDS_PROBLEM_STATUS_WARING");
            DialogResult result = MessageBox.Show(this, drawingMsg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (DialogResult.No == result)
            {
                e.Cancel = true;
                return;
            }

            EnableNavigateNext = true;
          
            if (null != m_wizardForm)
            {
                m_wizardForm.NavigateCancel.Text = GeneralUtils.ResourceUtil.GetString("IDS_BUTTONTEXT_CANCEL");
            }

            dataTreeList.ClearNodes();
            m_fileFullNameToSourceFile.Clear();
            foreach (SourceFile file in BApplication.Instance.DataCenter.AllFiles)
            {
                file.IsUploaded = false;
                file.FileUploadResult = FileUploadResult.UnknownResult;
            }
            WizardController.Instance.GetWizardControl(WizardStepType.FinalValidation).StepBack(e);
        }

        /// <summary>
        /// True only when every file node is uploaded, including files the user unchecked; folder
        /// nodes are ignored. A tree with no file nodes also returns true.
        /// </summary>
        private bool IsFilesUpload()
        {
            lock (((ICollection)m_dataToNode).SyncRoot)
            {
                foreach (KeyValuePair<Object, TreeListNode> pair in m_dataToNode)
                {
                    if (pair.Key is SourceFile)
                    {
                        if (!(pair.Key as SourceFile).IsUploaded)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Both paths end in FinalValidation's Cancel. After a finished upload, the event arrives
        /// already marked handled and not cancelled.
        /// </summary>
        public override void Cancel(NavigateCancelEventArgs e)
        {
            //If the upload process is unsuccessful, delegate the cancel method in FinalValidation,
            //which support RollBackAll job to roll back to orginal job.
            if (!m_isSuccessfulUploaded)
            {
                WizardController.Instance.GetWizardControl(WizardStepType.FinalValidation).Cancel(e);
                return;
            }

            // if job is done, exit the AutoLoader Wizard.
            e.Handled = true;
            e.Cancel = false;
            WizardController.Instance.GetWizardControl(WizardStepType.FinalValidation).Cancel(e);
        }

        /// <summary>
        /// Paints only selected nodes and marks them handled. The cell gets the uploaded highlight
        /// or the window colour. A box just wider than the text is filled, focus colours when the
        /// tree has focus and a fixed colour otherwise, and the text is drawn inside it.
        /// </summary>
        private void CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            TreeList tree = sender as TreeList;
            if (tree.Selection.Contains(e.Node))
            {
                if (true.Equals(e.Node[IS_UPLOADED]))
                {
                    e.Graphics.FillRectangle(UILookAndFeel.GetHighlightledRowAppearance().GetBackBrush(null), e.Bounds);
                }
                else
                {
                    e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
                }

                // The measured text width plus one pixel, so the filled box hugs the text rather
                // than spanning the cell.
                int width = Convert.ToInt32(e.Graphics.MeasureString(e.CellText, e.Appearance.Font).Width + 1);
                Rectangle rectF = new Rectangle(e.EditViewInfo.ContentRect.Left, e.EditViewInfo.ContentRect.Top, width, e.EditViewInfo.ContentRect.Height);
                // Centres the text vertically. For example, a content height of 20 and a font
                // height of 14 give top = Top + 3.
                int top = rectF.Top + (rectF.Height - e.Appearance.FontHeight) / 2;
                Rectangle newRectF = new Rectangle(rectF.Left, top, rectF.Width, e.Appearance.FontHeight);
                if (tree.Focused)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, rectF);
                    e.Graphics.DrawString(e.CellText, e.Appearance.Font, SystemBrushes.HighlightText, newRectF);
                }
                else
                {
                    SolidBrush brush = new SolidBrush(Color.FromArgb(122, 150, 223));
                    e.Graphics.FillRectangle(brush, rectF);
                    e.Graphics.DrawString(e.CellText, e.Appearance.Font, SystemBrushes.Window, newRectF);
                    brush.Dispose();
                }
                e.Handled = true;
            }
        }

        private void DataSubSettingControl_Resize(object sender, EventArgs e)
        {
            // On every resize, places the tree's top at the toolbar's bottom edge.
            this.dataTreeList.Top = this.dataSubSettingToolbar.Top + this.dataSubSettingToolbar.Height;
        }


        /// <summary>
        /// UploadToVault and StepBack change the Cancel button text only while this is set.
        /// </summary>
        public WizardForm WizardForm
        {
            get { return m_wizardForm; }
            set { m_wizardForm = value; }
        }

        /// <summary>
        /// Returns the live list, which UpdateFilterFiles clears and refills in place.
        /// </summary>
        public List<SourceFile> FilterRootFiles
        {
            get { return m_filterRootFiles; }
        }
        public List<SourceFile> FilterAllFiles
        {
            get { return m_filterAllFiles; }
        }

        /// <summary>
        /// The live map, keyed by lower-cased full path. StepBack clears it.
        /// </summary>
        public Dictionary<string, SourceFile> FileFullNameToSourceFile
        {
            get { return m_fileFullNameToSourceFile; }
        }

        public TreeList DataTreeList
        {
            get { return this.dataTreeList; }
        }

        /// <summary>
        /// Write-only. It lets outside code clear the guard that StepNext checks before uploading.
        /// </summary>
        public Boolean IsUploading
        {
            set { m_isUploading = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSubSettingControl));
            this.topPanelControl = new BulkUpload.TopPanelControl();
            this.dataSubSettingToolbar = new BulkUpload.Toolbars.DataSubSettingToolbar();
            this.dataTreeList = new BulkUpload.TreeListEx();
            this.fullNameTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.nameTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.checkTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.typeTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.isUploadedTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.informingLabel = new System.Windows.Forms.Label();
            this.m_dwfPublishCheckbox = new DevExpress.XtraEditors.CheckEdit();
            this.m_localDwfPublishRadio = new System.Windows.Forms.RadioButton();
            this.m_jobServerRadio = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.m_dwfPublishPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dataTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dwfPublishCheckbox.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.m_dwfPublishPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanelControl
            // 
            resources.ApplyResources(this.topPanelControl, "topPanelControl");
            this.topPanelControl.BackColor = System.Drawing.Color.White;
            this.topPanelControl.Name = "topPanelControl";
            // 
            // dataSubSettingToolbar
            // 
            resources.ApplyResources(this.dataSubSettingToolbar, "dataSubSettingToolbar");
            this.dataSubSettingToolbar.ItemCaption = null;
            this.dataSubSettingToolbar.Name = "dataSubSettingToolbar";
            this.dataSubSettingToolbar.FilterValueChanged += new System.EventHandler(this.dataSubSettingToolbar_FilterValueChanged);
            // 
            // dataTreeList
            // 
            this.dataTreeList.Appearance.HideSelectionRow.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.dataTreeList.Appearance.HideSelectionRow.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.dataTreeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.dataTreeList.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.dataTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.fullNameTreeListColumn,
            this.nameTreeListColumn,
            this.checkTreeListColumn,
            this.typeTreeListColumn,
            this.isUploadedTreeListColumn});
            resources.ApplyResources(this.dataTreeList, "dataTreeList");
            this.dataTreeList.Name = "dataTreeList";
            this.dataTreeList.OptionsMenu.EnableColumnMenu = false;
            this.dataTreeList.OptionsView.ShowHorzLines = false;
            this.dataTreeList.OptionsView.ShowIndicator = false;
            this.dataTreeList.OptionsView.ShowVertLines = false;
            this.dataTreeList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataTreeList_MouseDown);
            this.dataTreeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.dataTreeList_CustomDrawNodeCell);
            this.dataTreeList.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.dataTreeList_GetStateImage);
            this.dataTreeList.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.dataTreeList_GetSelectImage);
            // 
            // fullNameTreeListColumn
            // 
            resources.ApplyResources(this.fullNameTreeListColumn, "fullNameTreeListColumn");
            this.fullNameTreeListColumn.FieldName = "FullName";
            this.fullNameTreeListColumn.Name = "fullNameTreeListColumn";
            this.fullNameTreeListColumn.OptionsColumn.AllowEdit = false;
            // 
            // nameTreeListColumn
            // 
            resources.ApplyResources(this.nameTreeListColumn, "nameTreeListColumn");
            this.nameTreeListColumn.FieldName = "Name";
            this.nameTreeListColumn.Name = "nameTreeListColumn";
            this.nameTreeListColumn.OptionsColumn.AllowEdit = false;
            this.nameTreeListColumn.OptionsColumn.AllowFocus = false;
            this.nameTreeListColumn.OptionsColumn.AllowMove = false;
            // 
            // checkTreeListColumn
            // 
            resources.ApplyResources(this.checkTreeListColumn, "checkTreeListColumn");
            this.checkTreeListColumn.FieldName = "Check";
            this.checkTreeListColumn.Name = "checkTreeListColumn";
            this.checkTreeListColumn.OptionsColumn.AllowEdit = false;
            // 
            // typeTreeListColumn
            // 
            resources.ApplyResources(this.typeTreeListColumn, "typeTreeListColumn");
            this.typeTreeListColumn.FieldName = "Type";
            this.typeTreeListColumn.Name = "typeTreeListColumn";
            this.typeTreeListColumn.OptionsColumn.AllowEdit = false;
            // 
            // isUploadedTreeListColumn
            // 
            resources.ApplyResources(this.isUploadedTreeListColumn, "isUploadedTreeListColumn");
            this.isUploadedTreeListColumn.FieldName = "IsUploaded";
            this.isUploadedTreeListColumn.Name = "isUploadedTreeListColumn";
            this.isUploadedTreeListColumn.OptionsColumn.AllowEdit = false;
            // 
            // informingLabel
            // 
            resources.ApplyResources(this.informingLabel, "informingLabel");
            this.informingLabel.MinimumSize = new System.Drawing.Size(240, 0);
            this.informingLabel.Name = "informingLabel";
            // 
            // m_dwfPublishCheckbox
            // 
            this.m_dwfPublishCheckbox.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.m_dwfPublishCheckbox, "m_dwfPublishCheckbox");
            this.m_dwfPublishCheckbox.Name = "m_dwfPublishCheckbox";
            this.m_dwfPublishCheckbox.Properties.Caption = resources.GetString("m_dwfPublishCheckbox.Properties.Caption");
            this.m_dwfPublishCheckbox.CheckedChanged += new System.EventHandler(this.createDWFCheckEdit_CheckedChanged);
            // 
            // m_localDwfPublishRadio
            // 
            resources.ApplyResources(this.m_localDwfPublishRadio, "m_localDwfPublishRadio");
            this.m_localDwfPublishRadio.Name = "m_localDwfPublishRadio";
            this.m_localDwfPublishRadio.TabStop = true;
            this.m_localDwfPublishRadio.UseVisualStyleBackColor = true;
            // 
            // m_jobServerRadio
            // 
            resources.ApplyResources(this.m_jobServerRadio, "m_jobServerRadio");
            this.m_jobServerRadio.Name = "m_jobServerRadio";
            this.m_jobServerRadio.TabStop = true;
            this.m_jobServerRadio.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_dwfPublishPanel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.informingLabel, 0, 0);
            this.tableLayoutPanel1.MaximumSize = new System.Drawing.Size(255, 0);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(255, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.dataTreeList, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // m_dwfPublishPanel
            // 
            resources.ApplyResources(this.m_dwfPublishPanel, "m_dwfPublishPanel");
            this.m_dwfPublishPanel.Controls.Add(this.m_dwfPublishCheckbox);
            this.m_dwfPublishPanel.Controls.Add(this.m_localDwfPublishRadio);
            this.m_dwfPublishPanel.Controls.Add(this.m_jobServerRadio);
            this.m_dwfPublishPanel.Name = "m_dwfPublishPanel";
            // 
            // DataSubSettingControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.dataSubSettingToolbar);
            this.Controls.Add(this.topPanelControl);
            this.Name = "DataSubSettingControl";
            resources.ApplyResources(this, "$this");
            this.Resize += new System.EventHandler(this.DataSubSettingControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dataTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dwfPublishCheckbox.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.m_dwfPublishPanel.ResumeLayout(false);
            this.m_dwfPublishPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
