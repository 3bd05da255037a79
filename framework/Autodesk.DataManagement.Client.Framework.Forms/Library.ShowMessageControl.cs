/*
 * Builds a dialog at run time that shows a caller's control beside a warning or information icon,
 * with a button row chosen from the ButtonConfiguration. It shows the dialog modally over the
 * active form. The form sizes itself to its contents through nested auto-sizing flow panels.
 */
using System.Drawing;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    public static partial class Library
    {
        /// <summary>
        /// Shows a message made of a control (such as a label with links) under the caption, with
        /// the buttons of the configuration; warning shows the warning icon, else the information one.
        /// </summary>
        public static DialogResult ShowMessage(string caption, Control content, ButtonConfiguration buttons, bool warning)
        {
            // Disposing the form at the end of the using block also disposes its child controls,
            // including the caller's content control once it has been added.
            using (Form form = new Form())
            {
                // A null caption gives an empty title bar.
                form.Text = caption ?? string.Empty;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                // GrowAndShrink makes the form fit its contents, so no fixed size is set anywhere.
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                FlowLayoutPanel body = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
                PictureBox icon = new PictureBox { Image = (warning ? SystemIcons.Warning : SystemIcons.Information).ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize };
                FlowLayoutPanel message = new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight, AutoSize = true };
                message.Controls.Add(icon);
                // Adding the content here moves it out of any parent it had before.
                message.Controls.Add(content);
                body.Controls.Add(message);
                // RightToLeft puts the first button added at the far right, so Cancel ends up
                // rightmost and Yes or OK leftmost.
                FlowLayoutPanel buttonPanel = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom };
                // Only YesNo and YesNoCancel get Yes/No buttons, and no AcceptButton is set for
                // them.
                if (buttons == ButtonConfiguration.YesNo || buttons == ButtonConfiguration.YesNoCancel)
                {
                    if (buttons == ButtonConfiguration.YesNoCancel)
                        buttonPanel.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
                    buttonPanel.Controls.Add(new Button { Text = "No", DialogResult = DialogResult.No });
                    buttonPanel.Controls.Add(new Button { Text = "Yes", DialogResult = DialogResult.Yes });
                }
                else
                {
                    // Every other configuration gets OK, plus Cancel for OkCancel alone; OK is the
                    // accept button, so Enter closes the form with OK.
                    if (buttons == ButtonConfiguration.OkCancel)
                        buttonPanel.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
                    Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                    buttonPanel.Controls.Add(ok);
                    form.AcceptButton = ok;
                }
                body.Controls.Add(buttonPanel);
                form.Controls.Add(body);
                OnMessageBoxShown();
                // A button click closes the modal form with that button's DialogResult, and
                // closing it from the title bar returns Cancel.
                return form.ShowDialog(Form.ActiveForm);
            }
        }
    }
}
