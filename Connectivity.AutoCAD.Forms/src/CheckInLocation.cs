/*
 * Lays out a label, a text box and a browse button in one fixed row and passes their events out as
 * the control's own. Only the text box and the button follow the control's width, the box by
 * stretching and the button by moving; the label keeps its place.
 */
using System;
using System.Windows.Forms;

namespace Connectivity.AutoCAD.Forms
{
    /// <summary>
    /// A labelled path box with a browse button. The browse button raises Click; editing the text
    /// raises EditTextChanged; Error shows (or with null clears) an error mark beside the box.
    /// </summary>
    public class CheckInLocation : UserControl
    {
        private readonly Label m_label = new Label();
        private readonly TextBox m_edit = new TextBox();
        private readonly Button m_browse = new Button();
        private readonly ErrorProvider m_errorProvider = new ErrorProvider();
        private string m_error;

        public event EventHandler EditTextChanged;

        public CheckInLocation()
        {
            m_label.SetBounds(0, 3, 140, 20);
            m_edit.SetBounds(145, 0, 220, 20);
            m_edit.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            m_browse.SetBounds(370, 0, 30, 21);
            m_browse.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            m_browse.Text = "...";
            m_browse.Name = "m_browse";
            m_edit.Name = "m_edit";
            // The sender is replaced with this control, so handlers see the CheckInLocation rather
            // than the inner TextBox.
            m_edit.TextChanged += (sender, e) => EditTextChanged?.Invoke(this, e);
            // Routing through OnClick makes a button press reach subscribers of the UserControl's
            // own Click event.
            m_browse.Click += (sender, e) => OnClick(e);
            Controls.Add(m_label);
            Controls.Add(m_edit);
            Controls.Add(m_browse);
            Size = new System.Drawing.Size(420, 24);
        }

        public string LabelText
        {
            get { return m_label.Text; }
            set { m_label.Text = value; }
        }

        public string EditText
        {
            get { return m_edit.Text; }
            set { m_edit.Text = value; }
        }

        public string Error
        {
            get { return m_error; }
            set
            {
                m_error = value;
                // Null becomes an empty string, which ErrorProvider takes as no error, so the mark
                // is cleared.
                m_errorProvider.SetError(m_edit, value ?? string.Empty);
            }
        }
    }
}
