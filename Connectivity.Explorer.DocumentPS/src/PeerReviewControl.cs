/*
 * Lets a user edit an ordered list of named rule sets, each holding a list of conditions. The rule
 * sets live in an observable collection that a binding source feeds to a list box. When the
 * current item changes, SetActiveRule first writes the condition builder's criteria back into the
 * previously shown rule set, then loads the newly selected one into the name box and the builder.
 * Toolbar buttons add, remove, copy and reorder items through the same collection, and list
 * changes refresh the move buttons. The host loads data with SetPeerReviewRuleset, reads it back
 * with GetPeerReviewRuleset, and checks names with CheckForErrors.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using DevExpress.Utils;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// PeerReivew control that allows the configuration 
    /// of rulesets that are used by the peer review.
    /// </summary>
    public class PeerReviewControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Event that need to be triggered when
        /// the user clicked on the Help hyperlink.
        /// </summary>
        public event EventHandler ShowHelp;

        /// <summary>
        /// Rule set currently shown in the edit panel. UpdateConditions writes the builder's
        /// criteria into it, so it must still point at the old rule set until those criteria have
        /// been flushed.
        /// </summary>
        private RuleSet m_currentRuleset;
        /// <summary>
        /// Ordered store of all rule sets; the binding source and the list box work on this same
        /// instance.
        /// </summary>
        private ObservableCollection<RuleSet> m_peerReviewRules = new ObservableCollection<RuleSet>();
        /// <summary>
        /// Links the collection to the list box; its Current item decides which rule set is edited.
        /// </summary>
        private BindingSource m_peerReviewSource = new BindingSource();

        /// <summary>
        /// Constructor
        /// </summary>
        public PeerReviewControl()
        {
            // Designer controls must exist before Initiazlie touches their images, bindings and
            // events.
            InitializeComponent();
            Initiazlie();
        }

        #region Public methods

        /// <summary>
        /// Gets or sets the property provider.
        /// </summary>
        /// <value>The property provider.</value>
        public PropertyProvider Provider
        {
            get
            {
                // The condition conversions in UpdateConditions and CreateSearchConditions pass
                // this provider, so it is the builder's provider rather than a separate one.
                return m_advancedConditionBuilder.Provider;
            }
            set
            {
                m_advancedConditionBuilder.Provider = value;
            }
        }

        /// <summary>
        /// Gets a list of available search comparers with searching options for conditions.
        /// </summary>
        /// <param name="conditionType">Type of the query condition.</param>
        /// <returns>A list of available search comparers with searching options for conditions.</returns>
        public IList<SearchComparer> GetSearchComparerList(ConditionType conditionType)
        {
            return m_advancedConditionBuilder.GetSearchComparerList(conditionType);
        }

        /// <summary>
        /// Gets the peer review rule set.
        /// </summary>
        /// <returns>Returns the peer review rule set.</returns>
        public List<RuleSet> GetPeerReviewRuleset()
        {
            // Flushes the builder's pending edits into the selected rule set; without this the
            // result would lack the last unsaved condition changes. The returned list is new, but
            // it holds the same RuleSet objects the control edits.
            UpdateConditions();
            return m_peerReviewRules.ToList<RuleSet>();
        }

        /// <summary>
        /// Sets the peer review rule set.
        /// </summary>
        /// <param name="ruleSets">The peer review rule set.</param>
        public void SetPeerReviewRuleset(List<RuleSet> ruleSets)
        {
            m_peerReviewRules.Clear();
            foreach (var rule in ruleSets)
            {
                // Each incoming rule set is rebuilt around a new condition list, so the Clear and
                // AddRange calls in UpdateConditions never change the caller's lists.
                var dest = new Condition[rule.Conditions.Count];
                rule.Conditions.CopyTo(dest);
                m_peerReviewRules.Add(new RuleSet(dest.ToList<Condition>(),
                                            rule.Id,
                                            rule.Name,
                                            string.Empty));
            }

            // Resetting to null and back makes the binding source drop and rebind the collection,
            // so the list box and current item reflect the reload.
            m_peerReviewSource.DataSource = null;
            m_peerReviewSource.DataSource = m_peerReviewRules;
        }

        /// <summary>
        /// Method checks for any errors in the RuleSets
        /// </summary>
        /// <returns>true if errors are found</returns>
        public bool CheckForErrors()
        {
            // True asks the error provider to report at the first error; the result is true when
            // an error is found.
            return OnCheckForErrors(true);
        }
        #endregion

        #region Private Methods

        private void Initiazlie()
        {
            // Initializing ToolStrip buttons
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                // Images are loaded only at run time, not when the control is hosted in the
                // designer.
                m_btnAddRule.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Add);
                m_btnRemoveRule.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Remove);
                m_btnCopyRule.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Copy);
                m_btnMoveUp.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.ArrowUp);
                m_btnMoveDown.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.ArrowDown);

                m_picInformation.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Info);
            }

            SuperToolTip superToolTip = new SuperToolTip();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PeerReviewControl));

            ToolTipItem ttFeatureDescItem = new ToolTipItem() { Text = Resource.PeerReview_FeatureToolTipDescription };
            // Wrapping the text in an href tag makes the HTML-enabled tooltip show it as a
            // hyperlink, whose click is routed to ShowHelp.
            ToolTipItem ttHelpLinkItem = new ToolTipItem() { AllowHtmlText = DevExpress.Utils.DefaultBoolean.True, Text = "<href>" + Resource.PeerReview_HelpLinkText + "</href>" };
            superToolTip.Items.Add(ttFeatureDescItem);
            superToolTip.Items.Add(ttHelpLinkItem);

            m_toolTipController.HyperlinkClick += ToolTipController_HyperlinkClick;
            m_toolTipController.SetSuperTip(m_picInformation, superToolTip);

            // The data source is assigned before the handlers below are attached, so this first
            // binding does not run SetActiveRule.
            m_peerReviewSource.DataSource = m_peerReviewRules;
            m_peerReviewSource.CurrentChanged += PeerReviewSource_CurrentChanged;
            m_peerReviewSource.ListChanged += PeerReviewSource_ListChanged;

            m_lstRuleSetList.DataSource = m_peerReviewSource;
            // The list box shows each rule's Name and uses its Id as the value.
            m_lstRuleSetList.DisplayMember = "Name";
            m_lstRuleSetList.ValueMember = "Id";

            // Initialize the advanced condition builder
            m_advancedConditionBuilder.SupportsEntityClassFilter = false;
            m_advancedConditionBuilder.SearchForLabel = string.Empty;
            // Nothing is selected yet, so editing, removing, copying and moving all start
            // disabled.
            UpdateCommandState(false);
            UpdateMoveCommandState();
        }

        private void ToolTipController_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // The event is raised only when a subscriber is attached.
            if (ShowHelp != null)
            {
                ShowHelp(this, EventArgs.Empty);
            }
        }

        private void SetActiveRule(RuleSet ruleSet)
        {
            // Order matters: the builder still shows the previous rule and m_currentRuleset still
            // points at it, so criteria are saved before the builder is reset below.
            UpdateMoveCommandState();
            UpdateConditions();

            // Clear all the Advance Search Options
            m_txtRuleName.Text = string.Empty;
            m_advancedConditionBuilder.ResetCriteria();

            // Disable the EditPanel
            m_editRulePanel.Enabled = false;
            // Re-enables the list and the add and copy buttons that OnCheckForErrors may have
            // disabled after an invalid name, and clears that name error.
            m_lstRuleSetList.Enabled = true;
            m_btnAddRule.Enabled = true;
            m_btnCopyRule.Enabled = true;
            m_errorProvider.SetError(m_txtRuleName, null);
            m_errorProvider.Clear();

            // Remove, copy and the edit panel stay off unless a rule set is actually loaded below.
            UpdateCommandState(false);

            m_currentRuleset = ruleSet;
            // Null when the list is empty or has no current item; the panel then stays cleared and
            // disabled.
            if (m_currentRuleset == null)
            {
                return;
            }

            m_txtRuleName.Text = m_currentRuleset.Name;

            // Conditions the provider cannot convert are left out of the builder.
            SearchCondition[] searchConditions = CreateSearchConditions(ruleSet);
            if (searchConditions != null)
            {
                m_advancedConditionBuilder.AddCriteria(searchConditions);
            }
            UpdateCommandState(true);
        }

        private void UpdateConditions()
        {
            if (m_currentRuleset == null)
            {
                return;
            }
            // The conditions are replaced, not merged; empty builder criteria leave the rule set
            // with no conditions.
            m_currentRuleset.Conditions.Clear();

            List<SearchCondition> advancedSearchCriteria = m_advancedConditionBuilder.AdvancedSearchCriteria;
            if (advancedSearchCriteria == null || advancedSearchCriteria.Count == 0)
            {
                return;
            }

            m_currentRuleset.Conditions.AddRange(CategoryUtils.ConvertToConditonList(Provider, advancedSearchCriteria));
        }

        private void UpdateCommandState(bool isEnabled)
        {
            m_editRulePanel.Enabled = isEnabled;
            m_btnRemoveRule.Enabled = isEnabled;
            m_btnCopyRule.Enabled = isEnabled;
        }

        private void UpdateMoveCommandState()
        {
            if (m_peerReviewSource.Current == null)
            {
                m_btnMoveUp.Enabled = false;
                m_btnMoveDown.Enabled = false;
                return;
            }

            // Example: with three rules, index 0 disables Up and index 2 disables Down; with one
            // rule both are disabled, because 0 is both the first and the last index.
            var index = m_peerReviewSource.IndexOf(m_peerReviewSource.Current);
            m_btnMoveUp.Enabled = index != 0;
            m_btnMoveDown.Enabled = index != m_peerReviewRules.Count - 1;
        }

        private void OnAddNewItem()
        {
            // The new name is derived from the default rule name and the names already in use.
            var initialName = CategoryUtils.GetInitialName(Resource.PeerReview_DefaultRuleName, m_peerReviewRules.Select(t => { return t.Name; }).ToList<string>());

            var entity = new RuleSet(new List<Condition>(), initialName, string.Empty);

            // Adding through the binding source updates the collection and raises ListChanged,
            // which refreshes the move buttons.
            m_peerReviewSource.Add(entity);
        }

        private void OnCloneItem()
        {
            var initialName = CategoryUtils.GetInitialName(Resource.PeerReview_DefaultRuleName, m_peerReviewRules.Select(t => { return t.Name; }).ToList<string>());

            // The copied rule needs a unique Id, so it gets one below the smallest existing Id.
            long minId = m_peerReviewRules.Min(t => t.Id) - 1;
            // Flushes the builder first so the copy includes the source rule's unsaved condition
            // edits.
            UpdateConditions();
            RuleSet currentRule = m_peerReviewSource.Current as RuleSet;
            // need to copy all conditions.
            var dest = new List<Condition>(currentRule.Conditions.Count);
            foreach (var cond in currentRule.Conditions)
            {
                // Each condition is rebuilt from its property id, operator and value, so the copy
                // and the source do not share condition objects.
                dest.Add(new Condition(cond.PropDefID, cond.Operator, cond.Value));
            }

            // Example: existing Ids 3, 7 and -2 give the copy Id -3.
            var entity = new RuleSet(dest, minId, initialName, string.Empty);

            m_peerReviewSource.Add(entity);
            // Making the copy current loads it into the edit panel through CurrentChanged.
            m_peerReviewSource.Position = m_peerReviewSource.IndexOf(entity);
        }

        private void OnMoveCurentItemUp()
        {
            int index = m_peerReviewSource.IndexOf(m_peerReviewSource.Current);
            int newIndex = index - 1;
            if (newIndex >= 0)
            {
                // Moving inside the collection keeps its order in step with the list box; Position
                // then follows the moved item.
                m_peerReviewRules.Move(index, newIndex);
                m_peerReviewSource.Position = newIndex;
            }
        }

        private void OnMoveCurentItemDown()
        {
            int index = m_peerReviewSource.IndexOf(m_peerReviewSource.Current);
            int newIndex = index + 1;
            // Example: with four rules and the last one current, newIndex 4 is not below 4, so
            // nothing moves.
            if (newIndex < m_peerReviewRules.Count)
            {
                m_peerReviewRules.Move(index, newIndex);
                m_peerReviewSource.Position = newIndex;
            }
        }

        private RuleSet CloneRuleset(RuleSet source)
        {
            var dest = new Condition[source.Conditions.Count];
            source.Conditions.CopyTo(dest);
            // Builds a rule set with the same name and a new list of the source's conditions,
            // using the constructor without an Id.
            return new RuleSet(dest.ToList<Condition>(), source.Name, string.Empty);
        }

        private SearchCondition[] CreateSearchConditions(RuleSet ruleSet)
        {
            // Null is returned only for a null rule set; otherwise the result is an array, which
            // may be empty.
            if (ruleSet == null)
            {
                return null;
            }

            SearchCondition[] conditions = null;
            var list = new List<SearchCondition>();
            foreach (Condition condition in ruleSet.Conditions)
            {
                // Conversions that return null are skipped, so the array can be shorter than the
                // rule's condition list.
                var search = CategoryUtils.ToSearchCondition(Provider, condition);
                if (search != null)
                {
                    list.Add(search);
                }
            }

            conditions = new SearchCondition[list.Count];
            list.CopyTo(conditions);
            return conditions;
        }

        #endregion

        #region Event Handlers

        private void PeerReviewSource_CurrentChanged(object sender, EventArgs e)
        {
            // Switching selection saves the old rule's conditions and loads the new rule, as
            // SetActiveRule describes.
            SetActiveRule(m_peerReviewSource.Current as RuleSet);
        }

        private void PeerReviewSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Runs after add, remove, move and rebind alike, keeping Up and Down in step with the
            // current position.
            UpdateMoveCommandState();
        }

        private void m_btnAddRule_Click(object sender, EventArgs e)
        {
            OnAddNewItem();
        }

        private void m_btnRemoveRule_Click(object sender, EventArgs e)
        {
            // Any resulting change of the current item reloads the edit panel through
            // CurrentChanged.
            m_peerReviewSource.RemoveCurrent();
        }

        private void m_btnCopyRule_Click(object sender, EventArgs e)
        {
            OnCloneItem();
        }

        private void m_btnMoveUp_Click(object sender, EventArgs e)
        {
            OnMoveCurentItemUp();
        }

        private void m_btnMoveDown_Click(object sender, EventArgs e)
        {
            OnMoveCurentItemDown();
        }

        private void m_txtRuleName_Validating(object sender, CancelEventArgs e)
        {
            // The name is stored, trimmed, only when it passes and a rule set is selected. An
            // invalid name leaves the rule set's previous name in place.
            if (!OnCheckForErrors(false) && m_currentRuleset != null)
            {
                // Passing false to OnCheckForErrors above keeps the first-error display off while
                // the user edits.
                string name = m_txtRuleName.Text.Trim();
                m_currentRuleset.Name = name;
            }
        }

        #endregion

        #region Rule Name Validation

        /// <summary>
        /// Handler called to verify the contents
        /// and correctness of the user input.
        /// </summary>
        /// <param name="bDisplayFirstError">
        /// Boolean flag that indicates whether the
        /// error message box should be displayed at
        /// the first error, or only 1 message box
        /// should be displayed only.
        /// bDisplayFirstError == true indicates that
        /// the error message box will be display
        /// at the first error.
        /// </param>
        /// <returns>
        /// Returns a Boolean flag to indicate if there is
        /// any error with the user input - if any error is
        /// found, a value of true is returned, other
        /// wise, the method returns false.
        /// </returns>
        private bool OnCheckForErrors(bool bDisplayFirstError)
        {
            // Earlier errors are cleared so only this pass's result counts.
            m_errorProvider.SetError(m_txtRuleName, null);
            m_errorProvider.Clear();
            bool bValid = true;
            //Need to use string copies here because if they are TextBox.Text, there are
            //trailing leading white spaces - Do not want to take into account in the string check
            string strRuleName = m_txtRuleName.Text.Trim();

            // Validate the name only when there is a ruleset.
            if (m_currentRuleset != null)
            {
                // With no rule set selected, bValid stays true and the name is not checked.
                bValid = OnValidateRuleName(strRuleName);
            }

            // An invalid name disables add, copy and move, keeping the user on the rule being
            // edited; SetActiveRule turns add and copy back on.
            m_btnAddRule.Enabled = bValid;
            m_btnCopyRule.Enabled = bValid;
            m_btnMoveDown.Enabled = bValid;
            m_btnMoveUp.Enabled = bValid;
            if (!bValid)
            {
                m_txtRuleName.Focus();
            }

            // The result comes from the error provider, not from bValid; true means an error was
            // recorded.
            return m_errorProvider.CheckForErrors(bDisplayFirstError);
        }

        /// <summary>
        /// Method to validate the contents of the
        /// RuleName and make sure that it doesn't
        /// collide with existing ruleset configured
        /// in the peer review.
        /// </summary>
        /// <param name="ruleName">rule name value</param>
        /// <returns>Returns a Boolean-Flag to indicate
        /// the validity of the content.</returns>
        private bool OnValidateRuleName(string ruleName)
        {
            if (string.IsNullOrEmpty(ruleName))
            {
                // The caller trims the name, so a name of only spaces is rejected here as empty.
                m_errorProvider.SetError(m_txtRuleName, Resource.PeerReview_ERROR_EMPTYNAME);
                return false;
            }
            else if (m_peerReviewRules.Where(t => t != m_currentRuleset).Any(t => string.Equals(t.Name, ruleName, StringComparison.OrdinalIgnoreCase)))
            {
                // The current rule is excluded and case is ignored, so "Rule A" clashes with
                // another rule named "rule a" but not with itself.
                m_errorProvider.SetError(m_txtRuleName, Resource.PeerReview_ERROR_DUPLICATE);
                return false;
            }
            return true;
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl m_lblRuleConditionDesciption;
        private DevExpress.XtraEditors.LabelControl m_lblRuleConditionTitle;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraEditors.TextEdit m_txtRuleName;
        /// <summary>
        /// Holds the name box and the condition builder; enabled only while a rule set is loaded.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel m_editRulePanel;
        /// <summary>
        /// Edits the selected rule's conditions; its criteria are turned into conditions by
        /// UpdateConditions.
        /// </summary>
        private AdvancedConditionBuilder m_advancedConditionBuilder;
        private DevExpress.XtraEditors.LabelControl m_lblRuleName;
        private DevExpress.XtraEditors.ListBoxControl m_lstRuleSetList;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.PictureBox m_picInformation;
        private System.Windows.Forms.ToolStripButton m_btnAddRule;
        private System.Windows.Forms.ToolStripButton m_btnRemoveRule;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton m_btnMoveUp;
        private System.Windows.Forms.ToolStripButton m_btnMoveDown;
        private ToolTipController m_toolTipController;
        private System.Windows.Forms.ToolStripButton m_btnCopyRule;
        /// <summary>
        /// Records name errors; OnCheckForErrors reads it to decide whether an error exists.
        /// </summary>
        private ExtendedErrorProvider m_errorProvider;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes the designer container, which owns the tooltip controller created with
                // it.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PeerReviewControl));
            this.m_lblRuleConditionDesciption = new DevExpress.XtraEditors.LabelControl();
            this.m_lblRuleConditionTitle = new DevExpress.XtraEditors.LabelControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_editRulePanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_advancedConditionBuilder = new Connectivity.Explorer.Framework.AdvancedConditionBuilder();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.m_txtRuleName = new DevExpress.XtraEditors.TextEdit();
            this.m_lblRuleName = new DevExpress.XtraEditors.LabelControl();
            this.m_lstRuleSetList = new DevExpress.XtraEditors.ListBoxControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.m_btnAddRule = new System.Windows.Forms.ToolStripButton();
            this.m_btnRemoveRule = new System.Windows.Forms.ToolStripButton();
            this.m_btnCopyRule = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_btnMoveUp = new System.Windows.Forms.ToolStripButton();
            this.m_btnMoveDown = new System.Windows.Forms.ToolStripButton();
            this.m_picInformation = new System.Windows.Forms.PictureBox();
            this.m_toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.m_errorProvider = new Connectivity.Common.ExtendedErrorProvider();
            this.tableLayoutPanel1.SuspendLayout();
            this.m_editRulePanel.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtRuleName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lstRuleSetList)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picInformation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblRuleConditionDesciption
            // 
            this.m_lblRuleConditionDesciption.Appearance.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.m_lblRuleConditionDesciption.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.m_lblRuleConditionDesciption, "m_lblRuleConditionDesciption");
            this.m_lblRuleConditionDesciption.Name = "m_lblRuleConditionDesciption";
            // 
            // m_lblRuleConditionTitle
            // 
            resources.ApplyResources(this.m_lblRuleConditionTitle, "m_lblRuleConditionTitle");
            this.m_lblRuleConditionTitle.Name = "m_lblRuleConditionTitle";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_lblRuleConditionDesciption, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_lblRuleConditionTitle, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_editRulePanel, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_lstRuleSetList, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_editRulePanel
            // 
            resources.ApplyResources(this.m_editRulePanel, "m_editRulePanel");
            this.m_editRulePanel.Controls.Add(this.m_advancedConditionBuilder, 0, 1);
            this.m_editRulePanel.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.m_editRulePanel.Name = "m_editRulePanel";
            // 
            // m_advancedConditionBuilder
            // 
            this.m_advancedConditionBuilder.AllowParameterizedSearches = false;
            resources.ApplyResources(this.m_advancedConditionBuilder, "m_advancedConditionBuilder");
            this.m_advancedConditionBuilder.Caption = null;
            this.m_advancedConditionBuilder.MaxNumberOfTextChars = -1;
            this.m_advancedConditionBuilder.Name = "m_advancedConditionBuilder";
            this.m_advancedConditionBuilder.Provider = null;
            this.m_advancedConditionBuilder.SupportsEntityClassFilter = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.m_txtRuleName, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.m_lblRuleName, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // m_txtRuleName
            // 
            resources.ApplyResources(this.m_txtRuleName, "m_txtRuleName");
            this.m_txtRuleName.Name = "m_txtRuleName";
            this.m_txtRuleName.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtRuleName_Validating);
            // 
            // m_lblRuleName
            // 
            resources.ApplyResources(this.m_lblRuleName, "m_lblRuleName");
            this.m_lblRuleName.Name = "m_lblRuleName";
            // 
            // m_lstRuleSetList
            // 
            resources.ApplyResources(this.m_lstRuleSetList, "m_lstRuleSetList");
            this.m_lstRuleSetList.Name = "m_lstRuleSetList";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.toolStrip1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_picInformation, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowMerge = false;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_btnAddRule,
            this.m_btnRemoveRule,
            this.m_btnCopyRule,
            this.toolStripSeparator1,
            this.m_btnMoveUp,
            this.m_btnMoveDown});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // m_btnAddRule
            // 
            resources.ApplyResources(this.m_btnAddRule, "m_btnAddRule");
            this.m_btnAddRule.Name = "m_btnAddRule";
            this.m_btnAddRule.Click += new System.EventHandler(this.m_btnAddRule_Click);
            // 
            // m_btnRemoveRule
            // 
            resources.ApplyResources(this.m_btnRemoveRule, "m_btnRemoveRule");
            this.m_btnRemoveRule.Name = "m_btnRemoveRule";
            this.m_btnRemoveRule.Click += new System.EventHandler(this.m_btnRemoveRule_Click);
            // 
            // m_btnCopyRule
            // 
            resources.ApplyResources(this.m_btnCopyRule, "m_btnCopyRule");
            this.m_btnCopyRule.Name = "m_btnCopyRule";
            this.m_btnCopyRule.Click += new System.EventHandler(this.m_btnCopyRule_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // m_btnMoveUp
            // 
            this.m_btnMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_btnMoveUp, "m_btnMoveUp");
            this.m_btnMoveUp.Name = "m_btnMoveUp";
            this.m_btnMoveUp.Click += new System.EventHandler(this.m_btnMoveUp_Click);
            // 
            // m_btnMoveDown
            // 
            this.m_btnMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_btnMoveDown, "m_btnMoveDown");
            this.m_btnMoveDown.Name = "m_btnMoveDown";
            this.m_btnMoveDown.Click += new System.EventHandler(this.m_btnMoveDown_Click);
            // 
            // m_picInformation
            // 
            resources.ApplyResources(this.m_picInformation, "m_picInformation");
            this.m_picInformation.Name = "m_picInformation";
            this.m_picInformation.TabStop = false;
            // 
            // m_toolTipController
            // 
            this.m_toolTipController.AllowHtmlText = true;
            this.m_toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            // 
            // PeerReviewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PeerReviewControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.m_editRulePanel.ResumeLayout(false);
            this.m_editRulePanel.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtRuleName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lstRuleSetList)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picInformation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
