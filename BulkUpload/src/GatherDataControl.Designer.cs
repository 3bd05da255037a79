using System.Collections.Generic;
using System.Windows.Forms;
using BulkUpload.BApp;
using BulkUpload.Model;
using BulkUpload.Properties;
using BulkUpload.Utils;

namespace BulkUpload
{
    public sealed class GatherDataControl : WizardControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TopPanelControl topPanelControl;
        private ExplorerControl explorerControl;

        private string m_selectedFolderPath = string.Empty;
        private int m_addCounter;

        #region Construction/Destruction

        public GatherDataControl()
        {
            InitializeComponent();
            NavigateStep = WizardStepType.GatherData;
            NavigatePreviousTarget = WizardStepType.Welcome;
            NavigateNextTarget = WizardStepType.DataScanReportFix;

            explorerControl.Visible = true;
            EnableNavigateNext = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private delegate void NoParamMethod();
        #endregion
        #region Event Handlers

        private void explorerControl_AddFolderButtonClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FolderBrowserDialog folderBrowserDialog;
            // If we are unable to instantiate the dialog, early return.
            try
            {
                folderBrowserDialog = new FolderBrowserDialog()
                {
                    SelectedPath = m_selectedFolderPath,
                    ShowNewFolderButton = false,
                    Description = GeneralUtils.ResourceUtil.GetString("IDS_SELECT_FOLDER_PROMPT")
                };
            }
            catch (System.Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(WizardController.Instance.MainForm, ex.Message, GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Cursor.Current = Cursors.Default;

            // Query user for the selected folder.
            if (DialogResult.OK == folderBrowserDialog.ShowDialog())
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    m_selectedFolderPath = folderBrowserDialog.SelectedPath;
                    if (string.IsNullOrEmpty(m_selectedFolderPath))
                    {
                        OnSelectInvalidFolder();
                        return;
                    }
                }
                catch (System.Exception)
                {
                    OnSelectInvalidFolder();
                    return;
                }
            }
            else
                return;

            // Continue with background processing.
            ExecuteAddFolderCommand();
        }

        // Helper method to inform the user the folder selected cannot be used.
        // Invoke this method when the selected folder is invalid in some way.
        private static void OnSelectInvalidFolder()
        {
            var resourceUtility = GeneralUtils.ResourceUtil;
            MessageBox.Show(WizardController.Instance.MainForm, resourceUtility.GetString("IDS_SELECTED_INVALID_FOLDER"),
                resourceUtility.GetString("IDS_ADDFOLDER_INFO_CAPTION"),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void explorerControl_RefreshButtonClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CommandMgr.Instance.ExecuteCommand(typeof(RefreshDataCommand));
        }

        private void explorerControl_DeleteButtonClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CommandMgr.Instance.ExecuteCommand(typeof(DeleteDataCommand));
        }

        #endregion

        public void UpdateExplorerControl(List<SourceFolder> dataSourceAdded)
        {
            explorerControl.ClearDisplayData();

            SourceFolder sourceFolder = null;
            if (0 != dataSourceAdded.Count)
            {
                sourceFolder = dataSourceAdded[0];
                explorerControl.AddFolders(dataSourceAdded);
            }

            if (null != sourceFolder)
            {
                EnableNavigateNext = 0 != BApplication.Instance.DataCenter.CADDependentFiles.Count;
                explorerControl.UpdateInclusionTreeList(sourceFolder);
            }
            DataCenter dc = BApplication.Instance.DataCenter;
            explorerControl.RemoveIPJFileFromUI(dc.ProjectFile);
        }

        private void ExecuteAddFolderCommand()
        {
            CommandMgr.Instance.ExecuteCommand(typeof(AddFolderCommand));
            OnFolderSelected(m_selectedFolderPath);
        }

        //
        //  This method is invoked when a folder has been selected,
        //  either by the user or from the settings in auto mode.
        private void OnFolderSelected(string selectedFolderPath)
        {
            if (0 != m_addCounter)
            {
                DialogResult result = MessageBox.Show(WizardController.Instance.MainForm,
                                                      GeneralUtils.ResourceUtil.GetString(
                                                          "IDS_ADDFOLDER_REPLACE_WARNING_TEXT"),
                                                      GeneralUtils.ResourceUtil.GetString("IDS_ADDFOLDER_WARNING_CAPTION"),
                                                      MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Question);
                if (DialogResult.No == result)
                    return;
            }

            if (DataCenter.PathType.enumTypeLocalPath != DataCenter.GetPathType(selectedFolderPath))
            {
                if (MessageBox.Show(
                    GeneralUtils.ResourceUtil.GetString("IDS_ADDFOLDER_UNC_WARNING_TEXT"),
                    GeneralUtils.ResourceUtil.GetString("IDS_ADDFOLDER_WARNING_CAPTION"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }
            }

            DealWithNewAddedData(selectedFolderPath, ref m_addCounter);
        }
        // In auto mode the configured data folder is added automatically.
        public override void StepIn()
        {
            if (GlobalSettings.Instance.InAutoMode)
            {
                m_selectedFolderPath = GlobalSettings.Instance.SelectedDataFolder;
                ExecuteAddFolderCommand();
            }
        }

        public override void StepNext(NavigateEventArgs e)
        {
            explorerControl.ClearDisplayData();
        }

        public void RemoveSelectedData()
        {
            explorerControl.RemoveSelectedObjects();
            bool hasInventorFileIncluded = false;
            foreach ( SourceFolder sFolder in BApplication.Instance.DataCenter.RootFolders )
            {
                if (((RootFolder)sFolder).IsInventorDocumentFileIncluded)
                {
                    hasInventorFileIncluded = true;
                    break;
                }
            }

            if (false == hasInventorFileIncluded)
                EnableNavigateNext = false;
        }

        public void ClearGatheredData()
        {
            if (InvokeRequired)
            {
                var m = new NoParamMethod(ClearGatheredData);
                Invoke(m);
                return;
            }
            BApplication.Instance.DataCenter.ClearAllData();
            explorerControl.ClearDisplayData();

            EnableNavigateNext = false;
        }
        public void RefreshExplorerControl()
        {
            explorerControl.RestoreFocusedFolder();
        }
        public override void StepBackIn()
        {
            EnableExpandButton = false;
            int Counter = BApplication.Instance.DataCenter.CADDependentFiles.Count;
            if (Counter == 0)
            {
                explorerControl.ClearDisplayData();
                EnableNavigateNext = false;
                explorerControl.EnableDeleteBarButtonItem = false;
                return;
            }
            try
            {
                UpdateExplorerControl(BApplication.Instance.DataCenter.RootFolders);
                RefreshExplorerControl();
            }
            catch (System.Exception ex)
            {
                BApplication.Instance.LogFile.Log(ex);
                MessageBox.Show(this, ex.Message, GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"),
                                           MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (BApplication.Instance.DataCenter.CADDependentFiles.Count == 0)
            {
                EnableNavigateNext = false;
            }
        }

        public override void Cancel(NavigateCancelEventArgs e)
        {
            if (false == e.Handled)
            {
                string informText = GeneralUtils.ResourceUtil.GetString("IDS_INFORM_IF_CANCEL");
                DialogResult dialogResult = MessageBox.Show(this, informText,
                    GeneralUtils.ResourceUtil.GetString("IDS_WARNINGDIALOG_CAPTION"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                if (DialogResult.Yes == dialogResult)
                {
                    e.Cancel = false;
                    e.Handled = true;
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }

            CommandMgr.Instance.ExecuteCommand(typeof(GatherDataCancelCommand));
        }

        // Add the selected folder. On success, returns the list that has the 
        // newly added folders. On failure, returns null. 
        private static List<SourceFolder> GetAddedFolders(string folderName)
        {
            var dataSourceAdded = new List<SourceFolder>();
            try
            {
                var sourceFolder = BApplication.Instance.DataCenter.AddFolder(folderName);

                if (null != sourceFolder)
                    dataSourceAdded.Add(sourceFolder);
            }
            catch (System.IO.PathTooLongException)
            {
                string informText = GeneralUtils.ResourceUtil.GetString("IDS_UNAVAILABLELOCATION_PROMPT_TEXT") + '\n' + folderName;
                string caption = GeneralUtils.ResourceUtil.GetString("IDS_UNAVAILABLELOCATION_CAPTION");
                MessageBox.Show(WizardController.Instance.MainForm, informText, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            return dataSourceAdded;
        }

        // Work folder for the root folder does not exist when gathering new data.
        // We continue to use a false work folder to keep the rollback mechanism.
        private static void PopulateWorkFolderMapping()
        {
            var selectCADPath = BApplication.Instance.DataCenter.SelectConePath;
            var directoryName = SourceFolder.GetDirectoryNameFromFullPath(selectCADPath);
            if (string.IsNullOrEmpty(directoryName))
                directoryName = selectCADPath;
            var workFolderMapping = new Mapping(directoryName, selectCADPath, string.Empty,
                Mapping.MappingType.WorkFolder);
            BApplication.Instance.DataCenter.CADMappings.Add(workFolderMapping);
            BApplication.Instance.DataCenter.SelectedFolderMapping = workFolderMapping;
        }

        public void DealWithNewAddedData(string selectedFolderPath, ref int addCounter)
        {
            ClearGatheredData();

            // WfoRevert: for rollback mechanism
            PopulateWorkFolderMapping();
            EnableNavigateNext = false;
            try
            {
                SelectedFolderPath = selectedFolderPath;
                BApplication.Instance.DataCenter.SelectConePath = selectedFolderPath;
                DataCenter dt = BApp.BApplication.Instance.DataCenter;

                var dataSourceAdded = GetAddedFolders(selectedFolderPath);
                if (null == dataSourceAdded)
                    return;

                if (0 < dataSourceAdded.Count)
                {
                    ++addCounter;
                    if ( dt.InventorFilesCount > 0 )
                    {
                        bool PreCheckResult = BApplication.Instance.PreCheckInventorEngine();
                        bool GetPath = false;
                        if (PreCheckResult)
                            GetPath = BApplication.Instance.SetInventorLocationToPathEnvVariable();
                        if (!PreCheckResult || !GetPath)
                        {
                            DialogResult dialogResult = MessageBox.Show(this, GeneralUtils.ResourceUtil.GetString("IDS_NO_VALID_INVENTOR") ,
                                GeneralUtils.ResourceUtil.GetString("IDS_PRECHECK_CAPTION"),
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                            if (DialogResult.OK != dialogResult)
                                return;
                            List<SourceFile> SourceFileList2Remove = new List<SourceFile>();
                            DataCenter dc = BApplication.Instance.DataCenter;
                            foreach (SourceFile sfile in dc.AllFiles)
                            {
                                if (SourceFile.DocumentType.EnumTypeInventorPart == sfile.Type ||
                                SourceFile.DocumentType.EnumTypeInventorAssembly == sfile.Type ||
                                SourceFile.DocumentType.EnumTypeInventorDrawing == sfile.Type ||
                                SourceFile.DocumentType.EnumTypeInventorPresentation == sfile.Type ||
                                    SourceFile.DocumentType.EnumTypeEverestDwg == sfile.Type)
                                    SourceFileList2Remove.Add(sfile);
                            }
                            foreach(SourceFile sfile in SourceFileList2Remove)
                            {
                                dc.RemoveFile(sfile);
                            }
                        }
                        else
                            dt.DetermineInventorProject();
                    }
                    long SupportedCount = BApplication.Instance.DataCenter.InventorFilesCount +
                        BApplication.Instance.DataCenter.AcadFilesCount + BApp.BApplication.Instance.DataCenter.FlatFilesCount;
                    if (0 < SupportedCount)
                        UpdateExplorerControl(dataSourceAdded);
                }
                else
                {
                    var resourceUtility = GeneralUtils.ResourceUtil;
                    string informText = resourceUtility.GetString("IDS_EMPTY_FOLDER_TEXT");
                    string caption = resourceUtility.GetString("IDS_ADDFOLDER_INFO_CAPTION");
                    MessageBox.Show(WizardController.Instance.MainForm, informText, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception ex)
            {
                BApplication.Instance.LogFile.Log(ex);
                var resourceUtility = GeneralUtils.ResourceUtil;
                MessageBox.Show(WizardController.Instance.MainForm, ex.Message, resourceUtility.GetString("IDS_ADDFOLDER_INFO_CAPTION"),
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #region Properties
        public string SelectedFolderPath
        {
            get { return m_selectedFolderPath; }
            set { m_selectedFolderPath = value; }
        }
        #endregion

        #region Designer generated code

        #region component initialization
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GatherDataControl));
            this.topPanelControl = new BulkUpload.TopPanelControl();
            this.explorerControl = new BulkUpload.ExplorerControl();
            this.SuspendLayout();
            // 
            // topPanelControl
            // 
            resources.ApplyResources(this.topPanelControl, "topPanelControl");
            this.topPanelControl.BackColor = System.Drawing.Color.White;
            this.topPanelControl.Name = "topPanelControl";
            // 
            // explorerControl
            // 
            resources.ApplyResources(this.explorerControl, "explorerControl");
            this.explorerControl.EnableDeleteBarButtonItem = false;
            this.explorerControl.Name = "explorerControl";
            this.explorerControl.RefreshButtonClick += new ButtonClickHandler( this.explorerControl_RefreshButtonClick );
            this.explorerControl.AddProjectsButtonClick += new ButtonClickHandler( this.explorerControl_AddFolderButtonClick );
            this.explorerControl.DeleteButtonClick += new ButtonClickHandler( this.explorerControl_DeleteButtonClick );
            // 
            // GatherDataControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.explorerControl);
            this.Controls.Add(this.topPanelControl);
            this.Name = "GatherDataControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
