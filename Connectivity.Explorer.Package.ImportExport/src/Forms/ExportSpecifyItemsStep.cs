/*
 * Presents a wizard page that loads items and their bills of materials for export, shows them as a
 * tree with tri-state check images, and stores the user's checked items back into the shared
 * wizard data model. The Load event calls ShowStep, which runs GetData off the UI thread. GetData
 * either fetches items and BOMs through ERP or reuses the ones cached in the model. FinishGetData
 * then returns to the UI thread to build the tree through the tree driver. Clicking a node's image
 * toggles it, pushes the new state down to its children and up to its parents, and keeps the
 * driver's BOM in step. Pressing Next validates the selection and rebuilds the per-item export
 * details that later pages read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Package.ImportExport.Objects;
using Connectivity.Explorer.Package.ImportExport.Server;
using Connectivity.Explorer.Package.ImportExport.Util;
using Connectivity.Request.Foundation.Currency;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Library = Autodesk.DataManagement.Client.Framework.Forms.Library;
using FontUtils = Connectivity.Common.FontUtils;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using SystemFonts = Connectivity.Common.SystemFonts;

namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    /// <summary>
    /// Wizard page for the export flow; the data model and the tree driver are the state shared by
    /// the loading, checking and validation code below.
    /// </summary>
    public class ExportSpecifyItemsStep : UserControl, ThemedWizardDialog.IPage
    {
        /// <summary>
        /// Owns the virtual root BOM and item collection behind the tree, and reports which items
        /// are checked through SelectedItems.
        /// </summary>
        Util.TreeListDriver m_treeDriver = new Util.TreeListDriver();
        /// <summary>
        /// True once a load has been started; ShowStep and the restrict check box use it so that at
        /// most one load runs until it is reset.
        /// </summary>
        private bool m_hasPopulate;
        /// <summary>
        /// Stay empty until the Load handler assigns the column names, so node status lookups only
        /// work after Load has run.
        /// </summary>
        private string statusFieldName = string.Empty;
        private string changeStatusFieldName = string.Empty; 
        /// <summary>
        /// The enum values 0 to 3 match the state image indices chosen in the image handlers:
        /// unchecked, checked, half checked, and disabled.
        /// </summary>
        private enum exportCheckStatus { UNCHECK, CHECKED, HALFCHECKED, DISABLE };
        private enum exportChangeStatus { CHANGEDBYPARENT, NOCHANGED};
        private TreeListColumn m_exportItems;
        private ImageList m_stateImage;
        private TreeListColumn m_status;
        private TreeList m_exportSpecifyItemsTreeList;
        private LabelControl m_exportSpecifyItemsTitleLabel;
        private LabelControl m_exportSpecifyItemsNextLabel;
        private LabelControl m_exportSpecifyItemsDesLabel;
        private LabelControl m_lblWaitMessage;
        private CheckEdit m_exportRestrictStateCheckBox;
        ExportItemsWizard m_exportDataModel;
        ThemedWizardDialog m_wizard;
        private TreeListColumn m_changeStatus;
        /// <summary>
        /// Status the clicked node had before it was toggled; SetAllCheckedNodes compares other
        /// nodes against it.
        /// </summary>
        exportCheckStatus checkHitNode;
        private TreeListColumn m_revisionNumber;
        private TreeListColumn m_state;
        /// <summary>
        /// Stays true until Next or Back is first pressed, so Layout events do not reapply the
        /// button states before then.
        /// </summary>
        private bool m_justCreatedPage = true;
        /// <summary>
        /// Handle of the most recent asynchronous load; FinishGetData compares against it so that a
        /// superseded load does not re-enable the restrict check box.
        /// </summary>
        private IAsyncResult m_pendingLoad;

        /// <summary>
        /// Use this constructor inside a wizard; the parameterless one leaves m_wizard unset, and
        /// the Load handler and UpdateUI both read m_wizard.
        /// </summary>
        public ExportSpecifyItemsStep(ThemedWizardDialog wizard) : this()
        {
            m_wizard = wizard;
            m_exportDataModel = m_wizard.DataModel as ExportItemsWizard;
        }

        /// <summary>
        /// Wires the handlers and gives the tree its own tooltip controller, copying the delays and
        /// style from the default controller so that only the tooltip content differs.
        /// </summary>
        public ExportSpecifyItemsStep()
        {
            InitializeComponent();
            this.Load += new EventHandler(ExportSpecifyItemsStep_Load);
            this.m_exportSpecifyItemsTreeList.SystemColorsChanged += new EventHandler(TreeSystemColorsChanged);
            this.m_exportSpecifyItemsTreeList.VisibleChanged += new EventHandler(TreeVisibleChanged);
            this.Layout += new LayoutEventHandler(ExportSpecifyItemsStep_Layout);
            this.m_exportSpecifyItemsTreeList.MouseUp += new System.Windows.Forms.MouseEventHandler(TreeContextMenuUtils.ShowGenericTreeContextMenu);

            this.m_exportSpecifyItemsTreeList.ToolTipController = new ToolTipController();
            this.m_exportSpecifyItemsTreeList.ToolTipController.AddClientControl(this.m_exportSpecifyItemsTreeList);
            this.m_exportSpecifyItemsTreeList.ToolTipController.AutoPopDelay = ToolTipController.DefaultController.AutoPopDelay;
            this.m_exportSpecifyItemsTreeList.ToolTipController.InitialDelay = ToolTipController.DefaultController.InitialDelay;
            this.m_exportSpecifyItemsTreeList.ToolTipController.ReshowDelay = ToolTipController.DefaultController.ReshowDelay;
            this.m_exportSpecifyItemsTreeList.ToolTipController.Style = ToolTipController.DefaultController.Style;
            this.m_exportSpecifyItemsTreeList.ToolTipController.Active = true;
            this.m_exportSpecifyItemsTreeList.ToolTipController.GetActiveObjectInfo += ToolTipController_AddCustomToolTip;

            // Under a non-default theme, and not in the designer, the images are replaced in the
            // same index order as the status enum; index 3 (disabled) reuses the clear-check
            // image.
            if (!SkinUtils.WinFormsTheme.Instance.IsDefault && (LicenseManager.UsageMode != LicenseUsageMode.Designtime))
            {
                m_stateImage.Images.Clear();
                m_stateImage.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.StateCheckClear));
                m_stateImage.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.StateCheck));
                m_stateImage.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.StateIndeterminateCheck));
                m_stateImage.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.StateCheckClear));
            }
        }

        /// <summary>
        /// Reapplies the button states on every layout, but only after the user has first pressed
        /// Next or Back.
        /// </summary>
        void ExportSpecifyItemsStep_Layout(object sender, LayoutEventArgs e)
        {
            if (!m_justCreatedPage)
                UpdateUI();
        }  
        
        /// <summary>
        /// Reapplies the tree font when the system colors change.
        /// </summary>
        protected void TreeSystemColorsChanged(object sender, EventArgs e)
        {
            if (m_exportSpecifyItemsTreeList != null)
                BaseDriver.SetAppearanceFont(m_exportSpecifyItemsTreeList.Appearance);
        }

        /// <summary>
        /// Reapplies the tree font when the tree's visibility changes.
        /// </summary>
        protected void TreeVisibleChanged(object sender, EventArgs e)
        {
            if (m_exportSpecifyItemsTreeList != null)
                BaseDriver.SetAppearanceFont(m_exportSpecifyItemsTreeList.Appearance);
        }

        /// <summary>
        /// Reads the model from the wizard again because it may have been replaced after
        /// construction; without an export model nothing is set up.
        /// </summary>
        void ExportSpecifyItemsStep_Load(object sender, EventArgs e)
        {
            m_exportDataModel = m_wizard.DataModel as ExportItemsWizard;
            if (m_exportDataModel==null)
                return;
            // A BOM export hides the restrict-state option. Otherwise the option is restored from
            // the saved setting. Setting Checked here raises CheckedChanged, but no reload happens
            // because m_hasPopulate is still false.
            if (m_exportDataModel.BomExport)
            {
                m_exportRestrictStateCheckBox.Visible = false;
            }
            else
            {
                m_exportRestrictStateCheckBox.Checked = m_exportDataModel.ItemExportRestrictState.Setting;
            }

            // These field names are the keys that every node status read and write uses, so they
            // must be set before the tree is built.
            m_exportItems.FieldName = "node";
            m_status.FieldName = "status";
            m_changeStatus.FieldName = "changeStatus";
            statusFieldName = "status";
            changeStatusFieldName = "changeStatus";
            ConfigTreeListColumnOptions();

            // Adds Bold to whatever style the icon title font already has.
            Font iconTitleFont = SystemFonts.IconTitleFont;
            if (iconTitleFont != null)
            {
                //FontStyle which is not Bold will be combined with Bold
                m_exportSpecifyItemsTitleLabel.Font = FontUtils.CreateDerivativeFont(iconTitleFont, iconTitleFont.Style | FontStyle.Bold);
            }
            // Starts the data load only after the columns and field names are ready.
            ShowStep();
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the state image list.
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
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSpecifyItemsStep));
            this.m_exportSpecifyItemsTreeList = new DevExpress.XtraTreeList.TreeList();
            this.m_exportItems = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_revisionNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_status = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_changeStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_state = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_stateImage = new System.Windows.Forms.ImageList(this.components);
            this.m_exportSpecifyItemsNextLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_exportSpecifyItemsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_exportSpecifyItemsDesLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_lblWaitMessage = new DevExpress.XtraEditors.LabelControl();
            this.m_exportRestrictStateCheckBox = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyItemsTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportRestrictStateCheckBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_exportSpecifyItemsTreeList
            // 
            resources.ApplyResources(this.m_exportSpecifyItemsTreeList, "m_exportSpecifyItemsTreeList");
            this.m_exportSpecifyItemsTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_exportItems,
            this.m_revisionNumber,
            this.m_status,
            this.m_changeStatus,
            this.m_state});
            this.m_exportSpecifyItemsTreeList.Name = "m_exportSpecifyItemsTreeList";
            this.m_exportSpecifyItemsTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_exportSpecifyItemsTreeList.StateImageList = this.m_stateImage;
            this.m_exportSpecifyItemsTreeList.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.m_exportSpecifyItemsTreeList_GetStateImage);
            this.m_exportSpecifyItemsTreeList.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.m_exportSpecifyItemsTreeList_GetSelectImage);
            this.m_exportSpecifyItemsTreeList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.m_exportSpecifyItemsTreeList_GetCustomNodeCellStyle);
            this.m_exportSpecifyItemsTreeList.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.m_exportSpecifyItemsTreeList_PopupMenuShowing);
            this.m_exportSpecifyItemsTreeList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_exportSpecifyItemsTreeList_MouseDown);
            // 
            // m_exportItems
            // 
            resources.ApplyResources(this.m_exportItems, "m_exportItems");
            this.m_exportItems.FieldName = "Specify Items";
            this.m_exportItems.Name = "m_exportItems";
            // 
            // m_revisionNumber
            // 
            resources.ApplyResources(this.m_revisionNumber, "m_revisionNumber");
            this.m_revisionNumber.FieldName = "revisionNumber";
            this.m_revisionNumber.Name = "m_revisionNumber";
            this.m_revisionNumber.OptionsColumn.AllowEdit = false;
            this.m_revisionNumber.OptionsColumn.ReadOnly = true;
            // 
            // m_status
            // 
            resources.ApplyResources(this.m_status, "m_status");
            this.m_status.FieldName = "status";
            this.m_status.Name = "m_status";
            // 
            // m_changeStatus
            // 
            resources.ApplyResources(this.m_changeStatus, "m_changeStatus");
            this.m_changeStatus.FieldName = "no";
            this.m_changeStatus.Name = "m_changeStatus";
            // 
            // m_state
            // 
            resources.ApplyResources(this.m_state, "m_state");
            this.m_state.FieldName = "State";
            this.m_state.Name = "m_state";
            // 
            // m_stateImage
            // 
            this.m_stateImage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_stateImage.ImageStream")));
            this.m_stateImage.TransparentColor = System.Drawing.Color.Transparent;
            this.m_stateImage.Images.SetKeyName(0, "");
            this.m_stateImage.Images.SetKeyName(1, "");
            this.m_stateImage.Images.SetKeyName(2, "");
            this.m_stateImage.Images.SetKeyName(3, "");
            // 
            // m_exportSpecifyItemsNextLabel
            // 
            resources.ApplyResources(this.m_exportSpecifyItemsNextLabel, "m_exportSpecifyItemsNextLabel");
            this.m_exportSpecifyItemsNextLabel.Name = "m_exportSpecifyItemsNextLabel";
            // 
            // m_exportSpecifyItemsTitleLabel
            // 
            resources.ApplyResources(this.m_exportSpecifyItemsTitleLabel, "m_exportSpecifyItemsTitleLabel");
            this.m_exportSpecifyItemsTitleLabel.Name = "m_exportSpecifyItemsTitleLabel";
            // 
            // m_exportSpecifyItemsDesLabel
            // 
            resources.ApplyResources(this.m_exportSpecifyItemsDesLabel, "m_exportSpecifyItemsDesLabel");
            this.m_exportSpecifyItemsDesLabel.Name = "m_exportSpecifyItemsDesLabel";
            // 
            // m_lblWaitMessage
            // 
            this.m_lblWaitMessage.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.m_lblWaitMessage, "m_lblWaitMessage");
            this.m_lblWaitMessage.Name = "m_lblWaitMessage";
            // 
            // m_exportRestrictStateCheckBox
            // 
            resources.ApplyResources(this.m_exportRestrictStateCheckBox, "m_exportRestrictStateCheckBox");
            this.m_exportRestrictStateCheckBox.Name = "m_exportRestrictStateCheckBox";
            this.m_exportRestrictStateCheckBox.Properties.AutoWidth = true;
            this.m_exportRestrictStateCheckBox.Properties.Caption = resources.GetString("m_exportRestrictStateCheckBox.Properties.Caption");
            this.m_exportRestrictStateCheckBox.CheckedChanged += new System.EventHandler(this.m_exportRestrictStateCheckBox_CheckedChanged);
            // 
            // ExportSpecifyItemsStep
            // 
            this.Controls.Add(this.m_exportRestrictStateCheckBox);
            this.Controls.Add(this.m_lblWaitMessage);
            this.Controls.Add(this.m_exportSpecifyItemsDesLabel);
            this.Controls.Add(this.m_exportSpecifyItemsTitleLabel);
            this.Controls.Add(this.m_exportSpecifyItemsTreeList);
            this.Controls.Add(this.m_exportSpecifyItemsNextLabel);
            this.Name = "ExportSpecifyItemsStep";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyItemsTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportRestrictStateCheckBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Signature used to run GetData asynchronously through BeginInvoke.
        /// </summary>
        private delegate void GetExportDataDelegate(List<long> exportItems);

        /// <summary>
        /// Starts one background load with the user's selected item ids. The wait label is shown
        /// and the restrict check box is disabled until FinishGetData runs. The button states are
        /// applied on every call, even when a load is already under way.
        /// </summary>
        private void ShowStep()
        {
            if (!m_hasPopulate)
            {
                m_lblWaitMessage.Visible = true;

                GetExportDataDelegate run = GetData;
                m_exportRestrictStateCheckBox.Enabled = false;
                // FinishGetData runs as the completion callback on a pool thread. The returned
                // handle is kept so that a stale completion can be told apart from the current
                // one.
                m_pendingLoad = run.BeginInvoke(m_exportDataModel.UserSelectContent, FinishGetData, this);
                this.m_hasPopulate = true;
            }
            UpdateUI();
        }

        /// <summary>
        /// Returns false with a message when nothing is checked. Otherwise it may ask about
        /// obsolete tips, then records the next page, the BOM and the selected items, and rebuilds
        /// the export details.
        /// </summary>
        private bool ValidateStep()
        {
            bool bValidPage = true;
            List<ItemInfo> selectedItems = m_treeDriver.SelectedItems;
            if (selectedItems.Count == 0)
            {
                Library.ShowMessage(Resource.Message_ExportItemSelectNodeItem, Resource.ExportSpecifyItems_OPENDIALOG_TITLE);
                return false;
            }

            //Avoid check restrict if doing BOM export
            //Only check the selected items
            if (!m_exportDataModel.BomExport && m_exportDataModel.ItemExportRestrictState.Setting)
            {
                // Only the checked items are passed, so an obsolete tip outside the selection
                // never raises the dialog.
                bValidPage = CheckLatestObsolete(selectedItems);
            }

            // These writes run even when the obsolete check returned false, so the model always
            // reflects the current selection.
            m_wizard.SetNextPage(Resource.ExportSpecifyFileStep);
            m_exportDataModel.BOM = m_treeDriver.VirtualRootBom;
            m_exportDataModel.ItemsListExported = selectedItems;
            RefreshItemExportDetailInfo();
            return bValidPage;
        }
       
        /// <summary>
        /// Back is always disabled on this page. Next is enabled here regardless of the load, which
        /// is why OnNextButtonPressed checks m_isDataLoaded on its own.
        /// </summary>
        private void UpdateUI()
        {
            m_wizard.BackButtonStyle.Visible = true;
            m_wizard.BackButtonStyle.Enabled = false;

            m_wizard.NextButtonStyle.Visible = true;
            m_wizard.NextButtonStyle.Enabled = true;
            m_wizard.NextButtonStyle.Text = Resource.Button_Next;

            m_wizard.CancelButtonStyle.Visible = true;
        }

        /// <summary>
        /// Makes every column read-only while keeping it focusable, movable, sizable, sortable and
        /// available in the customization form.
        /// </summary>
        private void ConfigTreeListColumnOptions()
        {
            foreach (TreeListColumn tc in m_exportSpecifyItemsTreeList.Columns)
            {
                tc.OptionsColumn.AllowEdit = false;
                tc.OptionsColumn.AllowFocus = true;
                tc.OptionsColumn.AllowMove = true;
                tc.OptionsColumn.AllowMoveToCustomizationForm = true;
                tc.OptionsColumn.AllowSize = true;
                tc.OptionsColumn.AllowSort = true;
                tc.OptionsColumn.ShowInCustomizationForm = true;
            }
        }

        /// <summary>
        /// Picks the select image from the node status: unchecked 0, checked 1, half checked 2.
        /// Both disabled and a missing status use 3.
        /// </summary>
        private void m_exportSpecifyItemsTreeList_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            if (e.Node != null)
            {
                exportCheckStatus? eStatus = GetNodeStatus(e.Node, statusFieldName);

                if (eStatus == exportCheckStatus.UNCHECK)
                    e.NodeImageIndex = 0;
                else if (eStatus == exportCheckStatus.CHECKED)
                    e.NodeImageIndex = 1;
                else if (eStatus == exportCheckStatus.HALFCHECKED)
                    e.NodeImageIndex = 2;
                else
                    e.NodeImageIndex = 3;
            }        
        }

        /// <summary>
        /// Uses the same status-to-index mapping as the select image, so both images always agree.
        /// </summary>
        private void m_exportSpecifyItemsTreeList_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            // Use overlay image for DISABLED status
            if (e.Node != null)
            {
                exportCheckStatus? eStatus = GetNodeStatus(e.Node, statusFieldName);

                if (eStatus == exportCheckStatus.UNCHECK)
                    e.NodeImageIndex = 0;
                else if (eStatus == exportCheckStatus.CHECKED)
                    e.NodeImageIndex = 1;
                else if (eStatus == exportCheckStatus.HALFCHECKED)
                    e.NodeImageIndex = 2;
                else
                    e.NodeImageIndex = 3;
            }        
        }

        /// <summary>
        /// Only a left click on a node image toggles anything; clicks on the text or elsewhere
        /// leave the checks unchanged.
        /// </summary>
        private void m_exportSpecifyItemsTreeList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeList tree = sender as TreeList;
                TreeListHitInfo hInfo = m_exportSpecifyItemsTreeList.CalcHitInfo(new Point(e.X, e.Y));

                if (hInfo.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Image)
                {
                    // Records the status before toggling, so nodes that still share the old status
                    // can be matched during the walk.
                    checkHitNode = GetNodeStatus(hInfo.Node);
                    // Batches repainting and sorting until every matching node has been toggled.
                    m_exportSpecifyItemsTreeList.BeginUpdate();
                    m_exportSpecifyItemsTreeList.BeginSort();

                    // A top-level node is toggled when its item index equals the clicked node's.
                    // Clicking a root therefore toggles it and any other root that holds the same
                    // item.
                    foreach (TreeListNode tNode in tree.Nodes)
                    {
                        // Select root node
                        BOMItemInfo exportroot = tNode.Tag as BOMItemInfo;
                        BOMItemInfo treeroot = hInfo.Node.Tag as BOMItemInfo;
                        if (exportroot.ItemIndex == treeroot.ItemIndex)
                            SetCheckedNode(tNode);

                        // check if it's child node is selected
                        SetAllCheckedNodes(tNode, hInfo);
                    }

                    m_exportSpecifyItemsTreeList.EndSort();
                    m_exportSpecifyItemsTreeList.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Depth-first walk that toggles every descendant that still has the clicked node's old
        /// status and the same export id, so repeated occurrences of one item change together, the
        /// clicked node included. When the clicked node is a root, its ParentNode is null and the
        /// walk does nothing, so only the roots are toggled.
        /// </summary>
        private void SetAllCheckedNodes(TreeListNode node, TreeListHitInfo hInfo)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                BOMItemInfo child = node.Nodes[i].Tag as Objects.BOMItemInfo;
                BOMItemInfo exportroot = hInfo.Node.Tag as BOMItemInfo;
                if (hInfo.Node.ParentNode != null && node.Nodes[i].ParentNode != null)
                {
                    exportCheckStatus childEStatus = GetNodeStatus(node.Nodes[i]);
                    if (checkHitNode == childEStatus)
                    {
                        if (child.GetServerState().ExportId == exportroot.GetServerState().ExportId)
                        {
                            SetCheckedNode(node.Nodes[i]);
                        }
                    }
                    SetAllCheckedNodes(node.Nodes[i], hInfo);
                }
            }
        }

        /// <summary>
        /// Casts the status directly, so it needs the node to carry a status value. The overload
        /// below returns null instead of casting a missing value.
        /// </summary>
        private exportCheckStatus GetNodeStatus(TreeListNode node)
        {
            return (exportCheckStatus)node.GetValue(statusFieldName);
        }

        /// <summary>
        /// Returns null when the named column has no value for the node, which lets the image and
        /// style handlers fall through to their defaults.
        /// </summary>
        private exportCheckStatus? GetNodeStatus(TreeListNode node, string column)
        {
            object value = node.GetValue(column);
            if(null== value)
                return null;

            return (exportCheckStatus)value;
        }

        /// <summary>
        /// Toggles a single node. Disabled nodes are left as they are. Unchecked becomes checked,
        /// while checked and half checked both become unchecked. Example: clicking a half-checked
        /// node unchecks it and every non-disabled descendant. Afterwards the children and the
        /// parents are updated, and each change is reported to the tree driver's BOM.
        /// </summary>
        private void SetCheckedNode(TreeListNode node)
        {
            exportCheckStatus eStatus = GetNodeStatus(node);
            if (eStatus == exportCheckStatus.DISABLE)
                return;

            if (eStatus == exportCheckStatus.UNCHECK)
                eStatus = exportCheckStatus.CHECKED;
            else if (eStatus == exportCheckStatus.CHECKED || eStatus == exportCheckStatus.HALFCHECKED)
                eStatus = exportCheckStatus.UNCHECK;

            if((exportCheckStatus)node[statusFieldName] != exportCheckStatus.DISABLE)
            {
                node[statusFieldName] = eStatus;
                node[changeStatusFieldName] = exportChangeStatus.CHANGEDBYPARENT;
            }

            // if check a node, then must check all of its children, and set its parents half checked
            if (eStatus == exportCheckStatus.CHECKED || eStatus == exportCheckStatus.UNCHECK)
                SetCheckedChildNodes(node, eStatus);

            // Maintain the bom
            m_treeDriver.changeBomStatus(node);

            // The ancestors are recomputed last, after the whole subtree has its new status.
            SetCheckedParentNodes(node, eStatus);
        }

        /// <summary>
        /// Recursively copies the new status to every non-disabled descendant. When checking, a
        /// disabled child marks its parent half checked. Example: A has children B (enabled) and C
        /// (disabled); checking A checks B and leaves A half checked. The recursion also descends
        /// beneath disabled children.
        /// </summary>
        private void SetCheckedChildNodes(TreeListNode node, exportCheckStatus check)
        {
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                // Try to Check all children
                if ((exportCheckStatus)(node.Nodes[i][statusFieldName]) != exportCheckStatus.DISABLE)
                {
                    node.Nodes[i][statusFieldName] = check;
                    node.Nodes[i][changeStatusFieldName] = exportChangeStatus.CHANGEDBYPARENT;
                }
                else
                {
                    // Half check parent if handicapped
                    if (check == exportCheckStatus.CHECKED)
                    {
                        // Sets the parent, not the disabled child, because a parent cannot be
                        // fully checked while one of its children cannot be.
                        node.SetValue(statusFieldName, exportCheckStatus.HALFCHECKED);
                        node.Nodes[i][changeStatusFieldName] = exportChangeStatus.CHANGEDBYPARENT;
                    }
                }
                
                // Maintain the bom
                m_treeDriver.changeBomStatus(node.Nodes[i]);
                // Every child is reported to the driver before its own subtree is processed.
                SetCheckedChildNodes(node.Nodes[i], check);
            }
        }

        /// <summary>
        /// Walks up to the root, recomputing each ancestor from its direct children.
        /// </summary>
        private void SetCheckedParentNodes(TreeListNode node, exportCheckStatus check)
        {
            if (node.ParentNode != null)
            {
                // Counts the siblings, the node included, that are checked or half checked.
                int UsedChildNumber = 0;
                foreach (TreeListNode child in node.ParentNode.Nodes)
                    if ((exportCheckStatus)child[statusFieldName] == exportCheckStatus.CHECKED 
                        || (exportCheckStatus)child[statusFieldName] == exportCheckStatus.HALFCHECKED)
                            UsedChildNumber++;

                // The parent becomes checked only when every child is counted. Example: with 3
                // children of which 2 are checked, the parent becomes half checked. Any other
                // count, zero included, also gives half checked, and a disabled parent is never
                // changed.
                if (UsedChildNumber == node.ParentNode.Nodes.Count && (exportCheckStatus)(node.ParentNode[statusFieldName]) != exportCheckStatus.DISABLE)
                {
                    node.ParentNode[statusFieldName] = exportCheckStatus.CHECKED;
                    node.ParentNode[changeStatusFieldName] = exportChangeStatus.CHANGEDBYPARENT;
                }
                else if ((exportCheckStatus)(node.ParentNode[statusFieldName]) != exportCheckStatus.DISABLE)
                {
                    node.ParentNode[statusFieldName] = exportCheckStatus.HALFCHECKED;
                    node.ParentNode[changeStatusFieldName] = exportChangeStatus.CHANGEDBYPARENT;
                }

                // Maintain the bom
                m_treeDriver.changeBomStatus(node.ParentNode);

                // Recursion stops at the root because the root's ParentNode is null.
                SetCheckedParentNodes(node.ParentNode, check);
            }
        }

        /// <summary>
        /// Greys out disabled rows, using a lighter color when the row has focus.
        /// </summary>
        private void m_exportSpecifyItemsTreeList_GetCustomNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            exportCheckStatus? eStatus = GetNodeStatus(e.Node, statusFieldName);
            if (eStatus == exportCheckStatus.DISABLE)
            {
                if (e.Node.Focused)
                    e.Appearance.ForeColor = SystemColors.ControlLight;
                else
                    e.Appearance.ForeColor = System.Drawing.Color.LightSlateGray;
            }

            // While restrict state is on, a row whose item is neither consumable nor obsolete is
            // drawn in red, replacing any grey set above.
            if(m_exportRestrictStateCheckBox.Checked)
            {
                BOMItemInfo bomItem = e.Node.Tag as BOMItemInfo;
                if (bomItem != null)
                {
                    ItemInfo item = m_exportDataModel.ItemsList[bomItem.ItemIndex];
                    if (!item.Consumable && !item.Obsolete)
                    {
                        e.Appearance.ForeColor = SkinUtils.ThemeState.vRedText;
                    }
                }
            }
        }

        /// <summary>
        /// Builds an error tooltip for top-level rows only. The tooltip is set only when at least
        /// one reason line follows the header, so rows without problems get no tooltip.
        /// </summary>
        void ToolTipController_AddCustomToolTip(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if ((e.SelectedControl as TreeList) != null)
            {
                TreeList tree = e.SelectedControl as TreeList;
                TreeListHitInfo hitInfo = tree.CalcHitInfo(e.ControlMousePosition);

                if (hitInfo != null)
                {
                    if (hitInfo.Node != null && hitInfo.Node.ParentNode == null)
                    {
                        //Add error message header.
                        string strErrMessage = Resource.Export_Error_Header;
                        bool addContent = false;

                        // Cloaked children are reported whatever the restrict check box says.
                        if (hitInfo.Node.Tag is BOMItemInfo && (hitInfo.Node.Tag as BOMItemInfo).RestrictionStatus == RestrictionStatus.CloakedChildren)
                        {
                            addContent = true;
                            strErrMessage += "\n";
                            strErrMessage += Resource.Export_Error_CloakedObjects;
                        }

                        // The restricted-state line is added only while the restrict check box is
                        // checked.
                        if (hitInfo.Node.Tag is BOMItemInfo && (hitInfo.Node.Tag as BOMItemInfo).TreeContainsRestrictedState && m_exportRestrictStateCheckBox.Checked)
                        {
                            addContent = true;
                            strErrMessage += "\n";
                            strErrMessage += Resource.Export_Error_InvalidState;
                        }

                        if (addContent)
                            e.Info = new ToolTipControlInfo(new TreeListCellToolTipInfo(hitInfo.Node, hitInfo.Column, "Text"), strErrMessage);

                    }
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread. It fetches only when the model has no cached BOM or item list,
        /// and otherwise hands the cached ones to the tree driver. The restrict check box clears
        /// both caches to force a new fetch.
        /// </summary>
        private void GetData(List<long> exportItems)
        {
            try
            {
                // this method could be fired up when you click finish button at Specify File page ,populate node again
                if (m_exportDataModel.BOM == null || m_exportDataModel.ItemsList == null)
                {
                    PkgItemsAndBOM oPkgItemsAndBom = null;
                    if (m_exportDataModel.BomExport)
                    {
                        // A tip BOM export fetches every selected id. A multi-level export passes
                        // only the first id, together with the export date and time.
                        if( m_exportDataModel.BomExportTip ) // tip export
                        {
                            oPkgItemsAndBom = ERP.GetItemsAndBOMsFromItemIds(exportItems, Autodesk.Connectivity.WebServices.BOMTyp.kTipBOMType);
                        }
                        else // mulit-level export
                        {
                            oPkgItemsAndBom = ERP.GetItemAndBOMFromItemId(exportItems[0], Autodesk.Connectivity.WebServices.BOMTyp.kBOMViewsType, m_exportDataModel.BomExportDateTime);
                        }
                    }
                    else
                    {
                        // An item export uses the tip BOM type unless restrict state is on, in
                        // which case it uses the BOM views type.
                        var type = Autodesk.Connectivity.WebServices.BOMTyp.kTipBOMType;

                        if (m_exportDataModel.ItemExportRestrictState.Setting)
                            type = Autodesk.Connectivity.WebServices.BOMTyp.kBOMViewsType;

                        oPkgItemsAndBom = ERP.GetItemsAndBOMsFromItemIds(exportItems, type);
                    }
                    // The driver and the model receive the same BOM and item list, so the tree and
                    // the later pages work from one result.
                    m_treeDriver.VirtualRootBom = oPkgItemsAndBom.BOMItemInfo;
                    m_exportDataModel.BOM = oPkgItemsAndBom.BOMItemInfo;

                    m_treeDriver.ItemInfoCollection = oPkgItemsAndBom.ItemInfos;
                    m_exportDataModel.ItemsList = oPkgItemsAndBom.ItemInfos;
                }
                else
                {
                    // Reuses the model's data, for example when this page is shown again after the
                    // next page.
                    m_treeDriver.VirtualRootBom = m_exportDataModel.BOM;
                    m_treeDriver.ItemInfoCollection = m_exportDataModel.ItemsList;     
                }
            }
            catch (System.Exception e)
            {
                // On failure the user can retry or cancel.
                string strMessage = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetMessage(e);
                string strTitle = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetTitle(e);
                DialogResult dr = Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(
                    strMessage, strTitle,
                    Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.RetryCancel);

                if (dr == DialogResult.Retry)
                {
                    // Retry runs on the UI thread and starts a new load before this call returns.
                    // The new handle replaces m_pendingLoad, so this failed load's FinishGetData
                    // leaves the restrict check box alone.
                    Invoke(new MethodInvoker(delegate
                    {
                        m_hasPopulate = false;
                        ShowStep();
                    }));
                }
                else
                {
                    // Cancel leaves the page showing an error and blocks Next.
                    SetWaitMessage(Resource.Message_Export_GetDataError);
                    m_wizard.NextButtonStyle.Enabled = false;
                }
            }
        }

        private delegate void SetWaitMsgDelegate(string msg);
        /// <summary>
        /// Marshals to the UI thread when called from the load thread, then sets the wait label
        /// text.
        /// </summary>
        private void SetWaitMessage(string msg)
        {
            //cross thread opertation exception when start up vault quickly			
            if (this.InvokeRequired)
            {
                Invoke(new SetWaitMsgDelegate(this.SetWaitMessage), new object[] { msg });
                return;
            }
            m_lblWaitMessage.Text = msg;
        }

        /// <summary>
        /// Completion callback for GetData; it re-invokes itself on the UI thread before touching
        /// any control.
        /// </summary>
        private void FinishGetData(IAsyncResult result)
        {
            //cross thread opertation exception when start up vault quickly			
            if (this.InvokeRequired)
            {
                Invoke(new AsyncCallback(FinishGetData), new object[] { result });
                return;
            }

            // Only the latest load re-enables the restrict check box; a superseded or retried load
            // does not.
            if (result == m_pendingLoad)
                m_exportRestrictStateCheckBox.Enabled = true;

            // A null item list means the load failed, so the tree is not built.
            if (m_exportDataModel.ItemsList != null)
            {
                // An empty result leaves the wait label showing the no-data message and keeps Next
                // disabled; m_isDataLoaded stays false.
                if (m_exportDataModel.ItemsList.Count == 0)
                {
                    m_lblWaitMessage.Text = Resource.Message_NoDataInfo;
                    m_wizard.NextButtonStyle.Enabled = false;
                }
                else
                {
                    m_lblWaitMessage.Visible = false;
                    m_wizard.NextButtonStyle.Enabled = true;
                    m_isDataLoaded = true;
                }
                // Builds the nodes from the driver's BOM and items, passing the restrict setting.
                m_treeDriver.InitializeTree(m_exportSpecifyItemsTreeList, m_exportRestrictStateCheckBox.Checked);

                // Runs after the tree is built because it inspects the root rows.
                SetNextButtonState();
            }
            PerformanceLoggingUtil.LogPerformanceMessage("ExportSpecifyItemsStep_FinishGetData_Finish");
        }

        /// <summary>
        /// Returns false when no user-defined properties exist at all. Otherwise it returns true
        /// only if at least one export detail entry has any user-defined property, so it must run
        /// after the detail list has been rebuilt.
        /// </summary>
        private bool IsUDPExisting()
        {
            bool UDPDefined = false;
            IList<PropertyDefinition> udpList = PSEnumNames.UserDefinedProperties;
            if (udpList != null && udpList.Count > 0)
                UDPDefined = true;
            else
                return UDPDefined;

            #region UDP existing check
            UDPDefined = false;
            foreach (ItemExportDetailInfo itemExportList in m_exportDataModel.ItemExpDetList)
            {
                if (itemExportList.AllUDPs.Any())
                {
                    UDPDefined = true;
                    break;
                }
            }
            #endregion
            return UDPDefined;
        }

        /// <summary>
        /// Depth-first walk below the given BOM node that adds one detail entry for each child that
        /// succeeded; the node passed in is not added itself.
        /// </summary>
        private void GetExportDetailInfo(BOMItemInfo root)
        {
            foreach (BOMItemInfo bomItem in root.BOM)
            {
                if (bomItem.Succeed)
                {
                    ItemInfo item = m_exportDataModel.ItemsList[bomItem.ItemIndex];
                    ItemExportDetailInfo itemExportDet = new ItemExportDetailInfo(item, bomItem);
                    m_exportDataModel.ItemExpDetList.Add(itemExportDet);
                }

                // Failed entries add nothing, but their children are still visited.
                GetExportDetailInfo(bomItem);
            }
        }

        /// <summary>
        /// True when SetNextButtonState disabled Next because every root was disabled; only then
        /// may it enable Next again.
        /// </summary>
        private bool m_bNextButtonStateControlledByRootRows;
        /// <summary>
        /// Set only when a load returns a non-empty item list; until then Next is refused.
        /// </summary>
        private bool m_isDataLoaded;

        /// <summary>
        /// Lists every selected item whose tip is obsolete. With none it returns true without
        /// showing a dialog; otherwise it returns true only when the dialog result is Yes.
        /// </summary>
        private bool CheckLatestObsolete(List<Objects.ItemInfo> selectedItems)
        {
            ArrayList restrictCauses = new ArrayList();
            foreach (Objects.ItemInfo item in selectedItems)
            {
                if (item.TipObsolete)
                {
                    restrictCauses.Add(new Explorer.Framework.RestrictionsDialog.RestrictionReasonPair(String.Format(Resource.Item_Restriction_Affected_Object, item.Number), Resource.Item_Latest_Obsolete_Restriction_Content));
                }
            }

            if (restrictCauses.Count > 0)
            {
                using (Explorer.Framework.RestrictionsDialog rDlg = new Explorer.Framework.RestrictionsDialog(restrictCauses))
                {
                    rDlg.ItemsDisplay = restrictCauses.Count > 0;
                    rDlg.SetMessagesExplicit(Resource.Item_Latest_Obsolete_Restriction_Title,
                        Resource.Item_Latest_Obsolete_Restriction_Info,
                        Resource.Item_Latest_Obsolete_Restriction_Question,
                        Resource.Item_Latest_Obsolete_Restriction_List_Text);
                    rDlg.Type = Explorer.Framework.RestrictionsDialog.DialogType.YesNoWarning;
                    rDlg.Buttons = Explorer.Framework.RestrictionsDialog.ButtonConfiguration.NoCancel;

                    return rDlg.ShowDialog() == DialogResult.Yes;
                }
            }
            return true;
        }

        /// <summary>
        /// Clears and rebuilds the details from the whole BOM, not only the checked items, then
        /// sets the user-defined property flag. The flag must come after the rebuild because it
        /// reads the new list.
        /// </summary>
        private void RefreshItemExportDetailInfo()
        {
            m_exportDataModel.ItemExpDetList.Clear();
            GetExportDetailInfo(m_exportDataModel.BOM);
            m_exportDataModel.IsUDPExisting = IsUDPExisting();
        }

        /// <summary>
        /// Refuses to advance until data has loaded, because UpdateUI may have enabled Next
        /// earlier.
        /// </summary>
        public bool OnNextButtonPressed(ThemedWizardDialog workFlow)
        {
            if (!m_isDataLoaded)
                return false;
            m_justCreatedPage = false;
            return ValidateStep();
        }

        /// <summary>
        /// Always allows going back; after this, Layout events reapply the button states.
        /// </summary>
        public bool OnBackButtonPressed(ThemedWizardDialog workFlow)
        {
            m_justCreatedPage = false;
            return true;
        }

        /// <summary>
        /// When the right click lands on an empty area of a tree with visible columns, the menu
        /// item at index 2 is removed.
        /// </summary>
        private void m_exportSpecifyItemsTreeList_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (m_exportSpecifyItemsTreeList.VisibleColumns.Count > 0)
            {
                TreeListHitInfo hitInfo = m_exportSpecifyItemsTreeList.CalcHitInfo(e.Point);
                if (hitInfo.HitInfoType == HitInfoType.Empty)
                {
                    e.Menu.Items.RemoveAt(2);
                }
            }
        }
        /// <summary>
        /// Ignored until a load has started, so the initial assignment in the Load handler does not
        /// trigger a reload.
        /// </summary>
        private void m_exportRestrictStateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_hasPopulate)
            {
                // clear data
                m_exportDataModel.ItemExportRestrictState.Setting = m_exportRestrictStateCheckBox.Checked;
                // Clears every cached result in the model and the driver, so GetData fetches again
                // with the BOM type that matches the new setting.
                m_exportSpecifyItemsTreeList.ClearNodes();
                m_exportDataModel.BOM = null;
                m_exportDataModel.ItemsList = null;
                m_exportDataModel.ItemsListExported = null;
                m_exportDataModel.ItemExpDetList = new List<ItemExportDetailInfo>();
                m_exportDataModel.IsUDPExisting = false;
                m_treeDriver.ItemInfoCollection = null;
                m_treeDriver.VirtualRootBom = null;

                // Resetting the flag lets ShowStep start a new load.
                m_hasPopulate = false;
                ShowStep();
            }
        }

        /// <summary>
        /// While Next is enabled, it is disabled and flagged when every root row is disabled, or
        /// when there are no roots at all. While Next is disabled, it is re-enabled only if this
        /// method disabled it and some root is no longer disabled. A root with no status value
        /// counts as not disabled.
        /// </summary>
        private void SetNextButtonState()
        {
            if (m_wizard.NextButtonStyle.Enabled) //only do when next button is enabled
            {
                bool allRootsAreDisabled = true;
                foreach (TreeListNode childNode in m_exportSpecifyItemsTreeList.Nodes)
                {
                    exportCheckStatus? eStatus = GetNodeStatus(childNode, "status");
                    if (eStatus != exportCheckStatus.DISABLE)
                    {
                        allRootsAreDisabled = false;
                        break;
                    }
                }
                if (allRootsAreDisabled)
                {
                    m_wizard.NextButtonStyle.Enabled = false;
                    m_bNextButtonStateControlledByRootRows = true;
                }
            }

            else if (m_bNextButtonStateControlledByRootRows)
            {
                // Any root that is not disabled restores Next and clears the flag.
                foreach (TreeListNode childNode in m_exportSpecifyItemsTreeList.Nodes)
                {
                    exportCheckStatus? eStatus = GetNodeStatus(childNode, "status");
                    if (eStatus != exportCheckStatus.DISABLE)
                    {
                        m_wizard.NextButtonStyle.Enabled = true;
                        m_bNextButtonStateControlledByRootRows = false;
                        break;
                    }
                }
            }
        }
    }
}
