namespace Connectivity.Explorer.Item
{
    #region usings

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Autodesk.Connectivity.WebServices;
    using static Autodesk.DataManagement.Client.Framework.Forms.Library;
    using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
    using Connectivity.Application.VaultBase;
    using Connectivity.Common;
    using Connectivity.Common.BatchPlot;
    using Connectivity.Common.Utils;
    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Document.ViewModel;
    using Connectivity.Explorer.Foundation;
    using Connectivity.Explorer.Framework;
    using Connectivity.Services.Document;
    using Connectivity.Services.Item;
    using Autodesk.DataManagement.Client.Framework.Forms.Services;
    using DevExpress.XtraEditors;
    using DevExpress.XtraTab;
    using Connectivity.Request.Document.Currency;
    using Connectivity.Request.Foundation.Currency;
    using static Connectivity.Services.Item.BOMLinkAndRevisions;

    #endregion usings

    public partial class ItemPreviewTabControl : XtraUserControl, IExplorerControl,IExplorerControlHelpContextProvider ,IExplorerChild
    {
        #region Constructor

        public ItemPreviewTabControl()
        {
            this.InitializeComponent();

            // This runs after InitializeComponent because it inserts or removes a page that the
            // designer has already added to the tab control.
            this.UpdateCOTabView();
            //Set parents in the child controls
            this.m_ItemRevBomCtrl.Parent = this;

            this.m_ItemRevBomCtrl.ShowDateControls = true;
            this.m_ItemRevBomCtrl.ShowItemRevSelectionControls = true;
     
            this.m_fileAttachmentAndViewMarkupControl.ServiceName = SERVICE_NAME;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The control shown for this explorer control
        /// </summary>
        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Refresh the tabControl to get latest BOM structure
        /// </summary>
        void IExplorerControl.Refresh()
        {
            // to get latest BOM, the tab control needs to be repopulated
            PopulateVisibleTab(this.m_tabControl.SelectedTabPage);
           
        }

        /// <summary>
        /// called when Item Preview is selected
        /// </summary>
        public void Activate(IExplorerObject activatedObject)
        {
            ItemRevisionExplorerObject itemRevExpObj = activatedObject as ItemRevisionExplorerObject;
            SetItemRevision(itemRevExpObj, true);
        }

        /// <summary>
        /// called when user selects someone else in the explorer form from inside the Item Preview
        /// like the "Used By" folder
        /// </summary>
        public void Deactivate()
        {
            // set the table to be empty, so there can be no interference with the ItemMasterControl's _itemDataMgr
            m_itemDataMgr = null;
            // The child controls are deactivated after the data manager reference is dropped, so
            // the next access to ExplorerDataModel gets the manager again from the view.
            m_ItemRevBomCtrl.Deactivate();
            m_ItemRevWhereUsedCtrl.Deactivate();
            m_fileAttachmentAndViewMarkupControl.Deactivate();
        }

        /// <summary>
        /// Retrieves the selection set for the preview
        /// </summary>
        public ExplorerSelectionSet SelectionSet
        {
            get
            {
                // This instance's visible tab, also where it is hosted outside the explorer form's
                // preview (the edit dialog).
                IExplorerControl control = this.VisibleControl as IExplorerControl;

                if (control == null)
                {
                    // The General tab and extension tabs provide no selection, so the item master
                    // view supplies it for them.
                    control = ExplorerApp.Application.ExplorerForm.ViewControl as ItemMasterControl;
                }

                return control != null ? control.SelectionSet : null;
            }
        }

        /// <summary>
        /// Retrieves the selection set for the preview
        /// </summary>
        public ISelectionProvider SelectionProvider
        {
            get
            {
                IExplorerControl control = this.VisibleControl as IExplorerControl;
                return control != null ? control.SelectionProvider : null;
            }
        }

        /// <summary>
        /// set the selection for the preview
        /// </summary>
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            // do nothing; to satisfy the interface
            if (callback != null)
                callback(false);
        }


        /// <summary>
        /// Get the Customizer for the visible tab
        /// </summary>
        public ICustomizer Customizer
        {
            get
            {
                XtraTabPage theTabPage = m_tabControl.SelectedTabPage;

                ICustomizer retCust = null;
                if (theTabPage == m_RevHistoryPage)
                {
                    retCust = m_ItemRevHistoryCtrl.Customizer;
                }
                if (theTabPage == m_BomPage)
                {
                    retCust = m_ItemRevBomCtrl.Customizer;
                }
                if (theTabPage == m_WhereUsedPage)
                {
                    retCust = m_ItemRevWhereUsedCtrl.Customizer;
                }
                if (theTabPage == m_CoWhereUsedPage)
                {
                    retCust = m_itemCoWhereUsedControl.Customizer;
                }
                if (theTabPage == m_ViewPage)
                {
                    retCust = m_fileAttachmentAndViewMarkupControl.Customizer;
                }
                return retCust;
            }
        }

        /// <summary>
        /// Get the command providers for the current context(childrenFilterCnt)
        /// </summary>
        public CommandProviderSet CommandProviders
        {
            get
            {
                XtraTabPage theTabPage = m_tabControl.SelectedTabPage;

                if (theTabPage == m_GeneralPage)
                {
                    return m_GeneralControl.DefaultProviderSet;
                }
                if (theTabPage == m_RevHistoryPage)
                {
                    return m_ItemRevHistoryCtrl.DefaultProviderSet;
                }
                if (theTabPage == m_BomPage)
                {
                    return m_ItemRevBomCtrl.DefaultProviderSet;
                }
                if (theTabPage == m_WhereUsedPage)
                {
                    return m_ItemRevWhereUsedCtrl.DefaultProviderSet;
                }
                if (theTabPage == m_CoWhereUsedPage)
                {
                    return m_itemCoWhereUsedControl.DefaultProviderSet;
                }
                if (theTabPage == m_ViewPage)
                {
                    return m_fileAttachmentAndViewMarkupControl.DefaultProviderSet;
                }
                return null;
            }
        }

        /// <summary>
        /// Retrieves the data model
        /// </summary>
        public IExplorerDataModel ExplorerDataModel
        {
            get
            {
                // If the main view does not provide an item data manager, a new empty one is used
                // so callers never receive null.
                if (m_itemDataMgr == null)
                {
                    IExplorerDataProvider dataProv = ExplorerApp.Application.ExplorerForm.ViewControl as IExplorerDataProvider;
                    m_itemDataMgr = (dataProv != null) ? dataProv.DataModel(typeof(ItemDataMgr)) as ItemDataMgr : null;

                    // if for some reason either the above fails, just create a new one. data will be reloaded anyway
                    if (m_itemDataMgr == null)
                        m_itemDataMgr = new ItemDataMgr();
                }
                return m_itemDataMgr;
            }
            set
            {
                // The cast throws when the value is not an ItemDataMgr, and then none of the child
                // controls are updated.
                m_itemDataMgr = (ItemDataMgr)value;
                m_GeneralControl.ExplorerDataModel = value;
                m_ItemRevHistoryCtrl.ExplorerDataModel = value;
                m_ItemRevBomCtrl.ExplorerDataModel = value;
                m_ItemRevWhereUsedCtrl.ExplorerDataModel = value;
                m_itemCoWhereUsedControl.ItemDataMgr = value as ItemDataMgr;
            }
        }

        public void SetItemRevision(ItemRevisionExplorerObject itemRevExpObj, bool refresh)
        {
            // The attachment grid is cleared first so the next SetFiles and Populate pass loads it
            // only once.
            this.Clear();
            ItemDataMgr dataMgr = ExplorerDataModel as ItemDataMgr;

            var currentTargetRev = dataMgr.GetTargetItemRevision(false);
            // The master is counted as changed when there is no current target yet, so the first
            // revision shown is always treated as a new master.
            bool itemMasterChanged = (currentTargetRev == null || (currentTargetRev.MasterId != itemRevExpObj.ItemRevision.MasterId));

            // Overrides for the earlier target are cleared before the new iteration id is set, so
            // none of them carry over to the new revision.
            dataMgr.ClearAllTargetOverrides();
            dataMgr.TargetItemIterationId = itemRevExpObj.ItemRevision.EntityIterationId;
            dataMgr.AddItemRevision(itemRevExpObj.ItemRevision);
            // Clearing this flag makes the general page initialize again for the new revision.
            this.m_GeneralControl.Initialized = false;
            // The watermark callback is reset on every revision change so that it reads the target
            // iteration id from this control's data manager.
            this.SetupDWFWatermarkDelegate();

            if (refresh)
            {
                PopulateVisibleTab(this.m_tabControl.SelectedTabPage, itemMasterChanged);
            }
        }

        /// <summary>
        /// Set the ComponentMode
        /// </summary>
        /// <param name="mode">ComponentMode</param>
        public void SetMode(ComponentMode mode, bool refresh = true)
        {
            // If the mode is the same as the current mode, then do nothing
            if (this.m_mode == mode)
            {
                return;
            }
            this.m_mode = mode;
            this.m_GeneralControl.Mode = this.m_mode;
            if (mode == ComponentMode.NEW_MODE)
            {
                // New items start dirty so that cancelling asks for confirmation even when nothing
                // was typed.
                this.m_GeneralControl.IsDirty = true;	// force the cancel dialog to be raised
            }
            if (this.m_mode == ComponentMode.PREVIEW_MODE)
            {
                // PopulateVisibleTab() won't be called here since FillBySelection() will be called from ExplorerMaster's HandleHistorySelection() since the mode has changed
                // Changing the mode will trigger (eventually) BreadcrumbHistory.AddDialogHistoryEntry() to be called.
                // In the context of switching from dialog mode to explorer mode, the HandleHistorySelection() function is called within the event handling of remove-command
                // that was done in response to the dialog form closing

                // remember the tab that was active the last time that we look at item preview; and restore that tab
                string tabName = AppPreferences.Get(BOM_VIEW, ACTIVE_TAB, String.Empty);
                // SingleOrDefault gives null when the saved name is empty or matches no page, and
                // then the current tab is kept; it throws if two pages share the name.
                XtraTabPage selectedTabPage = (from XtraTabPage x in this.m_tabControl.TabPages where x.Name == tabName select x).SingleOrDefault<XtraTabPage>();

                if (selectedTabPage != null)
                {
                    m_tabControl.SelectedTabPage = selectedTabPage;
                    // Setting SelectedTabPage in code does not signal listeners by itself, so the
                    // tab selection event is raised here explicitly.
                    FireTabSelection();
                }
            }
            else if (refresh)
            {
                // Change case
                PopulateVisibleTab(this.m_tabControl.SelectedTabPage);
            }
        }

        /// <summary>
        /// Sets the ContextMenuProvider for showing the BOM Diff Context Menu on the Rows in the Grid and the Blank Area
        /// </summary>
        public IContextMenuProvider ContextMenuProvider
        {
            set
            {
                this.m_ItemRevBomCtrl.ContextMenuProvider = value;
            }
        }

        /// <summary>
        /// Get the Item Rev And Usage List for the check mark items in the itemRevBomCtrl.
        /// </summary>
        /// <returns></returns>
        public List<ItemRevisionAndUsage> GetFinalIRUList()
        {
            return this.m_ItemRevBomCtrl.GetFinalIRUList();
        }

        /// <summary>
        /// Get the BOM Control
        /// </summary>
        public ItemRevBomControl BomControl
        {
            get { return this.m_ItemRevBomCtrl; }
        }

        /// <summary>
        /// Get the Navigator control
        /// </summary>
        public BomDiffNavigator BomDiffNavigator
        {
            get 
            {
                return this.m_bomDiffNavigator;
            }
        }

        /// <summary>
        /// Sets the Navigator visibility.
        /// </summary>
        public void SetBomDiffNavVisibility(bool bVisible)
        {
            // The BOM control height is changed by the navigator height whenever the navigator is
            // shown or hidden, so the two heights always add up to the same total.
            if (bVisible && !this.m_bomDiffNavigator.Visible)
            {
                // Make the height of the BomControl proper before making the diff navigator visible
                this.m_ItemRevBomCtrl.Height -= this.m_bomDiffNavigator.Height;
                this.m_bomDiffNavigator.Visible = true;
            }
            else
            {
                // This branch also runs when the navigator is already hidden, which grows the BOM
                // control again; callers should only hide it when it is visible.
                this.m_bomDiffNavigator.Visible = false;
                this.m_ItemRevBomCtrl.Height += this.m_bomDiffNavigator.Height;
            }
        }

        /// <summary>
        /// Retrieves the currently visible tab page
        /// </summary>
        public ContainerControl VisibleControl
        {
            get
            {
                XtraTabPage theTabPage = m_tabControl.SelectedTabPage;

                if (theTabPage == m_GeneralPage)
                {
                    return m_GeneralControl;
                }
                if (theTabPage == m_RevHistoryPage)
                {
                    return m_ItemRevHistoryCtrl;
                }
                if (theTabPage == m_BomPage)
                {
                    return m_ItemRevBomCtrl;
                }
                if (theTabPage == m_WhereUsedPage)
                {
                    return m_ItemRevWhereUsedCtrl;
                }
                if (theTabPage == m_CoWhereUsedPage)
                {
                    return m_itemCoWhereUsedControl;
                }
                if (theTabPage == m_ViewPage)
                {
                    return m_fileAttachmentAndViewMarkupControl;
                }
                return null;
            }
        }

        /// <summary>
        /// Get General page control
        /// </summary>
        public GeneralControl GeneralControl
        {
            get { return m_GeneralControl; }
        }

        /// <summary>
        /// Return whether general page, bom, WU, COWU changed and not saved.
        /// </summary>
        /// <returns></returns>
        public bool IsDirty()
        {
            // Only the General and BOM controls count toward unsaved changes.
            return (m_GeneralControl.IsDirty || m_ItemRevBomCtrl.IsDirty);
        }

        public void SetAsClean()
        {
            m_GeneralControl.IsDirty = false;
            m_ItemRevBomCtrl.IsDirty = false;
            // The reorder flag is cleared together with the dirty flags so that a saved BOM order
            // is not reported as pending.
            m_ItemRevBomCtrl.IsReordered = false;
        }

        /// <summary>
        /// whether any required files for this entity are cloaked - for Item masters, this is primary file or attachments
        /// </summary>
        public bool FileCloaked()
        {
            return m_GeneralControl.FileCloaked();
        }

        public void ReloadAttachments()
        {
            m_GeneralControl.ReloadAttachments();
            LoadViewTabAttachments();
            //reloading once we know that this tab has been  populated
            if (m_tabControl.SelectedTabPage == m_ViewPage)
            {
                m_fileAttachmentAndViewMarkupControl.RePopulate();
            }
            else
            {
                m_fileAttachmentAndViewMarkupControl.Clear();
            }
        }

        /// <summary>
        /// Shows the change order tab only when change orders are enabled
        /// </summary>
        public void UpdateCOTabView()
        {
            if (ItemCOUIEnablementCache.Instance.COEnabled)
            {
                // Returning early keeps the page from being inserted a second time when this runs
                // more than once.
                if (this.m_tabControl.Contains(this.m_CoWhereUsedPage))
                {
                    return;
                }
                // The change order page goes directly before the view page so the built-in order
                // stays General, Revisions, BOM, Where Used, Change Orders, View; if the view page
                // is absent it is appended at the end.
                int insertIndex = this.m_tabControl.Contains(this.m_ViewPage) ? this.m_tabControl.TabPages.IndexOf(this.m_ViewPage) : this.m_tabControl.TabPages.Count;
                this.m_tabControl.TabPages.Insert(insertIndex, this.m_CoWhereUsedPage);
            }
            else
            {
                this.m_tabControl.TabPages.Remove(this.m_CoWhereUsedPage);
            }
        }
        #endregion

        #region Private methods

        private void Clear()
        {
            // We need to clear the FileAttachmentControl before refreshing it 
            // because otherwise the controls refreshes twice: 
            // FileAttachmentControl.SetFiles() clears the RowSet 
            // and the Populate() inserts the files into the RowSet.
            // Only when RowSet.ActiveRequestFilters is disqualifying then the extra refresh pass happens.
            // (The GridView is always empty after SetFiles + Populate, because there are filters set in the beginning.)
            // But in situations where SetFiles is called before then it is additional needless load.

            m_fileAttachmentAndViewMarkupControl.Clear();
        }

        private void ItemPreviewTabControl_Load(object sender, EventArgs e)
        {
            // At design time no services exist, so all wiring is skipped.
            if (System.ComponentModel.LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }

            SetBomDiffNavVisibility(false);
            m_GeneralControl.SelectedRevisionChanged += new EventHandler(m_GeneralCtrl_SelectedRevChanged);
            m_tabControl.SelectedPageChanged += new TabPageChangedEventHandler(m_tabControl_SelectedPageChanged);
            m_ItemRevBomCtrl.SelectedRevisionChanged += new EventHandler<ItemRevBomControl.SelectedRevisionChangedEventArgs>(m_itemRevBomCtrl_SelectedRevChanged);
            m_bomDiffNavigator.BomControl = m_ItemRevBomCtrl;
            m_GeneralControl.Initialized = true;
            CreateExtensionTabs();

            // The theme handler is attached only when this control belongs to the main form;
            // Dispose detaches it under the same condition.
            if (this.Form == CommonApp.Instance?.MainForm)
            {
                SetTheme(this, null);
                WinFormsTheme.Instance.OnApplyTheme += new EventHandler(this.SetTheme);
            }

            // This handler is added for as long as the control lives, so data changes reload the
            // preview even when it is hidden.
            ExplorerApp.Application.DataChange += new EventHandler<DataChangeEventArgs>(OnDataChange);
        }

        /// <summary>
        /// Reloads the previewed item revision when it or one of the cached tip revisions has been updated
        /// </summary>
        private void OnDataChange(object sender, DataChangeEventArgs e)
        {
            // Edit and new modes are left alone here so a data change does not overwrite unsaved
            // edits.
            if (m_mode == ComponentMode.PREVIEW_MODE || m_mode == ComponentMode.OPEN_READONLY_MODE)
            {
                if (e.ChangeList.Updates.Count > 0 && m_itemDataMgr != null)
                {
                    bool cachedRevisionUpdated = false;
                    ItemRevisionExplorerObject updatedRevision = null;
                    foreach (ExplorerChangeList.UpdateContext update in e.ChangeList.Updates)
                    {
                        ItemRevisionExplorerObject currentRev = update.Object as ItemRevisionExplorerObject;
                        if (currentRev != null)
                        {
                            // The cached-tip check only needs one match, so it is skipped after
                            // the first hit, while the loop keeps looking for the target master.
                            if (!cachedRevisionUpdated && m_itemDataMgr.GetCachedTipItemRevisions().Any(ir => ir.MasterId == currentRev.ItemRevision.MasterId))
                            {
                                cachedRevisionUpdated = true;
                            }
                            // A match on the target master wins over any cached-tip match, and the
                            // loop stops there.
                            if (m_itemDataMgr.GetTargetItemRevision(true).MasterId == currentRev.ItemRevision.MasterId)
                            {
                                updatedRevision = currentRev;
                                break;
                            }
                        }
                    }

                    // When only a cached tip revision changed, the target is looked up again so
                    // the preview still reloads.
                    if (updatedRevision == null && cachedRevisionUpdated)
                    {
                        updatedRevision = m_itemDataMgr.GetCorrectTargetItemRevisionExplorerObject("GeneralControl");
                    }

                    if (updatedRevision != null)
                    {
                        // Inside the edit dialog the dialog is told to reload, so its own state
                        // follows the new revision instead of only this control.
                        EditCreateForm editCreateForm = ParentForm as EditCreateForm;
                        if (editCreateForm != null)
                        {
                            editCreateForm.SetItemRevision(updatedRevision, true);
                        }
                        else
                        {
                            SetItemRevision(updatedRevision, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a tab page for each registered extension tab of item revisions
        /// </summary>
        private void CreateExtensionTabs()
        {
            // The list is rebuilt here, which assumes Load runs only once; a second run would add
            // the extension pages again.
            m_extensionTabControls = new List<CommandExtensionItemTabPageControl>();
            List<TabPageDescription> tabPageDescriptions = TabManager.GetTabPages(typeof(ItemRevision));
            if (tabPageDescriptions != null)
            {
                foreach (TabPageDescription tabPageDescription in tabPageDescriptions)
                {
                    // Descriptions whose instances are not CommandExtensionItemTabPageControl
                    // objects are skipped, so they get no page.
                    CommandExtensionItemTabPageControl extensionControl = tabPageDescription.CreateInstance() as CommandExtensionItemTabPageControl;
                    if (extensionControl != null)
                    {
                        XtraTabPage extensionPage = new XtraTabPage();
                        extensionControl.Dock = DockStyle.Fill;
                        extensionPage.Text = extensionControl.Label;
                        extensionPage.Controls.Add(extensionControl);
                        m_tabControl.TabPages.Add(extensionPage);
                        m_extensionTabControls.Add(extensionControl);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the attachments for Main File,Print File,Published File
        /// </summary>
        private void LoadViewTabAttachments()
        {
            List<long> associatedFilesMasterIDs = new List<long>();
            List<FileAssociation> allFileAssociationList = new List<FileAssociation>();
            List<FileVersion> allVersionsList = new List<FileVersion>();

            m_viewTabFileCloaked = false;
            ItemRevision itemRev = m_itemDataMgr.GetTargetItemRevision(true);

            // Get all primaryFile,Print,Published assciations => all file types that are derived (print/publish) excludes UB.
            List<FileAssociation> derivedFileAssociationFileList = itemRev.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Derived);
            derivedFileAssociationFileList.AddRange(itemRev.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Primary));

            // The value is reset on each load so a primary file from the previous revision cannot
            // remain the default.
            m_primaryFileVersionID = -1;
            if (derivedFileAssociationFileList.Count > 0)
            {
                List<long> idList = new List<long>();
                foreach (FileAssociation fileAssociation in derivedFileAssociationFileList)
                {
                    if (!fileAssociation.FileCloaked)
                    {
                        idList.Add(fileAssociation.FileIterationID);

                        // If several primary or root associations exist, the last one in the list
                        // is used.
                        if (fileAssociation.FileLinkType == ItemFileLinkType.Primary
                            || fileAssociation.FileLinkType == ItemFileLinkType.DesignDeliverableRoot)
                        {
                            m_primaryFileVersionID = fileAssociation.FileIterationID;
                        }
                    }
                    else
                    {
                        // Cloaked files are left out of the version lookup but still set the flag
                        // that shows the permissions message bar.
                        m_viewTabFileCloaked = true;
                    }
                }

                List<FileVersion> fv = new List<FileVersion>();

                if (idList != null && idList.Count > 0)
                {
                    fv = FileAssociationManager.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, idList);
                    foreach (FileVersion fileVersion in fv)
                    {
                        associatedFilesMasterIDs.Add(fileVersion.MasterId);
                    }
                }

                // Gather info for the SetFiles call below:
                allFileAssociationList.AddRange(derivedFileAssociationFileList);
                allVersionsList.AddRange(fv);
            }

            // Find out the Attachment file associations and populate it.
            List<FileAssociation> attachmentFileAssociationFileList = itemRev.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Attachment);
            if (attachmentFileAssociationFileList.Count > 0)
            {
                List<long> idList = new List<long>();
                foreach (FileAssociation fileAssc in attachmentFileAssociationFileList)
                {
                    if (!fileAssc.FileCloaked)
                    {
                        idList.Add(fileAssc.FileIterationID);
                    }
                    else
                    {
                        m_viewTabFileCloaked = true;
                    }
                }
                List<FileVersion> fv = new List<FileVersion>();
                if (idList != null && idList.Count > 0)
                {
                    fv = FileAssociationManager.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, idList);
                }

                foreach (FileVersion fileVersion in fv)
                {
                    associatedFilesMasterIDs.Add(fileVersion.MasterId);
                }

                allFileAssociationList.AddRange(attachmentFileAssociationFileList);
                allVersionsList.AddRange(fv);
            }

            m_fileAttachmentAndViewMarkupControl.EnableExplorerObjectMenus = false;
            m_fileAttachmentAndViewMarkupControl.EnableCustomizedContextMenu = true;
            m_fileAttachmentAndViewMarkupControl.ServiceName = SERVICE_NAME;

            // Disables "Edit WM", "Update View", "Save Copy As", "Check Out", "Check In", "Cancel Checkout" and the "Thumbnail" and the Pin Column 
            m_fileAttachmentAndViewMarkupControl.EnableAddFilesAndPinning(false, false, true);

            // SetFiles should be called in any case even if there are no files. Otherwise "Update View", etc. will not be disabled if there are the files.
            Dictionary<string, Dictionary<Connectivity.Services.Document.File, bool>> filesInGroups = GetPinnedFilesByFileIds(allFileAssociationList, allVersionsList);
            // SetFiles is called even with no files so the menu commands are disabled in every
            // case.
            m_fileAttachmentAndViewMarkupControl.SetFiles(filesInGroups);

            // The "default" key is always present because GetPinnedFilesByFileIds always adds it,
            // even when it is empty.
            ItemFileAttachmentViewTypePropertyProvider propProvider = new ItemFileAttachmentViewTypePropertyProvider(filesInGroups["default"], true);
            propProvider.ReadOnly = true;
            m_fileAttachmentAndViewMarkupControl.PropertyProvider = propProvider;

            // This is used to see if the attachments listed are marked up
            m_fileAttachmentAndViewMarkupControl.AssociatedFileIdList = new List<long>(associatedFilesMasterIDs);

            bool bEnbaleWatermarking = ItemServices.Instance.GetEnableWatermarking(ConnectionManager.Instance.Connection);
            this.m_fileAttachmentAndViewMarkupControl.SetShowWatermark(bEnbaleWatermarking);
        }

        private void PopulateVisibleTab(XtraTabPage currTab, bool itemMasterChanged=true)
        {
            // obtain the wait cursor - important to leave that active during the execution
            using (ControlCursorChanger cc = new ControlCursorChanger(Cursors.WaitCursor, ExplorerApp.Application.ExplorerForm))
            {
                try
                {
                    // The parent dialog is looked up once and then kept; when there is one, its
                    // message bar is used and no local bar is created.
                    if (ParentForm != null && m_parentDialog == null)
                    {
                        m_parentDialog = ParentForm as EditCreateForm;
                    }

                    if (m_parentDialog == null && m_popupMsgControl == null)
                    {
                        m_popupMsgControl = new PopupMessageBarThemed(this);
                        this.m_popupMsgControl.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Permissions);
                        this.m_popupMsgControl.Message = Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS;
                        this.m_popupMsgControl.Click += new System.EventHandler(m_popupMsgControl_Click);
                        this.m_popupMsgControl.ResizeParent = false;
                        // The bar starts hidden so that the first ShowPopupMsgControl call shrinks
                        // the tab control by the bar height.
                        this.m_popupMsgControl.Hide();
                    }

                    // Any earlier cloaked-file notice is hidden before the tab decides whether to
                    // show it again.
                    HidePopupMsgControl();
                    // Nothing is populated until the target iteration id is set and resolves to a
                    // loaded revision.
                    if (!IsItemRevisionExist())
                    {
                        return;
                    }
                    ItemRevisionExplorerObject theItemRev = m_itemDataMgr.GetTargetItemRevisionExplorerObject();

                    if (currTab == m_GeneralPage)
                    {
                        m_GeneralControl.Populate(ExplorerDataModel, m_mode, theItemRev);

                        if (FileCloaked() == true)
                        {
                            ShowPopupMsgControl();
                        }
                    }
                    else if (currTab == m_RevHistoryPage)
                    {
                        m_ItemRevHistoryCtrl.Mode = m_mode;
                        m_ItemRevHistoryCtrl.ExplorerDataModel = this.ExplorerDataModel;
                        m_ItemRevHistoryCtrl.Repopulate();
                    }
                    else if (currTab == m_BomPage)
                    {
                        m_ItemRevBomCtrl.IsInDialog = m_parentDialog != null;
                        m_ItemRevBomCtrl.Activate(theItemRev);
                        // The itemMasterChanged flag lets the BOM control tell a new master apart
                        // from another revision of the same master.
                        m_ItemRevBomCtrl.Populate(ExplorerDataModel, m_mode, theItemRev.ItemRevision, itemMasterChanged);
                        // In compare mode the navigator keeps the base revision the user picked;
                        // it is only reset to the target when not comparing.
                        if (!m_ItemRevBomCtrl.CompareMode)
                        {
                            m_bomDiffNavigator.BaseItemRevision = theItemRev.ItemRevision;
                        }
                    }
                    else if (currTab == m_WhereUsedPage)
                    {
                        m_ItemRevWhereUsedCtrl.IsInDialog = m_parentDialog != null;
                        m_ItemRevWhereUsedCtrl.Activate(theItemRev);
                        m_ItemRevWhereUsedCtrl.ExplorerDataModel = this.ExplorerDataModel;
                        m_ItemRevWhereUsedCtrl.CurrentlySelectedType = BOMType.SpecificEffectivityType;
                        // Where-used always opens at the current moment, whatever date was
                        // selected before.
                        m_ItemRevWhereUsedCtrl.CurrentlySelectedDate = System.DateTime.Now;
                        m_ItemRevWhereUsedCtrl.Mode = m_mode;
                        m_ItemRevWhereUsedCtrl.PopulateItemRevDropDown(theItemRev.ItemRevision);
                        m_ItemRevWhereUsedCtrl.Repopulate(true);
                    }
                    else if (currTab == m_CoWhereUsedPage)
                    {
                        m_itemCoWhereUsedControl.Mode = m_mode;
                        m_itemCoWhereUsedControl.ItemDataMgr = this.ExplorerDataModel as ItemDataMgr;
                        m_itemCoWhereUsedControl.Repopulate();
                    }
                    else if (currTab == m_ViewPage)
                    {
                        m_fileAttachmentAndViewMarkupControl.Activate();
                        // Attachments are loaded before Populate, because Populate works on the
                        // files that SetFiles passed in.
                        LoadViewTabAttachments();
                        m_fileAttachmentAndViewMarkupControl.Populate();
                        m_fileAttachmentAndViewMarkupControl.SetExecuteDefaultCmdOnDblClk(false);
                        if (m_viewTabFileCloaked == true)
                        {
                            ShowPopupMsgControl();
                        }
                        // The value -1 means no uncloaked primary or design deliverable root file
                        // was found, so no default version is chosen.
                        if (m_primaryFileVersionID != -1)
                        {
                            m_fileAttachmentAndViewMarkupControl.FileAttachmentControl.SetDefaultFileVersion(m_primaryFileVersionID);
                        }
                    }
                    else
                    {
                        int countExtensions = m_extensionTabControls.Count;
                        // Extension pages are appended after the built-in pages, so subtracting
                        // the count of non-extension pages gives the extension list index; with 6
                        // built-in pages and 2 extensions, tab index 7 maps to 7 - (8 - 2) = 1.
                        int extensionIndex = this.m_tabControl.TabPages.IndexOf(currTab) - (this.m_tabControl.TabPages.Count - countExtensions);
                        // A negative or too-large index means the tab is not an extension page,
                        // and then nothing is populated.
                        if (extensionIndex >= 0 && extensionIndex < countExtensions)
                        {
                            CommandExtensionItemTabPageControl theExtensionTab = m_extensionTabControls[extensionIndex];
                            theExtensionTab.Populate(theItemRev);
                        }
                    }

                    m_ItemRevBomCtrl.ActualizePopupMessageControl();
                }
                catch (Exception e)
                {
                    // Any failure while populating is passed to the shared handler so a faulty tab
                    // does not leave the wait cursor in place.
                    ItemRestrictionUtility.HandleException(e, 14L);
                }
            }
        }
        #endregion Methods 

        #region IExplorerControlHelpContextProvider members

        public string HelpContext
        {
            get
            {
                // These indexes assume the built-in pages sit at their designer positions; when
                // the change order page is removed, the view page moves to index 4 and extension
                // pages shift down by one.
                switch (m_tabControl.SelectedTabPageIndex)
                {
                    case 0:
                        return "I_General";
                    case 1:
                        return "I_Revisions";
                    case 2:
                        return "I_BOM";
                    case 3:
                        return "I_Where";
                    case 4:
                        return "I_Change";
                    case 5:
                        return "I_View";
                    default:
                        return "Item Master";
                }
            }
        }
        #endregion IExplorerControlHelpContextProvider Members

        #region Private Properties

        /// <summary>
        /// Get the application specific preferences
        /// </summary>
        private IApplicationPreferencesService AppPreferences
        {
            get
            {
                return new Autodesk.DataManagement.Addin.Framework.Configuration.ApplicationPreferencesService();
            }
        }

        #endregion

        #region Popup Message Control Related

        private void m_popupMsgControl_Click(object sender, System.EventArgs e)
        {
            ShowMessage(Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS, ExplorerApp.Application.Title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.Ok);
        }

        /// <summary>
        /// Show/Hide Popup Message
        /// </summary>

        public void ShowPopupMsgControl()
        {
            if (m_parentDialog != null)
            {
                m_parentDialog.PopupMessageBarControl.Show();
            }
            else if (m_popupMsgControl != null && m_popupMsgControl.Visible == false)
            {
                this.m_popupMsgControl.Show();
                // The tab control shrinks by the bar height only when the bar goes from hidden to
                // visible, so repeated calls do not shrink it again.
                this.m_tabControl.Height -= this.m_popupMsgControl.Height;  
            }
        }

        public void HidePopupMsgControl()
        {
            if (m_parentDialog != null)
            {
                m_parentDialog.PopupMessageBarControl.Hide();
            }
            else if (this.m_popupMsgControl != null && m_popupMsgControl.Visible == true)
            {
                this.m_popupMsgControl.Hide();
                // This restores exactly the height removed in ShowPopupMsgControl, and only when
                // the bar was visible.
                this.m_tabControl.Height += this.m_popupMsgControl.Height;
            }
        }
        #endregion
    }
}
