using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.XtraCommonDialog;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Services.ChangeOrder;
using DevExpress.XtraBars;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Detail dialog for one change order. The ComponentMode set through Mode decides which edits
    /// are saved and what Closing asks before the dialog goes away.
    /// </summary>
    [NoAcceptButtonAttribute]
    [NoCancelButtonAttribute]
    public class CODetailForm : XtraExplorerDialog
    {
        private ActiveControlObject m_activeControlObject;
        private System.ComponentModel.IContainer components;
        private ChangeOrder m_changeOrder;
        private ComponentMode m_mode;
        private CommandManager m_commandManager;
        /// <summary>
        /// Shared with COHelpCommand so both open the same help topic.
        /// </summary>
        public const string m_detailHelpKeyword = "co_rec_menu.htm";
        /// <summary>
        /// Stays true once any save succeeds, across later workflow stages.
        /// </summary>
        private bool m_previouslySaved;
        private bool m_activityClicked;
        private bool m_cancelActivity;
        /// <summary>
        /// Key under which the form stores itself in DynamicContext for command handlers.
        /// </summary>
        public const string COFormContext = "COForm";
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Bar m_mainBar;
        private DevExpress.XtraBars.Bar m_primaryToolBar;
        private DevExpress.XtraBars.Bar m_coToolBar;
        private COPreviewTabControl m_coPreviewTabCtrl;
        private DevExpress.XtraBars.BarManager m_barManager;

        internal ActiveControlObject ActiveControlObj
        {
            get { return m_activeControlObject; }
        }

        public event CloseHandler OnClose;
        // This is an event that is scalled when user clicks on the Save button and data is saved.
        public event SaveClick OnSaveClick;
        public event CancelActivity OnCancelledActivity;

        public CODetailForm()
        {
            InitializeComponent();

            this.Shown += new System.EventHandler(this.CODetailForm_Shown);
            // Registered with the application's ActiveControlManager for the form's lifetime. It
            // is removed in the edit and new branch of Closing, and in OnClosed for other modes.
            m_activeControlObject = new CODetailFormControlObject(this);
            Connectivity.Explorer.Framework.ExplorerApp.Application.ActiveControlManager.AddControl(m_activeControlObject);

            HelpProductName = ((Connectivity.Common.ApplicationClass)Connectivity.Explorer.Framework.ExplorerApp.Application).HelpProductName;
            HelpKeyword = m_detailHelpKeyword;

            m_commandManager = new CommandManager(this.m_barManager);

            PopupMessageBarControl.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Warning_Yellow);
            PopupMessageBarControl.Message = Explorer.ChangeOrderFW.Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS;
            PopupMessageBarControl.Click += new System.EventHandler(this.PopupMessageBarControl_Click);

            // Assigned after CommandManager is built on the same bar manager.
            BarManager = m_barManager;
        }
        private void CODetailForm_Shown(object sender, EventArgs e)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("CODetailForm_Shown");
        }
        #region properties
        public bool UseTabSelectionSet { get; set; }

        public bool ActivityCancelled
        {
            get { return m_cancelActivity; }
            set { m_cancelActivity = value; }
        }

        public bool ActivityInProcess
        {
            get { return m_activityClicked; }
            set { m_activityClicked = value; }
        }

        public ChangeOrder ChangeOrder
        {
            get { return m_changeOrder; }
            set
            {
                // The setter dereferences the order, so null is not accepted. Mode is pushed to
                // the records and comments controls before each Populate, so a Mode change must
                // come first.
                m_changeOrder = value;
                m_coPreviewTabCtrl.ChangeOrder = value;
                m_coPreviewTabCtrl.GeneralControl.ChangeOrder = value;
                m_coPreviewTabCtrl.GeneralControl.Populate();
                m_coPreviewTabCtrl.RecordsTabControl.Mode = m_mode;
                m_coPreviewTabCtrl.RecordsTabControl.CurrentCO = m_changeOrder;
                m_coPreviewTabCtrl.RecordsTabControl.Populate();
                m_coPreviewTabCtrl.CommentsControl.ChangeOrder = value;
                m_coPreviewTabCtrl.CommentsControl.Mode = m_mode;
                m_coPreviewTabCtrl.CommentsControl.MsgBoard = m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection);
                m_coPreviewTabCtrl.CommentsControl.Populate();
                // The title is the number alone when StateName is null. Otherwise it is "number -
                // state display name". The read-only suffix is appended after either form.
                if (m_changeOrder.StateName == null)
                {
                    this.Text = m_changeOrder.Number;
                }
                else
                {
                    this.Text = m_changeOrder.Number + " - " + m_changeOrder.StateDisplayName;
                }

                if (ComponentMode.OPEN_READONLY_MODE == m_mode)
                {
                    this.Text = this.Text + Resource.IDS_READ_ONLY;
                }

                // The warning bar is shown only when the tab control reports files hidden by
                // permissions. Clicking it repeats the same text in a message box.
                if (m_coPreviewTabCtrl.FileCloaked())
                {
                    PopupMessageBarControl.Show();
                }
                else
                {
                    PopupMessageBarControl.Hide();
                }

                // we always create a change order, but later we do not want to enable the save if it is in markup mode and state is Cancelled, Closed
                if (m_mode == ComponentMode.MARKUP_MODE && 
                    (m_changeOrder.StateName == "Cancelled" || 
                    m_changeOrder.StateName == "Closed"))
                {
                    // Markup mode on a Cancelled or Closed order unbinds Save and disables it. The
                    // compare uses StateName, not the display name, and is case-sensitive.
                    BarItem barItem = m_commandManager.FindBarItem("COEdit.Save");
                    if (barItem != null)
                    {
                        this.m_commandManager.SetCommand(barItem, null);
                        barItem.Enabled = false;
                    }
                }
            }

        }

        public IExplorerDataModel ExplorerDataModel
        {
            set { this.m_coPreviewTabCtrl.ExplorerDataModel = value; }
        }

        public ComponentMode Mode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                m_coPreviewTabCtrl.Mode = value;
            }
        }
        #endregion

        #region Exposed public methods
        public void Populate()
        {
            m_coPreviewTabCtrl.Populate();
        }

        /// <summary>
        /// Lighter than the ChangeOrder setter. It accepts null, repopulates records only in new
        /// mode, and leaves general and comment controls as they were.
        /// </summary>
        public void SetChangeOrder(ChangeOrder changeOrder)
        {

            this.m_changeOrder = changeOrder;
            m_coPreviewTabCtrl.RecordsTabControl.CurrentCO = m_changeOrder;
            m_coPreviewTabCtrl.RecordsTabControl.Mode = m_mode;

            if (m_mode == ComponentMode.NEW_MODE)
            {
                m_coPreviewTabCtrl.RecordsTabControl.Populate();
            }

            if (m_changeOrder != null)
            {
                if (m_changeOrder.StateName == null)
                {
                    this.Text = m_changeOrder.Number;
                }
                else
                {
                    this.Text = m_changeOrder.Number + " - " + m_changeOrder.StateDisplayName;
                }

                if (ComponentMode.OPEN_READONLY_MODE == m_mode)
                {
                    this.Text = this.Text + Resource.IDS_READ_ONLY;
                }
                m_coPreviewTabCtrl.ChangeOrder = changeOrder;
                if (m_coPreviewTabCtrl.FileCloaked())
                {
                    PopupMessageBarControl.Show();
                }
                else
                {
                    PopupMessageBarControl.Hide();
                }
            }
        }

        public COPreviewTabControl TabControl
        {
            get { return m_coPreviewTabCtrl; }
        }

        /// <summary>
        /// Prefers the change order model owned by the explorer's current view. It falls back to
        /// ChangeOrderMgr.Instance when the view is not a data provider or supplies another model
        /// type.
        /// </summary>
        private ChangeOrderMgr GetCODataMgr()
        {
            ChangeOrderMgr changeOrderDataMgr = null;
            IExplorerDataProvider explorerDataProvider = Connectivity.Explorer.Framework.ExplorerApp.Application.ExplorerForm.ViewControl as IExplorerDataProvider;
            IExplorerDataModel explorerDataModel = null;
            if (explorerDataProvider != null)
            {
                explorerDataModel = explorerDataProvider.DataModel(Type.GetType("Connectivity.Explorer.ChangeOrderFW.ChangeOrderMgr"));
                changeOrderDataMgr = explorerDataModel as ChangeOrderMgr;

            }
            if (changeOrderDataMgr == null)
            {
                changeOrderDataMgr = ChangeOrderMgr.Instance;
            }
            return changeOrderDataMgr;
        }

        public ChangeOrder GetChangeOrder()
        {
            return m_changeOrder;
        }

        #endregion

        #region Implementation
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Form Events
        private void coPreviewTabControl_Load(object sender, System.EventArgs e)
        {
        }

        private void CODetailForm_Load(System.Object sender, System.EventArgs e)
        {
            // The form must be in DynamicContext before menus and toolbars are built, because
            // commands look it up under COFormContext.
            m_commandManager.DynamicContext.Add(COFormContext, this);
            m_commandManager.PopulateMenu(this.m_mainBar, Connectivity.Explorer.Framework.ExplorerApp.Application.CommandConfiguration, "COEdit.DialogMenu");
            m_commandManager.PopulateToolbar(this.m_primaryToolBar, Connectivity.Explorer.Framework.ExplorerApp.Application.CommandConfiguration, "COEdit.MainToolbar");
            m_commandManager.PopulateToolbar(this.m_coToolBar, Connectivity.Explorer.Framework.ExplorerApp.Application.CommandConfiguration, "COEdit.COToolbar");
            // Need to call this, otherwise the tab innits:
            MsgFileAttachmentControl fileControl = this.m_coPreviewTabCtrl.FilesControl;
            // Matched by the removals in OnClosed and CloseFormDueToActivity. A form left
            // subscribed would keep receiving updates after closing.
            Connectivity.Explorer.Framework.ExplorerApp.Application.DataChange += new EventHandler<DataChangeEventArgs>(this.OnDataChange);
            // Every load starts with no workflow activity in progress.
            m_activityClicked = false;
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CODetailForm));
            Connectivity.Explorer.ChangeOrderObjects.ChangeOrderMgr changeOrderMgr1 = new Connectivity.Explorer.ChangeOrderObjects.ChangeOrderMgr();
            this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.m_mainBar = new DevExpress.XtraBars.Bar();
            this.m_primaryToolBar = new DevExpress.XtraBars.Bar();
            this.m_coToolBar = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_coPreviewTabCtrl = new Connectivity.Explorer.ChangeOrderFW.COPreviewTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // m_barManager
            // 
            this.m_barManager.AllowCustomization = false;
            this.m_barManager.AllowQuickCustomization = false;
            this.m_barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_mainBar,
            this.m_primaryToolBar,
            this.m_coToolBar});
            this.m_barManager.DockControls.Add(this.barDockControlTop);
            this.m_barManager.DockControls.Add(this.barDockControlBottom);
            this.m_barManager.DockControls.Add(this.barDockControlLeft);
            this.m_barManager.DockControls.Add(this.barDockControlRight);
            this.m_barManager.Form = this;
            this.m_barManager.MainMenu = this.m_mainBar;
            this.m_barManager.MaxItemId = 90;
            // 
            // m_mainBar
            // 
            this.m_mainBar.BarName = "Main menu";
            this.m_mainBar.DockCol = 0;
            this.m_mainBar.DockRow = 0;
            this.m_mainBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.m_mainBar.OptionsBar.MultiLine = true;
            this.m_mainBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.m_mainBar, "m_mainBar");
            // 
            // m_primaryToolBar
            // 
            this.m_primaryToolBar.BarName = "View and Respond";
            this.m_primaryToolBar.DockCol = 0;
            this.m_primaryToolBar.DockRow = 1;
            this.m_primaryToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.m_primaryToolBar.Offset = 1;
            resources.ApplyResources(this.m_primaryToolBar, "m_primaryToolBar");
            
            // 
            // m_coToolBar
            // 
            this.m_coToolBar.BarName = "Respond";
            this.m_coToolBar.DockCol = 1;
            this.m_coToolBar.DockRow = 1;
            this.m_coToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            resources.ApplyResources(this.m_coToolBar, "m_coToolBar");
            
            // 
            // barDockControlTop
            // 
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlTop, ((bool)(resources.GetObject("barDockControlTop.ShowHelp"))));
            // 
            // barDockControlBottom
            // 
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlBottom, ((bool)(resources.GetObject("barDockControlBottom.ShowHelp"))));
            // 
            // barDockControlLeft
            // 
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlLeft, ((bool)(resources.GetObject("barDockControlLeft.ShowHelp"))));
            // 
            // barDockControlRight
            // 
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlRight, ((bool)(resources.GetObject("barDockControlRight.ShowHelp"))));
            // 
            // m_coPreviewTabCtrl
            // 
            this.m_coPreviewTabCtrl.ChangeOrder = null;
            resources.ApplyResources(this.m_coPreviewTabCtrl, "m_coPreviewTabCtrl");
            this.m_coPreviewTabCtrl.ExplorerDataModel = changeOrderMgr1;
            this.m_coPreviewTabCtrl.Mode = Connectivity.Explorer.ChangeOrderFW.ComponentMode.PREVIEW_MODE;
            this.m_coPreviewTabCtrl.Name = "m_coPreviewTabCtrl";
            this.m_helpProviderDialog.SetShowHelp(this.m_coPreviewTabCtrl, ((bool)(resources.GetObject("m_coPreviewTabCtrl.ShowHelp"))));
            // 
            // CODetailForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_coPreviewTabCtrl);
            this.Controls.Add(barDockControlLeft);
            this.Controls.Add(barDockControlRight);
            this.Controls.Add(barDockControlBottom);
            this.Controls.Add(barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.KeyPreview = true;
            this.Name = "CODetailForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.CODetailForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.CODetailForm_Closing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CODetailForm_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Sets Cancel so Closing treats this as a user cancel and runs the data-loss prompts.
        /// </summary>
        protected void CloseForm()
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// This is public so the Back button, next and previous buttons could reload the page.
        /// they need this dialog to reload everything.
        /// </summary>
        public void RefreshDialog()
        {
            // In edit, comment and markup modes, dirty edits are discarded only when the user
            // answers Yes. Any other answer leaves the dialog untouched.
            if (m_mode == ComponentMode.EDIT_MODE || m_mode == ComponentMode.ADD_COMMENT_MODE || m_mode == ComponentMode.MARKUP_MODE)
            {
                if (m_coPreviewTabCtrl.IsDirty())
                {
                    if (Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(Resource.IDS_DATA_MODIFIED_NOTIFICATION_CONTENT, Resource.IDS_DATA_MODIFIED_NOTIFICATION_CAPTION, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo) != DialogResult.Yes)
                        return;
                }
            }
            
            // A new order has nothing stored to reread, so refresh stops here. That happens after
            // any prompt has already been shown.
            if (m_mode == ComponentMode.NEW_MODE)
                return;
            // 3/24/09 - new to fix IR204
            ChangeOrderMgr changeOrderDataMgr = GetCODataMgr();

            if (changeOrderDataMgr != null)
            {
                // m_changeOrder must be set here, because its Id selects the order to reread.
                ChangeOrder changeOrder = changeOrderDataMgr.GetChangeOrderById(m_changeOrder.Id, true);

                // only refresh the review status, this is to have the columns under review status refreshed.
                ChangeOrderObjectType changeOrderObjType = (ChangeOrderObjectType)Explorer.Framework.ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];
                // Review status is updated on the shared explorer type first, so list columns show
                // the reread state.
                changeOrderObjType.UpdateReviewStatus(changeOrder);
                // copy the relevant data from the re-read CO, to be able to refresh everything that is in the dialog
                // also, this will cause the preview image to refresh, in case Save routing or Submit was clicked.
                ChangeOrder = changeOrder;
                ((Explorer.Framework.IExplorerControl)m_coPreviewTabCtrl).Refresh();
                // Edited-property tracking and the routing dirty flag are cleared after the
                // reload. The fresh data is then not reported as user edits.
                m_coPreviewTabCtrl.RecordsTabControl.EditedPropertyHash.Clear();

                // Reset the Dirty flag in the Routing control.
                m_coPreviewTabCtrl.RoutingControl.Dirty = false;
            }
        }

        /// <summary>
        /// Adds a wrapper delegate that calls the handler, so passing the same handler to -= on
        /// OnClose does not remove it.
        /// </summary>
        public void SubscribeToClose(CloseHandler handler)
        {
            this.OnClose += new CloseHandler(handler.Invoke);
        }

        /// <summary>
        /// Save method is called when we need to save the data and yet still keep the dialog open.
        /// The reason is that we may want to save some changes because we want to submit someting to
        /// workflow, and Save the CO first always. 
        /// </summary>
        /// <param name="isClosingForm"></param> // 
        /// It is important to know if the form is closing because of it being canceled
        /// we should check that before we save the files as executable, or else they will be saved
        /// but the form will be canceled.
        /// <returns>If save went ok, it returns true, otherwise it returns false</returns>
        private bool Save(bool isClosingForm)
        {
            // Returns false when a step throws or when OnSaveClick reports failure. Edit and new
            // mode write the general data, sync preferences and tab contents. Other modes write
            // only when the attachments are dirty.
            bool retVal = true;
            try
            {
                if ((m_mode == ComponentMode.EDIT_MODE) || (m_mode == ComponentMode.NEW_MODE))
                {
                    // General fields are committed first. Focus then moves to the form so pending
                    // control validation runs before the tab control saves.
                    m_coPreviewTabCtrl.GeneralControl.SaveChanges();
                    this.Focus();    // fix for IR 563. Runs validate and prevented that not focusing on control tried in 
					// this form anymore.
                    
                    m_coPreviewTabCtrl.SaveSyncPreferences();

                    m_coPreviewTabCtrl.Save();

                    if (!m_coPreviewTabCtrl.GeneralControl.isError)
                    {
                        Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(Resource.IDS_DUEDATE_EARLY, null);
                        return false;
                    }
                }
                else
                {
                    // Save the attachments first so that we know whether the save was successfull.
                    // If the files are first saved, and then saving fails, it will not revert what
                    // was done to the files.
                    if (m_coPreviewTabCtrl.FilesControl.IsDirty())
                    {
                        // Attachments are saved before OnSaveClick runs. A failure in OnSaveClick
                        // therefore does not undo file changes already made.
                        m_coPreviewTabCtrl.Save();
                    }
                }

                // The Form can only get closed through here if the activity is being closed, so the save
                // operations should be done within the CloseFormDueToActivity method and
                // CloseForm should not be called :
                m_coPreviewTabCtrl.FilesControl.IsClosingParentForm = isClosingForm;

                // With no subscriber the save counts as successful. m_previouslySaved records any
                // success, because Closing reports OK from it after a later discard.
                if (OnSaveClick != null)
                {
                    retVal = OnSaveClick();

                    // Must be kept track of since they could save at one workflow stage and cancel at another
                    if (retVal)
                    {
                        m_previouslySaved = true;
                    }
                }
                else
                {
                    m_previouslySaved = true;
                }
                return retVal;
            }
            catch (Exception ex)
            {
                // The error code is trimmed before the exact compare. Only code "401" is shown
                // directly; every other error goes to CORestrictionUtility.
                string errorCode = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(ex).Trim();
                if (errorCode.Equals("401"))
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
                }
                else
                {
                    CORestrictionUtility.HandleException(ex, 1);
                }

                return false;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Owned EditCreateForms are told that their owner is closing, after Closing has
            // already let them veto.
            if (this.OwnedForms != null)
            {
                foreach (Form ownedForm in this.OwnedForms)
                {
                    EditCreateForm editCreateForm = ownedForm as EditCreateForm;
                    if (editCreateForm != null)
                    {
                        editCreateForm.EditCreateForm_FormClosed(this, new FormClosedEventArgs(CloseReason.FormOwnerClosing));
                    }
                }
            }
            this.Owner.Activate();
            base.OnClosed(e);
            // The handler is removed after base.OnClosed, followed by disposal of the command
            // manager and deactivation of the tab control.
            Connectivity.Explorer.Framework.ExplorerApp.Application.DataChange -= new EventHandler<DataChangeEventArgs>(this.OnDataChange);
            if (m_mode != ComponentMode.EDIT_MODE && m_mode != ComponentMode.NEW_MODE)
            {
                Explorer.Framework.ExplorerApp.Application.ActiveControlManager.RemoveControl(m_activeControlObject);
            }
            m_commandManager.Dispose();
            m_coPreviewTabCtrl.Deactivate();
        }

        /// <summary>
        /// Closing runs in a fixed order. Owned EditCreateForms may veto first. Then OnClose fires,
        /// even if a later prompt keeps the form open. Then the mode-specific data-loss prompts
        /// run, and they apply only while DialogResult is Cancel.
        /// </summary>
        private void CODetailForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Let owned item forms decide first whether closing may continue.
            if (this.OwnedForms != null)
            {
                foreach (Form ownedForm in this.OwnedForms)
                {
                    EditCreateForm editCreateForm = ownedForm as EditCreateForm;
                    if (editCreateForm != null)
                    {
                        FormClosingEventArgs closingArgs = new FormClosingEventArgs(CloseReason.FormOwnerClosing, false);
                        editCreateForm.EditCreateForm_FormClosing(this, closingArgs);
                        // Each owned form's answer overwrites e.Cancel. The first form that
                        // cancels stops the loop, so later owned forms are not asked.
                        e.Cancel = closingArgs.Cancel;
                        if (closingArgs.Cancel)
                        {
                            return;
                        }
                    }
                }
            }

            // Call when form is closing:
            if (OnClose != null)
                OnClose();

            //alert if Add Comment and cancel pressed
            if (m_mode == ComponentMode.ADD_COMMENT_MODE)
            {
                // Comment mode warns only when the message board holds new, unsent messages.
                // MsgBoard is read twice here, once for the null check and once for the count.
                if (m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).NewMessages != null && m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).NewMessages.Count > 0)
                {
                    if (this.DialogResult.Equals(DialogResult.Cancel))
                    {
                        try
                        {
                            DialogResult dlgResult = Autodesk.DataManagement.Client.Framework.Forms.Library.ShowWarning(Resource.IDS_DATA_LOSS_MESSAGE, Connectivity.Explorer.Framework.ExplorerApp.Application.Title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNoCancel);
                            if (dlgResult == DialogResult.Cancel)
                            {
                                e.Cancel = true;
                                return;
                            }
                            else if (dlgResult == DialogResult.Yes)
                            {
                                bool fSaved = true;
                                if (OnSaveClick != null)
                                {
                                    fSaved = OnSaveClick();
                                }
                                if (fSaved)
                                {
                                    // After a successful save, DialogResult becomes OK before
                                    // Close is called again. The nested Closing pass then skips
                                    // this prompt.
                                    this.RefreshDialog();
                                    this.DialogResult = DialogResult.OK;
                                }

                                // Close is called here whether or not OnSaveClick reported
                                // success.
                                this.Close();
                            }

                        }
                        catch (Exception ex)
                        {
                            Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
                        }
                    }
                }

            }
            else if (m_mode == ComponentMode.MARKUP_MODE)
            {
                // If they dirtied the view, then they may not have saved it, so warn them incase 'cancel' was clicked
                // prior to the save or responding to the save confirmation dialog
                MsgFileAttachmentControl fileControl = null;
                // In markup mode only a dirty tab control triggers the prompt. Yes saves and
                // closes. Cancel, or a failed save, keeps the form open. No closes without saving.
                if (m_coPreviewTabCtrl.IsDirty())
                {
                    if (this.DialogResult.Equals(DialogResult.Cancel))
                    {
                        try
                        {
                            DialogResult dlgResult = Autodesk.DataManagement.Client.Framework.Forms.Library.ShowWarning(Resource.IDS_DATA_LOSS_MESSAGE, Connectivity.Explorer.Framework.ExplorerApp.Application.Title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNoCancel);
                            if (dlgResult == DialogResult.Cancel)
                            {
                                e.Cancel = true;
                                return;
                            }
                            else if (dlgResult == DialogResult.Yes)
                            {
                                if (this.Save(true))
                                {
                                    this.RefreshDialog();
                                    this.DialogResult = DialogResult.OK;
                                    this.Close();
                                }
                                else
                                {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            else
                            {
                                // On No, markup files already written to NewMarkupList are
                                // reported. The close goes ahead, so the user learns that those
                                // files exist.
                                fileControl = TabControl.FilesControl;
                                ArrayList saveList = fileControl.NewMarkupList;

                                if (saveList.Count > 0 && fileControl.IsDirty())
                                {
                                    //Warn that some view export files were saved.
                                    string viewFilesSaved = Resource.IDS_SAVED_MARKUPS_MESSAGE + "\n";
                                    // Builds the message text, a blank line, then one file name
                                    // per line. Two new markups give the message followed by two
                                    // name lines.
                                    foreach (string fileName in saveList)
                                    {
                                        viewFilesSaved = viewFilesSaved + "\n" + fileName;
                                    }
                                    DialogResult viewFileDialogResult = Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(viewFilesSaved, Resource.IDS_SAVED_MARKUPS_TITLE, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OK);
                                }
                                // OK is reported when an earlier SaveForm or OnSaveClick
                                // succeeded, even though this close discarded the latest edits.
                                if (m_previouslySaved)
                                {
                                    this.DialogResult = DialogResult.OK;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
                        }

                    }
                    else
                    {
                        if (m_previouslySaved)
                        {
                            this.DialogResult = DialogResult.OK;
                        }
                    }
                }
                else
                {
                    if (m_previouslySaved)
                    {
                        this.DialogResult = DialogResult.OK;
                    }
                }
            }
            else if (m_mode == ComponentMode.EDIT_MODE || m_mode == ComponentMode.NEW_MODE)
            {
                // When a workflow activity was started and then cancelled, OnCancelledActivity is
                // raised and the form stays open. No data-loss prompt is shown.
                if (this.ActivityCancelled && this.ActivityInProcess)
                {
                    if (this.OnCancelledActivity != null)
                    {
                        this.OnCancelledActivity();
                    }
                    e.Cancel = true;
                }
                else
                {
                    // Form Cancel: prompt to save only when data is dirty
                    if (m_coPreviewTabCtrl.IsDirty())
                    {
                        if (this.DialogResult.Equals(DialogResult.Cancel))
                        {
                            DialogResult dlgResult = Autodesk.DataManagement.Client.Framework.Forms.Library.ShowWarning(Resource.IDS_DATA_LOSS_MESSAGE, Connectivity.Explorer.Framework.ExplorerApp.Application.Title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNoCancel);
                            if (dlgResult == DialogResult.Cancel)
                            {
                                e.Cancel = true;
                                return;
                            }
                            else if (dlgResult == DialogResult.Yes)
                            {
                                bool retVal = this.Save(true);
                                if (retVal)
                                {
                                    this.DialogResult = DialogResult.OK;
                                    this.Close();
                                }
                                else
                                {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                        }
                    }


                    // don't prompt to save since Cancel was clicked
                    if (this.DialogResult.Equals(DialogResult.Cancel))
                    {
                        // A Cancel that got this far is turned into OK and the dirty state is
                        // cleared. Any later Close then passes without prompting again.
                        this.DialogResult = DialogResult.OK;
                        m_coPreviewTabCtrl.ClearDirty();
                    }
                    m_coPreviewTabCtrl.SaveSyncPreferences();
                    // In edit and new mode the control object registered in the constructor is
                    // removed here; OnClosed removes it in the other modes.
                    Explorer.Framework.ExplorerApp.Application.ActiveControlManager.RemoveControl(m_activeControlObject);
                }
            }
        }

        /// <summary>
        /// used when the user has completed some activity on the form
        /// </summary>
        public bool SaveForm()
        {
            // Saves while keeping the form open, because isClosingForm is false.
            bool retVal = false;
            retVal = this.Save(false);
            if (retVal)
            {
                m_previouslySaved = true;
                // After success the new-markup list is emptied, so the markup-mode No branch does
                // not list files already saved.
                m_coPreviewTabCtrl.FilesControl.ClearNewMarkupList();
            }
            return retVal;
        }

        #region Data Change Event Handling
        private void OnDataChange(object sender, DataChangeEventArgs args)
        {
            // Only updates for this dialog's order are applied, matched by Id. m_changeOrder must
            // already be set when an update arrives.
            foreach (ExplorerChangeList.UpdateContext updateContext in args.ChangeList.Updates)
            {
                ChangeOrderExplorerObject coObject = updateContext.Object as ChangeOrderExplorerObject;
                if (coObject != null)
                {
                    if (m_changeOrder.Id == coObject.ChangeOrder.Id)
                    {
                        this.SetChangeOrder(coObject.ChangeOrder);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Re-define the Enter to TAB function that is defined for every form
        /// for this form we want the focus ignored on the Description control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CODetailForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter key should function as a Enter -> TAB equivalent, except when description control 
            // is active. Default behaviour of Textbox is to ignore the Tab key, and move to advance the 
            // cursor instand.
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Enter moves focus like Tab except in the description box, where Enter stays in
                // the text.
                if (!this.TabControl.GeneralControl.DescriptionBox.MaskBox.Focused)
                {
                    e.Handled = true;
                    SendKeys.Send("{TAB}");
                }
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                // Escape closes through the normal Closing path, so the same prompts apply.
                e.Handled = true;
                this.Close();
            }
        }

        private void PopupMessageBarControl_Click(object sender, EventArgs e)
        {
            Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS, Connectivity.Explorer.Framework.ExplorerApp.Application.Title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OK);
        }

        #region Delegates and Event Handlers
        public delegate void CloseHandler();
        public delegate bool SaveClick();

        public delegate void CancelActivity();
        #endregion

        /// <summary>
        /// This will close down the form and update the distribution list on the
        /// CO Message Board so that they can be shown in the Routing Widget. This
        /// should only be used when an activity is being closed in the workflow.
        /// </summary>
        /// <remarks>
        /// This should handle any precursor operations before closing the form.
        /// In this case, it would save all modifications so that the info is not lost.
        /// If we just close the form, the user gets a save message interrput the close.
        /// </remarks>
        public void CloseFormDueToActivity()
        {
            // Only edit mode is handled. m_activityClicked set here is what ActivityInProcess
            // reports to Closing. The result of Save(true) is not checked.
            if (m_mode == ComponentMode.EDIT_MODE)
            {
                //  allows closing form without getting an alert for saving
                m_activityClicked = true;

                // We cannot save and not close a form because that causes verious issues.
                // Save the CO data
                Save(true);

                // It is possible that the CO was reverted (release version) if that is the case,
                // the m_cancelActivity should be set to false, and the form should be closed. Otherwise
                // it should not get Closed. 
                if (!m_cancelActivity)
                {
                    // DataChange is unsubscribed early so an update arriving during the state
                    // change does not reload this form. OnClosed removes it again, and removing a
                    // handler that is no longer attached has no effect.
                    Connectivity.Explorer.Framework.ExplorerApp.Application.DataChange -= new EventHandler<DataChangeEventArgs>(this.OnDataChange);
                    // Call Close Form, but set the DialogResult as OK so that the Closing event
                    // SaveChanges will not get called, this would cause the data save alert and
                    // crashed due to the fact that user's selection has been cleared due to the 
                    // activity update (state change)
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Empty override: calling ShowHelp on this form shows nothing.
        /// </summary>
        public override void ShowHelp()
        {
        }

        #region Form command handlers and help command handler
        /// <summary>
        /// Handler for MENU_HELP.
        /// </summary>
        public class COHelpCommand : HelpCommand
        {
            public COHelpCommand() : base(((Connectivity.Common.ApplicationClass)Connectivity.Explorer.Framework.ExplorerApp.Application).HelpProductName, m_detailHelpKeyword) { }
        }

        /// <summary>
        /// Handler for MENU_OTHER_ABOUT.
        /// </summary>
        public class AppHelpCommand : HelpCommand
        {
            public AppHelpCommand() : base(((Connectivity.Common.ApplicationClass)Connectivity.Explorer.Framework.ExplorerApp.Application).HelpProductName, "HELPMAP_EXP_ABOUT_VAULT_CP") { }
        }

        /// <summary>
        /// Handler for MENU_FILE_REFRESH and the corresponding toolbar button.
        /// </summary>
        private sealed class RefreshCommand : MenuVisibilityCommand
        {
            public RefreshCommand() : base(MenuVisibilityOption.AnyContext) { }

            public override void OnExecute(ExplorerCommandContext context)
            {
                // Does nothing unless a CODetailForm registered itself under COFormContext in
                // Load.
                if (!context.DynamicContext.ContainsKey(COFormContext))
                    return;
                CODetailForm dlg = context.DynamicContext[COFormContext] as CODetailForm;
                dlg.RefreshDialog();
            }
            public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
            {
                if (!context.DynamicContext.ContainsKey(COFormContext))
                    return;
                CODetailForm dlg = context.DynamicContext[COFormContext] as CODetailForm;
                base.OnUpdate(context, ref commandState);

                //Only enable if CO exists:
                if (dlg.ChangeOrder == null || dlg.ChangeOrder.StateName == null)
                {
                    // Refresh stays disabled when there is no order or its StateName is null.
                    commandState.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Handler for MENU_FILE_EXIT.
        /// </summary>
        public class ExitCommand : MenuVisibilityCommand
        {
            public override void OnExecute(ExplorerCommandContext context)
            {
                CODetailForm dlg = (context.DynamicContext[CODetailForm.COFormContext]) as CODetailForm;
                // Goes through CloseForm, so Closing sees Cancel and prompts about unsaved data.
                dlg.CloseForm();
            }
        }

        #endregion

        #region Internal implementation of ICustomizer
        internal class CODetailFormControlObject : Explorer.Framework.ActiveControlObject, IExplorerControl
        {
            private CODetailForm m_CODetailForm;
            protected CommandProviderSet m_commandProviders = new CommandProviderSet();
            
            public CODetailFormControlObject(CODetailForm coDetailForm)
            {
                m_CODetailForm = coDetailForm;
            }

            public System.Windows.Forms.Control Control
            {
                get { return m_CODetailForm; }
            }
            public ICustomizer Customizer
            {
                get { return m_CODetailForm.TabControl.Customizer; }
            }
            public object Tag
            {
                get { return m_CODetailForm; }
            }

            public ExplorerSelectionSet SelectionSet
            {
                get
                {
                    ExplorerSelectionContainer container = new ExplorerSelectionContainer();
                    // A new selection holding the current order is built on every read.
                    container.Add(new ChangeOrderExplorerObject(m_CODetailForm.GetChangeOrder()), false);

                    return container;
                }
            }

            public CommandProviderSet CommandProviders
            {
                get { return m_CODetailForm.TabControl.CommandProviders; }
            }

            // The dialog is what its commands act on (CommandManager hands it to them as their active control).
            public void Activate(IExplorerObject activatedObject)
            {
            }

            public void Deactivate()
            {
            }

            public void Refresh()
            {
            }

            public ISelectionProvider SelectionProvider
            {
                get { return null; }
            }

            public void SetSelection(IExplorerObject selection, SetSelectionCallback callback = null)
            {
            }
        }
        #endregion
    }; // class CODetailForm
}
