/*
 * Shows the outcome of a workspace sync as a tree on the last page of a wizard. The tree has a
 * Successful or Unsuccessful group at the top, a Download or Remove action node under each group,
 * and one row per file under each action. On load the page hides the Next and Back buttons, turns
 * Cancel into the close button, and then builds the tree, its icons and its fonts from the
 * wizard's view model. Every node's Tag holds a WorkspaceSyncResult, which supplies the column
 * text, the icon key and the tooltip text. The page can also print the tree, or save an Excel
 * report through a ReportAction run against the same view model.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Autodesk.Connectivity.WebServices;

using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.WorkspaceSync;
using Connectivity.Explorer.Document;

using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;

namespace Connectivity.Explorer.WorkspaceSyncGUI
{
    /// <summary>
    /// Wizard page whose work starts in OnLoad, not in the constructor, because the tree is filled
    /// only when the control first loads.
    /// </summary>
    public class WorkSpaceSyncResultsControl : UserControl, ThemedWizardDialog.IPage
    {
        #region Inner Class

        /// <summary>
        /// Row model for one tree node, with one constructor per tree level: a file row, a result
        /// group row, or an action row that carries a label and its result.
        /// </summary>
        public class WorkspaceSyncResult
        {
            private ViewModel.ResultType m_result;
            private ViewModel.File m_file;
            private string m_fileName = string.Empty;
            private string m_information = string.Empty;
            /// <summary>
            /// Stays empty unless the action constructor set it, and Name uses that emptiness to
            /// tell action rows from group rows.
            /// </summary>
            private string m_actionString = string.Empty;

            public WorkspaceSyncResult(Connectivity.Explorer.WorkspaceSync.ViewModel.File file)
            {
                m_file = file;
                m_result = file.Result;
            }

            public WorkspaceSyncResult(Connectivity.Explorer.WorkspaceSync.ViewModel.ResultType result)
            {
                m_result = result;
            }

            public WorkspaceSyncResult(string action, Connectivity.Explorer.WorkspaceSync.ViewModel.ResultType result)
            {
                m_actionString = action;
                m_result = result;
            }

            /// <summary>
            /// Enum name of the result; for rows whose FileType is empty it becomes the icon key,
            /// which the image list registers under the same enum names.
            /// </summary>
            public string ResultTypeString
            {
                get
                {
                    return m_result.ToString();
                }
            }

            /// <summary>
            /// Only file rows have information text; group and action rows show an empty
            /// Information column.
            /// </summary>
            public string Information
            {
                get
                {
                    if (m_file != null)
                    {
                        return m_file.ResultText;
                    }
                    return string.Empty;
                }
            }

            public string LocalPath
            {
                get
                {
                    if (m_file != null)
                    {
                        return m_file.FileInfo.DirectoryName;
                    }
                    return string.Empty;
                }
            }

            /// <summary>
            /// Resolved in order: file name for file rows, then the action label, then localized
            /// text for the two known results, and finally the bare enum name for any other result.
            /// </summary>
            public string Name
            {
                get
                {
                    if (m_file != null)
                    {
                        return m_file.FileInfo.Name;
                    }
                    if (m_actionString != string.Empty)
                    {
                        return m_actionString;
                    }
                    switch (m_result)
                    {
                        case ViewModel.ResultType.Unsuccessful:
                            return Resource.ResultForUnsuccess;
                        case ViewModel.ResultType.Successful:
                            return Resource.ResultForSuccess;
                    }
                    return m_result.ToString();
                }
            }

            /// <summary>
            /// Icon key for a file row: "." when the name has no extension, the vault file class
            /// name for data, library and configuration files, and otherwise the extension, so
            /// "bracket.ipt" gives ".ipt". Rows without a file return empty, which makes the icon
            /// fall back to the result.
            /// </summary>
            public string FileType
            {
                get
                {
                    if (m_file != null)
                    {
                        // Name is the file name here, so a file such as "README" with no extension
                        // gets the shared "." key.
                        if (StringUtils.IsNullOrEmpty(System.IO.Path.GetExtension(Name)))
                        {
                            return ".";
                        }
                        // For file class
                        if (m_file.VaultFile != null)
                        {
                            if (m_file.VaultFile.FileVersion.FileClass == FileClassification.VaultDataFile)
                            {
                                return FileClassification.VaultDataFile.ToString();
                            }
                            else if (m_file.VaultFile.FileVersion.FileClass == FileClassification.Library)
                            {
                                return FileClassification.Library.ToString();
                            }
                            else if (m_file.VaultFile.FileVersion.FileClass == FileClassification.VaultConfigurationFile)
                            {
                                return FileClassification.VaultConfigurationFile.ToString();
                            }
                        }
                        return System.IO.Path.GetExtension(m_file.FileInfo.Name);
                    }
                    return string.Empty;
                }
            }
        }

        #endregion

        #region Member Variables

        ThemedWizardDialog m_wizard;
        Font m_boldFont;
        ViewModel m_dataModel;

        /// <summary>
        /// Group nodes are created lazily by Populate, on the first file with that result, so a
        /// group with no files never appears.
        /// </summary>
        TreeListNode m_successNode;
        TreeListNode m_unsuccessNode;

        FileTypeImageList m_fileTypeImageList;

        /// <summary>
        /// Holds only file rows, not group or action rows; InitFileTypeImageList reads it to learn
        /// which file types need icons.
        /// </summary>
        private List<WorkspaceSyncResult> m_allSyncResults;
        /// <summary>
        /// Keyed by result name plus action, for example "SuccessfulDownload", so each result group
        /// holds at most one Download and one Remove node.
        /// </summary>
        private Dictionary<string, DevExpress.XtraTreeList.Nodes.TreeListNode> m_actionToNode;

        #endregion

        #region Constructors and Destructors

        public WorkSpaceSyncResultsControl(ThemedWizardDialog wizard)
        {
            m_wizard = wizard;
            // Read with as, so this is null if the wizard's DataModel is of another type.
            m_dataModel = wizard.DataModel as ViewModel;

            InitializeComponent();

            // OnLoad was subscribed first inside InitializeComponent, and handlers run in
            // subscription order, so the tree is built before this handler logs the load.
            this.Load += new EventHandler(WorkSpaceSyncResultsControl_Load);

            Font smallIconsFont = Connectivity.Common.SystemFonts.IconTitleFont;
            m_boldFont = FontUtils.CreateDerivativeFont(smallIconsFont, smallIconsFont.Style | FontStyle.Bold);
            m_welcomeLabel.Font = m_boldFont;

            m_reportControl.OnSave = new SaveReportEvent(this.m_reportControl_OnSave);
            // Limits report saving to the Excel format.
            m_reportControl.SetFilters(new ReportControl.FileType[]{ReportControl.FileType.Excel});

            this.m_treeList.MouseUp += TreeContextMenuUtils.ShowGenericTreeContextMenu;
        }

        private void WorkSpaceSyncResultsControl_Load(object sender, EventArgs e)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("WorkSpaceSyncWizard_ResultsLoaded");
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Both navigation handlers allow the move without any checks; going forward also
        /// re-enables Back.
        /// </summary>
        public bool OnNextButtonPressed(ThemedWizardDialog wizard)
        {
            wizard.BackButtonStyle.Enabled = true;
            return true;
        }

        public bool OnBackButtonPressed(ThemedWizardDialog wizard)
        {
            return true;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Once results are shown there is nothing to go back or forward to, so only the renamed
        /// Cancel button remains. The AcceptButton assignment makes Enter close the wizard.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            m_wizard.BackButtonStyle.Enabled = true;
            m_wizard.NextButtonStyle.Visible = false;
            m_wizard.BackButtonStyle.Visible = false;
            m_wizard.AcceptButton = m_wizard.CancelButton;
            m_wizard.CancelButtonStyle.Text = Resource.WorkspaceSyncCloseButton;
            this.Init();
        }

        private void m_reportControl_OnSave(string fileName)
        {
            // The report is written from the view model itself, not from the tree, so tree
            // filtering does not change its content.
            ReportAction reportAction = new ReportAction(fileName, false);
            reportAction.Execute(m_dataModel);
        }

        private void OnPrintButtonClick(object sender, System.EventArgs e)
        {
            // Auto row height is on only while CreateDocument renders the tree, so wrapped print
            // text gets full-height rows. It is switched back before printing so the on-screen
            // rows keep a fixed height; the document has already been created by then.
            m_treeList.OptionsBehavior.AutoNodeHeight = true;
            PrintManager.Instance.Link.Component = m_treeList;
            PrintManager.Instance.Link.CreateDocument(PrintManager.Instance.PrintingSystem);
            m_treeList.OptionsBehavior.AutoNodeHeight = false;
            PrintManager.Instance.PrintingSystem.ShowDialog = true;
            PrintManager.Instance.PrintingSystem.ShowPrintStatusDialog = true;
            PrintManager.Instance.PrintingSystem.Print();
        }

        private void OnTreeListGetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            // Every node is added through AppendNode, which sets Tag, so item is expected to be
            // set. Group and action rows have no FileType and use their result string, which gives
            // them the green check or the error icon.
            WorkSpaceSyncResultsControl.WorkspaceSyncResult  item = e.Node.Tag as WorkSpaceSyncResultsControl.WorkspaceSyncResult;
            string tag = item.FileType == string.Empty ? item.ResultTypeString : item.FileType;
            e.NodeImageIndex = m_fileTypeImageList.GetIndex(tag);
        }

        private void m_treeList_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only menus opened on a column header are changed, and only when columns are visible;
            // the item at index 2 of that menu is removed, and other areas keep the default menu.
            if (m_treeList.VisibleColumns.Count <= 0) return;
            switch (m_treeList.CalcHitInfo(e.Point).HitInfoType)
            {
                case HitInfoType.Column:
                    e.Menu.Items.RemoveAt(2);
                    break;
            }
        }

        /// <summary>
        /// Long LocalPath tooltips keep the end of the path. A 100-character path becomes "..."
        /// plus its last 57 characters, 60 characters in all.
        /// </summary>
        private void OnToolTopControllerBeforeShow(object sender, DevExpress.Utils.ToolTipControllerShowEventArgs e)
        {
            if (e.SelectedControl != null && e.SelectedControl == this.m_treeList)
            {
                TreeListCellToolTipInfo info = e.SelectedObject as TreeListCellToolTipInfo;
                if (info != null && info.Column.FieldName.CompareTo("LocalPath") == 0)
                {
                    string tip = e.ToolTip;
                    if (tip != null && tip.Length > 60)
                    {
                        e.ToolTip = "..." + tip.Substring(tip.Length - 57);
                    }
                }
            }

        }

        /// <summary>
        /// The cell text is chosen by the column's field name: FileName gives Name, LocalPath gives
        /// LocalPath, and any other column gives Information.
        /// </summary>
        private void OnToolTipControlGetActiveObjectINfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            TreeListHitInfo info = m_treeList.CalcHitInfo(e.ControlMousePosition);
            if (info != null && info.Node != null && info.Column != null)
            {
                string cellTip = string.Empty;
                WorkspaceSyncResult result = info.Node.Tag as WorkspaceSyncResult;
                if (info.Column.FieldName.CompareTo("FileName") == 0)
                {
                    cellTip = result.Name;
                }
                else if (info.Column.FieldName.CompareTo("LocalPath") == 0)
                {
                    cellTip = result.LocalPath;
                }
                else
                {
                    cellTip = result.Information;
                }
                // A tooltip is raised only when the text measured in the tree's font is wider than
                // the cell, which means the cell is showing it cut off.
                if (m_treeList.CreateGraphics().MeasureString(cellTip, m_treeList.Font).Width > info.Bounds.Width)
                {
                    e.Info = new ToolTipControlInfo(new TreeListCellToolTipInfo(info.Node, info.Column, "Cell"), cellTip);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Populate must run first, because InitFileTypeImageList reads the m_allSyncResults list
        /// that Populate fills.
        /// </summary>
        private void Init()
        {
            this.Populate();
            this.InitFileTypeImageList();
            this.SetFont();
        }

        private void SetFont()
        {
            Font smallIconsFont = Connectivity.Common.SystemFonts.IconTitleFont;
            // Puts the system icon title font on every appearance of the tree, overriding the
            // fonts set in the designer.
            foreach (DevExpress.Utils.AppearanceObject ao in m_treeList.Appearance)
            {
                ao.Font = smallIconsFont;
            }
        }

        /// <summary>
        /// Registers every file type key first, then the two result keys, then the three file class
        /// keys. This makes every string that OnTreeListGetSelectImage may ask for present in the
        /// list.
        /// </summary>
        private void InitFileTypeImageList()
        {
            m_fileTypeImageList = new FileTypeImageList();
            foreach (WorkspaceSyncResult syncResult in m_allSyncResults)
            {
                if (!StringUtils.IsNullOrEmpty(syncResult.FileType))
                {
                    m_fileTypeImageList.CheckTag(syncResult.FileType);
                }
            }
            m_fileTypeImageList.AddImage(WorkspaceSyncImages.GetImage(WorkspaceSyncImages.ImageIds16.Error), ViewModel.ResultType.Unsuccessful.ToString());
            m_fileTypeImageList.AddImage(WorkspaceSyncImages.GetImage(WorkspaceSyncImages.ImageIds16.Check_green), ViewModel.ResultType.Successful.ToString());

            // Add image for file class
            m_fileTypeImageList.AddImage(() =>
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.Data_file);
            }, FileClassification.VaultDataFile.ToString());

            m_fileTypeImageList.AddImage(() =>
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.Library_file);
            }, FileClassification.Library.ToString());

            m_fileTypeImageList.AddImage(() =>
            {
                return FrameworkImages.GetImage(FrameworkImages.ImageIds16.Vault_Configuration);
            }, FileClassification.VaultConfigurationFile.ToString());

            // The images are copied in enumeration order into the ImageList that the tree reads by
            // index, using the indices from m_fileTypeImageList.GetIndex.
            ImageList selectImageList = new ImageList();
            foreach (Image image in m_fileTypeImageList.Images)
            {
                selectImageList.Images.Add(image);
            }
            m_treeList.SelectImageList = selectImageList;
        }

        private void Populate()
        {
            // Only files with a download or remove action and a Successful or Unsuccessful result
            // become rows; all other files are left out of the tree.
            ICollection<ViewModel.File> files = m_dataModel.GetFiles();
            m_actionToNode = new Dictionary<string, TreeListNode>();
            m_allSyncResults = new List<WorkspaceSyncResult>();

            foreach (ViewModel.File file in files)
            {
                ViewModel.ActionType action = file.Action;
                if (IsDownloadAction(action) || IsRemoveAction(action))
                {
                    TreeListNode fileActionNode = null;
                    if (file.Result == ViewModel.ResultType.Successful)
                    {
                        if (m_successNode == null)
                        {
                            m_successNode = AppendNode(new WorkspaceSyncResult(file.Result), null);
                        }
                        fileActionNode = AddActionNode(m_successNode, file);
                    }
                    else if (file.Result == ViewModel.ResultType.Unsuccessful)
                    {
                        if (m_unsuccessNode == null)
                        {
                            m_unsuccessNode = AppendNode(new WorkspaceSyncResult(file.Result), null);
                            // Moves the failure group to the top, even if a successful file
                            // created its group earlier.
                            m_treeList.SetNodeIndex(m_unsuccessNode, 0);
                        }
                        fileActionNode = AddActionNode(m_unsuccessNode, file);
                    }
                    // Stays null for results other than the two handled above, so such files get
                    // no row and no icon entry.
                    if (fileActionNode != null)
                    {
                        WorkspaceSyncResult tag = new WorkspaceSyncResult(file);
                        AppendNode(tag, fileActionNode);
                        m_allSyncResults.Add(tag);
                    }
                }
            }
            m_treeList.ExpandAll();
        }

        /// <summary>
        /// Returns the shared action node for the file's result and action, creating it on first
        /// use. For example, the first successful DownloadNew creates "SuccessfulDownload" under
        /// the success group, and a later DownloadOverwrite reuses it. Actions that are neither
        /// download nor remove leave the key empty, and null is returned.
        /// </summary>
        private TreeListNode AddActionNode(TreeListNode parentNode, ViewModel.File file)
        {
            string actionNameInDictionary = string.Empty;
            if (IsDownloadAction(file.Action))
            {
                actionNameInDictionary = file.Result.ToString() + "Download";
                if (!m_actionToNode.ContainsKey(actionNameInDictionary))
                {
                    m_actionToNode.Add(actionNameInDictionary, AppendNode(new WorkspaceSyncResult(Resource.ActionDownload, file.Result), parentNode));
                }
            }
            else if (IsRemoveAction(file.Action))
            {
                actionNameInDictionary = file.Result.ToString() + "Remove";
                if (!m_actionToNode.ContainsKey(actionNameInDictionary))
                {
                    m_actionToNode.Add(actionNameInDictionary, AppendNode(new WorkspaceSyncResult(Resource.ActionRemove, file.Result), parentNode));
                }
            } 
            if (!m_actionToNode.ContainsKey(actionNameInDictionary))
            {
                return null;
            }
            return m_actionToNode[actionNameInDictionary];
        }

        /// <summary>
        /// The value order must match the column order File, LocalPath, Information. The values are
        /// copied when the node is added, while Tag keeps the row model for the icon and tooltip
        /// handlers.
        /// </summary>
        private TreeListNode AppendNode(WorkspaceSyncResult result, TreeListNode parentNode)
        {
            TreeListNode node = m_treeList.AppendNode(
                new object[] {result.Name, result.LocalPath, result.Information}, parentNode);
            node.Tag = result;
            return node;
        }

        /// <summary>
        /// Files removed from the vault, expired or filtered out all appear under the removal action.
        /// </summary>
        private bool IsRemoveAction(ViewModel.ActionType actionType)
        {
            switch (actionType)
            {
                case ViewModel.ActionType.DeleteRemovedFromVault:
                case ViewModel.ActionType.RemoveExpiredVaulted:
                case ViewModel.ActionType.RemoveExpiredNonVaulted:
                case ViewModel.ActionType.RemoveExpiredVaultedHidden:
                case ViewModel.ActionType.AutoDeleteFiltered:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// New and overwritten downloads are listed under the download action.
        /// </summary>
        private bool IsDownloadAction(ViewModel.ActionType actionType)
        {
            switch (actionType)
            {
                case ViewModel.ActionType.DownloadNew:
                case ViewModel.ActionType.DownloadOverwrite:
                    return true;
            }
            return false;
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkSpaceSyncResultsControl));
            this.m_explainLabel = new System.Windows.Forms.Label();
            this.m_welcomeLabel = new System.Windows.Forms.Label();
            this.m_groupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_reportControl = new ReportControl();
            this.m_printButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_treeList = new DevExpress.XtraTreeList.TreeList();
            this.m_fileTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_repositoryItemMemoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.m_localPathTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_informationTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBox)).BeginInit();
            this.m_groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemMemoEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // m_explainLabel
            // 
            resources.ApplyResources(this.m_explainLabel, "m_explainLabel");
            this.m_explainLabel.Name = "m_explainLabel";
            // 
            // m_welcomeLabel
            // 
            resources.ApplyResources(this.m_welcomeLabel, "m_welcomeLabel");
            this.m_welcomeLabel.Name = "m_welcomeLabel";
            // 
            // m_groupBox
            // 
            resources.ApplyResources(this.m_groupBox, "m_groupBox");
            this.m_groupBox.Controls.Add(this.m_reportControl);
            this.m_groupBox.Controls.Add(this.m_printButton);
            this.m_groupBox.Controls.Add(this.m_treeList);
            this.m_groupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.m_groupBox.Name = "m_groupBox";
            // 
            // m_reportControl
            // 
            resources.ApplyResources(this.m_reportControl, "m_reportControl");
            this.m_reportControl.Name = "m_reportControl";
            // 
            // m_printButton
            // 
            resources.ApplyResources(this.m_printButton, "m_printButton");
            this.m_printButton.Name = "m_printButton";
            this.m_printButton.Click += new System.EventHandler(this.OnPrintButtonClick);
            // 
            // m_treeList
            // 
            resources.ApplyResources(this.m_treeList, "m_treeList");
            this.m_treeList.AppearancePrint.Lines.Options.UseTextOptions = true;
            this.m_treeList.AppearancePrint.Lines.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.m_treeList.AppearancePrint.Row.Options.UseTextOptions = true;
            this.m_treeList.AppearancePrint.Row.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.m_treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_fileTreeListColumn,
            this.m_localPathTreeListColumn,
            this.m_informationTreeListColumn});
            this.m_treeList.Name = "m_treeList";
            this.m_treeList.OptionsBehavior.AutoNodeHeight = false;
            this.m_treeList.OptionsPrint.PrintAllNodes = true;
            this.m_treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_repositoryItemMemoEdit});
            this.m_treeList.ToolTipController = this.m_toolTipController;
            this.m_treeList.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.OnTreeListGetSelectImage);
            this.m_treeList.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.m_treeList_PopupMenuShowing);
            // 
            // m_fileTreeListColumn
            // 
            this.m_fileTreeListColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_fileTreeListColumn.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.m_fileTreeListColumn.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.m_fileTreeListColumn, "m_fileTreeListColumn");
            this.m_fileTreeListColumn.ColumnEdit = this.m_repositoryItemMemoEdit;
            this.m_fileTreeListColumn.FieldName = "FileName";
            this.m_fileTreeListColumn.Name = "m_fileTreeListColumn";
            this.m_fileTreeListColumn.OptionsColumn.AllowEdit = false;
            this.m_fileTreeListColumn.OptionsColumn.AllowMove = false;
            this.m_fileTreeListColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // m_repositoryItemMemoEdit
            // 
            this.m_repositoryItemMemoEdit.Name = "m_repositoryItemMemoEdit";
            // 
            // m_localPathTreeListColumn
            // 
            this.m_localPathTreeListColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_localPathTreeListColumn.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
            this.m_localPathTreeListColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.m_localPathTreeListColumn.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.m_localPathTreeListColumn, "m_localPathTreeListColumn");
            this.m_localPathTreeListColumn.ColumnEdit = this.m_repositoryItemMemoEdit;
            this.m_localPathTreeListColumn.FieldName = "LocalPath";
            this.m_localPathTreeListColumn.Name = "m_localPathTreeListColumn";
            this.m_localPathTreeListColumn.OptionsColumn.AllowEdit = false;
            this.m_localPathTreeListColumn.OptionsColumn.AllowMove = false;
            this.m_localPathTreeListColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // m_informationTreeListColumn
            // 
            this.m_informationTreeListColumn.AppearanceCell.Options.UseTextOptions = true;
            this.m_informationTreeListColumn.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.m_informationTreeListColumn.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.m_informationTreeListColumn, "m_informationTreeListColumn");
            this.m_informationTreeListColumn.ColumnEdit = this.m_repositoryItemMemoEdit;
            this.m_informationTreeListColumn.FieldName = "Information";
            this.m_informationTreeListColumn.Name = "m_informationTreeListColumn";
            this.m_informationTreeListColumn.OptionsColumn.AllowEdit = false;
            this.m_informationTreeListColumn.OptionsColumn.AllowMove = false;
            this.m_informationTreeListColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // m_toolTipController
            // 
            this.m_toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.OnToolTipControlGetActiveObjectINfo);
            this.m_toolTipController.BeforeShow += new DevExpress.Utils.ToolTipControllerBeforeShowEventHandler(this.OnToolTopControllerBeforeShow);
            // 
            // WorkSpaceSyncResultsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_groupBox);
            this.Controls.Add(this.m_explainLabel);
            this.Controls.Add(this.m_welcomeLabel);
            this.Name = "WorkSpaceSyncResultsControl";
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBox)).EndInit();
            this.m_groupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemMemoEdit)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Owns the tooltip controller and is disposed together with the control in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_explainLabel;
        private System.Windows.Forms.Label m_welcomeLabel;
        private DevExpress.XtraEditors.GroupControl m_groupBox;
        private DevExpress.XtraTreeList.TreeList m_treeList;
        private DevExpress.XtraEditors.SimpleButton m_printButton;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_fileTreeListColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_localPathTreeListColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_informationTreeListColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit m_repositoryItemMemoEdit;
        private DevExpress.Utils.ToolTipController m_toolTipController;
        private ReportControl m_reportControl;
    }
}
