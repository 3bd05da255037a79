namespace Connectivity.Explorer.DocumentPS.Admin
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Represents the UserControl for the General tab of the State add/modify dialog.
    /// </summary>
    public class GeneralTabControl : XtraUserControl
    {
        #region Delegates

        public delegate void StateInfoChangedEventHandler(Object sender, StateInfoModifyEventArgs args);

        #endregion Delegates

        #region members

        private long m_id = 0;
        private String m_stateDispName = String.Empty;
        private String m_stateDescription = String.Empty;
        private System.Drawing.Color m_stateColor = Color.Empty;
        private bool m_isDefault = false;
        private bool m_enable = true;
        private string m_currentStateName = string.Empty;
        private string m_currentStateDesc = string.Empty;
        private System.Drawing.Color m_currentStateColor = Color.Empty;

        private System.ComponentModel.IContainer components;
        private Label m_lblName;
        private TextEdit m_txtName;
        private Label m_lblDescription;
        private MemoEdit m_txtDescription;
        private Label m_colorLabel;
        private ColorPickEdit m_LCColorPickEdit;

        public event GeneralTabControl.StateInfoChangedEventHandler OnStateInfoChanged;

        #endregion members

        #region properties

        /// <summary>
        /// Gets or sets the Id of the State.
        /// </summary>
        public long StateId
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        /// <summary>
        /// Gets or sets the State Name.
        /// </summary>
        public string StateDisplayName
        {
            get
            {
                return m_stateDispName;
            }
            set
            {
                // Setting a property also resets its baseline, so a programmatic assignment never
                // counts as a user change.
                m_stateDispName = value;
                m_currentStateName = value;
            }
        }

        /// <summary>
        /// Gets or sets the state description.
        /// </summary>
        public string StateDescription
        {
            get
            {
                return m_stateDescription;
            }
            set
            {
                m_stateDescription = value;
                m_currentStateDesc = value;
            }
        }

        /// <summary>
        /// Gets or sets the State color.
        /// </summary>
        public System.Drawing.Color StateColor
        {
            get
            {
                return m_stateColor;
            }
            set
            {
                m_stateColor = value;
                m_currentStateColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether the state is a default state.
        /// </summary>
        public bool IsDefaultState
        {
            get
            {
                return m_isDefault;
            }
            set
            {
                m_isDefault = value;
            }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether the state is editable.
        /// </summary>
        public bool Enable
        {
            get
            {
                return m_enable;
            }

            set
            {
                m_enable = value;
                // Applied at once, so toggling Enable after construction locks or unlocks the
                // editors immediately.
                SetControlsState();
            }
        }

        #endregion properties

        #region c'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralTabControl"/> class.
        /// </summary>
        public GeneralTabControl()
        {
            this.InitializeComponent();
            // Handlers are attached after InitializeComponent because the editors do not exist
            // before it runs.
            this.Initialize();
        }

        #endregion c'tor

        #region public methods

        /// <summary>
        /// Populates the state information.
        /// </summary>
        public void Populate()
        {
            // Shows whatever the properties were last set to, so set them before calling this
            // overload.
            this.FillStateInfo(m_stateDispName, m_stateDescription, m_stateColor);
        }

        /// <summary>
        /// Populate the state details.
        /// </summary>
        /// <param name="currentState">State info.</param>
        public void Populate(StateHelper currentState)
        {
            m_id = currentState.StateId;
            m_stateDispName = currentState.StateName;
            m_stateDescription = currentState.StateDescription;
            m_stateColor = currentState.StateColor;

            // The baselines are set before FillStateInfo, so any change notification raised while
            // the editors are filled matches the baseline and no event reaches the dialog.
            m_currentStateName = m_stateDispName;
            m_currentStateDesc = m_stateDescription;
            m_currentStateColor = m_stateColor;

            this.FillStateInfo(m_stateDispName, m_stateDescription, m_stateColor);
        }

        /// <summary>
        /// Populate the state details.
        /// </summary>
        /// <param name="id">State Id.</param>
        /// <param name="stateDispName">State Name.</param>
        /// <param name="stateDesc">State description.</param>
        /// <param name="stateColor">State color.</param>
        public void Populate(long id, string stateDispName, string stateDesc, System.Drawing.Color stateColor)
        {
            m_id = id;
            m_stateDispName = stateDispName;
            m_stateDescription = stateDesc;
            m_stateColor = stateColor;

            // Same ordering as the StateHelper overload: baselines first, then the editors.
            m_currentStateName = m_stateDispName;
            m_currentStateDesc = m_stateDescription;
            m_currentStateColor = m_stateColor;

            this.FillStateInfo(m_stateDispName, m_stateDescription, m_stateColor);
        }

        /// <summary>
        /// Set the name textbox focus.
        /// </summary>
        public void SetNameBoxFocusd()
        {
            m_txtName.Focus();
            // Selecting the whole name means the first keystroke replaces it instead of appending.
            m_txtName.Select(0, m_txtName.Text.Length);
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Sets the control state
        /// </summary>
        private void SetControlsState()
        {
            this.m_txtName.Enabled = m_enable;
            this.m_txtDescription.Enabled = m_enable;
            this.m_LCColorPickEdit.Enabled = m_enable;
        }

        /// <summary>
        /// Displays the State information on the group box
        /// </summary>
        /// <param name="name">Name of the State</param>
        /// <param name="description">Description</param>
        /// <param name="color">Color code for the State</param>
        private void FillStateInfo(String name, String description, System.Drawing.Color color)
        {
            this.m_txtName.Text = name;
            m_txtDescription.Text = description;
            this.m_LCColorPickEdit.Color = color;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            this.m_txtName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            this.m_txtDescription.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            this.m_LCColorPickEdit.ColorChanged += new EventHandler(this.OnSelectedColorChanged);
        }

        /// <summary>
        /// Selected the new color for the state.
        /// </summary>
        /// <param name="sender">Color picker change event</param>
        /// <param name="e">Event args</param>
        private void OnSelectedColorChanged(Object sender, EventArgs e)
        {
            m_stateColor = m_LCColorPickEdit.Color;
            // Color.Equals also compares known-colour identity, so a named colour and an identical
            // ARGB value count as different and will raise the event.
            if (m_stateColor.Equals(m_currentStateColor))
            {
                return;
            }

            // Same rule as the text fields: the baseline follows each reported colour, so picking
            // the same colour twice raises the event once.
            m_currentStateColor = m_stateColor;
            this.TriggerStateInfoChangedEvent();
        }

        /// <summary>
        /// Captures the up event of the keyboard keys for name, description textbox
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Key Event args</param>
        private void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            m_stateDispName = m_txtName.Text;
            m_stateDescription = m_txtDescription.Text;

            // KeyUp fires for every key, including navigation keys, so the event is raised only
            // when the name or description differs from the last reported value. Newlines are
            // removed from the typed description for this comparison only; the stored text keeps
            // them.
            if (m_stateDescription.Replace(System.Environment.NewLine, string.Empty).Equals(m_currentStateDesc)
                && m_stateDispName.Equals(m_currentStateName))
            {
                return;
            }

            // Move the baseline forward so the next keystroke compares against what was just
            // reported, not the originally loaded value.
            m_currentStateName = m_stateDispName;
            m_currentStateDesc = m_stateDescription;

            this.TriggerStateInfoChangedEvent();
        }

        /// <summary>
        /// Raises State Information changed event.
        /// </summary>
        private void TriggerStateInfoChangedEvent()
        {
            // With no subscriber, the change is still recorded in the fields but nobody is
            // notified.
            if (this.OnStateInfoChanged != null)
            {
                StateInfoModifyEventArgs argsStateInfoChanged;
                // Each event carries a new StateHelper built from the current field values,
                // including the unchanged ones.
                argsStateInfoChanged = new StateInfoModifyEventArgs(new StateHelper(m_id, m_stateDispName, m_stateDescription, m_stateColor));
                this.OnStateInfoChanged(this, argsStateInfoChanged);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if unmanaged resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralTabControl));
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_txtName = new DevExpress.XtraEditors.TextEdit();
            this.m_lblDescription = new System.Windows.Forms.Label();
            this.m_txtDescription = new DevExpress.XtraEditors.MemoEdit();
            this.m_colorLabel = new System.Windows.Forms.Label();
            this.m_LCColorPickEdit = new DevExpress.XtraEditors.ColorPickEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_LCColorPickEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblName
            // 
            resources.ApplyResources(this.m_lblName, "m_lblName");
            this.m_lblName.Name = "m_lblName";
            // 
            // m_txtName
            // 
            resources.ApplyResources(this.m_txtName, "m_txtName");
            this.m_txtName.Name = "m_txtName";
            // 
            // m_lblDescription
            // 
            resources.ApplyResources(this.m_lblDescription, "m_lblDescription");
            this.m_lblDescription.Name = "m_lblDescription";
            // 
            // m_txtDescription
            // 
            resources.ApplyResources(this.m_txtDescription, "m_txtDescription");
            this.m_txtDescription.Name = "m_txtDescription";
            this.m_txtDescription.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_txtDescription.Properties.MaxLength = 255;
            // 
            // m_colorLabel
            // 
            resources.ApplyResources(this.m_colorLabel, "m_colorLabel");
            this.m_colorLabel.Name = "m_colorLabel";
            // 
            // m_LCColorPickEdit
            // 
            resources.ApplyResources(this.m_LCColorPickEdit, "m_LCColorPickEdit");
            this.m_LCColorPickEdit.Name = "m_LCColorPickEdit";
            this.m_LCColorPickEdit.Properties.AutomaticColor = Color.Black;
            this.m_LCColorPickEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_LCColorPickEdit.Properties.Buttons"))))});
            this.m_LCColorPickEdit.Properties.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_LCColorPickEdit.Properties.ColorDialogOptions.AllowTransparency = false;
            // 
            // GeneralTabControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_txtDescription);
            this.Controls.Add(this.m_lblDescription);
            this.Controls.Add(this.m_txtName);
            this.Controls.Add(this.m_lblName);
            this.Controls.Add(this.m_LCColorPickEdit);
            this.Controls.Add(this.m_colorLabel);
            resources.ApplyResources(this, "$this");
            this.Name = "GeneralTabControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_LCColorPickEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion private methods
    }
}
