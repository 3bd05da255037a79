/*
 * Presents purge protection settings as check boxes plus four radio-style options, with a
 * description of the chosen option. Callers set the public properties and then call
 * PopulateControl. From then on, each user edit writes the editors back into the properties,
 * reruns UpdateUI to enforce the rule that a released state excludes the None option, and then
 * raises OnPurgeOptionChanged with a fresh PurgeOptionChangedEventArgs. UpdateUI detaches and
 * reattaches the handlers around its own writes, and the Enable setter adds a read-only mode on
 * top of this.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;

using Autodesk.Connectivity.WebServices;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document.Objects;
using DevExpress.XtraGrid.Menu;
using System.ComponentModel;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// Edits purge protection settings: which states are protected (released, obsolete), which file
    /// versions are kept, and whether existing versions count. The public properties hold the
    /// values. UpdateUI copies them into the editors, and the handlers copy them back.
    /// </summary>
    public class PurgeOptionControl : DevExpress.XtraEditors.XtraUserControl
    {
        public delegate void PurgeOptionChangedEventHandle(object sender, PurgeOptionChangedEventArgs args);

        /// <summary>
        /// Raised only from the two change handlers, after UpdateUI has run; PopulateControl never
        /// raises it.
        /// </summary>
        public event PurgeOptionChangedEventHandle OnPurgeOptionChanged;
        /// <summary>
        /// Raises the change event with a snapshot of the current settings. Does nothing when no
        /// handler is attached.
        /// </summary>
        protected virtual void PurgeOptionChanged()
        {
            // With no subscribers the event field is null, so the call is guarded.
            if (OnPurgeOptionChanged != null)
            {               
                // Uses the field, which UpdateUI may already have moved from None to Last.
                PurgeOptionChangedEventArgs args = new PurgeOptionChangedEventArgs(IsReleasedState, IsObsoleteState, m_restricPurgeOption, IsIncludeExistingFileVer);
                OnPurgeOptionChanged(this, args);
            }
        }

        private const int SPACE_TO_HEIGHT = 6;
        private const int MAX_TRACE = 4;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.CheckEdit m_releaseState;
        private DevExpress.XtraEditors.GroupControl m_groupBox;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private DevExpress.XtraEditors.MemoEdit m_txtDescription;
        private System.Windows.Forms.Panel m_panel;
        /// <summary>
        /// The four option editors are radio-styled CheckEdits inside m_panel, and each one's Tag
        /// holds the RestrictPurgeOption it stands for.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit m_noneRadioButton;
        private DevExpress.XtraEditors.CheckEdit m_lastRadioButton;
        private DevExpress.XtraEditors.CheckEdit m_firstAndLastRadioButton;
        private DevExpress.XtraEditors.CheckEdit m_allRadioButton;
        private DevExpress.XtraEditors.CheckEdit m_obsoleteState;
        private DevExpress.XtraEditors.CheckEdit m_includeCheckBox;

        /// <summary>
        /// Write-only and hidden from designer serialization, so the designer never stores it. Each
        /// set reapplies the enabled state to all editors at once.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Enable
        {
            set
            {
                m_editable = value;
                SetEditable();
            }
        }

        /// <summary>
        /// Starts true, so the editors stay enabled unless Enable is set to false; UpdateUI checks
        /// it before re-enabling None.
        /// </summary>
        private bool m_editable = true;
        public bool IsReleasedState { get; set; }
        public bool IsObsoleteState { get; set; }

        /// <summary>
        /// Defaults to None. UpdateUI replaces None with Last whenever the released state is on.
        /// </summary>
        private Connectivity.Request.Foundation.Currency.RestrictPurgeOption m_restricPurgeOption = Connectivity.Request.Foundation.Currency.RestrictPurgeOption.NoneFileVersion;
        /// <summary>
        /// Reads and writes the field directly. Example: if you set None while IsReleasedState is
        /// true, the getter returns None until the next UpdateUI turns it into Last.
        /// </summary>
        public Connectivity.Request.Foundation.Currency.RestrictPurgeOption RestrictPurgeOption
        {
            get { return m_restricPurgeOption; }
            set { m_restricPurgeOption = value; }
        }

        /// <summary>
        /// Copied to and from m_includeCheckBox; whether that box is enabled does not affect the
        /// stored value.
        /// </summary>
        public bool IsIncludeExistingFileVer { get; set; }
        
        /// <summary>
        /// Only enables or disables the include-existing check box. UpdateUI reads it each time, so
        /// set it before PopulateControl.
        /// </summary>
        public bool PurgeRestrictOptionEnabled { get; set; }

        public PurgeOptionControl()
        {
            InitializeComponent();
            // Tags must be set before the first UpdateUI, which unboxes each tag into the enum and
            // would throw on a null tag.
            InitializeRadioButton();
            this.m_releaseState.Text = Resource.InfoReleasedState;
            this.m_obsoleteState.Text = Resource.InfoObsoleteState;
        }

        /// <summary>
        /// Call after setting the properties. Until then the editors show designer defaults.
        /// </summary>
        public void PopulateControl()
        {
            // Can be called again after changing the properties to refresh the editors. It raises
            // no change event, because the handlers stay detached throughout.
            UpdateUI();
        }

        private void InitializeRadioButton()
        {
            // UpdateUI matches these tags against m_restricPurgeOption, so any CheckEdit added to
            // m_panel needs a tag of this enum type.
            m_allRadioButton.Tag = Connectivity.Request.Foundation.Currency.RestrictPurgeOption.AllFileVersion;
            m_firstAndLastRadioButton.Tag = Connectivity.Request.Foundation.Currency.RestrictPurgeOption.FirstAndLastFileVersion;
            m_lastRadioButton.Tag = Connectivity.Request.Foundation.Currency.RestrictPurgeOption.LastFileVersion;
            m_noneRadioButton.Tag = Connectivity.Request.Foundation.Currency.RestrictPurgeOption.NoneFileVersion;
        }

        /// <summary>
        /// Handlers are detached while this runs, so the programmatic Checked changes do not
        /// re-enter the handlers, which call back into this method.
        /// </summary>
        private void UpdateUI()
        {
            RemoveEventHandler();

            this.m_releaseState.Checked = IsReleasedState;
            this.m_obsoleteState.Checked = IsObsoleteState;

            // This box follows PurgeRestrictOptionEnabled rather than m_editable. In read-only
            // mode it still cannot be used, because SetEditable disables m_groupBox, which
            // contains it.
            this.m_includeCheckBox.Enabled = this.PurgeRestrictOptionEnabled;

            this.m_includeCheckBox.Checked = IsIncludeExistingFileVer;

            // A released state cannot be combined with no protection. None becomes Last, and the
            // None option is disabled below.
            if (this.IsReleasedState &&
                this.m_restricPurgeOption == Connectivity.Request.Foundation.Currency.RestrictPurgeOption.NoneFileVersion)
            {
                // Example: with released on and None chosen, the field becomes Last, so the loop
                // below checks m_lastRadioButton and SetTextBox shows purgeRestrictionLast.
                this.m_restricPurgeOption = Connectivity.Request.Foundation.Currency.RestrictPurgeOption.LastFileVersion;
            }

            // When read-only, SetEditable has already disabled every option, so this step is
            // skipped to keep None disabled too.
            if (m_editable)
            {
                // Turning released off enables None again but does not bring back an earlier None
                // choice; Last stays selected.
                this.m_noneRadioButton.Enabled = !this.IsReleasedState;
            }

            // Checking the matching option is enough. All four share RadioGroupIndex 1, so the
            // others uncheck themselves.
            foreach (Control c in this.m_panel.Controls)
            {
                // Children that are not CheckEdits are skipped before the Tag cast. If no tag
                // matches, the previously checked option stays checked.
                if (c is CheckEdit &&
                   (Connectivity.Request.Foundation.Currency.RestrictPurgeOption)c.Tag == this.m_restricPurgeOption)
                {
                    ((CheckEdit)c).Checked = true;
                    break;
                }
            }

            // Runs after the None-to-Last replacement so the description matches the option that
            // ends up checked.
            this.SetTextBox();

            // Reattaching last means later user clicks reach the handlers again.
            AddEventHandler();
        }

        private void SetTextBox()
        {
            switch (this.m_restricPurgeOption)
            {
                case Connectivity.Request.Foundation.Currency.RestrictPurgeOption.AllFileVersion:
                    this.m_txtDescription.Text = Resource.purgeRestrictionAll;
                    break;
                case Connectivity.Request.Foundation.Currency.RestrictPurgeOption.FirstAndLastFileVersion:
                    this.m_txtDescription.Text = Resource.purgeRestrictionFirstAndLast;
                    break;
                case Connectivity.Request.Foundation.Currency.RestrictPurgeOption.LastFileVersion:
                    this.m_txtDescription.Text = Resource.purgeRestrictionLast;
                    break;
                case Connectivity.Request.Foundation.Currency.RestrictPurgeOption.NoneFileVersion:
                    this.m_txtDescription.Text = Resource.purgeRestrictionNone;
                    break;
                // An unknown value leaves the previous description in place.
                default:
                    break;
            }
        }

        /// <summary>
        /// Called only from the Enable setter, and it does not rerun UpdateUI.
        /// </summary>
        private void SetEditable()
        {

            // Disabling m_groupBox also disables everything nested in it, including the include
            // box; the option editors then get their own Enabled set as well.
            this.m_releaseState.Enabled = m_editable;
            this.m_obsoleteState.Enabled = m_editable;
            this.m_groupBox.Enabled = m_editable;
            foreach (Control c in this.m_panel.Controls)
            {
                c.Enabled = m_editable;
            }
            // The description is display-only and stays disabled even when editing is allowed.
            this.m_txtDescription.Enabled = false;
        }

        /// <summary>
        /// Removing before adding keeps one subscription per editor, including the one the designer
        /// already attaches to m_releaseState.
        /// </summary>
        private void RemoveEventHandler()
        {
            // Removing a handler that is not attached does nothing, so this also works before the
            // first AddEventHandler.
            this.m_releaseState.CheckedChanged -= new EventHandler(this.checkBox_CheckedChanged);
            this.m_obsoleteState.CheckedChanged -= new EventHandler(this.checkBox_CheckedChanged);
            // Method-group syntax; it removes the same delegate as the explicit new EventHandler
            // form.
            this.m_includeCheckBox.CheckedChanged -= this.checkBox_CheckedChanged;
            this.m_allRadioButton.CheckedChanged -= new EventHandler(this.RadioButton_CheckedChanged);
            this.m_firstAndLastRadioButton.CheckedChanged -= new EventHandler(this.RadioButton_CheckedChanged);
            this.m_lastRadioButton.CheckedChanged -= new EventHandler(this.RadioButton_CheckedChanged);
            this.m_noneRadioButton.CheckedChanged -= new EventHandler(this.RadioButton_CheckedChanged);
        }

        private void AddEventHandler()
        {
            // Called only at the end of UpdateUI, so each add pairs with the removal at its start.
            this.m_releaseState.CheckedChanged += new EventHandler(this.checkBox_CheckedChanged);
            this.m_obsoleteState.CheckedChanged += new EventHandler(this.checkBox_CheckedChanged);
            this.m_includeCheckBox.CheckedChanged += this.checkBox_CheckedChanged;
            this.m_allRadioButton.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
            this.m_firstAndLastRadioButton.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
            this.m_lastRadioButton.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
            this.m_noneRadioButton.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
        }

        /// <summary>
        /// Shared by all three check boxes. It rereads every box rather than only the sender.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            this.IsReleasedState = this.m_releaseState.Checked;
            this.IsObsoleteState = this.m_obsoleteState.Checked;
            // Example: ticking released while None is chosen makes IsReleasedState true here, and
            // UpdateUI then disables None and switches to Last.
            this.IsIncludeExistingFileVer = this.m_includeCheckBox.Checked;

            // UpdateUI runs before the event, so listeners see the Last restriction forced by a
            // released state.
            UpdateUI();
            PurgeOptionChanged();
        }

        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.CheckEdit radioButton = (DevExpress.XtraEditors.CheckEdit)sender;
            // Choosing an option also unchecks the previous one, which runs this handler a second
            // time. That unchecked call returns here, so one user choice raises one change event.
            if (!radioButton.Checked)
            {
                return;
            }
            // The option comes from the Tag set in InitializeRadioButton.
            this.m_restricPurgeOption = (Request.Foundation.Currency.RestrictPurgeOption)radioButton.Tag;

            // Refreshes the description and the enabled state of None. Checking the chosen option
            // again changes nothing while the handlers are detached.
            UpdateUI();
            PurgeOptionChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Attaches checkBox_CheckedChanged to m_releaseState only, so the other editors trigger no
        /// change handling until PopulateControl runs UpdateUI.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurgeOptionControl));
            this.m_releaseState = new DevExpress.XtraEditors.CheckEdit();
            this.m_groupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_panel = new System.Windows.Forms.Panel();
            this.m_noneRadioButton = new DevExpress.XtraEditors.CheckEdit();
            this.m_lastRadioButton = new DevExpress.XtraEditors.CheckEdit();
            this.m_firstAndLastRadioButton = new DevExpress.XtraEditors.CheckEdit();
            this.m_allRadioButton = new DevExpress.XtraEditors.CheckEdit();
            this.m_txtDescription = new DevExpress.XtraEditors.MemoEdit();
            this.m_includeCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_obsoleteState = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_releaseState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBox)).BeginInit();
            this.m_groupBox.SuspendLayout();
            this.m_tableLayoutPanel.SuspendLayout();
            this.m_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_noneRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lastRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_firstAndLastRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_allRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_includeCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_obsoleteState.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_releaseState
            // 
            resources.ApplyResources(this.m_releaseState, "m_releaseState");
            this.m_releaseState.Name = "m_releaseState";
            this.m_releaseState.Properties.AutoWidth = true;
            this.m_releaseState.Properties.Caption = resources.GetString("m_releaseState.Properties.Caption");
            this.m_releaseState.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // m_groupBox
            // 
            resources.ApplyResources(this.m_groupBox, "m_groupBox");
            this.m_groupBox.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.m_groupBox.Appearance.Options.UseBackColor = true;
            this.m_groupBox.Controls.Add(this.m_tableLayoutPanel);
            this.m_groupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.m_groupBox.Name = "m_groupBox";
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.m_panel, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_txtDescription, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_includeCheckBox, 0, 2);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            // 
            // m_panel
            // 
            resources.ApplyResources(this.m_panel, "m_panel");
            this.m_panel.Controls.Add(this.m_noneRadioButton);
            this.m_panel.Controls.Add(this.m_lastRadioButton);
            this.m_panel.Controls.Add(this.m_firstAndLastRadioButton);
            this.m_panel.Controls.Add(this.m_allRadioButton);
            this.m_panel.Name = "m_panel";
            // 
            // m_noneRadioButton
            // 
            resources.ApplyResources(this.m_noneRadioButton, "m_noneRadioButton");
            this.m_noneRadioButton.Name = "m_noneRadioButton";
            this.m_noneRadioButton.Properties.AutoWidth = true;
            this.m_noneRadioButton.Properties.Caption = resources.GetString("m_noneRadioButton.Properties.Caption");
            this.m_noneRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.m_noneRadioButton.Properties.RadioGroupIndex = 1;
            this.m_noneRadioButton.TabStop = false;
            // 
            // m_lastRadioButton
            // 
            resources.ApplyResources(this.m_lastRadioButton, "m_lastRadioButton");
            this.m_lastRadioButton.Name = "m_lastRadioButton";
            this.m_lastRadioButton.Properties.AutoWidth = true;
            this.m_lastRadioButton.Properties.Caption = resources.GetString("m_lastRadioButton.Properties.Caption");
            this.m_lastRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.m_lastRadioButton.Properties.RadioGroupIndex = 1;
            this.m_lastRadioButton.TabStop = false;
            // 
            // m_firstAndLastRadioButton
            // 
            resources.ApplyResources(this.m_firstAndLastRadioButton, "m_firstAndLastRadioButton");
            this.m_firstAndLastRadioButton.Name = "m_firstAndLastRadioButton";
            this.m_firstAndLastRadioButton.Properties.AutoWidth = true;
            this.m_firstAndLastRadioButton.Properties.Caption = resources.GetString("m_firstAndLastRadioButton.Properties.Caption");
            this.m_firstAndLastRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.m_firstAndLastRadioButton.Properties.RadioGroupIndex = 1;
            this.m_firstAndLastRadioButton.TabStop = false;
            // 
            // m_allRadioButton
            // 
            resources.ApplyResources(this.m_allRadioButton, "m_allRadioButton");
            this.m_allRadioButton.Name = "m_allRadioButton";
            this.m_allRadioButton.Properties.AutoWidth = true;
            this.m_allRadioButton.Properties.Caption = resources.GetString("m_allRadioButton.Properties.Caption");
            this.m_allRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.m_allRadioButton.Properties.RadioGroupIndex = 1;
            this.m_allRadioButton.TabStop = false;
            // 
            // m_txtDescription
            // 
            resources.ApplyResources(this.m_txtDescription, "m_txtDescription");
            this.m_txtDescription.Name = "m_txtDescription";
            this.m_txtDescription.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // m_includeCheckBox
            // 
            resources.ApplyResources(this.m_includeCheckBox, "m_includeCheckBox");
            this.m_includeCheckBox.Name = "m_includeCheckBox";
            this.m_includeCheckBox.Properties.AutoWidth = true;
            this.m_includeCheckBox.Properties.Caption = resources.GetString("m_includeCheckBox.Properties.Caption");
            // 
            // m_obsoleteState
            // 
            resources.ApplyResources(this.m_obsoleteState, "m_obsoleteState");
            this.m_obsoleteState.Name = "m_obsoleteState";
            this.m_obsoleteState.Properties.AutoWidth = true;
            this.m_obsoleteState.Properties.Caption = resources.GetString("m_obsoleteState.Properties.Caption");
            // 
            // PurgeOptionControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_obsoleteState);
            this.Controls.Add(this.m_groupBox);
            this.Controls.Add(this.m_releaseState);
            this.Name = "PurgeOptionControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_releaseState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBox)).EndInit();
            this.m_groupBox.ResumeLayout(false);
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            this.m_panel.ResumeLayout(false);
            this.m_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_noneRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lastRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_firstAndLastRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_allRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_includeCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_obsoleteState.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Snapshot of the settings passed to OnPurgeOptionChanged. The constructors never set StateId,
    /// so it stays 0 unless a caller assigns it.
    /// </summary>
    public class PurgeOptionChangedEventArgs : System.EventArgs
    {
        public bool IsReleasedState { get; set; }
        public bool IsObsoleteState { get; set; }
        public long StateId { get; set; }

        public Connectivity.Request.Foundation.Currency.RestrictPurgeOption RestrictPurgeOption { get; set; }
               
        /// <summary>
        /// Has an internal setter, unlike the other properties, so handlers outside this assembly
        /// can read it but not change it.
        /// </summary>
        public bool IsIncludeExistingFileVer { get; internal set; }

        /// <summary>
        /// Parameter order matches the call in PurgeOptionChanged: released, obsolete, restriction,
        /// include existing.
        /// </summary>
        public PurgeOptionChangedEventArgs(bool isReleased, bool isObsolete, Connectivity.Request.Foundation.Currency.RestrictPurgeOption restrictPurgeOption, bool isInclude)
        {
            IsReleasedState = isReleased;
            IsObsoleteState = isObsolete;
            RestrictPurgeOption = restrictPurgeOption;
            IsIncludeExistingFileVer = isInclude;
        }

        /// <summary>
        /// Defaults: both states off, no versions protected, existing versions excluded.
        /// </summary>
        public PurgeOptionChangedEventArgs() : this(false, false, Request.Foundation.Currency.RestrictPurgeOption.NoneFileVersion, false)
        {
        }
    }
}
