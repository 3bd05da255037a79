/*
 * Collects a custom job type name in a fixed-size modal dialog. The TextChanged handler
 * re-evaluates OK on every edit, and AcceptButton and CancelButton map Enter and Esc to the two
 * buttons, which close the form with their DialogResult. Callers read CustomJobTypeName after
 * ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.Document.PS.Customization
{
    /// <summary> Asks for the name of a custom job type to queue on a lifecycle transition; OK stays off until a name is typed. </summary>
    public class AddCustomJobTypeDialog : XtraForm
    {
        private readonly TextBox m_nameText = new TextBox();
        private readonly SimpleButton m_okButton = new SimpleButton();

        public AddCustomJobTypeDialog()
        {
            Name = "AddCustomJobTypeDialog";
            Text = "Add Custom Job Type";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 80);
            m_nameText.SetBounds(10, 12, 300, 22);
            // Trim means text such as "  " keeps OK disabled, but the name handed back is
            // untrimmed, so callers get any surrounding spaces as typed.
            m_nameText.TextChanged += (s, e) => m_okButton.Enabled = CustomJobTypeName.Trim().Length > 0;
            m_okButton.Name = "m_okButton";
            m_okButton.Text = "OK";
            m_okButton.DialogResult = DialogResult.OK;
            m_okButton.Enabled = false;
            m_okButton.SetBounds(154, 46, 75, 24);
            SimpleButton cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(235, 46, 75, 24);
            Controls.Add(m_nameText);
            Controls.Add(m_okButton);
            Controls.Add(cancel);
            AcceptButton = m_okButton;
            CancelButton = cancel;
        }

        public string CustomJobTypeName
        {
            get { return m_nameText.Text; }
            // Setting a non-blank name before showing the dialog changes the text, so the
            // TextChanged handler enables OK.
            set { m_nameText.Text = value; }
        }
    }
}
