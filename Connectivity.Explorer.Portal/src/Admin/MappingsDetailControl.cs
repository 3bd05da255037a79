/*
 * Lets a user view and edit the mappings of one portal: a list of mappings on one side and tabs
 * for the vault path, the sync schedule and the file filter of the focused mapping. SelectPortal
 * fills the list, and each change of focus first copies pending vault path edits into the old
 * mapping, then swaps m_selectedMapping and pushes the new one into every tab. The control's own
 * editors and the child controls write their changes straight into m_selectedMapping and then
 * raise OnMappingEdited. Global read-only mode disables the editors and makes the time and
 * sync-mode handlers return early.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using TabPage = DevExpress.XtraTab.XtraTabPage;


namespace Connectivity.Explorer.Portal.Admin
{
    // Provides mapping details control containing information and actions about mapping.
    public class MappingsDetailControl : UserControl
    {
        #region -- Events --

        /// <summary>
        /// Same signature as the standard EventHandler.
        /// </summary>
        public delegate void EditMappingEventHandler(object sender, EventArgs args);

        // Raised when the portal mapping list is edited
        public event EditMappingEventHandler OnMappingEdited;
        #endregion

        #region -- Fields --

        /// <summary>
        /// Lowest accepted value in the period combo, in the combo's units: the mapping's stored
        /// period divided by 60, with integer division.
        /// </summary>
        private readonly int MinPeriodVal = MappingDefinition.MinimumPeriod / 60;
        /// <summary>
        /// First of the three preset period values offered in the combo, followed by 12 and 16.
        /// </summary>
        private readonly int DefPeriodVal = 8;

        private Portal.Admin.ViewModel.AdminPortalViewModel m_viewModel;
        private PortalDefinition m_selectedPortal = null;
        private MappingDefinition m_selectedMapping = null;
        private List<KeyValuePair<MappingDefinition.ActionType, string>> m_actions;
        /// <summary>
        /// Pairs an ApplySubfolders value with display text; RefreshCurStateValue looks the
        /// selected mapping up here.
        /// </summary>
        private List<KeyValuePair<bool, string>> m_states;
        private string m_currentMappingState = null;
        /// <summary>
        /// Set only by SetGlobalReadOnlyMode, and nothing in this class clears it again.
        /// </summary>
        private bool m_globalReadOnlyMode = false;
        private MultiPropertyProvider m_propertyProvider = null;
        /// <summary>
        /// Created on first use and reused, so only one validation tooltip exists per control.
        /// </summary>
        private ToolTip m_ttMinutes = null;
        /// <summary>
        /// Highest accepted period value in the combo; together with MaxLength 5 on the combo it
        /// bounds what the user can type.
        /// </summary>
        private const int MaxPeriodVal = 999;

        private IContainer components = null;
        private GroupControl m_mappingDetails;
        private ToolStripButton m_addToolStripButton;
        private ToolStripButton m_removeToolStripButton;
        private TableLayoutPanel m_tableLayoutPanel;
        private Panel m_mappingsPanel;
        private DevExpress.XtraTab.XtraTabControl m_tabControl;
        private TabPage m_generalTab;
        private TabPage m_synchronizationTab;
        private GroupControl m_grbSynchronizationSettings;
        private Panel panel3;
        private Label m_lblPeriodUnits;
        private ComboBoxEdit m_cmbPeriod;
        private CheckEdit m_rbManualy;
        private CheckEdit m_rbContinualy;
        private CheckEdit m_rbDaily;
        private TabPage m_filterTab;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Panel panel1;
        private MappingInfoControl m_mappingInfoControl;
        private TimeEdit m_tedDaily;
        private VaultPathDescriptionControl m_vaultPathDescriptionControl;
        private TableLayoutPanel tableLayoutPanel2;
        private AdvancedConditionBuilder m_advancedConditionBuilder;
        private SimpleButton m_btnPreview;
        #endregion

        #region -- Constructor / Destructor --

        /// <summary>
        /// InitializeComponent must run first, because Initialize subscribes to child controls that
        /// only exist after it.
        /// </summary>
        public MappingsDetailControl()
        {
            InitializeComponent();
            Initialize();
            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeXtraTab(m_tabControl);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region -- Properties --

        public List<MappingDefinition> ShownMappings => m_mappingInfoControl.ShownMappings;
        #endregion
        #region -- Public --

        /// <summary>
        /// Passing editable false with hideMappingButtons true is the only path in this class that
        /// hides the list's add/remove buttons.
        /// </summary>
        public void SetGlobalReadOnlyMode()
        {
            m_globalReadOnlyMode = true;
            SetEditableView(false, true);
        }

        /// <summary>
        /// Both child controls get the same view model instance.
        /// </summary>
        public void SetViewModel(Portal.Admin.ViewModel.AdminPortalViewModel viewModel)
        {
            m_viewModel = viewModel;
            m_mappingInfoControl.SetViewModel(m_viewModel);
            m_vaultPathDescriptionControl.SetViewModel(m_viewModel);
        }

        // <summary>
        // Used to show the mappings of the selected portal.
        // </summary>
        public void SelectPortal(PortalDefinition portal)
        {
            // The stored portal is used later by VaultPath_TextChanged for the duplicate path
            // check.
            m_selectedPortal = portal;
            m_mappingInfoControl.Populate(portal);
            m_mappingInfoControl.SelectFirstMapping();
        }

        // <summary>
        // Used to confirm  the changes made on the current mapping.
        // </summary>
        public void UpdateSelectedMapping()
        {
            // Copies five fields from the child's working copy into the selected mapping. Expects
            // m_selectedMapping to be set whenever the child has an UpdatedMapping.
            if (null == m_vaultPathDescriptionControl.UpdatedMapping) return;
            m_selectedMapping.VaultPath = m_vaultPathDescriptionControl.UpdatedMapping.VaultPath;
            m_selectedMapping.FolderId = m_vaultPathDescriptionControl.UpdatedMapping.FolderId;
            m_selectedMapping.Action = m_vaultPathDescriptionControl.UpdatedMapping.Action;
            m_selectedMapping.ApplySubfolders = m_vaultPathDescriptionControl.UpdatedMapping.ApplySubfolders;
            m_selectedMapping.SyncHiddenFiles = m_vaultPathDescriptionControl.UpdatedMapping.SyncHiddenFiles;
        }

        // <summary>
        // Used to validate the controls containing number for synchronization period values.
        // </summary>
        public bool ValidateControl(object sender, CancelEventArgs e)
        {
            // Returns false and cancels validation, which keeps focus in the combo, for text that
            // is not an integer or lies outside MinPeriodVal to 999. For example, "1000" fails,
            // and so does "abc". All the text is then selected so the user can retype it.
            int value = 0;

            var control = sender as ComboBoxEdit;

            if (!int.TryParse(control.Text, out value) || value < MinPeriodVal || value > MaxPeriodVal)
            {
                ShowValidationMessage(control);
                e.Cancel = true;
                control.Select(0, control.Text.Length);
                return false;
            }

            return true;
        }

        internal void RefreshPeriodComboBoxValue()
        {
            if (null == m_selectedMapping) return;

            // Converts the stored period to combo units, e.g. PeriodLength 1800 gives "30".
            var perVal = (m_selectedMapping.PeriodLength / 60).ToString();

            // Adds the value as a new item only when it is not already a preset, and sets the text
            // only in that case.
            if (null != m_selectedMapping &&
                false == m_cmbPeriod.Properties.Items.Contains(perVal))
            {
                m_cmbPeriod.Properties.Items.Add(perVal);
                m_cmbPeriod.Text = perVal;
            }
        }
        #endregion

        #region -- Private --

        private void Initialize()
        {
            m_vaultPathDescriptionControl.VaultPathDescriptControlPathChanged += new
                EventHandler(VaultPath_TextChanged);
            // Edits from both child controls go through RiseMappingEdited, which copies the
            // child's pending fields into the mapping before the event is forwarded.
            m_vaultPathDescriptionControl.OnMappingEdited += RiseMappingEdited;
            m_actions = new List<KeyValuePair<MappingDefinition.ActionType, string>>();
            m_states = new List<KeyValuePair<bool, string>>();

            m_mappingInfoControl.OnMappingFocusedRowChanged += OnMappingInfoControlFocusedRowChanged;
            m_mappingInfoControl.OnMappingEdited += RiseMappingEdited;
            // Gives the mapping list control this combo and this control so it can validate the
            // period from outside.
            m_mappingInfoControl.ValidatedCmbBoxControl = m_cmbPeriod;
            m_mappingInfoControl.ParentControl = this;

            PopulateControls();
            // Editors start enabled only when the list already shows at least one mapping.
            SetEditableView(ShownMappings != null && ShownMappings.Count != 0, false);
        }

        private void PopulateControls()
        {
            m_tabControlPopulate();
        }

        private void m_tabControlPopulate()
        {
            InitFilterControll();
            m_cmbPeriod.Properties.Items.Add(DefPeriodVal.ToString());
            m_cmbPeriod.Properties.Items.Add("12");
            m_cmbPeriod.Properties.Items.Add("16");
        }
        #endregion

        /// <summary>
        /// Criteria setup is skipped while the control is hosted by the Visual Studio designer, but
        /// the change handler is subscribed either way.
        /// </summary>
        private void InitFilterControll()
        {
            if (!IsDesignMode())
            {
                InitCriteria();
            }

            m_advancedConditionBuilder.ConditionsChanged += FilterConditionsChanged;
        }

        /// <summary>
        /// The builder's whole criteria list replaces the mapping's criteria on every change.
        /// </summary>
        private void FilterConditionsChanged(object sender, EventArgs e)
        {
            m_selectedMapping.SearchCriteria = m_advancedConditionBuilder.AdvancedSearchCriteria;
            OnMappingEdited?.Invoke(sender, e);
        }

        /// <summary>
        /// Builds one composite provider from every file-object property provider, reloading each
        /// provider's definitions first. When it runs from the constructor no mapping is selected,
        /// so CreateSearchConditions returns null and no criteria are added.
        /// </summary>
        private void InitCriteria()
        {
            m_advancedConditionBuilder.SearchForLabel = string.Empty;
            m_advancedConditionBuilder.CriteriaPrompt =
                Connectivity.Explorer.Portal.Resource.pfAddItemsThatMatchTheseCriteria;

            // Find the PropertyProviders that
            // correspond to FileObjects.
            var literalFileObjs = ExplorerApp.PropertyManager.Providers
                .Where(p => p is FileObjectTypePropertyProvider);

            // An IExplorerObject Group provider
            MultiPropertyProvider propertyProvider = new MultiPropertyProvider(typeof(IExplorerObject));
            m_propertyProvider = propertyProvider;

            foreach (PropertyProvider provider in literalFileObjs)
            {
                provider.ReloadDefinitions();
                propertyProvider.Providers.Add(provider);
            }

            m_advancedConditionBuilder.Provider = m_propertyProvider;

            var currentAdvancedConditionCriteria = CreateSearchConditions();

            if (currentAdvancedConditionCriteria != null)
            {
                m_advancedConditionBuilder.AddCriteria(currentAdvancedConditionCriteria);
            }
        }

        /// <summary>
        /// Returns null when no mapping is selected or it has no criteria; an empty criteria list
        /// gives an empty array.
        /// </summary>
        private SearchCondition[] CreateSearchConditions()
        {
            SearchCondition[] conditions = null;

            if (m_selectedMapping?.SearchCriteria == null)
            {
                return null;
            }

            List<SearchCondition> scl = m_selectedMapping.SearchCriteria;
            conditions = new SearchCondition[scl.Count];
            scl.CopyTo(conditions);
            return conditions;
        }

        /// <summary>
        /// Setting the combo text and the time value fires their TextChanged handlers. These
        /// compare the new value with the mapping, e.g. 480 becomes "8", which maps back to 8 * 60
        /// = 480, so no edit event is raised.
        /// </summary>
        private void RefreshTabs()
        {
            RefreshCurStateValue();
            m_vaultPathDescriptionControl.Refresh(m_selectedMapping);

            m_cmbPeriod.Text = (m_selectedMapping.PeriodLength / 60).ToString();
            m_tedDaily.EditValue = m_selectedMapping.DailyTime;
            RefreshSyncDetails();
            RefreshFilterControl();
        }

        private void RefreshFilterControl()
        {
            // The builder is cleared first so criteria of the previously selected mapping do not
            // stay in it.
            m_advancedConditionBuilder.ResetCriteria();
            var currentAdvancedConditionCriteria = CreateSearchConditions();

            if (currentAdvancedConditionCriteria != null)
            {
                m_advancedConditionBuilder.AddCriteria(currentAdvancedConditionCriteria);
            }
        }

        /// <summary>
        /// Setting Checked on a radio that is already checked raises no CheckedChanged, so in that
        /// case the handler is called directly to set which of the time and period editors are
        /// enabled.
        /// </summary>
        private void RefreshSyncDetails()
        {
            switch (m_selectedMapping.SyncMode)
            {
                case MappingDefinition.SyncType.Daily:
                    if (m_rbDaily.Checked == true)
                    {
                        m_rbDaily_CheckedChanged(m_rbDaily, new EventArgs());
                    }
                    else
                    {
                        m_rbDaily.Checked = true;
                    }
                    break;
                case MappingDefinition.SyncType.Continually:
                    if (m_rbContinualy.Checked)
                    {
                        m_rbContinualy_CheckedChanged(m_rbContinualy, new EventArgs());
                    }
                    else
                    {
                        m_rbContinualy.Checked = true;
                    }
                    break;
                case MappingDefinition.SyncType.None:
                    if (m_rbManualy.Checked == true)
                    {
                        m_rbManualy_CheckedChanged(m_rbManualy, new EventArgs());
                    }
                    else
                    {
                        m_rbManualy.Checked = true;
                    }
                    break;
            }
        }

        private void RefreshCurStateValue()
        {
            // When no entry matches, FirstOrDefault yields a default pair whose Value is null, so
            // the previous state text is kept.
            var kvStatesPair = m_states.FirstOrDefault(p => p.Key == m_selectedMapping.ApplySubfolders);

            if (!string.IsNullOrEmpty(kvStatesPair.Value))
            {
                m_currentMappingState = kvStatesPair.Value;
            }
        }

        private void SetEditableView(bool editable, bool hideMappingButtons)
        {
            m_rbContinualy.Enabled = editable;
            m_rbDaily.Enabled = editable;
            m_rbManualy.Enabled = editable;

            m_cmbPeriod.Enabled = editable;
            m_tedDaily.Enabled = editable;

            // Non-short-circuit & on two bools gives the same result as &&. The list's edit
            // buttons are hidden only when the view is not editable and hiding was requested.
            if (!editable & hideMappingButtons)
            {
                m_mappingInfoControl.HideMappingEditButtons();
            }

            m_vaultPathDescriptionControl.SetEditableView(editable, m_globalReadOnlyMode);

            m_advancedConditionBuilder.Enabled = editable;
            m_btnPreview.Enabled = editable;
        }

        /// <summary>
        /// Hiding first restarts the tooltip on repeated errors. It is shown just below the control
        /// for 4000 ms, with the allowed range filled in.
        /// </summary>
        private void ShowValidationMessage(Control control)
        {
            m_ttMinutes = m_ttMinutes ?? new ToolTip();
            m_ttMinutes.Hide(control);

            m_ttMinutes.Show(string.Format(Resource.peValueShouldBeInRange,
                MinPeriodVal, MaxPeriodVal), control, 0, control.Height, 4000);
        }

        private bool IsDesignMode()
        {
            // Case-insensitive check of the running executable's path for "devenv.exe".
            return System.Windows.Forms.Application.ExecutablePath.IndexOf("devenv.exe", StringComparison.OrdinalIgnoreCase) > -1;
        }
        #region -- Event of controls --

        /// <summary>
        /// The order matters: pending vault path edits are flushed into the old mapping before
        /// m_selectedMapping is replaced. Otherwise they would be lost or written into the newly
        /// focused mapping.
        /// </summary>
        private void OnMappingInfoControlFocusedRowChanged(object sender, MappingSelectedEventArgs args)
        {
            if (!m_globalReadOnlyMode)
                SetEditableView(ShownMappings != null && ShownMappings.Count != 0, false);

            if (null != m_selectedMapping) UpdateSelectedMapping();


            m_selectedMapping = args.SelectedMapping;

            if (null != m_selectedMapping) RefreshTabs();
        }

        private void m_tedDaily_TextChanged(object sender, EventArgs e)
        {
            if (m_globalReadOnlyMode) return;

            if (m_selectedMapping == null) return;
            // Ignores edit values that are not a DateTime, such as a cleared editor, and values
            // equal to the stored time.
            if (!(((TimeEdit)sender).EditValue is DateTime value)) return;

            if (DateTime.Compare(m_selectedMapping.DailyTime, value) == 0) return;
            m_selectedMapping.DailyTime = value;
            OnMappingEdited?.Invoke(sender, e);
        }

        private void m_cmbMinutes_TextChanged(object sender, EventArgs e)
        {
            if (m_selectedMapping == null) return;

            ComboBoxEdit ce = sender as ComboBoxEdit;
            string val = ce.Text;

            // Strips one leading zero: "08" becomes "8". Setting Text re-enters this handler,
            // while this outer call goes on with the original "08", which also parses to 8.
            if (val.Length > 1 && val.First() == '0')
            {
                ce.Text = val.Remove(0, 1);
            }

            // Unparsable text, such as an empty box, is replaced by "0". That re-enters the
            // handler, parses to 0 and stores a period of 0.
            if (int.TryParse(val, out int parsedVal) == false)
            {
                m_cmbPeriod.Text = "0";
                ShowValidationMessage(ce);
                return;
            }

            // The typed value is stored times 60, e.g. "12" gives 720. Unchanged values raise no
            // edit event.
            if (m_selectedMapping.PeriodLength == parsedVal * 60) return;
            m_selectedMapping.PeriodLength = parsedVal * 60;
            OnMappingEdited?.Invoke(sender, e);
        }

        /// <summary>
        /// The editor enabled states change even when this radio is being unchecked, but the
        /// mapping is only updated when the radio becomes checked and the mode actually differs.
        /// Daily enables only the time editor.
        /// </summary>
        private void m_rbDaily_CheckedChanged(object sender, EventArgs e)
        {
            if (m_globalReadOnlyMode) return;
            if (m_selectedMapping == null) return;
            m_tedDaily.Enabled = true;
            m_cmbPeriod.Enabled = false;

            CheckEdit ce = sender as CheckEdit;

            if (ce.Checked == false || (ce.Checked && m_selectedMapping.SyncMode ==
                                        MappingDefinition.SyncType.Daily)) return;
            m_selectedMapping.SyncMode = MappingDefinition.SyncType.Daily;
            OnMappingEdited?.Invoke(sender, e);
        }

        private void m_rbContinualy_CheckedChanged(object sender, EventArgs e)
        {
            if (m_globalReadOnlyMode) return;
            if (m_selectedMapping == null) return;
            // Continual sync enables only the period combo.
            m_tedDaily.Enabled = false;
            m_cmbPeriod.Enabled = true;

            CheckEdit ce = sender as CheckEdit;

            if (ce.Checked == false || (ce.Checked && m_selectedMapping.SyncMode ==
                                        MappingDefinition.SyncType.Continually)) return;
            m_selectedMapping.SyncMode = MappingDefinition.SyncType.Continually;
            OnMappingEdited?.Invoke(sender, e);
        }

        private void m_rbManualy_CheckedChanged(object sender, EventArgs e)
        {
            if (m_globalReadOnlyMode) return;
            if (m_selectedMapping == null) return;
            // Manual sync disables both the time and period editors.
            m_tedDaily.Enabled = false;
            m_cmbPeriod.Enabled = false;

            CheckEdit ce = sender as CheckEdit;

            if (ce.Checked == false || (ce.Checked && m_selectedMapping.SyncMode ==
                                        MappingDefinition.SyncType.None)) return;
            m_selectedMapping.SyncMode = MappingDefinition.SyncType.None;
            OnMappingEdited?.Invoke(sender, e);
        }

        private void RiseMappingEdited(object sender, EventArgs e)
        {
            UpdateSelectedMapping();
            OnMappingEdited?.Invoke(sender, e);
        }

        private void VaultPath_TextChanged(object sender, EventArgs e)
        {
            // Runs when the child control reports a path change. The new path is compared with
            // every mapping of the portal.
            var newVaultPath = m_vaultPathDescriptionControl.UpdatedMapping.VaultPath;

            if (m_selectedMapping.VaultPath == newVaultPath)
                return;

            // On a duplicate the child's working copy gets the old path back and is redrawn. The
            // selected mapping is never changed here; its path is copied over later by
            // UpdateSelectedMapping.
            if (m_selectedPortal.Mappings.Any(m => m.VaultPath == newVaultPath))
            {
                Library.ShowError(Resource.peDuplicateMappingErrorMessage, Resource.peDuplicateMappingErrorTitle);
                m_vaultPathDescriptionControl.UpdatedMapping.VaultPath = m_selectedMapping.VaultPath;
                m_vaultPathDescriptionControl.Refresh(m_vaultPathDescriptionControl.UpdatedMapping);
                return;
            }

            m_mappingInfoControl.RefreshGridData();
            m_mappingInfoControl.SortGridData();
            OnMappingEdited?.Invoke(sender, e);
        }

        /// <summary>
        /// ValidateControl's return value is not needed here, because it also sets e.Cancel.
        /// </summary>
        private void m_cmbMinutes_Validating(object sender, CancelEventArgs e)
        {
            ValidateControl(sender, e);
        }

        private void m_cmbMinutes_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through digits, control keys such as backspace, and '.'.
            if (!char.IsControl(e.KeyChar)
                && !char.IsDigit(e.KeyChar)
                && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }

            // Blocks a further '0' once the text already starts with '0'.
            if ((e.KeyChar == '0')
                && ((sender as ComboBoxEdit).Text.IndexOf('0') == 0))
            {
                e.Handled = true;
            }
        }

        private void m_btnPreview_Click(object sender, EventArgs e)
        {
            // Records use of the preview command before opening the modal preview of the selected
            // mapping's filter.
            var cip = CommonApp.Instance.Services.Get<CIPService>();
            cip.RecordCommandExecuted("VS.Portals.EditPortalDlg.PreviewFilteredData", default(CommandContext));
            var dlg = new FilterPreviewDialog(m_selectedMapping);
            dlg.ShowDialog();
        }
        #endregion

        #region -- Designer --

        /// <summary>
        /// Designer layout. The three sync-mode check editors use the radio style and share
        /// RadioGroupIndex 1, so checking one unchecks the others. The time editor's and the period
        /// combo's TextChanged, KeyPress and Validating handlers, and the preview button's click
        /// handler, are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MappingsDetailControl));
            m_mappingDetails = new GroupControl();
            m_tableLayoutPanel = new TableLayoutPanel();
            m_tabControl = new DevExpress.XtraTab.XtraTabControl();
            m_generalTab = new TabPage();
            m_vaultPathDescriptionControl = new VaultPathDescriptionControl();
            m_synchronizationTab = new TabPage();
            m_grbSynchronizationSettings = new GroupControl();
            panel3 = new Panel();
            m_tedDaily = new TimeEdit();
            m_lblPeriodUnits = new Label();
            m_cmbPeriod = new ComboBoxEdit();
            m_rbManualy = new CheckEdit();
            m_rbContinualy = new CheckEdit();
            m_rbDaily = new CheckEdit();
            m_filterTab = new TabPage();
            tableLayoutPanel2 = new TableLayoutPanel();
            m_advancedConditionBuilder = new AdvancedConditionBuilder();
            m_btnPreview = new SimpleButton();
            m_mappingsPanel = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            label1 = new Label();
            panel1 = new Panel();
            m_mappingInfoControl = new MappingInfoControl();
            m_addToolStripButton = new ToolStripButton();
            m_removeToolStripButton = new ToolStripButton();
            ((ISupportInitialize)m_mappingDetails).BeginInit();
            m_mappingDetails.SuspendLayout();
            m_tableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)m_tabControl).BeginInit();
            m_tabControl.SuspendLayout();
            m_generalTab.SuspendLayout();
            m_synchronizationTab.SuspendLayout();
            ((ISupportInitialize)m_grbSynchronizationSettings).BeginInit();
            m_grbSynchronizationSettings.SuspendLayout();
            panel3.SuspendLayout();
            ((ISupportInitialize)m_tedDaily.Properties).BeginInit();
            ((ISupportInitialize)m_cmbPeriod.Properties).BeginInit();
            ((ISupportInitialize)m_rbManualy.Properties).BeginInit();
            ((ISupportInitialize)m_rbContinualy.Properties).BeginInit();
            ((ISupportInitialize)m_rbDaily.Properties).BeginInit();
            m_filterTab.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            m_mappingsPanel.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            //
            // m_mappingDetails
            //
            m_mappingDetails.Controls.Add(m_tableLayoutPanel);
            resources.ApplyResources(m_mappingDetails, "m_mappingDetails");
            m_mappingDetails.Name = "m_mappingDetails";
            m_mappingDetails.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            m_mappingDetails.TabStop = false;
            //
            // m_tableLayoutPanel
            //
            resources.ApplyResources(m_tableLayoutPanel, "m_tableLayoutPanel");
            m_tableLayoutPanel.Controls.Add(m_tabControl, 0, 0);
            m_tableLayoutPanel.Controls.Add(m_mappingsPanel, 0, 0);
            m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            //
            // m_tabControl
            //
            m_tabControl.TabPages.Add(m_generalTab);
            m_tabControl.TabPages.Add(m_synchronizationTab);
            m_tabControl.TabPages.Add(m_filterTab);
            resources.ApplyResources(m_tabControl, "m_tabControl");
            m_tabControl.Name = "m_tabControl";
            m_tabControl.SelectedTabPageIndex = 0;
            //
            // m_generalTab
            //
            m_generalTab.Controls.Add(m_vaultPathDescriptionControl);
            resources.ApplyResources(m_generalTab, "m_generalTab");
            m_generalTab.Name = "m_generalTab";
            //
            // m_vaultPathDescriptionControl
            //
            resources.ApplyResources(m_vaultPathDescriptionControl, "m_vaultPathDescriptionControl");
            m_vaultPathDescriptionControl.Name = "m_vaultPathDescriptionControl";
            m_vaultPathDescriptionControl.SelectedMapping = null;
            //
            // m_synchronizationTab
            //
            m_synchronizationTab.Controls.Add(m_grbSynchronizationSettings);
            resources.ApplyResources(m_synchronizationTab, "m_synchronizationTab");
            m_synchronizationTab.Name = "m_synchronizationTab";
            //
            // m_grbSynchronizationSettings
            //
            resources.ApplyResources(m_grbSynchronizationSettings, "m_grbSynchronizationSettings");
            m_grbSynchronizationSettings.Controls.Add(panel3);
            m_grbSynchronizationSettings.Name = "m_grbSynchronizationSettings";
            m_grbSynchronizationSettings.TabStop = false;
            m_grbSynchronizationSettings.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            //
            // panel3
            //
            panel3.Controls.Add(m_tedDaily);
            panel3.Controls.Add(m_lblPeriodUnits);
            panel3.Controls.Add(m_cmbPeriod);
            panel3.Controls.Add(m_rbManualy);
            panel3.Controls.Add(m_rbContinualy);
            panel3.Controls.Add(m_rbDaily);
            resources.ApplyResources(panel3, "panel3");
            panel3.Name = "panel3";
            //
            // m_tedDaily
            //
            resources.ApplyResources(m_tedDaily, "m_tedDaily");
            m_tedDaily.Name = "m_tedDaily";
            m_tedDaily.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject("m_tedDaily.Properties.Buttons"))
            });
            m_tedDaily.Properties.Mask.EditMask = resources.GetString("m_tedDaily.Properties.Mask.EditMask");
            m_tedDaily.TextChanged += new EventHandler(m_tedDaily_TextChanged);
            //
            // m_lblPeriodUnits
            //
            resources.ApplyResources(m_lblPeriodUnits, "m_lblPeriodUnits");
            m_lblPeriodUnits.Name = "m_lblPeriodUnits";
            //
            // m_cmbPeriod
            //
            resources.ApplyResources(m_cmbPeriod, "m_cmbPeriod");
            m_cmbPeriod.Name = "m_cmbPeriod";
            m_cmbPeriod.Properties.MaxLength = 5;
            m_cmbPeriod.TextChanged += new EventHandler(m_cmbMinutes_TextChanged);
            m_cmbPeriod.KeyPress += new KeyPressEventHandler(m_cmbMinutes_KeyPress);
            m_cmbPeriod.Validating += new CancelEventHandler(m_cmbMinutes_Validating);
            //
            // m_rbManualy
            //
            resources.ApplyResources(m_rbManualy, "m_rbManualy");
            m_rbManualy.Name = "m_rbManualy";
            m_rbManualy.TabStop = true;
            m_rbManualy.CheckedChanged += new EventHandler(m_rbManualy_CheckedChanged);
            m_rbManualy.Properties.AutoWidth = true;
            m_rbManualy.Properties.Caption = resources.GetString("m_rbManualy.Properties.Caption");
            m_rbManualy.Properties.CheckBoxOptions.Style = CheckBoxStyle.Radio;
            m_rbManualy.Properties.RadioGroupIndex = 1;
            //
            // m_rbContinualy
            //
            resources.ApplyResources(m_rbContinualy, "m_rbContinualy");
            m_rbContinualy.Name = "m_rbContinualy";
            m_rbContinualy.TabStop = true;
            m_rbContinualy.CheckedChanged += new EventHandler(m_rbContinualy_CheckedChanged);
            m_rbContinualy.Properties.AutoWidth = true;
            m_rbContinualy.Properties.Caption = resources.GetString("m_rbContinualy.Properties.Caption");
            m_rbContinualy.Properties.CheckBoxOptions.Style = CheckBoxStyle.Radio;
            m_rbContinualy.Properties.RadioGroupIndex = 1;
            //
            // m_rbDaily
            //
            resources.ApplyResources(m_rbDaily, "m_rbDaily");
            m_rbDaily.Name = "m_rbDaily";
            m_rbDaily.TabStop = true;
            m_rbDaily.CheckedChanged += new EventHandler(m_rbDaily_CheckedChanged);
            m_rbDaily.Properties.AutoWidth = true;
            m_rbDaily.Properties.Caption = resources.GetString("m_rbDaily.Properties.Caption");
            m_rbDaily.Properties.CheckBoxOptions.Style = CheckBoxStyle.Radio;
            m_rbDaily.Properties.RadioGroupIndex = 1;
            //
            // m_filterTab
            //
            m_filterTab.Controls.Add(tableLayoutPanel2);
            resources.ApplyResources(m_filterTab, "m_filterTab");
            m_filterTab.Name = "m_filterTab";
            //
            // tableLayoutPanel2
            //
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(m_advancedConditionBuilder, 0, 0);
            tableLayoutPanel2.Controls.Add(m_btnPreview, 0, 1);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            //
            // m_advancedConditionBuilder
            //
            m_advancedConditionBuilder.AllowParameterizedSearches = false;
            resources.ApplyResources(m_advancedConditionBuilder, "m_advancedConditionBuilder");
            m_advancedConditionBuilder.Caption = null;
            m_advancedConditionBuilder.MaxNumberOfTextChars = -1;
            m_advancedConditionBuilder.Name = "m_advancedConditionBuilder";
            m_advancedConditionBuilder.Provider = null;
            m_advancedConditionBuilder.SupportsEntityClassFilter = false;
            //
            // m_btnPreview
            //
            resources.ApplyResources(m_btnPreview, "m_btnPreview");
            m_btnPreview.Name = "m_btnPreview";
            m_btnPreview.Click += new EventHandler(m_btnPreview_Click);
            //
            // m_mappingsPanel
            //
            m_mappingsPanel.Controls.Add(tableLayoutPanel1);
            resources.ApplyResources(m_mappingsPanel, "m_mappingsPanel");
            m_mappingsPanel.Name = "m_mappingsPanel";
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // label1
            //
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            //
            // panel1
            //
            panel1.Controls.Add(m_mappingInfoControl);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            //
            // m_mappingInfoControl
            //
            resources.ApplyResources(m_mappingInfoControl, "m_mappingInfoControl");
            m_mappingInfoControl.Name = "m_mappingInfoControl";
            //
            // m_addToolStripButton
            //
            resources.ApplyResources(m_addToolStripButton, "m_addToolStripButton");
            m_addToolStripButton.Name = "m_addToolStripButton";
            //
            // m_removeToolStripButton
            //
            resources.ApplyResources(m_removeToolStripButton, "m_removeToolStripButton");
            m_removeToolStripButton.Name = "m_removeToolStripButton";
            //
            // MappingsDetailControl
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_mappingDetails);
            Name = "MappingsDetailControl";
            ((ISupportInitialize)m_mappingDetails).EndInit();
            m_mappingDetails.ResumeLayout(false);
            m_tableLayoutPanel.ResumeLayout(false);
            ((ISupportInitialize)m_tabControl).EndInit();
            m_tabControl.ResumeLayout(false);
            m_generalTab.ResumeLayout(false);
            m_synchronizationTab.ResumeLayout(false);
            ((ISupportInitialize)m_grbSynchronizationSettings).EndInit();
            m_grbSynchronizationSettings.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            ((ISupportInitialize)m_tedDaily.Properties).EndInit();
            ((ISupportInitialize)m_cmbPeriod.Properties).EndInit();
            ((ISupportInitialize)m_rbManualy.Properties).EndInit();
            ((ISupportInitialize)m_rbContinualy.Properties).EndInit();
            ((ISupportInitialize)m_rbDaily.Properties).EndInit();
            m_filterTab.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            m_mappingsPanel.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
