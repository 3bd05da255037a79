/*
 * Builds a fixed-size DevExpress error box with the message, an OK button and, when help text is
 * given, a Help button. The client's theme is applied last.
 */
using System.Drawing;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using DevExpress.XtraEditors;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    /// <summary> The error box shown by Library.ShowError. </summary>
    public class ErrorDialog : XtraForm
    {
        public ErrorDialog(string message, string caption, string helpButtonText, string helpTopicId)
        {
            Name = "ErrorDialog";
            // An empty or null caption falls back to the application's product name.
            Text = string.IsNullOrEmpty(caption) ? Application.ProductName : caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 150);

            LabelControl label = new LabelControl { Name = "Message", Text = message, AutoSize = false, Location = new Point(15, 15), Size = new Size(390, 90) };
            SimpleButton ok = new SimpleButton { Name = "OK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(330, 112) };
            Controls.Add(label);
            Controls.Add(ok);
            // The Help button is added only when it has text.
            if (!string.IsNullOrEmpty(helpButtonText))
            {
                SimpleButton help = new SimpleButton { Name = "Help", Text = helpButtonText, Location = new Point(245, 112) };
                // Clicking it shows the help topic id in a plain message box titled with the
                // button text.
                help.Click += (s, e) => MessageBox.Show(this, helpTopicId, helpButtonText);
                Controls.Add(help);
            }
            // OK serves as both accept and cancel button, so Enter and Esc both close the box with
            // OK.
            AcceptButton = ok;
            CancelButton = ok;
            // This runs after every control is added.
            WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        public string Message
        {
            // Looks up the label by its Name "Message". If that name changes, the indexer returns
            // null and this throws.
            get { return Controls["Message"].Text; }
        }
    }
}
