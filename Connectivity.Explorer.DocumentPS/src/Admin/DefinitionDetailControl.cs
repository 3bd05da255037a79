/*
 * Hosts an editor for one lifecycle definition: a state list on the left and, on the right, five
 * tab pages (general, transition, security, control for purge options, comment) that show
 * whichever state is focused in the list. The host sets EditDefinition and the ACL dictionaries,
 * then calls Populate. The state list raises a focus event, which stores the focused state in
 * m_currentEditState and fills only the active tab. Switching tabs fills the newly selected page,
 * with a full populate on the first visit after a focus change and a lighter refresh after that.
 * Edits made in the child controls are not applied here; apart from a grid redraw and a state id
 * stamp, each child event is only relayed to the host through this control's own public events.
 */
namespace Connectivity.Explorer.DocumentPS.Admin
{
    using Connectivity.Request.Foundation.Currency;
    using DevExpress.XtraEditors;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Autodesk.DataManagement.Client.Framework.Forms;

    public partial class DefinitionDetailControl : XtraUserControl
    {
        /// <summary>
        /// Signatures for events this control raises toward its host; the argument objects come
        /// from the child controls and are forwarded unchanged.
        /// </summary>
        public delegate void DefaultStateChangedEventHandler(object sender, StateSelectedEventArgs args);
        public delegate void RollbackStateChangedEventHandler(object sender, StateSelectedEventArgs args);
        public delegate void StateInfoChangedEventHandler(object sender, StateInfoModifyEventArgs args);
        public delegate void StateOrderChangedEventHandler(object sender, StateSelectedEventArgs args);

        #region Member variables ///////////////////////////////////////////////////////////////////

        /// <summary>
        /// Backs Editable; starts true. Every change made through the property or through
        /// SetEditable(bool) is pushed to all six child controls by SetEditable().
        /// </summary>
        private bool m_editable = true;
        /// <summary>
        /// State focused in the state list, set only by OnStateInfoControlFocusedRowChanged. It is
        /// null until the first focus event, and every tab populate and refresh method except the
        /// transition one returns early while it is null.
        /// </summary>
        private LifecycleState m_currentEditState = null;
        /// <summary>
        /// Read only when the state list is populated, to decide whether double-clicking in the
        /// list is enabled; changing it takes effect at the next Populate.
        /// </summary>
        private bool m_showDefaultStateColumn = true;
        /// <summary>
        /// Active tab as tracked by this control; it decides which page is filled on focus changes
        /// and refreshes. The ActiveTabPage setter casts it straight to a tab index, so its values
        /// must match the designer page order.
        /// </summary>
        private ActiveTabPageEnum m_activeTabPage = ActiveTabPageEnum.GeneralTab;
        /// <summary>
        /// These three flags are cleared on every focus change, so the first visit to the general,
        /// security or comment tab calls the full populate method and later visits only refresh.
        /// The transition and control tabs have no flag because they are repopulated every time.
        /// </summary>
        private bool m_isGeneralTabPopulated = false;
        private bool m_isSecurityTabPopulated = false;
        private bool m_isCommentTabPopulated = false;
        private string m_defaultPermission = string.Empty;
        private System.Collections.Generic.List<string> permissionList = null;
        #endregion



        #region Properties /////////////////////////////////////////////////////////////////////////

        /// <summary>
        ///   whether the control is editable                
        /// </summary>
        public bool Editable
        {
            get
            {
                return m_editable;
            }
            set
            {
                m_editable = value;
                // Re-applies the flag at once, so assigning the same value again still rewrites
                // Enable on every child control.
                SetEditable();

            }
        }

        public bool ShowDefaultStateColumn
        {
            get
            {
                return m_showDefaultStateColumn;
            }
            set
            {
                m_showDefaultStateColumn = value;
            }
        }

        /// <summary>
        /// Definition being edited; its States list feeds the state list, and the transition tab
        /// receives the whole definition. Null is tolerated: the state list then shows an empty
        /// list and the transition tab is left as it was.
        /// </summary>
        public LifecycleDefinition EditDefinition
        {
            get;

            set;
        }

        /// <summary>
        /// Per-state ACLs keyed by LifecycleState.Id; Initialize creates them empty, and the
        /// security tab methods read them. Browsable(false) keeps this one out of the designer
        /// property grid. The setters are public, so a host may replace a dictionary, which is why
        /// the security code checks each one for null before use.
        /// </summary>
        [Browsable(false)]
        public Dictionary<long, List<Ace>> EditStateBasedACLDictionary
        {
            get;

            set;
        }

        public Dictionary<long, List<Ace>> ItemFileSecurityACLDictionary
        {
            get;

            set;
        }

        public Dictionary<long, List<Ace>> FolderFileSecurityACLDictionary
        {
            get;

            set;
        }

        /// <summary>
        /// Read-only outside this class; it changes only when the state list reports a new focused
        /// row.
        /// </summary>
        public LifecycleState CurrentEditState
        {
            get
            {
                return m_currentEditState;
            }
        }

        public ActiveTabPageEnum ActiveTabPage
        {
            get
            {
                return m_activeTabPage;
            }
            set
            {
                // Selecting the page is left to the tab control; this setter fills nothing itself,
                // and filling happens only in the SelectedPageChanged handler or on a focus event.
                m_activeTabPage = value;                                
                m_tabControl.SelectedTabPageIndex = (int)m_activeTabPage;
            }
        }

        #endregion Properties /////////////////////////////////////////////////////////////////////

        /// <summary>
        ///   Constructor
        /// </summary>
        public DefinitionDetailControl()
        {
            // InitializeComponent must run first because Initialize subscribes to events on the
            // child controls it creates.
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Write-only pass-through to the state list's focused-row event switch; m_currentEditState
        /// is updated only from that event, so turning it off can leave the tabs showing an earlier
        /// state.
        /// </summary>
        public bool EnableFocusedStateChangedEvent
        {
            set
            {
                m_stateInfoControl.EnableFocusedRowChangedEvent = value;
            }
        }

        /// <summary>
        /// Write-only pass-through to the purge option control; the value is not re-applied when
        /// the control tab is repopulated.
        /// </summary>
        public bool PurgeRestrictionOptionEnabled
        {
            set
            {
                m_purgeOptionControl.PurgeRestrictOptionEnabled = value;
            }
        }
        #region Events handler //////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Host-facing events; most reuse a child control's delegate type, so the host handles the
        /// same argument types those controls raise.
        /// </summary>
        public event DefaultStateChangedEventHandler OnDefaultStateChanged;

        public event StateInfoChangedEventHandler OnStateGeneralInfoModified;

        public event StateInfoControl.StateSelectedEventHandler OnLCStateAdded;

        public event StateInfoControl.StateSelectedEventHandler OnLCStateRemoved;

        public event StateOrderChangedEventHandler OnStateReordered;

        public event StateSecurityControl.StateACEAddedEventHandler OnStateACEAdded;

        public event StateSecurityControl.StateACERemovedEventHandler OnStateACERemoved;

        public event StateSecurityControl.StateACEEditEventHandler OnStateACEEdited;

        public event StateSecurityControl.UseStateBasedSecurityEventHandler OnUseStateBasedSecurity;

        public event CommentTabControl.AddCommentEventHandler OnStateCommentAdded;

        public event CommentTabControl.RemoveCommentsEventHandler OnStateCommentRemoved;

        public event CommentTabControl.EditCommentEventHandler OnStateCommentEdited;

        public event CommentTabControl.SetDefaultCommentEventHandler OnSetStateCommentDefault;

        public event PurgeOptionControl.PurgeOptionChangedEventHandle OnPurgeOptionChanged;

        public event StateSecurityControl.UseItemFileSecurityEventHandler OnUseItemFileSecurity;

        public event StateSecurityControl.UseFolderFileSecurityEventHandler OnUseFolderFileSecurity;

        /// <summary>
        /// The pre-check events forward the child's PreCheckEventArgs object itself, so whatever a
        /// host subscriber sets on it is visible to the child control that raised it.
        /// </summary>
        public event System.EventHandler<PreCheckEventArgs> OnStateCommentAddedPreCheck;

        public event System.EventHandler<PreCheckEventArgs> OnTransitionEditPrecheck;

        public event System.EventHandler<SelectedTransitionArgs> OnTransitionEdited;

        #endregion  Events handler ///////////////////////////////////////////////////////////////

        /// <summary>
        ///  populate control content, will clear pending region, if there is a pending region.
        /// </summary>
        public void Populate()
        {
            // Pending add and remove markers are cleared first, so the rebuilt state list and the
            // transition tab show no additions or removals from an earlier edit.
            ClearPendingStatesDisplayCache();

            PopulateStateInfoControl();
        }

        /// <summary>
        ///  refresh controls with current editing state.
        /// </summary>
        public void RefreshDefinitionDetailControl()
        {

            //refresh statelist
            RefreshStateInfoControl();

            //refresh current active tabpage            
            RefreshTabPageByActiveTab(m_activeTabPage);
        }

        /// <summary>
        ///  update control state when change control in host form.
        /// </summary>
        /// <param name="state"></param>
        /// <param name="added"></param>
        public void UpdateDefinitionDetailControlStatus(LifecycleState state, bool added)
        {
            // Keeps the state list and the transition tab's pending-state buffer in step for a
            // state the host has added or removed; state must not be null because its Id is read
            // in both branches.
            if (added)
            {
                m_stateInfoControl.SetAddition(state);
                m_transitionTabControl.SetAddedState(state.Id);
            }
            else
            {
                m_stateInfoControl.SetRemoval(state);
                m_transitionTabControl.SetRemovedState(state.Id);
                // A removal disables the five tab controls; they stay disabled until the next
                // focus event sets them again from StateEnable.
                SetTabControlsEnabled(false);
            }

            // Only the transition tab is repopulated here, so it picks up the buffered addition or
            // removal at once; other tabs keep their current content.
            if (m_activeTabPage == ActiveTabPageEnum.TransitionTab)
            {
                PopulateTransitionTabControl();
            }
        }
        /// <summary>
        ///  set states to pending addition states
        /// </summary>
        /// <param name="additions"></param>
        public void SetStateInfoAdditions(List<LifecycleState> additions)
        {
            // The whole list is marked as pending in one call; the foreach below requires
            // additions to be non-null.
            m_stateInfoControl.SetAddition(additions);

            //Note need to buffer the states added from transaction
            //So that when user activates tab transition, transition page can show the added states
            foreach (LifecycleState state in additions)
            {
                m_transitionTabControl.SetAddedState(state.Id);
            }
        }
        /// <summary>
        /// set whether editable
        /// </summary>
        public void SetEditable(bool editable)
        {
            // Same effect as assigning the Editable property.
            m_editable = editable;
            SetEditable();
        }
        /// <summary>
        ///  clear cached datamanager
        /// </summary>
        public void ResetAdminDataMgr()
        {
            // Only the security tab's cache is reset; the other tabs are not touched.
            m_securityTabControl.ResetAdminDataMgr();
        }

        public void SetNameTextBoxFocusd()
        {
            m_generalTabControl.SetNameBoxFocusd();
        }

        public void SetFocusState(string focusStateDisplayName)
        {
            // Passes the name through to the state list; any resulting focus change reaches this
            // control through the focused-row event, which refills the active tab.
            m_stateInfoControl.SetFocusState(focusStateDisplayName);
        }

        #region Private ////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Creates the empty ACL dictionaries, then subscribes to the child control events that
        /// this control relays. The security tab's three Use* events are not subscribed here;
        /// PopulateSecurityTabControl attaches them.
        /// </summary>
        private void Initialize()
        {
            EditStateBasedACLDictionary = new Dictionary<long, List<Ace>>();
            ItemFileSecurityACLDictionary = new Dictionary<long, List<Ace>>();
            FolderFileSecurityACLDictionary = new Dictionary<long, List<Ace>>();
            permissionList = new List<string>();

            // Tab switches drive the lazy filling of the selected page.
            m_tabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(OnTabControlSelectedIndexChanged);
            m_stateInfoControl.OnDefaultStateChanged += new StateInfoControl.StateSelectedEventHandler(OnStateInfoControlDefaultStateChanged);
            // The focused-row event is the only source of m_currentEditState.
            m_stateInfoControl.OnStateFocusedRowChanged += new StateInfoControl.StateSelectedEventHandler(OnStateInfoControlFocusedRowChanged);
            m_stateInfoControl.OnAddLCStateEvent    += new StateInfoControl.StateSelectedEventHandler(OnStateInfoControlAddLCStateEvent);
            m_stateInfoControl.OnRemoveLCStateEvent += new StateInfoControl.StateSelectedEventHandler(OnStateInfoControlRemoveLCStateEvent);
            m_stateInfoControl.OnStateReordered += new StateInfoControl.StateSelectedEventHandler(OnStateInfoControlStateOrderChanged);

            m_generalTabControl.OnStateInfoChanged += new GeneralTabControl.StateInfoChangedEventHandler(OnGeneralTabControlStateInfoChanged);

            m_securityTabControl.OnStateACEAdded += new StateSecurityControl.StateACEAddedEventHandler(OnACLControlStateACEAdded);
            m_securityTabControl.OnStateACEEdited += new StateSecurityControl.StateACEEditEventHandler(OnACLControlStateACEEdit);
            m_securityTabControl.OnStateACERemoved += new StateSecurityControl.StateACERemovedEventHandler(OnACLControlStateACERemoved);

            // Help topic keyword handed to the comment tab for its add-comment dialog.
            m_commentTabControl.AddCommentDlgHelpKeyword = "ID_life_editComment.htm";
            m_commentTabControl.OnAddComment += new CommentTabControl.AddCommentEventHandler(OnCommentTabControlAddComment);
            m_commentTabControl.OnEditComment += new CommentTabControl.EditCommentEventHandler(OnCommentTabControlEditComment);
            m_commentTabControl.OnRemoveComments += new CommentTabControl.RemoveCommentsEventHandler(OnCommentTabControlRemoveComments);
            m_commentTabControl.OnSetDefault += new CommentTabControl.SetDefaultCommentEventHandler(OnCommentTabControlSetDefault);
            m_commentTabControl.OnAddCommentPreCheck += new System.EventHandler<PreCheckEventArgs>(OnAddCommentPreCheck);

            m_purgeOptionControl.OnPurgeOptionChanged += new PurgeOptionControl.PurgeOptionChangedEventHandle(OnControlTabPurgeOptionChanged);

            m_transitionTabControl.OnEditPreCheck += new System.EventHandler<PreCheckEventArgs>(OnTransitionControlEditPreCheck);
            m_transitionTabControl.OnTransitionEdited += new System.EventHandler<SelectedTransitionArgs>(OnTransitionTabEdited);
        }

        /// <summary>
        /// Applies m_editable to all six child controls, including the state list, unlike
        /// SetTabControlsEnabled, which leaves the state list alone.
        /// </summary>
        private void SetEditable()
        {
            m_generalTabControl.Enable = m_editable;
            m_transitionTabControl.Enable = m_editable;
            m_securityTabControl.Enable = m_editable;
            m_purgeOptionControl.Enable = m_editable;
            m_commentTabControl.Enable = m_editable;
            m_stateInfoControl.Enable = m_editable;
        }

        private void ClearPendingStatesDisplayCache()
        {
            m_stateInfoControl.ClearAddRemoveStatesCache();
            m_transitionTabControl.ClearAddRemovedStatesCache();
        }

        /// <summary>
        /// Fills the given tab for m_currentEditState. For example, focusing a state while the
        /// security tab is active runs PopulateSecurityTabControl and sets its flag; switching to
        /// general and back then runs only RefreshSecurityTabControl.
        /// </summary>
        private void PopulateTabPageByActiveTab(ActiveTabPageEnum activedTab)
        {
            try
            {
                switch (activedTab)
                {
                    case ActiveTabPageEnum.GeneralTab:
                        if (!m_isGeneralTabPopulated)
                        {
                            PopulateGeneralTabControl();
                            // Set after the populate call, so if PopulateGeneralTabControl throws,
                            // the catch below leaves the flag false and the next visit tries a
                            // full populate again.
                            m_isGeneralTabPopulated = true;
                        }
                        else
                        {
                            RefreshGeneralTabControl();
                        }
                        break;
                    case ActiveTabPageEnum.TransitionTab:
                        PopulateTransitionTabControl();
                        break;

                    case ActiveTabPageEnum.SecurityTab:
                        if (!m_isSecurityTabPopulated)
                        {
                            PopulateSecurityTabControl();
                            // PopulateSecurityTabControl catches its own exceptions, so this flag
                            // is set even when that populate failed.
                            m_isSecurityTabPopulated = true;
                        }
                        else
                        {
                            RefreshSecurityTabControl();
                        }
                        break;

                    case ActiveTabPageEnum.ControlTab:
                        PopulatePurgeOptionTabControl();
                        break;

                    case ActiveTabPageEnum.CommentTab:
                        if (!m_isCommentTabPopulated)
                        {
                            PopulateCommentTabControl();
                            m_isCommentTabPopulated = true;
                        }
                        else
                        {
                            RefreshCommentTabControl();
                        }
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from filling a tab is shown to the user and swallowed, so the tab
                // switch or focus change that triggered it still completes.
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Unlike SetEditable, this ignores m_editable and does not touch the state list.
        /// </summary>
        private void SetTabControlsEnabled(bool enabled)
        {
            m_generalTabControl.Enable = enabled;
            m_securityTabControl.Enable = enabled;
            m_transitionTabControl.Enable = enabled;
            m_commentTabControl.Enable = enabled;
            m_purgeOptionControl.Enable = enabled;
        }

        /// <summary>
        /// Unlike PopulateTabPageByActiveTab, this ignores the populated flags and has no
        /// try/catch, so an exception reaches the caller of RefreshDefinitionDetailControl.
        /// </summary>
        protected void RefreshTabPageByActiveTab(ActiveTabPageEnum activedTab)
        {
            switch (activedTab)
            {
                case ActiveTabPageEnum.GeneralTab:
                    RefreshGeneralTabControl();
                    break;
                case ActiveTabPageEnum.TransitionTab:
                    PopulateTransitionTabControl();
                    break;
                case ActiveTabPageEnum.SecurityTab:
                    RefreshSecurityTabControl();
                    break;
                case ActiveTabPageEnum.ControlTab:
                    PopulatePurgeOptionTabControl();
                    break;
                case ActiveTabPageEnum.CommentTab:
                    RefreshCommentTabControl();
                    break;
            }
        }

        /// <summary>
        /// Gives the state list the definition's own States list, or a new empty list when there is
        /// no definition or no states, and then rebuilds it.
        /// </summary>
        protected void PopulateStateInfoControl()
        {
            m_stateInfoControl.EnableDoubleClickEvent = m_showDefaultStateColumn;
            if (EditDefinition == null || EditDefinition.States == null)
            {
                m_stateInfoControl.StateList = new List<LifecycleState>();
            }
            else
            {
                m_stateInfoControl.StateList = EditDefinition.States;
            }
            m_stateInfoControl.Populate();
        }

        protected void RefreshStateInfoControl()
        {
            m_stateInfoControl.RefreshGrid();
        }

        protected void PopulateGeneralTabControl()
        {
            // Nothing is shown until a state is focused.
            if (m_currentEditState == null) return;

            //set stateHelper
            StateHelper stateClone = new StateHelper(m_currentEditState.Id
                                                , m_currentEditState.DisplayName
                                                , m_currentEditState.Description
                                                , m_currentEditState.Color);

            // The general tab receives a new StateHelper built from the state's id, name,
            // description and color rather than the LifecycleState itself; its edits come back
            // through OnStateInfoChanged.
            m_generalTabControl.Populate(stateClone);
        }

        protected void RefreshGeneralTabControl()
        {
            if (m_currentEditState == null) return;
            
            // Refresh writes the current name, description and color into the existing general tab
            // and repopulates it without building a new StateHelper; StateId is not set here.
            m_generalTabControl.StateDisplayName = m_currentEditState.DisplayName;
            m_generalTabControl.StateDescription = m_currentEditState.Description;
            m_generalTabControl.StateColor = m_currentEditState.Color;
            m_generalTabControl.Populate();
        }

        protected void PopulateTransitionTabControl()
        {
            // Needs only the definition; a null current state is passed on as FromState.
            if (EditDefinition == null) return;
            
            m_transitionTabControl.LifecycleDefinition = EditDefinition;
            m_transitionTabControl.FromState = m_currentEditState;
            m_transitionTabControl.Populate();
        }

        protected void PopulateSecurityTabControl()
        {
            try
            {
                if (m_currentEditState == null) return;

                // Each of the three ACL sources falls back to a new empty list when the state has
                // no entry, so as long as the dictionary is not null the control never keeps a
                // list from the previously focused state.
                if (EditStateBasedACLDictionary != null)
                {
                    // it's possible that this element was not edited.
                    m_securityTabControl.OrigStateBasedACL = EditStateBasedACLDictionary.ContainsKey(m_currentEditState.Id)
                                                                           ? EditStateBasedACLDictionary[m_currentEditState.Id]
                                                                           : new List<Ace>();
                }

                if (ItemFileSecurityACLDictionary != null)
                {
                    m_securityTabControl.ItemFileSecurityACL = ItemFileSecurityACLDictionary.ContainsKey(m_currentEditState.Id)
                                                                           ? ItemFileSecurityACLDictionary[m_currentEditState.Id]
                                                                           : new List<Ace>();
                }

                if (FolderFileSecurityACLDictionary != null)
                {
                    m_securityTabControl.FolderFileSecurityACL = FolderFileSecurityACLDictionary.ContainsKey(m_currentEditState.Id)
                                                                           ? FolderFileSecurityACLDictionary[m_currentEditState.Id]
                                                                           : new List<Ace>();
                }

                // The relay handler is detached while the property is loaded from the state and
                // reattached afterwards, so any event the setter raises during loading is not
                // relayed to the host as a user change; the -= also keeps repeated populates from
                // attaching the handler twice.
                m_securityTabControl.OnUseStateBasedSecurity -= OnSecurityTabControlUseBaseSecurity;
                m_securityTabControl.UseStateOrTransitionBasedSecurity = m_currentEditState.UseStateBasedSecurity;
                m_securityTabControl.OnUseStateBasedSecurity += OnSecurityTabControlUseBaseSecurity;

                m_securityTabControl.OnUseItemFileSecurity -= OnSecurityTabControlUseItemFileSecurity;
                m_securityTabControl.ItemFileSecurity = m_currentEditState.ItemFileSecurity;
                m_securityTabControl.OnUseItemFileSecurity += OnSecurityTabControlUseItemFileSecurity;

                m_securityTabControl.OnUseFolderFileSecurity -= OnSecurityTabControlUseFolderFileSecurity;
                m_securityTabControl.FolderFileSecurity = m_currentEditState.FolderFileSecurity;
                m_securityTabControl.OnUseFolderFileSecurity += OnSecurityTabControlUseFolderFileSecurity;

                m_securityTabControl.Populate(m_currentEditState.ItemFileSecurity, m_currentEditState.FolderFileSecurity);
            }
            catch (System.Exception ex)
            {
                // On failure the error is shown, the security tab is disabled and the state list's
                // EnableDataSourceChangedEvent is turned off.
                Library.ShowError(ex);
                m_securityTabControl.Enabled = false;
                m_stateInfoControl.EnableDataSourceChangedEvent = false;
            }
        }
        /// <summary>
        /// Refresh has no empty-list fallback: if the current state id has no key in a dictionary,
        /// the security control keeps the ACL it already holds. Each loop scans the keys for a
        /// match, which gives the same result as a direct key lookup.
        /// </summary>
        protected void RefreshSecurityTabControl()
        {
            if (m_currentEditState == null) return;

            if (EditStateBasedACLDictionary != null)
            {
                foreach (long stateId in EditStateBasedACLDictionary.Keys)
                {
                    if (m_currentEditState.Id == stateId)
                    {
                        m_securityTabControl.OrigStateBasedACL = EditStateBasedACLDictionary[stateId];
                        break;
                    }

                }//end foreach
            }

            if (ItemFileSecurityACLDictionary != null)
            {
                foreach (long stateId in ItemFileSecurityACLDictionary.Keys)
                {
                    if (m_currentEditState.Id == stateId)
                    {
                        m_securityTabControl.ItemFileSecurityACL = ItemFileSecurityACLDictionary[stateId];
                        break;
                    }

                }//end foreach
            }

            if (FolderFileSecurityACLDictionary != null)
            {
                foreach (long stateId in FolderFileSecurityACLDictionary.Keys)
                {
                    if (m_currentEditState.Id == stateId)
                    {
                        m_securityTabControl.FolderFileSecurityACL = FolderFileSecurityACLDictionary[stateId];
                        break;
                    }

                }//end foreach
            }

            m_securityTabControl.UseStateOrTransitionBasedSecurity = m_currentEditState.UseStateBasedSecurity;
            m_securityTabControl.ItemFileSecurity = m_currentEditState.ItemFileSecurity;

            m_securityTabControl.RefreshControls();
        }

        /// <summary>
        /// Populate builds the comment grid from the state's comment list, with the state's display
        /// name as subtitle.
        /// </summary>
        protected void PopulateCommentTabControl()
        {
            if (m_currentEditState == null) return;

            m_commentTabControl.CommentList = m_currentEditState.Comments;
            m_commentTabControl.SubTitle = this.CurrentEditState.DisplayName;
            m_commentTabControl.Populate();
        }

        /// <summary>
        /// Same inputs as PopulateCommentTabControl, but the existing grid is only redrawn.
        /// </summary>
        protected void RefreshCommentTabControl()
        {
            if (m_currentEditState == null) return;

            m_commentTabControl.CommentList = m_currentEditState.Comments;
            m_commentTabControl.SubTitle = this.CurrentEditState.DisplayName;
            m_commentTabControl.RefreshCommentGrid();
        }

        /// <summary>
        /// Copies the state's released, obsolete, purge restriction and include-existing-versions
        /// values into the control before it redraws; this runs on every visit to the control tab.
        /// </summary>
        protected void PopulatePurgeOptionTabControl()
        {
            if (m_currentEditState == null) return;

            m_purgeOptionControl.IsReleasedState = m_currentEditState.ReleasedState;
            m_purgeOptionControl.IsObsoleteState = m_currentEditState.ObsoleteState;
            m_purgeOptionControl.RestrictPurgeOption = m_currentEditState.RestrictPurgeOption;
            m_purgeOptionControl.IsIncludeExistingFileVer = m_currentEditState.IsIncludeExistingFileVer;
            m_purgeOptionControl.PopulateControl();
        }

        #region Event handler ///////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Maps the selected index back to the enum in the designer order: general 0, transition 1,
        /// security 2, control 3, comment 4. Any other index falls back to general, and the chosen
        /// tab is then filled.
        /// </summary>
        private void OnTabControlSelectedIndexChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            switch (m_tabControl.SelectedTabPageIndex)
            {
                case 0:
                    m_activeTabPage = ActiveTabPageEnum.GeneralTab;
                    break;
                case 1:
                    m_activeTabPage = ActiveTabPageEnum.TransitionTab;
                    break;
                case 2:
                    m_activeTabPage = ActiveTabPageEnum.SecurityTab;
                    break;
                case 3:
                    m_activeTabPage = ActiveTabPageEnum.ControlTab;
                    break;
                case 4:
                    m_activeTabPage = ActiveTabPageEnum.CommentTab;
                    break;
                default:
                    m_activeTabPage = ActiveTabPageEnum.GeneralTab;
                    break;

            }
            this.PopulateTabPageByActiveTab(m_activeTabPage);
        }

        /// <summary>
        /// The relays from here on share one pattern: the child's sender and arguments go to the
        /// matching public event only when it has a subscriber, otherwise the event is dropped.
        /// </summary>
        private void OnStateInfoControlDefaultStateChanged(object sender, StateSelectedEventArgs args)
        {
            if (OnDefaultStateChanged != null)
            {
                OnDefaultStateChanged(sender, args);
            }
        }

        private void OnStateInfoControlStateOrderChanged(object sender, StateSelectedEventArgs args)
        {
            if (OnStateReordered != null)
            {
                OnStateReordered(sender, args);
            }
        }

        /// <summary>
        /// Order matters: the enable flags come from the event, the new state is stored, and the
        /// three populated flags are cleared before filling, so the active tab gets a full populate
        /// for the new state and the other tabs get one on their next visit.
        /// </summary>
        private void OnStateInfoControlFocusedRowChanged(object sender, StateSelectedEventArgs args)
        {
            SetTabControlsEnabled(args.StateEnable);
            m_currentEditState = args.SelectedState;

            m_isGeneralTabPopulated = false;
            m_isSecurityTabPopulated = false;
            m_isCommentTabPopulated = false;

            PopulateTabPageByActiveTab(m_activeTabPage);
        }

        private void OnStateInfoControlAddLCStateEvent(object sender, StateSelectedEventArgs args)
        {
            if (OnLCStateAdded != null)
            {
                OnLCStateAdded(sender, args);
            }
        }

        private void OnStateInfoControlRemoveLCStateEvent(object sender, StateSelectedEventArgs args)
        {
            if (OnLCStateRemoved != null)
            {
                OnLCStateRemoved(sender, args);
            }
        }

        /// <summary>
        /// The state grid is redrawn only when a host subscriber exists, and only after it returns,
        /// so any change it makes to the state shows in the list; with no subscriber neither step
        /// runs.
        /// </summary>
        private void OnGeneralTabControlStateInfoChanged(object sender, StateInfoModifyEventArgs args)
        {
            if (OnStateGeneralInfoModified != null)
            {
                OnStateGeneralInfoModified(sender, args);
                m_stateInfoControl.RefreshGrid();
            }
        }

        /// <summary>
        /// The three Use* relays are attached only by PopulateSecurityTabControl, so they forward
        /// nothing until the security tab has been populated once with a focused state.
        /// </summary>
        private void OnSecurityTabControlUseBaseSecurity(object sender, EventArgs args)
        {
            if (OnUseStateBasedSecurity != null)
            {
                OnUseStateBasedSecurity(sender, args);
            }
        }

        private void OnACLControlStateACERemoved(object sender, StateACERemoveEventArgs args)
        {
            if (OnStateACERemoved != null)
            {
                OnStateACERemoved(sender, args);
            }
        }

        private void OnACLControlStateACEEdit(object sender, StateACEEditedEventArgs args)
        {
            if (OnStateACEEdited != null)
            {
                OnStateACEEdited(sender, args);
            }
        }

        private void OnACLControlStateACEAdded(object sender, StateACEAddEventArgs args)
        {
            if (OnStateACEAdded != null)
            {
                OnStateACEAdded(sender, args);
            }
        }

        private void OnSecurityTabControlUseItemFileSecurity(object sender, ItemFileSecurityEventArgs args)
        {
            if (OnUseItemFileSecurity != null)
            {
                OnUseItemFileSecurity(sender, args);
            }
        }

        private void OnSecurityTabControlUseFolderFileSecurity(object sender, FolderFileSecurityEventArgs args)
        {
            if (OnUseFolderFileSecurity != null)
            {
                OnUseFolderFileSecurity(sender, args);
            }
        }

        private void OnCommentTabControlSetDefault(object sender, SetDefaultCommentEventArgs args)
        {
            if (OnSetStateCommentDefault != null)
            {
                OnSetStateCommentDefault(sender, args);
            }
        }

        private void OnCommentTabControlRemoveComments(object sender, RemoveCommentEventArgs args)
        {
            if (OnStateCommentRemoved != null)
            {
                OnStateCommentRemoved(sender, args);
            }
        }

        private void OnCommentTabControlEditComment(object sender, EditCommentEventArgs args)
        {
            if (OnStateCommentEdited != null)
            {
                OnStateCommentEdited(sender, args);
            }
        }

        private void OnCommentTabControlAddComment(object sender, AddCommentEventArgs args)
        {
            if (OnStateCommentAdded != null)
            {
                OnStateCommentAdded(sender, args);
            }
        }

        /// <summary>
        /// The sender is replaced with this control, while most other relays keep the child's
        /// sender.
        /// </summary>
        private void OnAddCommentPreCheck(object sender, PreCheckEventArgs e)
        {
            if (this.OnStateCommentAddedPreCheck != null)
            {
                this.OnStateCommentAddedPreCheck(this, e);
            }
        }

        /// <summary>
        /// Stamps the shared args with the focused state's id before forwarding; for example, with
        /// state id 12 focused the host receives args.StateId of 12. With no focused state or no
        /// subscriber, nothing is forwarded.
        /// </summary>
        private void OnControlTabPurgeOptionChanged(object sender, PurgeOptionChangedEventArgs args)
        {
            if (OnPurgeOptionChanged != null)
            {
                if (m_currentEditState == null) return;

                args.StateId = m_currentEditState.Id;
                OnPurgeOptionChanged(sender, args);
            }
        }

        /// <summary>
        /// Same pattern as OnAddCommentPreCheck: this control becomes the sender and the child's
        /// args object is shared.
        /// </summary>
        private void OnTransitionControlEditPreCheck(object sender, PreCheckEventArgs e)
        {
            if (this.OnTransitionEditPrecheck != null)
            {
                this.OnTransitionEditPrecheck(this, e);
            }
        }

        /// <summary>
        /// Forwards with the transition tab as sender, unlike the transition pre-check relay above.
        /// </summary>
        private void OnTransitionTabEdited(object sender, SelectedTransitionArgs e)
        {
            if (this.OnTransitionEdited != null)
            {
                this.OnTransitionEdited(sender, e);
            }
        }

        #endregion Event handler ////////////////////////////////////////////////////////////////////

        #endregion

    }
}
