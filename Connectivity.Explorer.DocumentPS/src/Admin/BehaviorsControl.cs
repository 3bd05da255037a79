/*
 * Provides a two-button strip that raises events instead of acting itself: the owner subscribes to
 * AssignButtonClicked and EditButtonClicked and decides what each click does. Tool tip text and
 * enabled state are pass-through properties over the buttons, with one ToolTip component holding
 * the text for both. Button images load only at run time.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// The button strip above a category's behavior grid (lifecycles, revision schemes,
    /// properties): Assign opens the assignment of behaviors, Edit the definition of the focused one.
    /// </summary>
    public class BehaviorsControl : XtraUserControl
    {
        private readonly SimpleButton m_assignButton = new SimpleButton();
        private readonly SimpleButton m_editButton = new SimpleButton();
        private readonly ToolTip m_toolTip = new ToolTip();

        public BehaviorsControl()
        {
            // Two 24 by 24 buttons side by side with a 2 pixel gap.
            m_assignButton.SetBounds(0, 0, 24, 24);
            m_editButton.SetBounds(26, 0, 24, 24);
            // UsageMode is not Runtime while the control is hosted in the designer, so the image
            // lookup is skipped there.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                m_assignButton.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Add);
                m_editButton.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Edit);
            }
            // The null-conditional invoke makes a click with no subscriber do nothing.
            m_assignButton.Click += (s, e) => AssignButtonClicked?.Invoke(this, EventArgs.Empty);
            m_editButton.Click += (s, e) => EditButtonClicked?.Invoke(this, EventArgs.Empty);
            Controls.Add(m_assignButton);
            Controls.Add(m_editButton);
        }

        public event EventHandler AssignButtonClicked;

        public event EventHandler EditButtonClicked;

        /// <summary>
        /// DefaultValue tells the designer which value counts as default, so it does not write that
        /// value into the hosting form's code.
        /// </summary>
        [DefaultValue(null)]
        public string AssignTip
        {
            get { return m_toolTip.GetToolTip(m_assignButton); }
            set { m_toolTip.SetToolTip(m_assignButton, value); }
        }

        [DefaultValue(null)]
        public string EditTip
        {
            get { return m_toolTip.GetToolTip(m_editButton); }
            set { m_toolTip.SetToolTip(m_editButton, value); }
        }

        [DefaultValue(true)]
        public bool AssignEnabled
        {
            get { return m_assignButton.Enabled; }
            set { m_assignButton.Enabled = value; }
        }

        [DefaultValue(true)]
        public bool EditEnabled
        {
            get { return m_editButton.Enabled; }
            set { m_editButton.Enabled = value; }
        }
    }
}
