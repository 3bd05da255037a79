/*
 * Shows a fixed-size modal dialog with one check box for the separate-login choice, plus OK and
 * Cancel buttons. The check box starts from the value ConnectionOptionsUtil has stored. Only OK
 * writes the box's state back through ConnectionOptionsUtil; the add-in's activation reads the
 * same stored value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.InventorAddin.EdmAddin
{
    /// <summary>
    /// The connection options: whether the content library and the vault are signed in to
    /// separately. OK stores the choice (ConnectionOptionsUtil).
    /// </summary>
    public class ConnectionOptionsDialog : Connectivity.Common.CommonDialog
    {
        /// <summary>
        /// Kept as a field because SeparateLogin and OnOk read it after construction.
        /// </summary>
        private readonly CheckBox m_separateLogin;
        private readonly Connectivity.Common.ResourceUtil m_resourceUtil = new Connectivity.Common.ResourceUtil(System.Reflection.Assembly.GetExecutingAssembly());

        public ConnectionOptionsDialog()
        {
            Name = "ConnectionOptionsDialog";
            Text = m_resourceUtil.GetString("ConnectionOptionsCaption");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(360, 100);

            // Initialised from the stored value, so reopening the dialog shows the last choice
            // saved with OK.
            m_separateLogin = new CheckBox
            {
                Name = "separateLoginCheckBox",
                Text = m_resourceUtil.GetString("SeparateLoginOption"),
                Location = new Point(15, 15),
                AutoSize = true,
                Checked = ConnectionOptionsUtil.IsSeparateLogin(),
            };
            // Has no DialogResult of its own, so a click runs OnOk, which stores the choice before
            // closing the dialog.
            System.Windows.Forms.Button ok = new System.Windows.Forms.Button { Name = "okButton", Text = "OK", Location = new Point(190, 60) };
            // Closes the dialog with Cancel and never touches the stored value.
            System.Windows.Forms.Button cancel = new System.Windows.Forms.Button { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 60) };
            ok.Click += OnOk;
            Controls.Add(m_separateLogin);
            Controls.Add(ok);
            Controls.Add(cancel);
            // Enter triggers OK, including the store; Escape acts as Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary> The choice shown (after OK, the one stored). </summary>
        public bool SeparateLogin
        {
            get { return m_separateLogin.Checked; }
            // Changes only the check box; nothing is stored until OK.
            set { m_separateLogin.Checked = value; }
        }

        private void OnOk(object sender, EventArgs e)
        {
            // Saved before DialogResult is set, because setting it closes a modal dialog.
            ConnectionOptionsUtil.SetSeparateLogin(SeparateLogin);
            DialogResult = DialogResult.OK;
        }
    }
}
