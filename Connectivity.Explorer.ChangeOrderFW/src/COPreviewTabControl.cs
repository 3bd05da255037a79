/*
 * Shows one change order in a tab control with six built-in pages (general, records, comments,
 * files, routing, status), plus extension pages that are appended when the control loads. Setting
 * ChangeOrder clears the sub-controls and copies the association lists from the latest server copy
 * onto the object. Populate then sets the edit permissions for the current mode and fills only the
 * selected page. Pages are loaded lazily on selection and tracked by m_bIsTabInitialized. The
 * files page merges files from associated items, directly associated file versions and manual
 * attachments. The attach, detach and markup callbacks keep four FileVersionAndPin lists in step,
 * so a reload shows changes that are not yet saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Connectivity.Services.ChangeOrder;
using Connectivity.Common.Utils;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.Services;
using Connectivity.Application.VaultBase;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.Connectivity.Extensibility.Framework;
using DevExpress.XtraTab;
using Connectivity.Explorer.Document;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Connectivity.Explorer.ChangeOrderObjects;
using System.ComponentModel;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Most members that depend on the visible page (Customizer, CommandProviders, VisibleControl,
    /// HelpContext, PopulateVisibleTab) switch on SelectedTabPageIndex. The page order set in
    /// InitializeComponent is therefore a contract: 0 general, 1 records, 2 comments, 3 files, 4
    /// routing, 5 status, and 6 or above for extension pages. Reordering pages means updating every
    /// one of those switches.
    /// </summary>
    public class COPreviewTabControl : DevExpress.XtraEditors.XtraUserControl, 
                                IExplorerControl, 
                                IExplorerControlHelpContextProvider,
                                IExplorerChild
    {
        #region Variables
        private DevExpress.XtraTab.XtraTabPage m_generalPage;
        private DevExpress.XtraTab.XtraTabPage m_commentsPage;
        private DevExpress.XtraTab.XtraTabPage m_statusPage;
        private DevExpress.XtraTab.XtraTabPage m_filesTabPage;

        private DevExpress.XtraTab.XtraTabControl m_tabControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Equals the number of pages added in InitializeComponent. Indices below it are built-in
        /// pages and indices at or above it are extension pages. It also sizes m_bIsTabInitialized,
        /// so a new built-in page needs this value and the index switches changed together.
        /// </summary>
        private const int PRE_DEFINED_TAB_COUNT = 6;

        /// <summary>
        /// Starts in preview mode. The Mode setter pushes every change to the general, comments and
        /// routing controls, while the records, status and associated-items controls receive the
        /// mode when their page is populated or created.
        /// </summary>
        private ComponentMode m_mode = ComponentMode.PREVIEW_MODE;
        /// <summary>
        /// The object being shown. The ChangeOrder setter overwrites its association, routing,
        /// workflow and activity data with values from m_latestChangeOrder, so the caller's
        /// instance is modified.
        /// </summary>
        private ChangeOrder m_changeOrder;
        private ChangeOrder m_latestChangeOrder;
        /// <summary>
        /// Sized in the constructor from the page count at that moment, which is the six built-in
        /// pages, before CreateExtensionTabs appends more.
        /// </summary>
        protected CommandProviderSet[] m_commandProviders;

        /// <summary>
        /// Cached item revisions and file versions linked to the change order.
        /// GetAllShowedFileAndPins refetches them when a list is empty or no longer matches the
        /// change order's id lists. The records-changed handler replaces them, and the files page
        /// clears them after each load.
        /// </summary>
        private List<Connectivity.Services.Item.ItemRevision> m_associatedItems = new List<Connectivity.Services.Item.ItemRevision>();
        private List<Services.Document.FileVersion> m_associatedFiles = new List<Connectivity.Services.Document.FileVersion>();

        /// <summary>
        /// Files of the associated items, keyed by file master id (attach and detach compare these
        /// keys with File.MasterId). The detach handler refuses any master id found here, and the
        /// attach handler uses it to decide whether to return a file for linking.
        /// </summary>
        private Dictionary<long, List<FileAssociateOfCO>> m_fileListOfAllItems = new Dictionary<long, List<FileAssociateOfCO>>();
        /// <summary>
        /// Directly associated file versions grouped by master id, rebuilt on every merge. A master
        /// id found here cannot be detached.
        /// </summary>
        private Dictionary<long, List<FileAssociateOfCO>> m_fileListOfAllAssociatedFiles = new Dictionary<long, List<FileAssociateOfCO>>();
        /// <summary>
        /// Files attached during this session, deduplicated by master id. GetManuallyAttachedFiles
        /// adds them to the server's attachment list, and Refresh discards them.
        /// </summary>
        private List<FileVersionAndPin> m_newAttachedFileList = new List<FileVersionAndPin>();
        /// <summary>
        /// The current manual attachment list, exposed through ManuallyAttachedFiles. It is rebuilt
        /// by GetManuallyAttachedFiles on each files-page load and edited in place by the attach,
        /// markup and detach handlers in between.
        /// </summary>
        private List<FileVersionAndPin> m_pinnedFileList = new List<FileVersionAndPin>();
        /// <summary>
        /// Markup files created in this session, one per master id, and kept in the attachment list
        /// until detached or refreshed.
        /// </summary>
        private List<FileVersionAndPin> m_markupFileList = new List<FileVersionAndPin>();
        /// <summary>
        /// Files detached in this session, one per master id. Their master ids are removed from the
        /// rebuilt attachment list, and a later attach or markup of the same master id removes them
        /// from here.
        /// </summary>
        private List<FileVersionAndPin> m_detachedFileList = new List<FileVersionAndPin>();

        private const string CO_PREVIEW = "CO Preview";

        private COGeneralControl m_GeneralControl;

        private DevExpress.XtraTab.XtraTabPage m_routingPage;
        private CORoutingControl m_RoutingControl;

        private COCommentsControl m_coCommentsControl;
        private COStatusControl m_coStatusControl;

        private MsgFileAttachmentControl m_msgFileAttachmentControl;
        /// <summary>
        /// CO_PREVIEW and ACTIVE_TAB together form the preferences key under which preview mode
        /// remembers the last selected page index. CO_PREVIEW is also used as the service name of
        /// the files control.
        /// </summary>
        private const string ACTIVE_TAB = "Active Tab";

        /// <summary>
        /// Set by MergeItemAsscociatedFilesAndManualFiles when a manual attachment is cloaked;
        /// combined with the files control's own flag in FileCloaked.
        /// </summary>
        private bool m_fileCloaked = false;
        /// <summary>
        /// May be set to null by Deactivate. The data-model getter and the routing loaders fill it
        /// again lazily, so code that reads it directly must do the same null check.
        /// </summary>
        private ChangeOrderMgr m_CODataMgr = new ChangeOrderMgr();
        /// <summary>
        /// Assigned in the Load handler only when the parent form is exactly a CODetailForm. When
        /// set, its message bar is used instead of m_popupMsgControl.
        /// </summary>
        private Connectivity.Explorer.Framework.XtraExplorerDialog m_parentDialog = null;

        // pop up message bar for cloaked objects
        private PopupMessageBarThemed m_popupMsgControl = null;

        private DevExpress.XtraTab.XtraTabPage m_associatedRecordsPage;
        private CORecordsTabControl m_coRecordsTabControlPage;

        /// <summary>
        /// Last routing members loaded for a saved change order; handed to the routing control as
        /// AllMembers.
        /// </summary>
        private RoutingMembers m_allMembers = null;

        /// <summary>
        /// Set after a markup view update; nothing in this class resets it, so it stays true for
        /// the rest of the control's life.
        /// </summary>
        private bool m_viewUpdated = false;

        #region Extension Tab

        /// <summary>
        /// One flag per built-in page, meaning the page was loaded since the last reset. Populate,
        /// Refresh and Deactivate clear all of them, and the records-changed handler clears only
        /// the files page's flag.
        /// </summary>
        private bool[] m_bIsTabInitialized = new bool[PRE_DEFINED_TAB_COUNT];
        /// <summary>
        /// Created in the Load handler. Entry i sits on page PRE_DEFINED_TAB_COUNT + i, because
        /// extension pages are appended after the six built-in ones.
        /// </summary>
        private List<CommandExtensionChangeOrderTabPageControl> m_extensionTabControls;

        #endregion

        #endregion

        #region Constructors and destructors
        /// <summary>
        /// Builds the pages, creates one command provider set per built-in page, and wires the
        /// sub-control events. The event that actually populates pages is subscribed later, in the
        /// Load handler.
        /// </summary>
        public COPreviewTabControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_commandProviders = new CommandProviderSet[m_tabControl.TabPages.Count];
            for (int i = 0; i < m_tabControl.TabPages.Count; i++)
            {
                m_commandProviders[i] = new CommandProviderSet();
            }

            // Edits on the records page feed the files page, because item and file associations
            // decide which files the files page lists.
            this.m_coRecordsTabControlPage.OnRecordsChanged += new CORecordsTabControl.RecordsChangedDelegate(AssociatedItemsControl_OnRecordsChanged);
            // The attach and detach callbacks return the subset of files the attachment control
            // should actually act on, after this class updates its own lists.
            this.m_msgFileAttachmentControl.FileAndViewControl.FileAttachmentControl.OnAttachedFiles += new Connectivity.Explorer.Document.FileAttachmentControl.SendNewAttachedFiles(FileAttachmentControl_OnAttachedFiles);
            this.m_msgFileAttachmentControl.FileAndViewControl.FileAttachmentControl.OnDetachedFiles += new Connectivity.Explorer.Document.FileAttachmentControl.SendNewDetachedFiles(FileAttachmentControl_OnDetachedFiles);
            // The markup and associated-items controls are created later inside the file view.
            // Their events can only be hooked when this notification arrives.
            this.m_msgFileAttachmentControl.FileAndViewControl.OnTabPageControlCreated += new EventHandler<TabPageControlCreatedEventAgrs>(FileAndViewControl_OnTabPageControlCreated);
            this.m_msgFileAttachmentControl.EnableFileAssociatedItems();
            this.m_msgFileAttachmentControl.ServiceName = CO_PREVIEW;

            // Only logs the selection. Loading the page is done by the SelectedPageChanged handler
            // added in the Load handler.
            this.m_tabControl.Selected += new TabPageEventHandler(COTabControl_Tab_Selected);
        }

        void COTabControl_Tab_Selected(object sender, TabPageEventArgs e)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("COTabControl_Tab_Selected");
        }
        #endregion

        #region IExplorerControl Members

        public System.Windows.Forms.Control Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Assigning ChangeOrder clears the panels, syncs with the server and repopulates, so
        /// activation needs no other work.
        /// </summary>
        public void Activate(IExplorerObject activatedObject)
        {
            ChangeOrderExplorerObject co = activatedObject as ChangeOrderExplorerObject;
            this.ChangeOrder = co.ChangeOrder;

        }

        /// <summary>
        /// Dropping the data manager makes the next access resolve it again through
        /// ExplorerDataModel or ChangeOrderMgr.Instance. Clearing the flags forces each page to
        /// reload on its next display.
        /// </summary>
        public void Deactivate()
        {
            m_CODataMgr = null;
            for (int index = 0; index < PRE_DEFINED_TAB_COUNT; index++)
                m_bIsTabInitialized[index] = false;

            m_coRecordsTabControlPage.Deactivate();
            m_msgFileAttachmentControl.Deactivate();
        }

        /// <summary>
        /// Discards the session's attach, detach and markup lists, so unsaved file changes are
        /// lost. The pinned list is rebuilt from the change order the next time the files page
        /// loads. The item cache is taken from the records page before only the selected page is
        /// reloaded.
        /// </summary>
        void IExplorerControl.Refresh()
        {
            m_newAttachedFileList.Clear();
            m_detachedFileList.Clear();
            m_markupFileList.Clear();

            for (int index = 0; index < PRE_DEFINED_TAB_COUNT; index++)
                m_bIsTabInitialized[index] = false;

            m_associatedItems = m_coRecordsTabControlPage.ItemRevList;
            PopulateVisibleTab(m_tabControl.SelectedTabPageIndex);
        }

        /// <summary>
        /// Reaches this control through the application's preview control rather than through this
        /// instance. Only the records page supplies a selection; every other page gives null.
        /// </summary>
        public ExplorerSelectionSet SelectionSet
        {
            get
            {
                Control previewControl = ExplorerApp.Application.ExplorerForm.PreviewControl.Control;

                ContainerControl visibleControl = ((Connectivity.Explorer.ChangeOrderFW.COPreviewTabControl)previewControl).VisibleControl;
                if (visibleControl is CORecordsTabControl)
                {
                    return ((CORecordsTabControl)visibleControl).SelectionSet;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Selection is never changed here; the callback, if any, is told false.
        /// </summary>
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            //--Don't need change the selection;
            if (callback != null)
                callback(false);
        }

        public ISelectionProvider SelectionProvider
        {
            get
            {
                return null;
            }
        } 

        /// <summary>
        /// Only the records (1), comments (2) and files (3) pages supply a customizer. Other pages,
        /// including extension pages, return null.
        /// </summary>
        public ICustomizer Customizer
        {
            get
            {
                int index = m_tabControl.SelectedTabPageIndex;

                ICustomizer customizer = null;
                switch (index)
                {
                    case 1:
                        customizer = m_coRecordsTabControlPage.Customizer;
                        break;

                    case 2:
                        customizer = m_coCommentsControl.Customizer; 
                        break;

                    case 3:
                        customizer = m_msgFileAttachmentControl.Customizer;
                        break;

                    default:
                        break;
                }

                return customizer;
            }
        }

        public CommandProviderSet CommandProviders
        {
            get
            {
                switch (m_tabControl.SelectedTabPageIndex)
                {
                    case 1:
                        return m_coRecordsTabControlPage.CommandProviders;

                    case 2:                        
                        return m_coCommentsControl.DefaultProviderSet;

                    // The files page offers its commands only while its control has focus;
                    // otherwise no command providers are returned.
                    case 3:
                        if (m_msgFileAttachmentControl.Focused == false)
                            return null;
                        return m_msgFileAttachmentControl.DefaultProviderSet;

                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Resolved lazily: first from the view control when it is an IExplorerDataProvider, then
        /// from a new ChangeOrderMgr if that yields nothing. The getter therefore never returns
        /// null.
        /// </summary>
        public IExplorerDataModel ExplorerDataModel
        {
            get
            {
                if (m_CODataMgr == null)
                {
                    IExplorerDataProvider edp = ExplorerApp.Application.ExplorerForm.ViewControl as IExplorerDataProvider;
                    m_CODataMgr = (edp != null) ? edp.DataModel(typeof(ChangeOrderMgr)) as ChangeOrderMgr : null;
                    if (m_CODataMgr == null)
                        m_CODataMgr = new ChangeOrderMgr();
                }

                return m_CODataMgr;
            }
            set
            {
                // The cast throws InvalidCastException for any model that is not a ChangeOrderMgr.
                this.m_CODataMgr = (Connectivity.Explorer.ChangeOrderObjects.ChangeOrderMgr)value;
            }
        }

        /// <summary>
        /// Two independent mode checks run first. The second check can override the comment
        /// permissions set by ProcessActivities, for example in edit mode on a Closed change order
        /// both the add button and editing end up disabled. All page flags are then cleared and
        /// only the selected page is loaded. Other pages load when selected.
        /// </summary>
        public void Populate()
        {
            if (m_mode == ComponentMode.NEW_MODE || m_mode == ComponentMode.EDIT_MODE || m_mode == ComponentMode.RESPOND_MODE)
                ProcessActivities();

            if (m_mode == ComponentMode.ADD_COMMENT_MODE || m_mode == ComponentMode.EDIT_MODE || m_mode == ComponentMode.NEW_MODE)
            {
                // A null StateName, as for a new change order, passes this test, so comments are
                // enabled.
                if (this.m_changeOrder.StateName != "Closed" && this.m_changeOrder.StateName != "Cancelled")
                {
                    m_coCommentsControl.EnableAddButton(true);
                    m_coCommentsControl.EnableCommentsEdit(true);
                }
                else
                {
                    m_coCommentsControl.EnableAddButton(false);
                    m_coCommentsControl.EnableCommentsEdit(false);
                }
            }
            else if (m_mode == ComponentMode.MARKUP_MODE)
            {
                if (this.m_changeOrder.StateName != "Closed" && this.m_changeOrder.StateName != "Cancelled")
                {
                    m_msgFileAttachmentControl.EnableMarkup(true);
                }
                else
                { 
                    m_msgFileAttachmentControl.EnableMarkup(false); 
                }
                // In markup mode, adding files and pinning stay off whatever the state; only
                // markup follows the Closed/Cancelled rule.
                m_msgFileAttachmentControl.EnableAddFilesAndPinning(false, false, false);
            }

            //--PopulateVisibleTab
            for (int index = 0; index < PRE_DEFINED_TAB_COUNT; index++)
                m_bIsTabInitialized[index] = false;

            PopulateVisibleTab(m_tabControl.SelectedTabPageIndex);
        }

        public ChangeOrder ChangeOrder
        {
            get { return m_changeOrder; }
            // Clear must run before the new object is assigned, so no panel keeps data from the
            // previous change order. An Id of 0 skips the server sync. A null value also skips it
            // but still reaches Populate.
            set
            {
                Clear();

                m_changeOrder = value;

                if (m_changeOrder != null && m_changeOrder.Id != 0)
                {
                    if (m_CODataMgr == null)
                        m_CODataMgr = ChangeOrderMgr.Instance;

                    // SyncToLatest supplies the current server copy. The copies below refresh the
                    // id lists that the files and records pages read, as well as routing, forum,
                    // workflow and activities.
                    m_latestChangeOrder = m_CODataMgr.SyncToLatest(m_changeOrder);

                    // we need to make sure AssociatedMasterIds and AssociatedFileMasterIds are up to date
                    m_changeOrder.AssociatedItemMasterIds = m_latestChangeOrder.AssociatedItemMasterIds;
                    m_changeOrder.AssociatedFileMasterIds = m_latestChangeOrder.AssociatedFileMasterIds;
                    m_changeOrder.AttachedFileMasterIds = m_latestChangeOrder.AttachedFileMasterIds;
                    m_changeOrder.AttachedFileVersionIds = m_latestChangeOrder.AttachedFileVersionIds;
                    m_changeOrder.ItemIterationIds = m_latestChangeOrder.ItemIterationIds;
                    m_changeOrder.FileVersionIds = m_latestChangeOrder.FileVersionIds;

                    m_changeOrder.PropertyItems = m_latestChangeOrder.PropertyItems;
                    m_changeOrder.Routing = m_latestChangeOrder.Routing;
                    m_changeOrder.ForumId = m_latestChangeOrder.ForumId;
                    m_changeOrder.Workflow = m_latestChangeOrder.Workflow;
                    m_changeOrder.Activities = m_latestChangeOrder.Activities;
                }

                // The files control needs the new object before Populate, because loading the
                // files page reads it.
                m_msgFileAttachmentControl.CurrentCO = m_changeOrder;
                Populate();
            }
        }


        public COGeneralControl GeneralControl
        {
            get
            {
                return m_GeneralControl;
            }
        }

        public COCommentsControl CommentsControl
        {
            get
            {
                return m_coCommentsControl;
            }
        }

        public CORecordsTabControl RecordsTabControl
        {
            get
            {
                return m_coRecordsTabControlPage;
            }
        }

        /// <summary>
        /// Writes the grid layouts of the comments, files and records controls; a null customizer
        /// is skipped.
        /// </summary>
        public void SaveSyncPreferences()
        {
            ICustomizer customizer;

            customizer = m_coCommentsControl.Customizer;
            if (customizer != null)
                customizer.SyncGridStates();

            customizer = m_msgFileAttachmentControl.Customizer;
            if (customizer != null)
                customizer.SyncGridStates();

            customizer = m_coRecordsTabControlPage.Customizer;
            if (customizer != null)
                customizer.SyncGridStates();
        }

        public ComponentMode Mode
        {
            get
            {
                return m_mode;
            }
            // The sub-control modes are updated on every assignment, but the page switch runs only
            // when the mode actually changes. Once the Load handler has subscribed, changing
            // SelectedTabPageIndex loads the new page through m_tabControl_SelectedPageChanged.
            set
            {
                ComponentMode oldMode = m_mode;

                m_mode = value;
                m_RoutingControl.Mode = m_mode;
                m_coCommentsControl.Mode = m_mode;
                m_GeneralControl.Mode = m_mode;

                if (oldMode != m_mode)
                {
                    if (m_mode == ComponentMode.PREVIEW_MODE)
                    {
                        // The stored preference is used only when it is an int; anything else
                        // becomes -1.
                        int visibleTab = AppPreferences.Get(CO_PREVIEW, ACTIVE_TAB, -1) as int? ?? -1;

                        // A missing or out-of-range index, such as 9 when there are 7 pages,
                        // leaves the current selection as it is.
                        if (visibleTab >= 0 && visibleTab > -1 && visibleTab < m_tabControl.TabPages.Count)
                        {
                            this.m_tabControl.SelectedTabPageIndex = visibleTab;
                        }
                    }
                    else if (m_mode == ComponentMode.MARKUP_MODE)
                    {
                        // Markup mode opens the files page (3) and add-comment mode opens the
                        // comments page (2). Other modes keep the current page.
                        this.m_tabControl.SelectedTabPageIndex = 3;
                    }
                    else if (m_mode == ComponentMode.ADD_COMMENT_MODE)
                    { 
                        this.m_tabControl.SelectedTabPageIndex = 2;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the selected index to its hosted sub-control; extension pages yield null.
        /// </summary>
        public ContainerControl VisibleControl
        {
            get
            {
                switch (this.m_tabControl.SelectedTabPageIndex)
                {
                    case 0:
                        return m_GeneralControl;

                    case 1:
                        return m_coRecordsTabControlPage;

                    case 2:
                        return m_coCommentsControl;

                    case 3:
                        return m_msgFileAttachmentControl;

                    case 4:
                        return m_RoutingControl;

                    case 5:
                        return m_coStatusControl; 

                    default:
                        return null;
                }
            }
        }

        public MsgFileAttachmentControl FilesControl
        {
            get { return m_msgFileAttachmentControl; }
        }

        public CORoutingControl RoutingControl
        {
            get { return m_RoutingControl; }
        }
        #endregion

        //*****************************
        // get attached-files from current ChangeOrder(like Save method in change order series)
        //*****************************
        public List<FileVersionAndPin> ManuallyAttachedFiles
        {
            // Returns the live list, not a copy. It reflects the last files-page load plus later
            // attach, markup and detach events.
            get { return m_pinnedFileList; }
        }

        /// <summary>
        /// Uses the non-short-circuit | so every sub-control's IsDirty is evaluated, even when an
        /// earlier one is already dirty.
        /// </summary>
        public bool IsDirty()
        {
            return (m_GeneralControl.IsDirty()
                 | m_coRecordsTabControlPage.IsDirty()
                 | m_RoutingControl.IsDirty()
                 | m_coCommentsControl.IsDirty
                 | m_msgFileAttachmentControl.IsDirty());
        }

        public bool FileCloaked()
        {
            return (m_fileCloaked || m_msgFileAttachmentControl.FileCloaked());
        }

        /// <summary>
        /// Resets only the files control. COHasSaved clears the other sub-controls.
        /// </summary>
        public void ClearDirty()
        {
            m_msgFileAttachmentControl.ClearDirty();
        }

        /// <summary>
        /// File changes are saved in every mode; routing is saved only in edit mode, against the
        /// current change order.
        /// </summary>
        public void Save()
        {
            m_msgFileAttachmentControl.Save();
            if (m_mode == ComponentMode.EDIT_MODE) 
            {
                m_RoutingControl.Save(m_changeOrder);
            }
        }

        //****************************
        //return the new values of Item UDPs in the Change Order exp window, 
        // key is the UDP name, value is the UDP new value(only UDP with base name will be saved).
        //****************************
        public Dictionary<string, object> GetItemRelatedUDPHash()
        {
            // Returns the records control's own dictionary object, not a copy.
            return m_coRecordsTabControlPage.UpdatedPropertyHash;
        }

        /// <summary>
        /// A null StateName is treated as a new change order: defaults are loaded and everything is
        /// editable. Otherwise everything is locked first and edit mode unlocks parts. The date is
        /// editable only in Open or Create, and comments only outside Closed and Cancelled. For
        /// example, respond mode on an Open change order leaves every control read-only.
        /// </summary>
        public void ProcessActivities()
        {
            if (this.m_changeOrder.StateName == null)
            {
                // Initialize the default value
                m_GeneralControl.InitializeDefaultData();

                m_GeneralControl.EnableNumberChange(true);
                m_GeneralControl.EnableCoreAttributesEdit(true);
                m_GeneralControl.EnableDateModification(true);
                m_GeneralControl.EnableUDPEdit(true);

                m_msgFileAttachmentControl.EnableAddFilesAndPinning(true, false, false);
                m_msgFileAttachmentControl.EnableMarkup(true);
                m_RoutingControl.EnableSelectRouting(true);
            }
            else
            {
                m_GeneralControl.EnableCoreAttributesEdit(false);
                // In ChangeOrderPreview, only enable changing Date if the CO is in Open and Create state...
                m_GeneralControl.EnableDateModification(false);
                m_GeneralControl.EnableUDPEdit(false);
                m_coCommentsControl.EnableCommentsEdit(false);
                m_msgFileAttachmentControl.EnableAddFilesAndPinning(false, false, false);
                m_msgFileAttachmentControl.EnableMarkup(false);
                m_RoutingControl.EnableSelectRouting(false);

                if (m_mode == ComponentMode.EDIT_MODE)
                {
                    m_GeneralControl.EnableCoreAttributesEdit(true);
                    if (m_changeOrder.StateName == "Open" || m_changeOrder.StateName == "Create")
                        m_GeneralControl.EnableDateModification(true);
                    m_GeneralControl.EnableUDPEdit(true);
                    m_msgFileAttachmentControl.EnableAddFilesAndPinning(true, false, false);
                    m_msgFileAttachmentControl.EnableMarkup(true);
                    if (this.m_changeOrder.StateName != "Closed" && this.m_changeOrder.StateName != "Cancelled")
                        m_coCommentsControl.EnableCommentsEdit(true);
                }
            }
        }

        /// <summary>
        /// Called after a save so each sub-control drops its dirty state. The status control is not
        /// included.
        /// </summary>
        public void COHasSaved()
        {
            this.m_GeneralControl.GeneralInfoHasSaved();
            this.m_coRecordsTabControlPage.RecordsHaveSaved();
            this.m_RoutingControl.RoutingHasSaved();
            this.m_coCommentsControl.CommentsHaveSaved();
            this.m_msgFileAttachmentControl.ClearDirty();
        }

        /// <summary>
        /// Fills one page on demand. A wait cursor is shown except in design mode; a using on null
        /// is allowed and skips disposal. The cloaked-files message bar is hidden first and only
        /// the files page may show it again. Built-in pages 0 to 2 and 5 reload on every selection,
        /// while files and routing use the initialized flags to skip costly loads.
        /// </summary>
        private void PopulateVisibleTab(Int32 tabIndex)
        {
            using (DesignMode ? null : new ControlCursorChanger(Cursors.WaitCursor, (Control)ExplorerApp.Application.ExplorerForm))
            {
                if (m_parentDialog != null)
                    m_parentDialog.PopupMessageBarControl.Hide();
                else if (m_popupMsgControl != null)
                    m_popupMsgControl.Hide();

                switch (tabIndex)
                {
                    case 0:
                        m_GeneralControl.ExplorerDataModel = this.ExplorerDataModel;
                        m_GeneralControl.Mode = m_mode;
                        m_GeneralControl.ChangeOrder = m_changeOrder;
                        m_GeneralControl.Populate();
                        break;

                    case 1:
                        m_coRecordsTabControlPage.Mode = this.m_mode;
                        m_coRecordsTabControlPage.CurrentCO = m_changeOrder;
                        m_coRecordsTabControlPage.Populate(); //--Item order or Record Order
                        break;

                    case 2:
                        m_coCommentsControl.MsgBoard = m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection);
                        m_coCommentsControl.ChangeOrder = m_changeOrder;
                        m_coCommentsControl.Populate();
                        break;

                    // Activation and the markup folder setup run on every visit. Listing the files
                    // is recomputed only on the first visit since a reset, or when the records
                    // page reports changed data.
                    case 3:
                        {
                            m_msgFileAttachmentControl.Activate();
                            m_msgFileAttachmentControl.EnableExplorerObjectMenus = false;
                            m_msgFileAttachmentControl.EnableCustomizedContextMenu = true;
                            m_msgFileAttachmentControl.SetExecuteDefaultCmdOnDblClk(false);

                            ChangeOrderMarkupFolderConfig markupFolderConfig;
                            long markupFolderId;

                            // Any failure reading the markup folder setup is ignored, so the page
                            // still lists files without a markup folder.
                            try
                            {
                                markupFolderConfig = Services.ChangeOrder.COServices.Instance.GetChangeOrderMarkupFolderConfiguration(ConnectionManager.Instance.Connection);
                                m_msgFileAttachmentControl.SetCOMarkupFolderConfiguration(markupFolderConfig);
                                if (ChangeOrderMarkupFolderConfig.Changeorder == markupFolderConfig)
                                {
                                    markupFolderId = Services.ChangeOrder.COServices.Instance.GetChangeOrderMarkupFolderId(ConnectionManager.Instance.Connection);
                                    m_msgFileAttachmentControl.SetMarkupFolder(Connectivity.Services.Document.FolderServices.Instance.GetFolder(ConnectionManager.Instance.Connection, markupFolderId));
                                }
                            }
                            catch (Exception)
                            {

                            }

                            // The RecordDataChanged flag is passed on as NeedRepopulate and then
                            // cleared, so a records change triggers exactly one recomputation
                            // here.
                            if (!m_bIsTabInitialized[tabIndex] || m_coRecordsTabControlPage.RecordDataChanged)
                            {
                                Dictionary<string, Dictionary<Connectivity.Services.Document.File, bool>> fvAndPin = null;
                                m_msgFileAttachmentControl.AssociatedFileIdList = m_changeOrder.AttachedFileVersionIds;
                                fvAndPin = GetAllShowedFileAndPins();
                                m_msgFileAttachmentControl.SetFiles(fvAndPin);

                                m_msgFileAttachmentControl.NeedRepopulate = m_coRecordsTabControlPage.RecordDataChanged;
                                m_coRecordsTabControlPage.RecordDataChanged = false;
                            }

                         
                            m_msgFileAttachmentControl.ServiceName = CO_PREVIEW;
                            m_msgFileAttachmentControl.ObjectNumber = m_changeOrder.Number;
                            m_msgFileAttachmentControl.MsgBoard = m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection);
                            m_msgFileAttachmentControl.Populate();

                            // Check if there is cloaking permission issue, if yes pop up a message bar
                            if (m_parentDialog != null)
                            {
                                // Shows the cloaked-objects bar when a manual attachment or the
                                // files control reports cloaked files, using the dialog's bar when
                                // hosted in a detail form.
                                if (this.FileCloaked())
                                    m_parentDialog.PopupMessageBarControl.Show();
                            }
                            else if (m_popupMsgControl != null)
                            {
                                if (this.FileCloaked())
                                    m_popupMsgControl.Show();
                            }
                            // Emptying the caches makes the next GetAllShowedFileAndPins refetch
                            // items and files, because an empty list forces a reload.
                            m_associatedItems.Clear();
                            m_associatedFiles.Clear();
                            break;
                        }

                    case 4:
                        // Does nothing when the routing page is already flagged as loaded; the
                        // routing control is still repopulated.
                        LoadAllRoutingTabData();
                        m_RoutingControl.Populate();
                        break;

                    case 5:
                        m_coStatusControl.ChangeOrder = m_changeOrder;
                        m_coStatusControl.Populate(m_mode);
                        break;

                    // Extension pages map to m_extensionTabControls by offset, for example page 7
                    // gives entry 1. They are populated on every selection, because the flags only
                    // cover built-in pages.
                    default:
                        {
                            int count = m_extensionTabControls.Count;
                            int actualActCount = tabIndex - PRE_DEFINED_TAB_COUNT;
                            if (actualActCount >= 0 && actualActCount < count)
                            {
                                CommandExtensionChangeOrderTabPageControl ctrl = m_extensionTabControls[actualActCount];
                                ctrl.Populate(m_changeOrder);
                            }

                            break;
                        }
                }

                // Extension indices are excluded, as the flag array has only PRE_DEFINED_TAB_COUNT
                // entries.
                if (tabIndex < PRE_DEFINED_TAB_COUNT)
                    m_bIsTabInitialized[tabIndex] = true;
            }
        }

        /// <summary>
        /// Builds a master-id-to-files map. It starts from the item files, appends the directly
        /// associated versions under the same key, and then applies manual files, but only when the
        /// map is not empty. For example, item file master 10 v3, associated master 10 v4 and
        /// manual master 20 v1 give {10:[v3,v4], 20:[v1]}. A cloaked manual file with master 10
        /// removes key 10 entirely. The caller keeps element 0 of each list.
        /// </summary>
        private Dictionary<long, List<FileAssociateOfCO>> MergeItemAsscociatedFilesAndManualFiles(
                List<Connectivity.Services.Item.ItemRevision> itemList, List<Services.Document.FileVersion> fileVersionList, 
                List<FileVersionAndPin> fvAndPins)
        {
            FilesOfCOMgr fileMgr = FilesOfCOMgr.Instance;
            Dictionary<long, List<FileAssociateOfCO>> itemAssociatedFilesList = new Dictionary<long, List<FileAssociateOfCO>>();
            
            // The dictionary copy below shares the list objects with m_fileListOfAllItems, so the
            // AddRange and Insert calls further down also lengthen those lists.
            m_fileListOfAllItems = fileMgr.GetAllFilesOfAllItem(itemList);
            if (m_fileListOfAllItems.Count > 0)
                itemAssociatedFilesList = new Dictionary<long, List<FileAssociateOfCO>>(m_fileListOfAllItems);

            m_fileListOfAllAssociatedFiles = new Dictionary<long, List<FileAssociateOfCO>>();
            if (fileVersionList != null && fileVersionList.Count > 0)
            {
                foreach (Services.Document.FileVersion fv in fileVersionList)
                {
                    FileAssociateOfCO fileObj = new FileAssociateOfCO(fv, fv.VersionNumber, null, false, fv.File.Cloaked);

                    List<FileAssociateOfCO> fileList = null;

                    if (!m_fileListOfAllAssociatedFiles.ContainsKey(fv.File.MasterId))
                    {
                        fileList = new List<FileAssociateOfCO>();
                        m_fileListOfAllAssociatedFiles[fv.File.MasterId] = fileList;
                    }
                    else
                    {
                        fileList = m_fileListOfAllAssociatedFiles[fv.File.MasterId];
                    }

                    if (fileList != null)
                    {
                        fileList.Add(fileObj);
                    }
                }

                // Merges by master id. New keys reuse the list from m_fileListOfAllAssociatedFiles
                // itself, and existing keys get the versions appended after the item files.
                foreach (long key in m_fileListOfAllAssociatedFiles.Keys)
                {
                    if (!itemAssociatedFilesList.ContainsKey(key))
                        itemAssociatedFilesList[key] = m_fileListOfAllAssociatedFiles[key];
                    else
                        itemAssociatedFilesList[key].AddRange(m_fileListOfAllAssociatedFiles[key]);
                }
            }


            if (itemAssociatedFilesList.Count > 0)
            {
                // Reset only when manual files are processed. When the map is empty, the previous
                // cloaked state is kept.
                m_fileCloaked = false;

                foreach (FileVersionAndPin fvap in fvAndPins)
                {
                    bool isCloaked = fvap.File.File.Cloaked;

                    if (!isCloaked)
                    {
                        FileAssociateOfCO fileObj = new FileAssociateOfCO(fvap.File, fvap.File.VersionNumber, null, false, isCloaked);
                        if (!itemAssociatedFilesList.ContainsKey(fvap.File.MasterId))
                        {
                            List<FileAssociateOfCO> list = new List<FileAssociateOfCO>();
                            list.Add(fileObj);
                            itemAssociatedFilesList.Add(fvap.File.MasterId, list);
                        }
                        else
                        {
                            List<FileAssociateOfCO> fileList = itemAssociatedFilesList[fvap.File.MasterId];

                            if (fileList != null)
                            {
                                // Inserting at Count appends the manual file after any item or
                                // associated version, so it is not the first entry the caller
                                // keeps.
                                fileList.Insert(fileList.Count, fileObj);
                            }
                        }
                    }
                    else
                    {
                        m_fileCloaked = true;
                        if (itemAssociatedFilesList.ContainsKey(fvap.File.MasterId))
                        {
                            itemAssociatedFilesList.Remove(fvap.File.MasterId);
                        }
                    }
                }
            }

            return itemAssociatedFilesList;
        }

        /// <summary>
        /// Builds the attachment list in three steps. It loads the saved attachment versions,
        /// unpinned, and adds any missing master ids to AttachedFileMasterIds on the change order.
        /// It then adds session attachments and markups not already present according to
        /// FileVersionAndPin's equality. Finally it drops every entry whose master id was detached.
        /// For example, saved {A1, B2}, new {C1} and detached {B} give {A1, C1}.
        /// </summary>
        private List<FileVersionAndPin> GetManuallyAttachedFiles()
        {
            List<long> fileIdList = m_changeOrder.AttachedFileVersionIds;
            List<FileVersionAndPin> newFileList = new List<FileVersionAndPin>();

            long[] fileIds = fileIdList.ToArray();
            List<FileVersion> fileVersionList = new List<FileVersion>();

            // With no saved attachment ids the service is not called and the list stays empty.
            if (fileIds != null && fileIds.Length > 0)
            {
                fileVersionList = Services.Document.DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, fileIds);
            }

            for (int index = 0; index < fileVersionList.Count; index++)
            {
                Services.Document.FileVersion file = fileVersionList[index];
                FileVersionAndPin fVAndP = new FileVersionAndPin(file, false);
                newFileList.Add(fVAndP);

                if (!m_changeOrder.AttachedFileMasterIds.Contains(file.File.MasterId))
                {
                    m_changeOrder.AttachedFileMasterIds.Add(file.File.MasterId);
                }
            }

            if (m_newAttachedFileList.Count > 0)
            {
                foreach (FileVersionAndPin file in m_newAttachedFileList)
                {
                    if (!newFileList.Contains(file))
                        newFileList.Add(file);
                }
            }

            if (m_markupFileList.Count > 0)
            {
                foreach (FileVersionAndPin file in m_markupFileList)
                {
                    if (!newFileList.Contains(file))
                        newFileList.Add(file);
                }
            }
           
            if (m_detachedFileList.Count > 0)
            {
                // Iterates a snapshot, so entries can be removed from newFileList inside the loop.
                List<FileVersionAndPin> removeFileList = new List<FileVersionAndPin>(newFileList);
                foreach (FileVersionAndPin file in m_detachedFileList)
                {
                    foreach (FileVersionAndPin innerFile in removeFileList)
                    {
                        if (file.File.MasterId == innerFile.File.MasterId)
                            newFileList.Remove(innerFile);
                    }
                }
            }

            return newFileList;
        }

        /// <summary>
        /// Refreshes the pinned list and the item and file caches, merges them, and reduces the
        /// result to one FileVersionAndPin per master id, using the first entry of each list. When
        /// the merge is empty, the manual attachments are returned as they are. The result is
        /// converted by Utilities.TransformArrayListFVPtoHashFVP into the nested dictionary form
        /// expected by SetFiles.
        /// </summary>
        private Dictionary<string, Dictionary<Connectivity.Services.Document.File, bool>> GetAllShowedFileAndPins()
        {
            m_pinnedFileList = GetManuallyAttachedFiles();

            if (m_associatedItems.Count == 0 || NeedGetAssociatedItems())
            {
                m_associatedItems = new List<Connectivity.Services.Item.ItemRevision>();
                foreach (long iterationId in this.ChangeOrder.ItemIterationIds)
                {
                    // Each iteration id is fetched on its own, so an item that can no longer be
                    // loaded is skipped without dropping the others.
                    try
                    {
                        Connectivity.Services.Item.ItemRevision item = Services.Item.ItemServices.Instance.GetItemRevisionByItemIterationId(ConnectionManager.Instance.Connection, iterationId);

                        if(item != null)
                            m_associatedItems.Add(item);
                    }
                    catch { } // the item is removed from the DB, do nothing
                }
            }

            if (m_associatedFiles.Count == 0 || NeedGetAssociatedFiles())
            {
                m_associatedFiles = new List<Services.Document.FileVersion>();
                if (this.ChangeOrder.FileVersionIds.Count > 0)
                {
                    try
                    {
                        // Open change orders show the latest version of each associated file.
                        // Closed and Cancelled ones show the exact versions recorded. One failure
                        // in the batch leaves the whole file cache empty.
                        IEnumerable<Services.Document.FileVersion> fileVersion = this.ChangeOrder.StateName != "Cancelled" && this.ChangeOrder.StateName != "Closed"
                                                                                 ? Services.Document.DocServices.Instance.GetLatestFilesByIds(ConnectionManager.Instance.Connection, this.ChangeOrder.FileVersionIds.ToArray()).Select(f => f.FileVersion)
                                                                                 : Services.Document.DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, this.ChangeOrder.FileVersionIds.ToArray());

                        m_associatedFiles.AddRange(fileVersion);
                    }
                    catch { } // the file is removed from the DB, do nothing
                }
            }

            Dictionary<long, List<FileAssociateOfCO>> fileListOfAllItems = 
                                    MergeItemAsscociatedFilesAndManualFiles(m_associatedItems, m_associatedFiles, m_pinnedFileList);

            List<FileVersionAndPin> paramList = new List<FileVersionAndPin>();
            if (fileListOfAllItems.Count == 0) //no items added in the CO , only manual files attached
            {
                paramList = m_pinnedFileList;
            }
            else
            {
                foreach (long itemMasterId in fileListOfAllItems.Keys)
                {
                    List<FileAssociateOfCO> items = fileListOfAllItems[itemMasterId];

                    if (items != null)
                    {
                        FileAssociateOfCO fileItem = items[0];

                        if (fileItem != null)
                        {
                            FileVersionAndPin fileAndPin = new FileVersionAndPin(fileItem.FileVer, fileItem.IsPinned);
                            paramList.Add(fileAndPin);
                        }
                    }
                }
            }

            return Utilities.TransformArrayListFVPtoHashFVP(paramList);
        }

        /// <summary>
        /// Returns true as soon as a cached revision's iteration id is absent from the change
        /// order's ItemIterationIds. An empty cache returns false, which is why the caller also
        /// tests Count.
        /// </summary>
        private bool NeedGetAssociatedItems()
        {
            foreach (Connectivity.Services.Item.ItemRevision itemRev in m_associatedItems)
            {
                if (!this.m_changeOrder.ItemIterationIds.Contains(itemRev.IterationID))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same test for file versions, using VersionId against FileVersionIds.
        /// </summary>
        private bool NeedGetAssociatedFiles()
        {
            foreach (Services.Document.FileVersion fileRev in m_associatedFiles)
            {
                if (!this.m_changeOrder.FileVersionIds.Contains(fileRev.VersionId))
                    return true;

            }

            return false;
        }

        /// <summary>
        /// Resets five panels; the status control is left as it is.
        /// </summary>
        private void Clear() //--SetToInitialState, clear all panels
        {
            m_GeneralControl.Clear();
            m_coRecordsTabControlPage.Clear();
            m_coCommentsControl.Clear();
            m_msgFileAttachmentControl.Clear();
            m_RoutingControl.Clear();
        }

        /// <summary>
        /// Loads routing data once per reset. New change orders read members for the routing chosen
        /// in the routing control; saved ones read them by change order id.
        /// </summary>
        private void LoadAllRoutingTabData()
        {
            if (m_bIsTabInitialized[4])
                return;

            if (m_mode == ComponentMode.NEW_MODE)
            {
                GetAllRoutingsFromService();
                m_RoutingControl.GetRoutingMembersByRoutingId(m_RoutingControl.RoutingID);
            }
            else
            {
                GetAllRoutingsFromService();
                GetRoutingMembersByChangeOrderId();
            }
        }
        
        private void GetAllRoutingsFromService()
        {
            if (m_CODataMgr == null)
                m_CODataMgr = ChangeOrderMgr.Instance;

            List<Routing> allRoutings = m_CODataMgr.GetRoutings();
            // Passes -1 when there is no change order or no routing, so the routing control gets
            // no preselected routing.
            long selectedRoutingId = (m_changeOrder != null && m_changeOrder.Routing != null) ? m_changeOrder.Routing.Id : -1;

            m_RoutingControl.GetAllRoutings(allRoutings, selectedRoutingId);
        }

        /// <summary>
        /// Requires a saved change order with a Workflow; the member and role lists are copied into
        /// new lists before being handed over. Member lists are passed before AllMembers is set.
        /// </summary>
        private void GetRoutingMembersByChangeOrderId()
        {
            if (m_CODataMgr == null)
                m_CODataMgr = ChangeOrderMgr.Instance;

            m_allMembers = m_CODataMgr.GetRoutingMembersByChangeOrderId(m_changeOrder.Id);
            List<RoutingMember> memberList = new List<RoutingMember>();
            List<RoutingRoleDef> roleDefList = new List<RoutingRoleDef>();

            for (int i = 0; i < m_allMembers.Members.Count; i++)
            {
                memberList.Add(m_allMembers.Members[i]);
            }
            for (int i = 0; i < m_allMembers.RoleDefs.Count; i++)
            {
                roleDefList.Add(m_allMembers.RoleDefs[i]);
            }

            m_RoutingControl.SelectedRouting = m_changeOrder.Routing;
            m_RoutingControl.WorkFlowID = m_changeOrder.Workflow.Id;
            m_RoutingControl.WorkFlowState = m_changeOrder.StateDisplayName;
            m_RoutingControl.AllUsers = m_CODataMgr.GetAllParticipantUsers();

            m_RoutingControl.GetChangeOrderMembersById(memberList, roleDefList);
            m_RoutingControl.AllMembers = m_allMembers;
        }

        /// <summary>
        /// Design-time loads return early, so page population, extension pages, theming and the
        /// message bar exist only at run time.
        /// </summary>
        private void COPreviewTabControl_Load(object sender, EventArgs e)
        {
            if (System.ComponentModel.LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            // Subscribed here rather than in the constructor, so page changes made before loading
            // do not populate anything.
            this.m_tabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(m_tabControl_SelectedPageChanged);

            CreateExtensionTabs();


            //--Apply Theme
            // Edit is required in the following case, since this control is a part of 
            // create or edit change order form, in which case we do not want to apply 
            // theme each time this control is loaded.
            if (this.Form == CommonApp.Instance?.MainForm)
            {
                SetTheme(this, null);
                WinFormsTheme.Instance.OnApplyTheme += SetTheme;
            }

            // Check if the control is being used inside details form, hide and show pop up message bar accordingly
            if (this.ParentForm == null)
            {
                // With no parent form, an own message bar is created once, starting hidden and
                // explaining cloaking when clicked. The return skips the detail-form check.
                if (m_parentDialog == null && m_popupMsgControl == null)
                {
                    m_popupMsgControl = new PopupMessageBarThemed(this);
                    m_popupMsgControl.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.ObjectCloaked);
                    m_popupMsgControl.Message = Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS;
                    m_popupMsgControl.Click += new EventHandler(m_popupMsgControl_Click);
                    m_popupMsgControl.ResizeParent = true;
                    m_popupMsgControl.Hide();
                }
                return;
            }

            // An exact type comparison, so a form derived from CODetailForm is not treated as a
            // detail form.
            if (this.ParentForm.GetType() == typeof(CODetailForm))
                m_parentDialog = this.ParentForm as CODetailForm;
        }

        #region Tab extension

        /// <summary>
        /// Asks TabManager for the page descriptions registered for ChangeOrder and instantiates
        /// each one. Instances that are not CommandExtensionChangeOrderTabPageControl are skipped.
        /// Each one kept gets a filled page titled by its Label, appended after the built-in pages,
        /// and the order of this list matches the page order.
        /// </summary>
        private void CreateExtensionTabs()
        {
            m_extensionTabControls = new List<CommandExtensionChangeOrderTabPageControl>();

            List<TabPageDescription> tabDefList = TabManager.GetTabPages(typeof(ChangeOrder));
            if (tabDefList != null)
            {
                foreach (TabPageDescription tabPageDef in tabDefList)
                {
                    CommandExtensionChangeOrderTabPageControl tabPageControl = tabPageDef.CreateInstance() as CommandExtensionChangeOrderTabPageControl;

                    if (tabPageControl != null)
                    {
                        DevExpress.XtraTab.XtraTabPage tabPage = new DevExpress.XtraTab.XtraTabPage();
                        tabPageControl.Dock = DockStyle.Fill;
                        tabPage.Text = tabPageControl.Label;
                        tabPage.Controls.Add(tabPageControl);
                        this.m_tabControl.TabPages.Add(tabPage);

                        m_extensionTabControls.Add(tabPageControl);
                    }
                }
            }
        }

        #endregion

        #region SkinUtils
        /// <summary>
        /// Restyles the tab control; subscribed to theme changes only when hosted in the main form.
        /// </summary>
        void SetTheme(object sender, EventArgs e)
        {
            //--Tab Control
            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeXtraTab(m_tabControl);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Creates a new preferences service on every access; nothing is cached.
        /// </summary>
        private IApplicationPreferencesService AppPreferences
        {
            get
            {
                return new Autodesk.DataManagement.Addin.Framework.Configuration.ApplicationPreferencesService();
            }
        }

        /// <summary>
        /// Hooks the markup control's events when the file view creates it. OnUpdateView is
        /// assigned with =, so it replaces any earlier handler. The associated-items control gets
        /// the mode current at creation only.
        /// </summary>
        private void FileAndViewControl_OnTabPageControlCreated(object sender, TabPageControlCreatedEventAgrs e)
        {
            if (e.TabPageControl != null)
            {
                if (e.TabPageControl is FileViewMarkupControl)
                {
                    FileViewMarkupControl fileViewMarkupControl = (FileViewMarkupControl)e.TabPageControl;
                    fileViewMarkupControl.OnMarkupFileCreated += new FileViewMarkupControl.MarkupFileCreated(FileAndViewControl_OnMarkupFileCreated);
                    fileViewMarkupControl.OnUpdateView = new FileViewMarkupControl.UpdateViewHandler(FileAndViewControl_OnUpdateView);
                    fileViewMarkupControl.SaveMarkupDataNotify += new EventHandler(FileViewMarkupControl_SaveMarkupDataNotify);
                }
                else if (e.TabPageControl is FileAssociatedItemsControl)
                {
                    FileAssociatedItemsControl fileAssociatedItemsControl = (FileAssociatedItemsControl)e.TabPageControl;
                    fileAssociatedItemsControl.Mode = this.m_mode;
                }
            }
        }

        /// <summary>
        /// The page index is saved only in preview mode, so edit, markup or comment sessions do not
        /// change the remembered page.
        /// </summary>
        private void m_tabControl_SelectedPageChanged(object sender, EventArgs e)
        {
            int visibleTab = m_tabControl.SelectedTabPageIndex;
            if (m_mode == ComponentMode.PREVIEW_MODE)
            {
                AppPreferences.Set(CO_PREVIEW, ACTIVE_TAB, visibleTab);
            }

            PopulateVisibleTab(visibleTab);
        }

        /// <summary>
        /// Receives the records page's current item and file lists as copies. The files page is
        /// marked for reload and reloaded now if its control is visible; otherwise it reloads the
        /// next time page 3 is selected.
        /// </summary>
        void AssociatedItemsControl_OnRecordsChanged(List<Connectivity.Services.Item.ItemRevision> itemRevList, List<Services.Document.FileVersion> fileVersionList)
        {
            m_associatedItems = new List<Connectivity.Services.Item.ItemRevision>(itemRevList);
            m_associatedFiles = new List<Connectivity.Services.Document.FileVersion>(fileVersionList);

            m_bIsTabInitialized[3] = false;
            FilesControl.FileAndViewControl.SetInitialed(false);

            if (m_msgFileAttachmentControl.Visible == true)
            {
                Dictionary<string, Dictionary<Connectivity.Services.Document.File, bool>> fvAndPin = GetAllShowedFileAndPins();
                m_msgFileAttachmentControl.SetFiles(fvAndPin);
                m_msgFileAttachmentControl.Populate();
            }
        }

        /// <summary>
        /// For each file: record it as newly attached once per master id; put it in the pinned list
        /// or replace an older version there (pinned v3 and attached v5 of the same master swap to
        /// v5); and clear any pending detach. It is returned for linking unless its master id is
        /// both item-linked and directly associated.
        /// </summary>
        private List<FileVersion> FileAttachmentControl_OnAttachedFiles(List<FileVersionAndPin> newAttachedFiles)
        {
            List<Connectivity.Services.Document.FileVersion> newAttFileList = new List<Connectivity.Services.Document.FileVersion>();

            if (newAttachedFiles.Count > 0)
            {
                foreach (FileVersionAndPin file in newAttachedFiles)
                {
                    bool attachFileExistInCo = false;
                    foreach (FileVersionAndPin innerFile in m_newAttachedFileList)
                    {
                        if (file.File.MasterId == innerFile.File.MasterId)
                        {
                            attachFileExistInCo = true;
                            break;
                        }
                    }

                    if (!attachFileExistInCo)
                        m_newAttachedFileList.Add(file);

                    bool existPinnedFile = false;
                    foreach (FileVersionAndPin innerFile in m_pinnedFileList)
                    {
                        if (file.File.MasterId == innerFile.File.MasterId)
                        {
                            if (file.File.VersionNumber > innerFile.File.VersionNumber)
                            {
                                m_pinnedFileList.Remove(innerFile);
                                m_pinnedFileList.Add(file);
                            }
                            existPinnedFile = true;
                            break;
                        }
                    }

                    if (!existPinnedFile)
                        m_pinnedFileList.Add(file);

                    // A file not reached through items is always returned. An item-linked file is
                    // returned only when it is not also a directly associated file.
                    if (!m_fileListOfAllItems.ContainsKey(file.File.MasterId))
                    {
                        newAttFileList.Add(file.File);
                    }
                    else
                    {
                        bool createRelationship = !m_fileListOfAllAssociatedFiles.ContainsKey(file.File.MasterId);
                        if (createRelationship)
                        {
                            newAttFileList.Add(file.File);
                        }
                    }

                    List<FileVersionAndPin> innerDetachedFileList = new List<FileVersionAndPin>(m_detachedFileList);
                    foreach (FileVersionAndPin fileDetached in innerDetachedFileList)
                    {
                        if (file.File.MasterId == fileDetached.File.MasterId)
                        {
                            m_detachedFileList.Remove(fileDetached);
                        }
                    }
                }
            }

            return newAttFileList;
        }

        /// <summary>
        /// Adds a new markup file, unpinned, to the markup and pinned lists once per master id, and
        /// cancels a pending detach of that master id. The existing pinned version is kept; no
        /// version comparison is done here.
        /// </summary>
        private void FileAndViewControl_OnMarkupFileCreated(Connectivity.Services.Document.FileVersion vaultFile)
        {
            FileVersionAndPin fileVersionAndPin = new FileVersionAndPin(vaultFile, false);
            bool markupFileExistInCo = false;
            foreach (FileVersionAndPin innerFile in m_markupFileList)
            {
                if (fileVersionAndPin.File.MasterId == innerFile.File.MasterId)
                {
                    markupFileExistInCo = true;
                    break;
                }
            }

            if (!markupFileExistInCo)
                m_markupFileList.Add(fileVersionAndPin);

            bool existPinnedFile = false;
            foreach (FileVersionAndPin innerFile in m_pinnedFileList)
            {
                if (fileVersionAndPin.File.MasterId == innerFile.File.MasterId)
                {
                    existPinnedFile = true;
                    break;
                }
            }

            if (!existPinnedFile)
                m_pinnedFileList.Add(fileVersionAndPin);


            List<FileVersionAndPin> innerDetachedFileList = new List<FileVersionAndPin>(m_detachedFileList);
            foreach (FileVersionAndPin fileDetached in innerDetachedFileList)
            {
                if (fileVersionAndPin.File.MasterId == fileDetached.File.MasterId)
                {
                    m_detachedFileList.Remove(fileDetached);
                }
            }
        }

        /// <summary>
        /// The notification can come from another thread. Invoke runs AddComment synchronously on
        /// the comments control's UI thread.
        /// </summary>
        void FileViewMarkupControl_SaveMarkupDataNotify(object sender, EventArgs e)
        {
            if (this.CommentsControl.InvokeRequired)
            {
                this.CommentsControl.Invoke(new MethodInvoker(this.CommentsControl.AddComment));
            }
            else
            {
                this.CommentsControl.AddComment();
            }
        }

        /// <summary>
        /// Files reached through items or direct association cannot be detached; they are collected
        /// with a reason and shown in one modal restrictions dialog. Every other file is recorded
        /// once per master id in the detached list and removed from the pinned, new-attached and
        /// markup lists. Only the allowed files are returned to the attachment control.
        /// </summary>
        private List<FileVersionExplorerObject> FileAttachmentControl_OnDetachedFiles(System.Collections.IList newDetachedFiles)
        {
            List<FileVersionExplorerObject> detachableFileList = new List<FileVersionExplorerObject>();
            System.Collections.ArrayList detachableFileErrList = new System.Collections.ArrayList();
            foreach (FileVersionExplorerObject file in newDetachedFiles)
            {
                if (m_fileListOfAllItems.ContainsKey(file.FileVersion.MasterId))
                {
                    Framework.RestrictionsDialog.RestrictionReasonPair pair = new Framework.RestrictionsDialog.RestrictionReasonPair(String.Format(Resource.associatedFileName, file.FileVersion.Name), Resource.fileLinkedToItemError);
                    detachableFileErrList.Add(pair);
                }
                else
                    if (m_fileListOfAllAssociatedFiles.ContainsKey(file.FileVersion.MasterId))
                    {
                        Framework.RestrictionsDialog.RestrictionReasonPair pair = new Framework.RestrictionsDialog.RestrictionReasonPair(String.Format(Resource.associatedFileName, file.FileVersion.Name), Resource.fileLinkedToFileError);
                        detachableFileErrList.Add(pair);
                    }
                    else
                    {
                        detachableFileList.Add(file);
                        if (m_detachedFileList.Count > 0)
                        {
                            // Loops over a one-element array, so the body runs once for the
                            // current file.
                            foreach (FileVersionExplorerObject fileExplorerObj in new[] { file })
                            {
                                bool needAdd = true;
                                foreach (FileVersionAndPin innerFile in m_detachedFileList)
                                {
                                    if (fileExplorerObj.FileVersion.File.MasterId == innerFile.File.MasterId)
                                    {
                                        needAdd = false;
                                        break;
                                    }
                                }

                                if (needAdd)
                                {
                                    FileVersionAndPin fileVersionAndPin = new FileVersionAndPin(fileExplorerObj.FileVersion, false);
                                    m_detachedFileList.Add(fileVersionAndPin);
                                }
                            }
                        }
                        else
                        {
                            foreach (FileVersionExplorerObject fileExplorerObj in new[] { file })
                            {
                                FileVersionAndPin fileVersionAndPin = new FileVersionAndPin(fileExplorerObj.FileVersion, false);
                                m_detachedFileList.Add(fileVersionAndPin);
                            }
                        }


                        // Each removal loop walks a copy so entries can be removed from the live
                        // list during iteration.
                        List<FileVersionAndPin> innerPinnedFileList = new List<FileVersionAndPin>(m_pinnedFileList);
                        foreach (FileVersionAndPin fileDetached in innerPinnedFileList)
                        {
                            if (fileDetached.File.MasterId == file.FileVersion.File.MasterId)
                            {
                                m_pinnedFileList.Remove(fileDetached);
                            }
                        }

                        List<FileVersionAndPin> innerNewAttachedFileList = new List<FileVersionAndPin>(m_newAttachedFileList);
                        foreach (FileVersionAndPin innerFile in innerNewAttachedFileList)
                        {
                            if (innerFile.File.MasterId == file.FileVersion.MasterId)
                            {
                                m_newAttachedFileList.Remove(innerFile);
                            }
                        }

                        List<FileVersionAndPin> innerMarkupFileList = new List<FileVersionAndPin>(m_markupFileList);
                        foreach (FileVersionAndPin fileMarkup in innerMarkupFileList)
                        {
                            if (fileMarkup.File.MasterId == file.FileVersion.MasterId)
                            {
                                m_markupFileList.Remove(fileMarkup);
                            }
                        }
                    }
            }
            if (detachableFileErrList.Count > 0)
            {
                Framework.RestrictionsDialog restrictDlg = new Framework.RestrictionsDialog(detachableFileErrList);
                restrictDlg.ItemsDisplay = true;
                restrictDlg.ShowDetails = true;
                restrictDlg.SetMessagesExplicit(Resource.DetachFileTitle, Resource.DetachFileFailedInfo, String.Empty, Resource.DetachFileFailedList);
                restrictDlg.ShowDialog();
            }
            return detachableFileList;

        }

        /// <summary>
        /// A null version is ignored. Otherwise the view is updated and IsFileViewUpdated turns
        /// true.
        /// </summary>
        private void FileAndViewControl_OnUpdateView(Connectivity.Services.Document.FileVersion fv)
        {
            if (fv == null)
                return;

            UpdateViewCommand.UpdateView(fv, null);

            m_viewUpdated = true;
        }

        public bool IsFileViewUpdated
        {
            get { return m_viewUpdated; }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container when called from Dispose; the base class
            // handles the hosted controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(COPreviewTabControl));
            this.m_tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.m_generalPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_GeneralControl = new Connectivity.Explorer.ChangeOrderFW.COGeneralControl();
            this.m_associatedRecordsPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_coRecordsTabControlPage = new Connectivity.Explorer.ChangeOrderFW.CORecordsTabControl();
            this.m_commentsPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_coCommentsControl = new Connectivity.Explorer.ChangeOrderFW.COCommentsControl();
            this.m_filesTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_msgFileAttachmentControl = new Connectivity.Explorer.ChangeOrderFW.MsgFileAttachmentControl();
            this.m_routingPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_RoutingControl = new Connectivity.Explorer.ChangeOrderFW.CORoutingControl();
            this.m_statusPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_coStatusControl = new Connectivity.Explorer.ChangeOrderFW.COStatusControl();
            this.m_tabControl.SuspendLayout();
            this.m_generalPage.SuspendLayout();
            this.m_associatedRecordsPage.SuspendLayout();
            this.m_commentsPage.SuspendLayout();
            this.m_filesTabPage.SuspendLayout();
            this.m_routingPage.SuspendLayout();
            this.m_statusPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.m_generalPage,
            this.m_associatedRecordsPage,
            this.m_commentsPage,
            this.m_filesTabPage,
            this.m_routingPage,
            this.m_statusPage});
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedTabPageIndex = 0;
            // 
            // m_generalPage
            // 
            resources.ApplyResources(this.m_generalPage, "m_generalPage");
            this.m_generalPage.Controls.Add(this.m_GeneralControl);
            this.m_generalPage.Name = "m_generalPage";
            // 
            // m_GeneralControl
            // 
            resources.ApplyResources(this.m_GeneralControl, "m_GeneralControl");
            this.m_GeneralControl.ExplorerDataModel = null;
            this.m_GeneralControl.MinimumSize = new System.Drawing.Size(494, 364);
            this.m_GeneralControl.Mode = Connectivity.Explorer.ChangeOrderFW.ComponentMode.PREVIEW_MODE;
            this.m_GeneralControl.Name = "m_GeneralControl";
            // 
            // m_associatedRecordsPage
            // 
            resources.ApplyResources(this.m_associatedRecordsPage, "m_associatedRecordsPage");
            this.m_associatedRecordsPage.Controls.Add(this.m_coRecordsTabControlPage);
            this.m_associatedRecordsPage.Name = "m_associatedRecordsPage";
            // 
            // m_coRecordsTabControlPage
            // 
            resources.ApplyResources(this.m_coRecordsTabControlPage, "m_coRecordsTabControlPage");
            this.m_coRecordsTabControlPage.Mode = Connectivity.Explorer.ChangeOrderFW.ComponentMode.PREVIEW_MODE;
            this.m_coRecordsTabControlPage.Name = "m_coRecordsTabControlPage";
            // 
            // m_commentsPage
            // 
            this.m_commentsPage.Controls.Add(this.m_coCommentsControl);
            resources.ApplyResources(this.m_commentsPage, "m_commentsPage");
            this.m_commentsPage.Name = "m_commentsPage";
            // 
            // m_coCommentsControl
            // 
            resources.ApplyResources(this.m_coCommentsControl, "m_coCommentsControl");
            this.m_coCommentsControl.Mode = Connectivity.Explorer.ChangeOrderFW.ComponentMode.PREVIEW_MODE;
            this.m_coCommentsControl.MsgBoard = null;
            this.m_coCommentsControl.Name = "m_coCommentsControl";
            // 
            // m_filesTabPage
            // 
            this.m_filesTabPage.Controls.Add(this.m_msgFileAttachmentControl);
            resources.ApplyResources(this.m_filesTabPage, "m_filesTabPage");
            this.m_filesTabPage.Name = "m_filesTabPage";
            // 
            // m_msgFileAttachmentControl
            // 
            this.m_msgFileAttachmentControl.AssociatedFileIdList = null;
            resources.ApplyResources(this.m_msgFileAttachmentControl, "m_msgFileAttachmentControl");
            this.m_msgFileAttachmentControl.CurrentCO = null;
            this.m_msgFileAttachmentControl.CurrentMessage = null;
            this.m_msgFileAttachmentControl.EnableCustomizedContextMenu = false;
            this.m_msgFileAttachmentControl.EnableExplorerObjectMenus = false;
            this.m_msgFileAttachmentControl.SetCOMarkupFolderConfiguration(Connectivity.Services.ChangeOrder.ChangeOrderMarkupFolderConfig.None);
            this.m_msgFileAttachmentControl.MsgBoard = null;
            this.m_msgFileAttachmentControl.Name = "m_msgFileAttachmentControl";
            this.m_msgFileAttachmentControl.NeedRepopulate = false;
            this.m_msgFileAttachmentControl.ObjectNumber = null;
            this.m_msgFileAttachmentControl.ServiceName = null;
            // 
            // m_routingPage
            // 
            this.m_routingPage.Controls.Add(this.m_RoutingControl);
            resources.ApplyResources(this.m_routingPage, "m_routingPage");
            this.m_routingPage.Name = "m_routingPage";
            // 
            // m_RoutingControl
            // 
            resources.ApplyResources(this.m_RoutingControl, "m_RoutingControl");
            this.m_RoutingControl.Dirty = false;
            this.m_RoutingControl.Mode = Connectivity.Explorer.ChangeOrderFW.ComponentMode.PREVIEW_MODE;
            this.m_RoutingControl.Name = "m_RoutingControl";
            this.m_RoutingControl.WorkFlowID = ((long)(0));
            this.m_RoutingControl.WorkFlowState = null;
            // 
            // m_statusPage
            // 
            this.m_statusPage.Controls.Add(this.m_coStatusControl);
            resources.ApplyResources(this.m_statusPage, "m_statusPage");
            this.m_statusPage.Name = "m_statusPage";
            // 
            // m_coStatusControl
            // 
            this.m_coStatusControl.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.m_coStatusControl, "m_coStatusControl");
            this.m_coStatusControl.Name = "m_coStatusControl";
            // 
            // COPreviewTabControl
            // 
            this.Controls.Add(this.m_tabControl);
            this.Name = "COPreviewTabControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.COPreviewTabControl_Load);
            this.m_tabControl.ResumeLayout(false);
            this.m_generalPage.ResumeLayout(false);
            this.m_associatedRecordsPage.ResumeLayout(false);
            this.m_commentsPage.ResumeLayout(false);
            this.m_filesTabPage.ResumeLayout(false);
            this.m_routingPage.ResumeLayout(false);
            this.m_statusPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #region IExplorerControlHelpContextProvider Members

        /// <summary>
        /// Maps each built-in page to its help topic; extension pages fall back to the change order
        /// list topic.
        /// </summary>
        public string HelpContext
        {
            get 
            {
                switch (m_tabControl.SelectedTabPageIndex)
                {
                    case 0:
                        return "ECO_General";
                    case 1:
                        return "ECO_Items";
                    case 2:
                        return "ECO_Comments";
                    case 3:
                        return "ECO_Files";
                    case 4:
                        return "ECO_Routing";
                    case 5:
                        return "ECO_Status";
                    default:
                        return "Change Order List"; 
                }
            }
        }

        #endregion

        #region IExplorerChild Members

        /// <summary>
        /// Set by the hosting explorer form; the Load handler compares it with the main form to
        /// decide whether to apply themes.
        /// </summary>
        public Connectivity.Explorer.Framework.ExplorerForm Form
        {
            get; set;
        }

        #endregion

        /// <summary>
        /// Clicking the cloaked-objects bar repeats its message in a modal box titled with the
        /// application title.
        /// </summary>
        private void m_popupMsgControl_Click(object sender, EventArgs e)
        {
            Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS,
                   ExplorerApp.Application.Title,
                   ButtonConfiguration.OK);
        }
    }
}
