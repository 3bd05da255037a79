using System;
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using DevExpress.XtraTab;
using Connectivity.Explorer.Document;
using DWFMerger;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Explorer.Item
{
    partial class ItemPreviewTabControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private XtraTabPage m_BomPage;
        private XtraTabPage m_WhereUsedPage;
        private XtraTabControl m_tabControl;
        private XtraTabPage m_RevHistoryPage;
        private ItemRevHistoryControl m_ItemRevHistoryCtrl;
        private ItemDataMgr m_itemDataMgr;
        private BomDiffNavigator m_bomDiffNavigator;
        private System.ComponentModel.Container components = null;
        private const string BOM_VIEW = "Bom View";
        private const string ACTIVE_TAB = "Active Tab";
        private XtraTabPage m_CoWhereUsedPage;
        private ItemCoWhereUsedControl m_itemCoWhereUsedControl;
        private XtraTabPage m_ViewPage;
        private FileAttachmentAndViewMarkupControl m_fileAttachmentAndViewMarkupControl;
        private ItemRevWhereUsedControl m_ItemRevWhereUsedCtrl;
        private ItemRevBomControl m_ItemRevBomCtrl;
        private XtraTabPage m_GeneralPage;
        private XtraExplorerDialog m_parentDialog;
        private PopupMessageBarThemed m_popupMsgControl;
        private bool m_viewTabFileCloaked;
        private List<CommandExtensionItemTabPageControl> m_extensionTabControls;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private GeneralControl m_GeneralControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private bool m_viewUpdated;
        private const string SERVICE_NAME = "Item Preview";

        #region Private members
        private ComponentMode m_mode = ComponentMode.PREVIEW_MODE;
        private long m_primaryFileVersionID = -1;

        #endregion

        #region Event
        /// <summary>
        /// Tab selection event, used to distinguish which component in scrap tab will be focused
        /// </summary>
        public event TabSelectionEventHandler TabSelection;

        #endregion Event

        #region Constants
        #endregion Constants


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (this.Form == Common.CommonApp.Instance?.MainForm)
            {
                WinFormsTheme.Instance.OnApplyTheme -= new System.EventHandler(this.SetTheme);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemPreviewTabControl));
            this.m_tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.m_GeneralPage = new DevExpress.XtraTab.XtraTabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_GeneralControl = new Connectivity.Explorer.Item.GeneralControl();
            this.m_RevHistoryPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_ItemRevHistoryCtrl = new Connectivity.Explorer.Item.ItemRevHistoryControl();
            this.m_BomPage = new DevExpress.XtraTab.XtraTabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.m_ItemRevBomCtrl = new Connectivity.Explorer.Item.ItemRevBomControl();
            this.m_bomDiffNavigator = new Connectivity.Explorer.Item.BomDiffNavigator();
            this.m_WhereUsedPage = new DevExpress.XtraTab.XtraTabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.m_ItemRevWhereUsedCtrl = new Connectivity.Explorer.Item.ItemRevWhereUsedControl();
            this.m_CoWhereUsedPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_itemCoWhereUsedControl = new Connectivity.Explorer.Item.ItemCoWhereUsedControl();
            this.m_ViewPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_fileAttachmentAndViewMarkupControl = new Connectivity.Explorer.Document.FileAttachmentAndViewMarkupControl();
            this.m_tabControl.SuspendLayout();
            this.m_GeneralPage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.m_RevHistoryPage.SuspendLayout();
            this.m_BomPage.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.m_WhereUsedPage.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.m_CoWhereUsedPage.SuspendLayout();
            this.m_ViewPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            this.m_tabControl.TabPages.Add(this.m_GeneralPage);
            this.m_tabControl.TabPages.Add(this.m_RevHistoryPage);
            this.m_tabControl.TabPages.Add(this.m_BomPage);
            this.m_tabControl.TabPages.Add(this.m_WhereUsedPage);
            this.m_tabControl.TabPages.Add(this.m_CoWhereUsedPage);
            this.m_tabControl.TabPages.Add(this.m_ViewPage);
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedTabPageIndex = 0;
            // 
            // m_GeneralPage
            // 
            resources.ApplyResources(this.m_GeneralPage, "m_GeneralPage");
            this.m_GeneralPage.Controls.Add(this.tableLayoutPanel1);
            this.m_GeneralPage.Name = "m_GeneralPage";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_GeneralControl, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_GeneralControl
            // 
            resources.ApplyResources(this.m_GeneralControl, "m_GeneralControl");
            this.m_GeneralControl.ExplorerDataModel = null;
            this.m_GeneralControl.Name = "m_GeneralControl";
            // 
            // m_RevHistoryPage
            // 
            this.m_RevHistoryPage.Controls.Add(this.m_ItemRevHistoryCtrl);
            resources.ApplyResources(this.m_RevHistoryPage, "m_RevHistoryPage");
            this.m_RevHistoryPage.Name = "m_RevHistoryPage";
            // 
            // m_ItemRevHistoryCtrl
            // 
            resources.ApplyResources(this.m_ItemRevHistoryCtrl, "m_ItemRevHistoryCtrl");
            this.m_ItemRevHistoryCtrl.ExplorerDataModel = null;
            this.m_ItemRevHistoryCtrl.Name = "m_ItemRevHistoryCtrl";
            // 
            // m_BomPage
            // 
            resources.ApplyResources(this.m_BomPage, "m_BomPage");
            this.m_BomPage.Controls.Add(this.tableLayoutPanel4);
            this.m_BomPage.Name = "m_BomPage";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.m_ItemRevBomCtrl, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.m_bomDiffNavigator, 0, 1);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // m_ItemRevBomCtrl
            // 
            resources.ApplyResources(this.m_ItemRevBomCtrl, "m_ItemRevBomCtrl");
            this.m_ItemRevBomCtrl.CompareMode = false;
            this.m_ItemRevBomCtrl.Context = null;
            this.m_ItemRevBomCtrl.ContextMenuProvider = null;
            this.m_ItemRevBomCtrl.CurrentlySelectedBOMDate = new System.DateTime(((long)(0)));
            this.m_ItemRevBomCtrl.CurrentlySelectedBOMType = Connectivity.Services.Item.BOMLinkAndRevisions.BOMType.SpecificEffectivityType;
            this.m_ItemRevBomCtrl.DisplayStatus = false;
            this.m_ItemRevBomCtrl.EditError = false;
            this.m_ItemRevBomCtrl.ExplorerDataModel = null;
            this.m_ItemRevBomCtrl.IsDirty = false;
            this.m_ItemRevBomCtrl.IsReordered = false;
            this.m_ItemRevBomCtrl.IsRestoredOrder = false;
            this.m_ItemRevBomCtrl.Name = "m_ItemRevBomCtrl";
            this.m_ItemRevBomCtrl.Parent = null;
            this.m_ItemRevBomCtrl.TipBomDisplayed = true;
            // 
            // m_bomDiffNavigator
            // 
            resources.ApplyResources(this.m_bomDiffNavigator, "m_bomDiffNavigator");
            this.m_bomDiffNavigator.Name = "m_bomDiffNavigator";
            // 
            // m_WhereUsedPage
            // 
            this.m_WhereUsedPage.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.m_WhereUsedPage, "m_WhereUsedPage");
            this.m_WhereUsedPage.Name = "m_WhereUsedPage";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.m_ItemRevWhereUsedCtrl, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // m_ItemRevWhereUsedCtrl
            // 
            this.m_ItemRevWhereUsedCtrl.CurrentlySelectedDate = new System.DateTime(2006, 2, 16, 12, 23, 46, 546);
            this.m_ItemRevWhereUsedCtrl.CurrentlySelectedType = Connectivity.Services.Item.BOMLinkAndRevisions.BOMType.SpecificEffectivityType;
            resources.ApplyResources(this.m_ItemRevWhereUsedCtrl, "m_ItemRevWhereUsedCtrl");
            this.m_ItemRevWhereUsedCtrl.EnableContextMenu = true;
            this.m_ItemRevWhereUsedCtrl.ExplorerDataModel = null;
            this.m_ItemRevWhereUsedCtrl.Mode = Connectivity.Explorer.Item.ComponentMode.NotSet;
            this.m_ItemRevWhereUsedCtrl.Name = "m_ItemRevWhereUsedCtrl";
            // 
            // m_CoWhereUsedPage
            // 
            this.m_CoWhereUsedPage.Controls.Add(this.m_itemCoWhereUsedControl);
            resources.ApplyResources(this.m_CoWhereUsedPage, "m_CoWhereUsedPage");
            this.m_CoWhereUsedPage.Name = "m_CoWhereUsedPage";
            // 
            // m_itemCoWhereUsedControl
            // 
            resources.ApplyResources(this.m_itemCoWhereUsedControl, "m_itemCoWhereUsedControl");
            this.m_itemCoWhereUsedControl.Name = "m_itemCoWhereUsedControl";
            // 
            // m_ViewPage
            // 
            resources.ApplyResources(this.m_ViewPage, "m_ViewPage");
            this.m_ViewPage.Controls.Add(this.m_fileAttachmentAndViewMarkupControl);
            this.m_ViewPage.Name = "m_ViewPage";
            // 
            // m_fileAttachmentAndViewMarkupControl
            // 
            this.m_fileAttachmentAndViewMarkupControl.AssociatedFileIdList = null;
            resources.ApplyResources(this.m_fileAttachmentAndViewMarkupControl, "m_fileAttachmentAndViewMarkupControl");
            this.m_fileAttachmentAndViewMarkupControl.EnableCustomizedContextMenu = false;
            this.m_fileAttachmentAndViewMarkupControl.EnableExplorerObjectMenus = false;
            this.m_fileAttachmentAndViewMarkupControl.Name = "m_fileAttachmentAndViewMarkupControl";
            this.m_fileAttachmentAndViewMarkupControl.ObjectNumber = null;
            this.m_fileAttachmentAndViewMarkupControl.PropertyProvider = null;
            this.m_fileAttachmentAndViewMarkupControl.ServiceName = null;
            // 
            // ItemPreviewTabControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tabControl);
            this.Name = "ItemPreviewTabControl";
            this.Load += new System.EventHandler(this.ItemPreviewTabControl_Load);
            this.m_tabControl.ResumeLayout(false);
            this.m_GeneralPage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.m_RevHistoryPage.ResumeLayout(false);
            this.m_BomPage.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.m_WhereUsedPage.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.m_CoWhereUsedPage.ResumeLayout(false);
            this.m_ViewPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void SetTheme(Object sender, EventArgs e)
        {
            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeXtraTab(this.m_tabControl);
        }

        #region Event Handler(page selection, bom change, change order selection) for sub tab components

        /// <summary>
        /// Handler for the tab page selection; remembers the active tab and populates it
        /// </summary>
        private void m_tabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("ItemPreviewTabControl_SelectedTabIndexChanged_Start");
            string tabname = m_tabControl.SelectedTabPage.Name;
            if (this.m_mode == ComponentMode.PREVIEW_MODE)
            {
                AppPreferences.Set(BOM_VIEW, ACTIVE_TAB, tabname);
            }

            FireTabSelection();
            this.PopulateVisibleTab(m_tabControl.SelectedTabPage);
        }

        private void FireTabSelection()
        {
            XtraTabPage theTabPage = m_tabControl.SelectedTabPage;
            m_tabControl.SelectedTabPage.Focus();

            if (TabSelection != null)
            {
                TabSelectionEventArgs.TabSelectType selection;
                if (theTabPage == m_GeneralPage)
                {
                    selection = TabSelectionEventArgs.TabSelectType.GENERAL;
                }
                else if (theTabPage == m_RevHistoryPage)
                {
                    selection = TabSelectionEventArgs.TabSelectType.REVHISTORY;
                }
                else if (theTabPage == m_BomPage)
                {
                    selection = TabSelectionEventArgs.TabSelectType.BOMCTRL;
                }
                else if (theTabPage == m_WhereUsedPage)
                {
                    selection = TabSelectionEventArgs.TabSelectType.WHEREUSED;
                }
                else if (theTabPage == m_CoWhereUsedPage)
                {
                    selection = TabSelectionEventArgs.TabSelectType.CHANGEORDER;
                }
                else if (theTabPage == m_ViewPage)
                {
                    selection = TabSelectionEventArgs.TabSelectType.VIEW;
                }
                else { return; }

                TabSelection(this, new TabSelectionEventArgs(selection));
            }
        }

        /// <summary>
        /// To synchronize the selected revision of bom@tip and baseBom of navigator.
        /// </summary>
        private void m_itemRevBomCtrl_SelectedRevChanged(object sender, ItemRevBomControl.SelectedRevisionChangedEventArgs e)
        {
            // make Revision in Nav the Revision selected in BOM basically the Revision used when the BOM was created
            ItemRevision revision = m_itemDataMgr.GetItemRevisionByIterationID(e.BOMEffectiveRevision.ItemIterationId);
            m_bomDiffNavigator.BaseItemRevision = revision;
        }

        private void m_GeneralCtrl_SelectedRevChanged(object sender, System.EventArgs args)
        {
            if (this.FileCloaked())
            {
                this.ShowPopupMsgControl();
            }
        }

        #endregion 

        /// <summary>
        /// Callback Function for Perform UpdateView command 
        /// </summary>
        private void OnUpdateView(FileVersion fv)
        {
            if (fv == null)
            {
                return;
            }

            Connectivity.Explorer.Document.UpdateViewCommand.UpdateView(fv, null);
            m_viewUpdated = true;
        }

        public bool IsFileViewUpdated
        {
            get
            {
                return m_viewUpdated;
            }
        }

        #region IExplorerChild
        public Connectivity.Explorer.Framework.ExplorerForm Form { get; set; }
        #endregion


        /// <summary>
        /// Method for populating file version grid with file attachments
        /// </summary>
        /// <param name="allFileAssociationList">All files in system</param>
        /// <returns>Filename, bool(Pin) Dictionary</returns>
        private Dictionary<string, Dictionary<Connectivity.Services.Document.File, bool>> GetPinnedFilesByFileIds(List<FileAssociation> allFileAssociationList, List<FileVersion> allVersionsList)
        {
            Dictionary<string, Dictionary<Connectivity.Services.Document.File, bool>> filesInGroups = new Dictionary<string, Dictionary<Connectivity.Services.Document.File, bool>>();

            Dictionary<Connectivity.Services.Document.File, bool> fileVersionDictionaryWithPin = new Dictionary<Connectivity.Services.Document.File, bool>();

            string fileKey = "default";

            if (allFileAssociationList != null && allFileAssociationList.Count > 0 && allVersionsList != null && allVersionsList.Count > 0)
            {
                foreach (FileAssociation assc in allFileAssociationList)
                {
                    foreach (FileVersion version in allVersionsList)
                    {
                        if (assc.FileIterationID == version.Id)
                        {
                            FileVersionAndPin fileAndPin = new FileVersionAndPin(version, assc.IsPinned);
                            fileVersionDictionaryWithPin[fileAndPin.File.File] = fileAndPin.Pin;
                        }
                    }
                }
            }

            filesInGroups[fileKey] = fileVersionDictionaryWithPin;
            return filesInGroups;
        }

        private void SetupDWFWatermarkDelegate()
        {
            DWFUtils.WatermarkInfoDelegate = new DWFUtils.WatermarkDelegate(GetWMParametersByItemAndFileIds);
        }

        /// <summary>
        /// Get watermark parameters for the specifed entity id/class id
        /// </summary>
        /// <param name="fv">File version</param>
        /// <returns>WMParameters used to generate a watermark</returns>
        private WMParameters GetWMParametersByItemAndFileIds(FileVersion fv)
        {
            WMParameters wmparams;
            wmparams = new WMParameters();
            wmparams.m_waterMarkText = string.Empty;

            Wmark watermark = ItemServices.Instance.GetWatermarkByItemAndFileId(ConnectionManager.Instance.Connection, m_itemDataMgr.TargetItemIterationId, fv.Id);
            if (watermark != null)
            {
                if (watermark.Typ == WmarkType.Prop)
                {
                    //Convert the Value into text if WmarkType is Prop
                    ConvertWatermarkTextBaseOnProperty(ref watermark);
                }

                wmparams = DocumentProxyConverter.ConvertWatermark(watermark);
            }

            return wmparams;
        }

        /// <summary>
        /// Convert Watermark Text if Watermark type set to Property
        /// </summary>
        /// <param name="itemWaterMark">Item Watermark</param>
        private void ConvertWatermarkTextBaseOnProperty(ref Autodesk.Connectivity.WebServices.Wmark itemWaterMark)
        {
            if (itemWaterMark.EntClassIdArray != null && itemWaterMark.EntClassIdArray.Length == 1 &&
                                       itemWaterMark.PropDefIdArray != null && itemWaterMark.PropDefIdArray.Length == 1)
            {
                string Value = itemWaterMark.Text;
                PropertyDefinition propDef = Explorer.Foundation.FoundationRequestWrapper.GetPropertyDefinitionFromId(itemWaterMark.EntClassIdArray[0], itemWaterMark.PropDefIdArray[0]);

                if (propDef.SystemName == "Compliance" || propDef.SystemName == "Compliance(Ver)" ||
                    propDef.SystemName == "Compliance" || propDef.SystemName == "Compliance(Ver)")
                {
                    try
                    {
                        switch ((ComplianceEnum)Convert.ToInt32(Value))
                        {
                            case ComplianceEnum.Compliant:
                                Value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.Compliant;
                                break;
                            case ComplianceEnum.NonCompliantFormat:
                                Value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NonCompliantFormat;
                                break;
                            case ComplianceEnum.NonCompliantWriteBack:
                                Value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NonCompliantWriteBack;
                                break;
                            case ComplianceEnum.NonCompliantWriteBackAndFormat:
                                Value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NonCompliantWriteBackAndFormat;
                                break;
                            case ComplianceEnum.CompliancePending:
                                Value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.CompliancePending;
                                break;
                            case ComplianceEnum.ComplianceError:
                                Value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.ComplianceError;
                                break;
                            case ComplianceEnum.NotCalculated:
                                Value = Connectivity.Request.Document.Currency.PropertyValues.ComplianceStrings.NotCalculated;
                                break;
                            case ComplianceEnum.NonCompliant:
                                // Not used for display, but used for processing
                                break;
                            case ComplianceEnum.NonDMCompliant:
                                // Not used for display, but used for processing
                                break;
                            case ComplianceEnum.NonWriteBackAndDMCompliant:
                                // Not used for display, but used for processing
                                break;

                        }
                    }
                    catch
                    { }
                }
                itemWaterMark.Text = Value;
            }
        }

        private bool IsItemRevisionExist()
        {
            try
            {
                if (m_itemDataMgr.TargetItemIterationId < 1)
                {
                    return false;
                }
                ItemRevision revision = (ExplorerDataModel as ItemDataMgr).GetItemRevisionByIterationID(m_itemDataMgr.TargetItemIterationId);
                if (revision != null)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        #region XtraTabPage Event Handlers

        /// <summary>
        /// Synchronizes the user preferences (or addin defaults) for the various Grid Controls across the components
        /// in this tab controls which are coming in from ItemRevHistoryControl, ItemRevBomControl, ItemRevWhereUsedControl
        /// CoWhereUsedControl and FileAttachmentAndViewMarkupControl to the AppPrefernce settings to persist the latest states of the grids.
        /// Without this, the grid preferences will not persist outside of this tab control.
        /// </summary>
        public void SaveSyncPreferences()
        {
            ICustomizer custH = this.m_ItemRevHistoryCtrl.Customizer;
            if (custH != null)
            {
                custH.SyncGridStates();
            }
            ICustomizer custBOM = this.m_ItemRevBomCtrl.Customizer;
            if (custBOM != null)
            {
                custBOM.SyncGridStates();
            }
            ICustomizer custWhereUsed = this.m_ItemRevWhereUsedCtrl.Customizer;
            if (custWhereUsed != null)
            {
                custWhereUsed.SyncGridStates();
            }
            ICustomizer custCO = this.m_itemCoWhereUsedControl.Customizer;
            if (custCO != null)
            {
                custCO.SyncGridStates();
            }
            ICustomizer custFile = this.m_fileAttachmentAndViewMarkupControl.Customizer;
            if (custFile != null)
            {
                custFile.SyncGridStates();
            }
        }

        #endregion XtraTabPage Event Handlers

        #region Key Press Properties

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (this.m_tabControl.Focused || this.m_GeneralPage.Focused || this.m_RevHistoryPage.Focused || this.m_BomPage.Focused 
                    || this.m_WhereUsedPage.Focused || this.m_CoWhereUsedPage.Focused || this.m_ViewPage.Focused)
            {
                int noOfpages = m_tabControl.TabPages.Count;
                if (keyData == System.Windows.Forms.Keys.Right)
                {
                    if (m_tabControl.SelectedTabPageIndex < noOfpages - 1)
                    {
                        m_tabControl.SelectedTabPageIndex = m_tabControl.SelectedTabPageIndex + 1;
                    }
                    else
                    {
                        m_tabControl.SelectedTabPageIndex = 0;
                    }
                    return true;
                }
                else if (keyData == System.Windows.Forms.Keys.Left)
                {
                    if (m_tabControl.SelectedTabPageIndex == 0)
                    {
                        m_tabControl.SelectedTabPageIndex = noOfpages - 1;
                    }
                    else
                    {
                        m_tabControl.SelectedTabPageIndex = m_tabControl.SelectedTabPageIndex - 1;
                    }
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Expand Component-Tree feature

        public void SuppressDrawing()
        {
            this.m_ItemRevBomCtrl.SuppressDrawing();
        }

        public void ResumeDrawing(bool invalidate)
        {
            this.m_ItemRevBomCtrl.ResumeDrawing(invalidate);
        }
        #endregion

        #region DWFUtils

        /// <summary>
        /// Checks the fileVersion for any warnings(missing, cloaked, etc.)
        /// </summary>
        /// <param name="fileVersion">The file version to check.</param>
        /// <param name="bIsMessage">Output whether message should be displayed as message or tool tip.</param>
        /// <returns>Warning String if any exist, null otherwise</returns>
        public static string CheckItemForWarningDisplay(FileVersion fileVersion, out bool bIsMessage)
        {
            return DWFUtils.CheckFileForWarnings(fileVersion, out bIsMessage);
        }
        #endregion DWFUtils
    }
}
