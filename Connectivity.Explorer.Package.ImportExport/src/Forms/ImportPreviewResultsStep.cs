/*
 * Wizard page that loads items and a bill of materials from a package, shows them as a tree with
 * conflict and resolution columns, lets the user settle conflicts, and on Next commits them
 * through ERP.CommitImportedData. Load runs ShowStep, which sets up buttons and columns and then
 * fills the shared data model on a progress-dialog worker before drawing the tree and setting
 * button states. The model's ItemInfoList holds a placeholder at index 0, and each BOMItemInfo
 * node reaches its item through ItemIndex, so list entries are replaced in place and never
 * reordered. Double-click edits and the skip-existing checkbox change resolutions on those same
 * ItemInfo objects, and m_htbNumberToResolutionMethod keeps earlier resolutions so unchecking can
 * restore them. Cancelling or closing the wizard while this page is active sends the model to
 * ProcessTempItems with removal requested; Next and Back drop that handling.
 */
#region "Headers"

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Library;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Package.ImportExport.Objects;
using Connectivity.Explorer.Package.ImportExport.Server;
using Connectivity.Explorer.Package.ImportExport.Util;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils.Menu;
using System.Collections.Generic;
#endregion

namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    public class ImportPreviewResultsStep : UserControl, ThemedWizardDialog.IPage
    {
        #region"Constructor/Member variables"

        /// <summary>
        /// Wizard data model shared with the other pages. It is read here in the constructor and
        /// again in Load, and every later step reads and replaces its ItemInfoList and BOMItemInfo.
        /// </summary>
        ImportItemsWizard m_importDataModel;
        ThemedWizardDialog m_wizard;
        /// <summary>
        /// Result of the last ConflictResolutionForm. UpdateDataForPreview merges it into the
        /// model, and a null result means nothing changes.
        /// </summary>
        PkgItemsAndBOM m_updateInfo;
		// user friendly names for resolution methods
        private String m_resolutionMethodCreate;
        private String m_resolutionMethodOverWrite;
        private String m_resolutionMethodIgnore;
        private String m_resolutionMethodCanNotImport;     
        private String m_resolutionMethodNone;
		// user friendly names for column headers
        private String m_columnNameItemNumber;
        private String m_columnNameTitle;
        private String m_columnNameConflict;
        private String m_columnNameResolution;
        // user friendly names for ItemInfo properties
        private String m_itemPropertyNameItemNumber;
        private String m_itemPropertyNameTitle;
        private String m_itemPropertyNameUoM;
        private String m_itemPropertyNameType;

        // remebers all items to be ignored when the "Skip all Existing items with Conflicts" checkbox is selected
        //Mapping -> key: ItemNumber(string), Value: ItemInfo
        private Dictionary<String, ItemInfo> m_htbNumberToBeIgnoredItemInfo = new Dictionary<string, ItemInfo>();
        // remembers a resolution method for every item before 
        // the to be ignored items is going to be ignored.
        //Mapping -> key: ItemNumber(String), Value: ResolutionMethod
        private Dictionary<String, ResolutionMethod> m_htbNumberToResolutionMethod = new Dictionary<string, ResolutionMethod>();

        // Column numbers for the TreeList columns
        private const Int32 TREE_COLUMN_ITEMNUMBER = 0;
        /// <summary>
        /// These indexes must match the order of the AddField calls in InitTreeListView. They also
        /// index the per-row text array in PopulateTreeList and the column ids passed to
        /// GetToolTipText.
        /// </summary>
        private const Int32 TREE_COLUMN_TITLE = 1;
        private const Int32 TREE_COLUMN_CONFLICT = 2;
        private const Int32 TREE_COLUMN_RESOLUTION = 3; 
        //TreeListNode holding the focused node
        private TreeListNode m_prevToolTipNode = null;
        //TreeListColumn holding the focused column
        private TreeListColumn m_prevToolTipColumn = null;

        /// <summary>
        /// Stays true until Next or Back is pressed. Until then the Layout handler does nothing,
        /// and the first display is driven by Load and ShowStep instead.
        /// </summary>
        private bool m_justCreatedPage = true;
        #region "Framework-Constructors"

        /// <summary>
        /// Chains to the parameterless constructor first, so the controls exist before the wizard
        /// events are hooked and the tree font is set.
        /// </summary>
        public ImportPreviewResultsStep(ThemedWizardDialog wizard)
            : this()
        {
            m_wizard = wizard;
            m_importDataModel = m_wizard.DataModel as ImportItemsWizard;
            if (m_wizard != null)
            {
                // Both Cancelling and Closing go to the same handler, so closing the dialog is
                // treated the same as pressing Cancel. OnNextButtonPressed and OnBackButtonPressed
                // remove both subscriptions.
                m_wizard.Cancelling += new System.ComponentModel.CancelEventHandler(this.m_wizard_Cancelling);
                this.m_wizard.Closing += new System.ComponentModel.CancelEventHandler(this.m_wizard_Cancelling);
            }
            CommonLookAndFeel.SetAppearanceFont(this.m_importPreviewResultsTreeList.Appearance);        
        }

        /// <summary>
        /// The model's removal flag is set before ProcessTempItems is called, so that call runs
        /// with removal requested. The handler never sets e.Cancel, so the wizard still closes.
        /// </summary>
        void m_wizard_Cancelling(object sender, System.ComponentModel.CancelEventArgs e)
        {
            m_importDataModel.m_removeTempItems = true;
            m_importDataModel.ProcessTempItems();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ImportPreviewResultsStep()
        {
            InitializeComponent();

            // Load builds and fills the page once. Layout refreshes the buttons and the view on
            // later displays.
            this.Load += new System.EventHandler(this.ImportPreviewResultsStep_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ImportPreviewResultsStep_Layout);
            CommonLookAndFeel.SetAppearanceFont(this.m_importPreviewResultsTreeList.Appearance);

            // Right-clicks on the tree open the shared generic tree context menu. The header menu
            // is trimmed separately in PopupMenuShowing.
            this.m_importPreviewResultsTreeList.MouseUp +=
                Connectivity.Explorer.Framework.TreeContextMenuUtils.ShowGenericTreeContextMenu;
        }

        /// <summary>
        /// Layout can fire many times. After the user has left the page once, each layout puts the
        /// Import caption back on Next and recomputes the button and checkbox states from the
        /// current model.
        /// </summary>
        void ImportPreviewResultsStep_Layout(object sender, LayoutEventArgs e)
        {
            if (m_justCreatedPage == false)
            {
                m_wizard.NextButtonStyle.Text = Resource.Button_Import;
                UpdateStepView();
            }
        }

        void ImportPreviewResultsStep_Load(object sender, EventArgs e)
        {

            try
            {
                // The model is read again here. If it is not an ImportItemsWizard, the page
                // returns with an empty tree and the buttons left as they were.
                m_importDataModel = m_wizard.DataModel as ImportItemsWizard;
                if (m_importDataModel == null)
                {
                    return;
                }
                // Cells are read-only. All resolution changes go through the double-click form or
                // the checkbox.
                this.m_importPreviewResultsTreeList.OptionsBehavior.Editable = false;

                // Selecting an item with a non system color makes it difficult to
                // tell which has current focus and which is grayed since the focus bit
                // is displayed in the same color as unfocused
                this.m_importPreviewResultsTreeList.Appearance.FocusedRow.BackColor = SystemColors.ActiveCaption;
                this.m_importPreviewResultsTreeList.Appearance.FocusedRow.ForeColor = SystemColors.ActiveCaptionText;

                // The title becomes a bold copy of the icon title font only when that font is
                // available; otherwise the designer font stays.
                Font font1 = Connectivity.Common.SystemFonts.IconTitleFont;
                if (font1 != null)
                    m_importPreviewResultsTitleLabel.Font = FontUtils.CreateDerivativeFont(font1, font1.Style | FontStyle.Bold);

                // Runs the whole load: button setup, columns, worker load, then tree and button
                // states.
                ShowStep();
            }
            finally
            {
                // In the finally block, so the timing entry is written even when Load returns
                // early or ShowStep throws.
                PerformanceLoggingUtil.LogPerformanceMessage("ImportPreviewResultsStep_Load_Finished");
            }
        }

        /// <summary>
        /// The components container owns the designer ToolTip, so it is disposed here along with
        /// the base control.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportPreviewResultsStep));
            this.m_importPreviewResultsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_importPreviewResultsDesLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_importPreviewResultsTreeList = new DevExpress.XtraTreeList.TreeList();
            this.m_importPreviewResultsCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_importspecifyFileNextLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_importPreviewResultsToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_lblWaitMessage = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_importPreviewResultsTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_importPreviewResultsCheckBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_importPreviewResultsTitleLabel
            // 
            resources.ApplyResources(this.m_importPreviewResultsTitleLabel, "m_importPreviewResultsTitleLabel");
            this.m_importPreviewResultsTitleLabel.Name = "m_importPreviewResultsTitleLabel";
            // 
            // m_importPreviewResultsDesLabel
            // 
            resources.ApplyResources(this.m_importPreviewResultsDesLabel, "m_importPreviewResultsDesLabel");
            this.m_importPreviewResultsDesLabel.Name = "m_importPreviewResultsDesLabel";
            // 
            // m_importPreviewResultsTreeList
            // 
            resources.ApplyResources(this.m_importPreviewResultsTreeList, "m_importPreviewResultsTreeList");
            this.m_importPreviewResultsTreeList.Name = "m_importPreviewResultsTreeList";
            this.m_importPreviewResultsTreeList.Tag = "Yes";
            this.m_importPreviewResultsTreeList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.m_importPreviewResultsTreeList_GetCustomNodeCellStyle);
            this.m_importPreviewResultsTreeList.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.m_importPreviewResultsTreeList_PopupMenuShowing);
            this.m_importPreviewResultsTreeList.DoubleClick += new System.EventHandler(this.m_importPreviewResultsTreeList_DoubleClick);
            this.m_importPreviewResultsTreeList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_importPreviewResultsTreeList_MouseMove);
            // 
            // m_importPreviewResultsCheckBox
            // 
            resources.ApplyResources(this.m_importPreviewResultsCheckBox, "m_importPreviewResultsCheckBox");
            this.m_importPreviewResultsCheckBox.Name = "m_importPreviewResultsCheckBox";
            this.m_importPreviewResultsCheckBox.Properties.AutoWidth = true;
            this.m_importPreviewResultsCheckBox.Properties.Caption = resources.GetString("m_importPreviewResultsCheckBox.Properties.Caption");
            this.m_importPreviewResultsCheckBox.CheckedChanged += new System.EventHandler(this.m_importPreviewResultsCheckBox_CheckedChanged);
            // 
            // m_importspecifyFileNextLabel
            // 
            resources.ApplyResources(this.m_importspecifyFileNextLabel, "m_importspecifyFileNextLabel");
            this.m_importspecifyFileNextLabel.Name = "m_importspecifyFileNextLabel";
            // 
            // m_lblWaitMessage
            // 
            resources.ApplyResources(this.m_lblWaitMessage, "m_lblWaitMessage");
            this.m_lblWaitMessage.Name = "m_lblWaitMessage";
            // 
            // ImportPreviewResultsStep
            // 
            this.Controls.Add(this.m_lblWaitMessage);
            this.Controls.Add(this.m_importPreviewResultsCheckBox);
            this.Controls.Add(this.m_importPreviewResultsTreeList);
            this.Controls.Add(this.m_importPreviewResultsDesLabel);
            this.Controls.Add(this.m_importPreviewResultsTitleLabel);
            this.Controls.Add(this.m_importspecifyFileNextLabel);
            resources.ApplyResources(this, "$this");
            this.Name = "ImportPreviewResultsStep";
            ((System.ComponentModel.ISupportInitialize)(this.m_importPreviewResultsTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_importPreviewResultsCheckBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl m_importPreviewResultsTitleLabel;
        private DevExpress.XtraEditors.LabelControl m_importPreviewResultsDesLabel;
        private DevExpress.XtraEditors.LabelControl m_importspecifyFileNextLabel;
        /// <summary>
        /// Rows carry their ItemInfo in Tag. The cell style, tooltip and double-click handlers all
        /// read it from there.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList m_importPreviewResultsTreeList;
        private DevExpress.XtraEditors.CheckEdit m_importPreviewResultsCheckBox;
        /// <summary>
        /// Plain Windows Forms tooltip that MouseMove fills with item details. The tree's own
        /// tooltip controller is switched off while this tooltip has text.
        /// </summary>
        private System.Windows.Forms.ToolTip m_importPreviewResultsToolTip;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shows the wait text during loading and the no-items message when nothing was loaded, and
        /// is hidden once items appear.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl m_lblWaitMessage;
        #endregion

        #endregion
        #endregion

        #region "Function"

        /// <summary>
        /// Rolls back a failed commit by running DeleteCommittedItems inside a progress dialog that
        /// cannot be cancelled. ShowDialog blocks until the worker ends, after which any exception
        /// it stored is shown.
        /// </summary>
        private void ProcessCommittedItems()
        {
            ImportExportItemsData data = new ImportExportItemsData();
            data.Exception = null;
            using (CommonProgressDlg progressDlg = new CommonProgressDlg(Resource.ProgressBarTitle,
                Resource.ProgressBar_SetMessage_DELETING, true))
            {
                progressDlg.AllowCancel = false;
                data.ProgressBarReporter = progressDlg;
                progressDlg.DoWork += new DoWorkEventHandler(DeleteCommittedItems);
                progressDlg.Argument = data;
                progressDlg.ShowDialog();
            }
            if (data.Exception != null)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(data.Exception, null);
            }
        }

        /// <summary>
        /// Worker body. Every entry, including the dummy at index 0, gets a fresh ResolutionInfo
        /// set to Ignore, which also drops any earlier restriction, and the list is sent to
        /// ERP.UpdateItems. An exception from UpdateItems is handed back through data.Exception.
        /// </summary>
        private void DeleteCommittedItems(object sender, DoWorkEventArgs e)
        {
            ImportExportItemsData data = e.Argument as ImportExportItemsData;
            // A missing argument or reporter cancels the work without calling the server, and
            // leaves data.Exception null.
            if ((data == null) || (data.ProgressBarReporter == null))
            {
                e.Cancel = true;
                return;
            }
            // A null or empty list returns without calling UpdateItems, so no error is reported
            // either.
            if (m_importDataModel.ItemInfoList == null || m_importDataModel.ItemInfoList.Count <= 0)
            {
                return;
            }
            foreach (ItemInfo ii in m_importDataModel.ItemInfoList)
            {
                ii.Resolution = new ResolutionInfo();
                ii.Resolution.ResolutionMethod = ResolutionMethod.Ignore;
            }
            try 
            {
                ERP.UpdateItems(m_importDataModel.ItemInfoList);
            }
            catch (Exception ex)
            {
                data.Exception = ex;
            }
        }

        /// <summary>
        /// Rebuilds the page from scratch: button states, columns, a fresh load through
        /// LoadDataForPreview, and then either the tree or an error with a retry option.
        /// </summary>
        private void ShowStep()
        {
            try
            {
                // UpdateUI disables Next and Back while loading. InitTreeListView must run before
                // any tree population because it fills the label strings used by PopulateTreeList.
                // Errors here are shown, and the load still proceeds.
                UpdateUI();
                // create all the column headers
                InitTreeListView();
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex.Message, null);
            }

            ImportExportItemsData data = new ImportExportItemsData();
            data.Exception = null;
            // display the progress bar when loading all the data
            using (CommonProgressDlg progressDlg = new CommonProgressDlg(Resource.ProgressBarTitle,
                Resource.ProgressBar_SetMessage_CREATING, true))
            {
                progressDlg.AllowCancel = false;
                data.ProgressBarReporter = progressDlg;
                progressDlg.DoWork += new DoWorkEventHandler(LoadDataForPreview);
                progressDlg.Argument = data;
                // Blocks until the worker ends. The worker reports failure only through
                // data.Exception, which is checked after the dialog closes.
                progressDlg.ShowDialog();
            }
            // exception handling
            if (data.Exception != null)
            {
                // On failure the model is emptied and the tree cleared. UpdateStepView then shows
                // the no-items message and enables Next and Back, which holds if the user picks
                // Cancel.
                ClearItemInfoAndBOMItemInfo();
                ClearTreeListView();
                UpdateStepView();
                string errorMessage = ExceptionParser.GetMessage(data.Exception);
                string errorTitle = ExceptionParser.GetTitle(data.Exception);
                DialogResult res = Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(errorMessage, errorTitle, ButtonConfiguration.RetryCancel);
                if (res == System.Windows.Forms.DialogResult.Retry)
                {
                    // Retry calls ShowStep again, which repeats UpdateUI, rebuilds the columns and
                    // reloads the package.
                    ShowStep();
                }
            }
            else
            {
                // show the data in the tree list view
                ShowTreeListView();
                UpdateStepView();
            }
        }

        // remove all the data in the itemInfoList and the ParentBOMItemInfo
        private void ClearItemInfoAndBOMItemInfo()
        {
            if (m_importDataModel.ItemInfoList != null)
            {
                m_importDataModel.ItemInfoList.Clear();
            }
            m_importDataModel.BOMItemInfo = new BOMItemInfo();
        }

        // remove all the data from the treelist view
        private void ClearTreeListView()
        {
            // The tree can be null when this runs before the designer code has created it.
            if (this.m_importPreviewResultsTreeList != null)
            {
                this.m_importPreviewResultsTreeList.ClearNodes();
            }
        }

        /// <summary>
        /// Commits the previewed items and BOM. The next page is set to the results step before the
        /// commit, so it stays the target whether the commit succeeds, is retried or is rolled
        /// back.
        /// </summary>
        private void ValidateStep()
        {
            m_wizard.SetNextPage(Resource.ViewResultsStep);
            try
            {
                ImportExportItemsData data = new ImportExportItemsData();
                data.Exception = null;
                // display the progress bar when commiting all the items and BOM
                using (CommonProgressDlg progressDlg = new CommonProgressDlg(Resource.ProgressBarTitle,
                    Resource.ProgressBar_SetMessage_COMMITED, true))
                {
                    progressDlg.AllowCancel = false;
                    data.ProgressBarReporter = progressDlg;
                    progressDlg.DoWork += new DoWorkEventHandler(CommitItemsAndBOM);
                    progressDlg.Argument = data;
                    // CommitItemsAndBOM runs inside the dialog. On success it swaps the model's
                    // list and BOM for the server's returned versions before the results page
                    // reads them.
                    progressDlg.ShowDialog();
                }

                // exception handling
                if (data.Exception != null)
                {
                    string errorMessage = ExceptionParser.GetMessage(data.Exception);
                    string errorTitle = ExceptionParser.GetTitle(data.Exception);
                    DialogResult res = Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(errorMessage, errorTitle, ButtonConfiguration.RetryCancel);
                    if (res == System.Windows.Forms.DialogResult.Retry)
                    {
                        // Retry repeats the whole commit, including resetting the next page and
                        // showing a new progress dialog.
                        ValidateStep();
                    }
                    else
                    {
                        // Declining a retry first sends every item back to the server with an
                        // Ignore resolution, then marks every BOM node below the root as Failure.
                        // The root itself keeps its status.
                        ProcessCommittedItems();
                        SetRestrictionStatusRecursively(m_importDataModel.BOMItemInfo, RestrictionStatus.Failure);
                    }
                }
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
            }
        }

        /// <summary>
        /// Puts the wizard buttons in their loading state. UpdateStepView, at the end of loading,
        /// sets Next from the conflict check and re-enables Back.
        /// </summary>
        private void UpdateUI()
        {
            m_wizard.BackButtonStyle.Visible = true;
            // step can be reached as a result of a failed commit
            m_wizard.BackButtonStyle.Enabled = false;
            m_wizard.NextButtonStyle.Visible = true;
            // will be set to true in UpdateStepView if OK import possible
            m_wizard.NextButtonStyle.Enabled = false;
            m_wizard.NextButtonStyle.Text = Resource.Button_Import;
            m_wizard.CancelButtonStyle.Visible = true;
            m_lblWaitMessage.Text = Resource.WaitMessage_Text_WAIT;
            m_lblWaitMessage.Visible = true;
            // if the step is showed up again after a commit failure,
            // the checkbox should always be unchecked
            m_importPreviewResultsCheckBox.Checked = false;
            // Disabled until UpdateStepView finds at least one conflicting item that can still be
            // ignored.
            m_importPreviewResultsCheckBox.Enabled = false;

        }


        // Ignore the selected Existing item with conflict
        private void m_importPreviewResultsTreeList_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                MouseEventArgs me = e as MouseEventArgs;
                TreeListHitInfo info = null;
                if (me != null)
                {
                    Point p = new Point(me.X, me.Y);
                    info = m_importPreviewResultsTreeList.CalcHitInfo(p);
                }

                if (info != null)
                {
                    if (info.HitInfoType == HitInfoType.Button || info.HitInfoType == HitInfoType.Cell)
                    {
                        TreeListNode curNode = m_importPreviewResultsTreeList.FocusedNode;
                        // The row used is the focused node, not the node under the pointer. A
                        // missing focused node or a non-ItemInfo tag throws here, and the empty
                        // catch below swallows it.
                        ItemInfo ii = (ItemInfo)curNode.Tag;
                        if (ii != null)
                        {
                            // Four conditions must all hold. The item is not CanNotImport. It has
                            // a conflict. Its description, state, title and number are valid. Its
                            // revision is valid and not lower when the item already exists.
                            // Example: an existing item whose only problem is a mismatched unit of
                            // measure passes, while one with an invalid title does not open the
                            // form.
                            if (AllowImport(ii) && IsConflictExisting(ii)
                                            && IsOtherConflictNotExisting(ii.Conflict)
                                            && IsRevisionInRevisionSequence(ii.Conflict))
                            {
                                using (ConflictResolutionForm form = new ConflictResolutionForm())
                                {
                                    form.ItemInfo = ii;
                                    form.RootBOMItemInfo = m_importDataModel.BOMItemInfo;
                                    form.ItemInfoList = m_importDataModel.ItemInfoList;
                                    form.ShowDialog();
                                    // A null UpdateInfo returns before anything is merged, so the
                                    // tree and resolutions stay unchanged.
                                    m_updateInfo = form.UpdateInfo;
                                    if (m_updateInfo == null)
                                    {
                                        return;
                                    }
                                    // reset all the resolutions except the CanNotImport items,
                                    UpdateDataForPreview();
                                    // update the new tree view
                                    ShowTreeListView();
                                    UpdateStepView();
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // do not want any messages when double-clicking the nodes
                // eg: double-clicking the CreatableHeader node
            }
        }

        /// <summary>
        /// An item with no Resolution yet counts as importable. Only CanNotImport blocks it.
        /// </summary>
        private bool AllowImport(ItemInfo ii)
        {
            bool allowImport = true;
            if (ii.Resolution != null && ii.Resolution.ResolutionMethod == ResolutionMethod.CanNotImport)
            {
                allowImport = false;
            }
            return allowImport;
        }

        /// <summary>
        /// A null conflict passes. Otherwise only the description, state, title and item number
        /// flags are checked; unit of measure, type and revision are left out here.
        /// </summary>
        private bool IsOtherConflictNotExisting(ItemConflict conflict)
        {
            bool validOtherConflict = false;
            // all the other requirement of confliction will be met
            if (conflict == null)
            {
                validOtherConflict = true;
            }
            else
            {
                if (
                    conflict.IsDescriptionValid == true &&
                    conflict.IsStateValid == true &&
                    conflict.IsTitleValid == true &&
                    conflict.IsItemNumberValid == true)
                {
                    validOtherConflict = true;
                }
            }
            return validOtherConflict;
        }

        /// <summary>
        /// Cases: a null conflict passes. An invalid revision fails. A valid revision on an item
        /// that already exists fails unless IsRevisionGE is set. A valid revision on a new item
        /// passes whatever IsRevisionGE says.
        /// </summary>
        private bool IsRevisionInRevisionSequence(ItemConflict conflict)
        {
            bool validRevisionConflict = false;
            if (conflict == null)
            {
                validRevisionConflict = true;
            }
            else
            {
                if (conflict.IsRevisionValid)
                {
                    validRevisionConflict = true;
                    if (conflict.ItemExists && !conflict.IsRevisionGE)
                    {
                        validRevisionConflict = false;
                    }
                }
            }
            return validRevisionConflict;
        }

        // initialize all the needs of a tree list view
        private void InitTreeListView()
        {
            this.m_importPreviewResultsTreeList.BeginUpdate();
            this.m_importPreviewResultsTreeList.ClearNodes();
            this.m_importPreviewResultsTreeList.ClearSorting();
            this.m_importPreviewResultsTreeList.Columns.Clear();
            //load the headers
            m_columnNameItemNumber = Resource.DataPSFriendName_0;
            m_columnNameTitle = Resource.DataPSFriendName_3;
            m_columnNameConflict = Resource.ItemList_columnName_Conflict;
            m_columnNameResolution = Resource.ItemList_columnName_ResolutionMethod;

            //initialize the columns for ItemInfoList
            this.m_importPreviewResultsTreeList.Columns.AddField(m_columnNameItemNumber);
            this.m_importPreviewResultsTreeList.Columns.AddField(m_columnNameTitle);
            this.m_importPreviewResultsTreeList.Columns.AddField(m_columnNameConflict);
            this.m_importPreviewResultsTreeList.Columns.AddField(m_columnNameResolution);

            this.m_importPreviewResultsTreeList.Columns[TREE_COLUMN_ITEMNUMBER].VisibleIndex = 0;
            this.m_importPreviewResultsTreeList.Columns[TREE_COLUMN_TITLE].VisibleIndex = 1;
            this.m_importPreviewResultsTreeList.Columns[TREE_COLUMN_CONFLICT].VisibleIndex = 2;
            this.m_importPreviewResultsTreeList.Columns[TREE_COLUMN_RESOLUTION].VisibleIndex = 3;

            // No column takes focus, so selection and the double-click handler work on whole rows
            // through FocusedNode.
            this.m_importPreviewResultsTreeList.Columns[TREE_COLUMN_ITEMNUMBER].OptionsColumn.AllowFocus = false;
            this.m_importPreviewResultsTreeList.Columns[TREE_COLUMN_TITLE].OptionsColumn.AllowFocus = false;
            this.m_importPreviewResultsTreeList.Columns[TREE_COLUMN_CONFLICT].OptionsColumn.AllowFocus = false;
            this.m_importPreviewResultsTreeList.Columns[TREE_COLUMN_RESOLUTION].OptionsColumn.AllowFocus = false;

            // retrieve the user friendly names and store in member variables
            // to be used later with PopulateTreeList() method
            this.m_resolutionMethodCreate = Resource.ResolutionMethod_Create;
            this.m_resolutionMethodOverWrite = Resource.ResolutionMethod_OverWrite;
            this.m_resolutionMethodIgnore = Resource.ResolutionMethod_Ignore;
            this.m_resolutionMethodCanNotImport = Resource.ResolutionMethod_CanNotImport;
            this.m_resolutionMethodNone = Resource.ResolutionMethod_None;
            // The tooltip labels for number and title reuse the same resource strings as the
            // column headers.
            this.m_itemPropertyNameItemNumber = Resource.DataPSFriendName_0;
            this.m_itemPropertyNameTitle = Resource.DataPSFriendName_3;
            this.m_itemPropertyNameUoM = Resource.DataPSFriendName_5;
            this.m_itemPropertyNameType = Resource.DataPSFriendName_4;

            // Resize columns to take up all treeview space
            this.m_importPreviewResultsTreeList.BestFitColumns();
            this.m_importPreviewResultsTreeList.EndUpdate();
        }

        /// <summary>
        /// Merges the items returned by the conflict form into the model. Each returned item
        /// replaces the first list entry with the same number, searching from index 1 past the
        /// placeholder.
        /// </summary>
        private void UpdateDataForPreview()
        {
            if (m_updateInfo == null || m_updateInfo.ItemInfos == null || m_updateInfo.ItemInfos.Count == 0)
            {
                return;
            }

            for (int i = 0; i < m_updateInfo.ItemInfos.Count; i++)
            {
                ItemInfo ii = m_updateInfo.ItemInfos[i];
                // Replacing the entry at the same index keeps every BOMItemInfo.ItemIndex pointing
                // at the right item. A returned number with no match in the list leaves the list
                // unchanged.
                for (int j = 1; j < m_importDataModel.ItemInfoList.Count; j++)
                {
                    ItemInfo ii2 = m_importDataModel.ItemInfoList[j];
                    if (ii2.Number == ii.Number)
                    {
                        m_importDataModel.ItemInfoList[j] = ii;
                        break;
                    }
                }
                // Records the item's resolution so unchecking the skip checkbox can restore it.
                // Example: if item A comes back as Overwrite, the map holds A with Overwrite. Each
                // returned item must have a Resolution.
                if (!m_htbNumberToResolutionMethod.ContainsKey(ii.Number))
                {
                    m_htbNumberToResolutionMethod.Add(ii.Number, ii.Resolution.ResolutionMethod);
                }
                else
                {
                    m_htbNumberToResolutionMethod[ii.Number] = ii.Resolution.ResolutionMethod;
                }
            }
        }

        // display the preview results
        private void ShowTreeListView()
        {
            // in no items are to be previewed, clear the tree view and return
            if (m_importDataModel.ItemInfoList == null
                || m_importDataModel.ItemInfoList.Count <= 1 // first ItemInfo is an empty dummy
                || m_importDataModel.BOMItemInfo == null)
            {
                ClearTreeListView();
                return;
            }

            // show new data
            this.m_importPreviewResultsTreeList.ClearNodes(); // clear treeList view
            // The placeholder at index 0 stands for the BOM root. A null parent node makes the
            // root's children top-level rows.
            PopulateTreeList(null, m_importDataModel.ItemInfoList[0], m_importDataModel.BOMItemInfo); // add nodes
            // Expands every level so all items are visible, and gives the tree input focus.
            this.m_importPreviewResultsTreeList.ExpandAll();
            this.m_importPreviewResultsTreeList.Select();
        }

        // recursive function which populates the tree list from the ItemInfoList and ParentBOMItemInfo
        // ItemInfoList, curNode is for the Items
        private void PopulateTreeList(TreeListNode curNode, ItemInfo itemInfo, BOMItemInfo bii)
        {
            // this function is always called in the context of a curNode which was created
            // to represent ItemInfo "itemInfo"
            // bii are the child nodes of curNode
            // our task is to iterate through bii and create curNode children for each element in bii

            for (int i = 0; i < bii.BOM.Count; i++)
            {
                ItemInfo ii = new ItemInfo();
                BOMItemInfo childBii = bii.BOM[i];
                Int32 index = childBii.ItemIndex;
                // ItemIndex is a position in ItemInfoList, so the list and the BOM must come from
                // the same load or commit.
                ii = m_importDataModel.ItemInfoList[index];

                // Sized by column count, which is four after InitTreeListView. Each slot is filled
                // through a TREE_COLUMN index.
                String[] messages = new String[m_importPreviewResultsTreeList.Columns.Count];

                // put text into the different columns
                messages[TREE_COLUMN_ITEMNUMBER] = ii.Number;
                messages[TREE_COLUMN_TITLE] = ii.Title;
                // NO is shown only when there is no conflict and the item is importable. A
                // CanNotImport item shows YES even if all its conflict flags are valid.
                if (!IsConflictExisting(ii) && AllowImport(ii))
                {
                    messages[TREE_COLUMN_CONFLICT] = Resource.Conflict_NO;
                }
                else
                {
                    messages[TREE_COLUMN_CONFLICT] = Resource.Conflict_YES;
                }

                // set all the resolution method related things
                if (ii.Resolution == null)
                {
                    messages[TREE_COLUMN_RESOLUTION] = m_resolutionMethodNone;
                }
                else
                {
                    // An enum value not listed here leaves the slot null, so the Resolution cell
                    // is blank.
                    switch (ii.Resolution.ResolutionMethod)
                    {
                        case ResolutionMethod.None:
                            messages[TREE_COLUMN_RESOLUTION] = m_resolutionMethodNone;
                            break;
                        case ResolutionMethod.Ignore:
                            messages[TREE_COLUMN_RESOLUTION] = m_resolutionMethodIgnore;
                            break;
                        case ResolutionMethod.Create:
                            messages[TREE_COLUMN_RESOLUTION] = m_resolutionMethodCreate;
                            break;
                        case ResolutionMethod.CanNotImport:
                            messages[TREE_COLUMN_RESOLUTION] = m_resolutionMethodCanNotImport;
                            break;
                        case ResolutionMethod.Overwrite:
                            messages[TREE_COLUMN_RESOLUTION] = m_resolutionMethodOverWrite;
                            break;
                    }
                }

                TreeListNode newItemNode = this.m_importPreviewResultsTreeList.AppendNode(messages, curNode);
                // The ItemInfo itself is stored, so changes made through the checkbox or form show
                // on the next redraw without a lookup.
                newItemNode.Tag = ii;

                // using recursive function to add all the child nodes to newItemNode
                PopulateTreeList(newItemNode, ii, childBii);
            }
        }

        // same criteria as ConflictResolutionStep page
        private bool IsConflictExisting(ItemInfo ii)
        {
            bool conflictExisting = true;
            if (ii.Conflict == null)
            {
                conflictExisting = false;
            }
            else
            {
                if (ii.Conflict.IsDescriptionValid == true &&
                    ii.Conflict.IsItemNumberValid == true &&
                    ii.Conflict.IsItemTypeValid == true &&
                    ii.Conflict.IsRevisionGE == true &&
                    ii.Conflict.IsRevisionValid == true &&
                    ii.Conflict.IsStateValid == true &&
                    ii.Conflict.IsUoMValid == true &&
                    ii.Conflict.IsTitleValid == true)
                {
                    conflictExisting = false;
                }
            }
            return conflictExisting;
        }

        // Enable the tooltips on mouse over 
        private void m_importPreviewResultsTreeList_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.m_importPreviewResultsTreeList.ToolTipController == null)
            {
                this.m_importPreviewResultsTreeList.ToolTipController = new DevExpress.Utils.ToolTipController();
            }
            this.m_importPreviewResultsTreeList.ToolTipController.Active = true;
            TreeListHitInfo hitInfo = m_importPreviewResultsTreeList.CalcHitInfo(
                new Point(e.X, e.Y));
            string msg = String.Empty; ;

            // Only cell hits produce text. Headers, empty space and other hits leave msg empty,
            // which clears the tooltip.
            if (hitInfo.HitInfoType == HitInfoType.Cell)
            {
                // Can be null for a row without an ItemInfo tag. GetToolTipText then returns null
                // and no text is shown.
                ItemInfo ii = hitInfo.Node.Tag as ItemInfo;                
                msg = this.GetToolTipText(hitInfo.Column.AbsoluteIndex, ii);
                if (msg != null && msg != String.Empty)
                {
                    this.m_importPreviewResultsTreeList.ToolTipController.Active = false;
                }
            }
            // The tooltip is reset only when the pointer crosses into another node or column, not
            // on every pixel of movement. Switching it off and on makes the new text appear
            // straight away.
            if ((m_prevToolTipNode != hitInfo.Node) || (m_prevToolTipColumn != hitInfo.Column))
            {
                m_prevToolTipNode = hitInfo.Node;
                m_prevToolTipColumn = hitInfo.Column;
                m_importPreviewResultsToolTip.Active = false;
                m_importPreviewResultsToolTip.SetToolTip(this.m_importPreviewResultsTreeList, msg);
                m_importPreviewResultsToolTip.Active = true;
            }
        }

        /// <summary>
        /// Builds tooltip text in priority order. For an item that cannot be imported: the server
        /// restriction text, or failing that the conflict list. Otherwise: a detail block for the
        /// number column, or conflict reasons for the conflict column. Title and resolution cells
        /// give empty text for importable items.
        /// </summary>
        private String GetToolTipText(int columnId, ItemInfo ii)
        {
            String text = string.Empty;
            String newline = "\n";
            String colon = ":";
            try
            {
                if (!AllowImport(ii))
                {
                    text = ItemInfo.ServerRestrictionString(ii.Resolution.Restriction);
                    if (string.IsNullOrEmpty(text))
                    {
                        text = ii.ConflictString(newline);
                    }

                }
                if (string.IsNullOrEmpty(text))
                {
                    if (columnId == TREE_COLUMN_ITEMNUMBER)
                    {
                        if (ii != null)
                        {
                            // Four lines, each a label, a colon and the value with no space
                            // between them, for example label:value, joined with newline
                            // characters.
                            text = m_itemPropertyNameItemNumber + colon + ii.Number + newline +
                                    m_itemPropertyNameTitle + colon + ii.Title + newline +
                                    m_itemPropertyNameUoM + colon + ii.UoM + newline +
                                    m_itemPropertyNameType + colon + ii.Type;
                        }
                    }
                    else if (columnId == TREE_COLUMN_CONFLICT)
                    {
                        if (IsConflictExisting(ii))
                        {

                            // A ParentPrevent restriction gets one fixed message instead of the
                            // item's conflict details.
                            if (ii.Resolution.Restriction == RestrictionStatus.ParentPrevent)
                            {
                                text = Resource.ToolTip_ParentPrevent;
                            }
                            else
                            {
                                text = ii.ConflictString(newline);
                                if (string.IsNullOrEmpty(text))
                                {
                                    // Used when a conflict flag is false but ConflictString has
                                    // nothing to say about it.
                                    text = Resource.ToolTip_OtherConflicts;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any failure, including a null item, yields null. MouseMove treats null the same
                // as empty.
                text = null;
            }
            return text;
        }

        /// <summary>
        /// Checking ignores every conflicting item after saving its prior resolution. Unchecking
        /// restores the saved resolutions. Both paths redraw and recompute the buttons.
        /// </summary>
        private void m_importPreviewResultsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            //if checked
            if (m_importPreviewResultsCheckBox.Checked)
            {
                // Both maps are cleared on each check, so resolutions recorded earlier from the
                // conflict form are replaced by the ones current at this moment.
                m_htbNumberToResolutionMethod.Clear();
                m_htbNumberToBeIgnoredItemInfo.Clear();
                // skip the first node, which is a dummy
                for (int i = 1; i < m_importDataModel.ItemInfoList.Count; i++)
                {
                    ItemInfo info = m_importDataModel.ItemInfoList[i];
                    ResolutionMethod resolution = ResolutionMethod.Ignore;
                    if (m_htbNumberToResolutionMethod.ContainsKey(info.Number))
                    {
                        resolution = m_htbNumberToResolutionMethod[info.Number];

                    }
                    else if (info.Resolution == null)
                    {
                        resolution = ResolutionMethod.None;
                    }
                    else
                    {
                        resolution = info.Resolution.ResolutionMethod;
                    }
                    // Only conflicting items are changed. Items without a conflict keep their
                    // resolution and are not saved in the map.
                    if (IsConflictExisting(info))
                    {
                        if (info.Resolution == null)
                        {
                            info.Resolution = new ResolutionInfo();
                            // The first entry for a number wins. With duplicate numbers, the later
                            // item is restored with the first one's method.
                            if (!m_htbNumberToResolutionMethod.ContainsKey(info.Number))
                            {
                                m_htbNumberToResolutionMethod.Add(info.Number, ResolutionMethod.None);
                            }
                            info.Resolution.ResolutionMethod = ResolutionMethod.Ignore;
                        }
                        else
                        {
                            if (!m_htbNumberToResolutionMethod.ContainsKey(info.Number))
                            {
                                m_htbNumberToResolutionMethod.Add(info.Number, info.Resolution.ResolutionMethod);
                            }
                            // CanNotImport stays as it is, and so does its saved value. Example:
                            // Overwrite is saved and then becomes Ignore; on uncheck it becomes
                            // Overwrite again.
                            if (info.Resolution.ResolutionMethod != ResolutionMethod.CanNotImport)
                            {
                                info.Resolution.ResolutionMethod = ResolutionMethod.Ignore;
                            }
                        }
                        if (!m_htbNumberToBeIgnoredItemInfo.ContainsKey(info.Number))
                        {
                            m_htbNumberToBeIgnoredItemInfo.Add(info.Number, info);
                        }

                    }
                }
            }
            else
            {
                //if the check bos is unselected
                {
                    // Entries whose Number is null are skipped. An item with a null Resolution
                    // gets a new one set to None. An item with nothing saved keeps its current
                    // method.
                    foreach (ItemInfo ii in m_importDataModel.ItemInfoList)
                    {
                        if (ii.Number != null)
                        {
                            if (ii.Resolution == null)
                            {
                                ii.Resolution = new ResolutionInfo();
                                ii.Resolution.ResolutionMethod = ResolutionMethod.None;
                            }
                            else if (m_htbNumberToResolutionMethod.ContainsKey(ii.Number))
                            {
                                ii.Resolution.ResolutionMethod = m_htbNumberToResolutionMethod[ii.Number];
                            }
                        }

                    }
                }

            }
            // UpdateStepView keeps the checkbox enabled while it is checked, even when nothing is
            // left to ignore, so the user can always uncheck it.
            ShowTreeListView();
            UpdateStepView();
        }

        // retrieve all the required data as 2-D library for the preview
        private void LoadDataForPreview(object sender, DoWorkEventArgs e)
        {
            ImportExportItemsData data = e.Argument as ImportExportItemsData;
            if ((data == null) || (data.ProgressBarReporter == null))
            {
                e.Cancel = true;
                return;
            }

            PkgItemsAndBOM pb = null;
            String erpName = m_importDataModel.PreviewInfo.PackageName;
            MappingInfo mappingInfo = m_importDataModel.MappingInfo;
            DataFileFormat dataFileFormat = m_importDataModel.DataFileFormat;

            // A missing package name is reported as a file-not-found error without calling the
            // server.
            if (erpName == null)
            {
                data.Exception = new GenericERPException(GenericERPExceptionCode.File_Not_Found);
                e.Cancel = true;
                return;
            }

            try
            {
                pb = ERP.ImportFromPackage(erpName, dataFileFormat, mappingInfo);
            }
            catch (Exception ex)
            {
                data.Exception = ex;
                e.Cancel = true;
                return;
            }

            // A null or empty result returns without touching the model, so the tree shows
            // whatever the model already held.
            if (pb == null || pb.ItemInfos == null
                || pb.ItemInfos.Count == 0 || pb.BOMItemInfo == null)
            {
                return;
            }

            // The items go into a new list object. Later replacements in the model's list do not
            // change pb.ItemInfos, though both lists share the ItemInfo objects.
            m_importDataModel.ItemInfoList = new List<ItemInfo>();
            for (int i = 0; i < pb.ItemInfos.Count; i++)
            {
                ItemInfo ii = pb.ItemInfos[i];
                m_importDataModel.ItemInfoList.Add(ii);
            }
            m_importDataModel.BOMItemInfo = pb.BOMItemInfo;
        }

        // Perform the commit data action asynchronously.
        private void CommitItemsAndBOM(object sender, DoWorkEventArgs e)
        {
            ImportExportItemsData data = e.Argument as ImportExportItemsData;
            if ((data == null) || (data.ProgressBarReporter == null))
            {
                e.Cancel = true;
                return;
            }

            // With nothing to commit it returns without an error, so ValidateStep moves on to the
            // results page.
            if (m_importDataModel.ItemInfoList == null || m_importDataModel.ItemInfoList.Count == 0
                || m_importDataModel.BOMItemInfo == null)
            {
                return;
            }

            // 1. commit data in new items
            PkgItemsAndBOM pb = null;
            try
            {
                // Both inputs must be consistent: BOM ItemIndex values must be positions in this
                // list.
                pb = ERP.CommitImportedData(m_importDataModel.ItemInfoList, m_importDataModel.BOMItemInfo);
            }
            catch (Exception ex)
            {
                data.Exception = ex;
            }

            if (pb == null || pb.BOMItemInfo == null)
            {
                return;
            }

            // 2. update ParentBOMItemInfo
            m_importDataModel.BOMItemInfo = pb.BOMItemInfo;

            // 3. update ItemInfoList
            m_importDataModel.ItemInfoList = new List<ItemInfo>(pb.ItemInfos);
        }


        /// <summary>
        /// Sets the status on every node below the given one, depth-first, parent before children.
        /// The node passed in is left unchanged.
        /// </summary>
        private void SetRestrictionStatusRecursively(BOMItemInfo parentBOMItemInfo, RestrictionStatus rs)
        {
            try
            {
                for (Int32 i = 0; i < parentBOMItemInfo.BOM.Count; i++)
                {
                    BOMItemInfo childBII = parentBOMItemInfo.BOM[i];
                    childBII.RestrictionStatus = rs;
                    SetRestrictionStatusRecursively(childBII, rs);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sets the page state from the model. With no items, Next is enabled so the wizard can
        /// continue with nothing to import. Otherwise Next needs every conflict resolved, and the
        /// checkbox needs an item that can still be ignored.
        /// </summary>
        private void UpdateStepView()
        {
            if (m_importDataModel.ItemInfoList == null
                || m_importDataModel.ItemInfoList.Count <= 1 // first ItemInfo is an empty dummy
                || m_importDataModel.BOMItemInfo == null)
            {
                m_lblWaitMessage.Text = Resource.Message_NoItemsToShow;
                m_wizard.NextButtonStyle.Enabled = true;
                m_importPreviewResultsCheckBox.Enabled = false;
            }
            else
            {
                m_lblWaitMessage.Visible = false;
                // Any non-None resolution counts as resolved, including Ignore and CanNotImport.
                if (IsConflictsNotResolved() == true)
                {
                    m_wizard.NextButtonStyle.Enabled = false;
                }
                else
                {
                    m_wizard.NextButtonStyle.Enabled = true;
                }
                if (IsAtLeastOneItemExistingConflictAndCanBeIgnored() == true)
                {
                    m_importPreviewResultsCheckBox.Enabled = true;
                }
                else
                {
                    // Once nothing is left to ignore, a checked box stays enabled so the user can
                    // uncheck it.
                    if (m_importPreviewResultsCheckBox.Checked != true)
                    {
                        m_importPreviewResultsCheckBox.Enabled = false;
                    }
                }
            }
            // Re-enabled here after UpdateUI disabled it for loading.
            m_wizard.BackButtonStyle.Enabled = true;

        }

        /// <summary>
        /// Stops at the first conflicting item whose resolution is null, None, Create or Overwrite.
        /// An item already set to Ignore or CanNotImport does not count.
        /// </summary>
        private bool IsAtLeastOneItemExistingConflictAndCanBeIgnored()
        {
            bool itemFound = false;
            // skip the first node which holds the empty dummy itemInfo
            for (int i = 1; i < m_importDataModel.ItemInfoList.Count; i++)
            {
                ItemInfo ii = m_importDataModel.ItemInfoList[i];
                if (IsConflictExisting(ii) && IsItemCanBeIgnored(ii))
                {
                    itemFound = true;
                    break;
                }
            }

            return itemFound;
        }

        /// <summary>
        /// Checks if we can ignore this ItemInfo by checking its resolution method.
        /// </summary>
        /// <param name="ii"></param>
        /// <returns></returns>
        private bool IsItemCanBeIgnored(ItemInfo ii)
        {
            bool canBeIgnored = false;
            if (ii.Resolution == null)
            {
                canBeIgnored = true;
            }
            else if (ii.Resolution.ResolutionMethod == ResolutionMethod.CanNotImport ||
                ii.Resolution.ResolutionMethod == ResolutionMethod.Ignore)
            {
                canBeIgnored = false;
            }
            else
            {
                canBeIgnored = true;
            }

            return canBeIgnored;
        }

        /// <summary>
        /// Scans from index 1 past the placeholder. The first conflicting item with a null or None
        /// resolution makes the result true.
        /// </summary>
        private bool IsConflictsNotResolved()
        {
            bool isUnresolved = false;
            // skip the first node which holds the empty dummy itemInfo
            for (int i = 1; i < m_importDataModel.ItemInfoList.Count; i++)
            {
                ItemInfo ii = m_importDataModel.ItemInfoList[i];
                if (IsConflictExisting(ii))
                {
                    if (ii.Resolution == null || ii.Resolution.ResolutionMethod == ResolutionMethod.None)
                    {
                        isUnresolved = true;
                        break;
                    }
                }
            }
            return isUnresolved;
        }


        /// <summary>
        /// All three must hold: a CanNotImport resolution, a conflict record, and ItemExists false.
        /// </summary>
        private bool IsItemCanNotBeImported(ItemInfo ii)
        {
            bool isItemCanNotBeImported = false;
            if (ii.Resolution != null &&
                ii.Resolution.ResolutionMethod == ResolutionMethod.CanNotImport &&
                ii.Conflict != null && ii.Conflict.ItemExists == false)
            {
                // This ItemInfo was Created, but then applied the CanNotImportResolution to it
                // It was never Overwritten, so no need to include it in further checking.
                isItemCanNotBeImported = true;
            }
            return isItemCanNotBeImported;
        }

        /// <summary>
        /// A null Resolution counts as not ignored.
        /// </summary>
        private bool IsItemIgnored(ItemInfo ii)
        {
            bool isItemIgnored = false;
            if (ii.Resolution != null && ii.Resolution.ResolutionMethod == ResolutionMethod.Ignore)
            {
                isItemIgnored = true;
            }
            return isItemIgnored;
        }

        /// <summary>
        /// Looks only one level up. A top-level row has no parent node and returns false.
        /// </summary>
        private bool IsDirectParentCanNotBeImported(TreeListNode curNode)
        {
            bool isDirectParentCanNotBeImported = false;
            TreeListNode tln = curNode.ParentNode;
            if (tln != null)
            {
                ItemInfo parentII = (ItemInfo)tln.Tag;
                if (parentII != null)
                {
                    isDirectParentCanNotBeImported = IsItemCanNotBeImported(parentII);
                }
            }
            return isDirectParentCanNotBeImported;
        }

        /// <summary>
        /// Same one-level lookup as above, using IsItemIgnored on the parent's ItemInfo.
        /// </summary>
        private bool IsDirectParentIgnored(TreeListNode curNode)
        {
            bool isDirectParentIgnored = false;
            TreeListNode tln = curNode.ParentNode;
            if (tln != null)
            {
                ItemInfo parentII = (ItemInfo)tln.Tag;
                if (parentII != null)
                {
                    isDirectParentIgnored = IsItemIgnored(parentII);
                }
            }
            return isDirectParentIgnored;
        }

        #region "Framework-Functions"

        /// <summary>
        /// Handles When Next pressed button event
        /// </summary>
        /// <returns>true if no exception</returns>
        public bool OnNextButtonPressed(ThemedWizardDialog workFlow)
        {
            m_justCreatedPage = false;
            // The commit, any retries and any rollback all finish inside this call, before the
            // wizard changes page.
            ValidateStep();

            // Removing a new delegate works because delegates compare equal by target and method.
            // After this, cancelling the wizard no longer triggers this page's temp-item handling.
            this.m_wizard.Cancelling -= new System.ComponentModel.CancelEventHandler(this.m_wizard_Cancelling);
            this.m_wizard.Closing -= new System.ComponentModel.CancelEventHandler(this.m_wizard_Cancelling);
            // Always true, so the wizard goes on to the page set in ValidateStep even after a
            // failed and rolled-back commit.
            return true;
        }

        /// <summary>
        /// Handles When Back pressed button event
        /// </summary>
        /// <returns>true if no exception</returns>
        public bool OnBackButtonPressed(ThemedWizardDialog workFlow)
        {
            // Clearing the flag lets Layout refresh the buttons and view if this page is shown
            // again. No model data is changed.
            m_justCreatedPage = false;

            this.m_wizard.Cancelling -= new System.ComponentModel.CancelEventHandler(this.m_wizard_Cancelling);
            this.m_wizard.Closing -= new System.ComponentModel.CancelEventHandler(this.m_wizard_Cancelling);
            return true;
        }

        // right click event
        private void m_importPreviewResultsTreeList_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only right-clicks on a column header with at least one visible column change the
            // menu. The menu must have at least three entries for the removal to succeed.
            if (m_importPreviewResultsTreeList.VisibleColumns.Count > 0)
            {
                //remove the third option of the column header menu
                TreeListHitInfo info = m_importPreviewResultsTreeList.CalcHitInfo(e.Point);
                if (info.HitInfoType == HitInfoType.Column)
                {
                    e.Menu.Items.RemoveAt(2);
                }

            }

        }

        /// <summary>
        /// Draws rows whose item cannot be imported in gray. The focused row uses a lighter gray so
        /// it stays readable on the ActiveCaption background set in Load.
        /// </summary>
        private void m_importPreviewResultsTreeList_GetCustomNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            ItemInfo itemInfo = e.Node.Tag as ItemInfo;
            if (itemInfo != null)
            {
                if (!AllowImport(itemInfo))
                {
                    if (e.Node.Focused)
                    {
                        e.Appearance.ForeColor = System.Drawing.SystemColors.ControlLight;
                    }
                    else
                    {
                        e.Appearance.ForeColor = System.Drawing.Color.LightSlateGray;
                    }
                }
            }
        }

     

        #endregion

        #endregion

    }
}
