/*
 * Holds a one-line subject box and a multiline body box, and turns every text change in either
 * into a single OnEmailDataChanged event. Setting Subject or Body from code changes the box text,
 * so it raises the event just as typing does.
 */
using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.Foundation.Admin
{
    /// <summary>
    /// Edits an email template: its subject line and body, either of which may hold placeholders
    /// such as {ShortEntityProperties}; OnEmailDataChanged tells of each edit.
    /// </summary>
    public class EmailTemplateControl : UserControl
    {
        private readonly TextBox m_subjectTextBox;
        private readonly TextBox m_bodyTextBox;

        public EmailTemplateControl()
        {
            Label subjectLabel = new Label { Text = "Subject:", Dock = DockStyle.Top, Height = 18 };
            m_subjectTextBox = new TextBox { Dock = DockStyle.Top };
            Label bodyLabel = new Label { Text = "Body:", Dock = DockStyle.Top, Height = 18 };
            m_bodyTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
            // Docked controls are laid out from the last added to the first. Adding the body first
            // and the subject label last puts the label at the top, with the body filling the
            // space left. Changing the order of these adds changes the layout.
            Controls.Add(m_bodyTextBox);
            Controls.Add(bodyLabel);
            Controls.Add(m_subjectTextBox);
            Controls.Add(subjectLabel);
            m_subjectTextBox.TextChanged += (sender, e) => RaiseChanged();
            m_bodyTextBox.TextChanged += (sender, e) => RaiseChanged();
        }

        public event EventHandler OnEmailDataChanged;

        public string Subject
        {
            get { return m_subjectTextBox.Text; }
            // Null is stored as an empty string, so assigning null clears the box.
            set { m_subjectTextBox.Text = value ?? string.Empty; }
        }

        public string Body
        {
            get { return m_bodyTextBox.Text; }
            set { m_bodyTextBox.Text = value ?? string.Empty; }
        }

        private void RaiseChanged()
        {
            // With no handlers attached, nothing is raised.
            if (OnEmailDataChanged != null)
                OnEmailDataChanged(this, EventArgs.Empty);
        }
    }
}
