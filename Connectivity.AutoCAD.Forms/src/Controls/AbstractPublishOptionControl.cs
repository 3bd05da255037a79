/*
 * Base user control for publish options, where derived controls supply the combo box and
 * apply-to-all check box through the protected fields and the public properties read and write
 * those controls directly. The fields are not created here, so a derived control must assign them
 * before any of these properties is used. SelectedPublishMethod is left virtual for derived
 * controls to map onto their own check boxes.
 */
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Connectivity.AutoCAD.Forms.Controls
{
    public class AbstractPublishOptionControl : UserControl
    {
        public enum PublishMethod
        {
            LocallyCreateDwf,
            UseJobServer,
            NoDwfPublish,
            DwfPublishDisabled
        }

        protected ComboBox m_abstractListCombo;
        protected CheckBox m_abstractApplyToAllCheckBox;
        /// <summary>
        /// Set only through the write-only DisableAndCheckPublishAll property; this class never
        /// reads it.
        /// </summary>
        protected bool m_disableAndCheckPublishAll;

        private System.ComponentModel.IContainer components = null;

        public AbstractPublishOptionControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region Protected/Abstract members

        public virtual bool IsApplyToAll
        {
            get { return m_abstractApplyToAllCheckBox.Checked; }
            set { m_abstractApplyToAllCheckBox.Checked = value; }
        }

        /// <summary>
        /// Each derived control maps the method onto its own check boxes.
        /// </summary>
        public virtual PublishMethod SelectedPublishMethod { get; set; }

        public string ModelLayoutOptionString
        {
            // Throws if no item is selected, because SelectedItem is then null.
            get { return m_abstractListCombo.SelectedItem.ToString(); }
        }

        public int ModelLayoutOptionIndex
        {
            // An index outside the item range makes the combo box throw; -1 clears the selection.
            set { m_abstractListCombo.SelectedIndex = value; }
            get { return m_abstractListCombo.SelectedIndex; }
        }

        public bool DisableAndCheckPublishAll
        {
            // Stores the flag only, so derived controls must read m_disableAndCheckPublishAll and
            // act on it themselves.
            set { m_disableAndCheckPublishAll = value; }
        }

		public ICollection<string> ListComboBoxItems
		{
			set
			{
				// Clearing first makes each assignment replace the list rather than extend it.
				// Setting null throws in ToArray.
				m_abstractListCombo.Items.Clear();
				m_abstractListCombo.Items.AddRange(value.ToArray());
			}
		}
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Controls.AbstractPublishOptionControl));
			this.SuspendLayout();
			// 
			// AbstractPublishOptionControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AbstractPublishOptionControl";
			this.ResumeLayout(false);

        }
        #endregion

    }
}
