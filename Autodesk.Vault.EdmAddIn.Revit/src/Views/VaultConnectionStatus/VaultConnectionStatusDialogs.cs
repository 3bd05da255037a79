/*
 * Shows the current Vault connection in a small fixed dialog. The signed-in variant lists the
 * connection's server, vault and user name, and the signed-out variant shows one status row. Both
 * lay out their controls through StatusDialogLayout.Build, which takes caption and value pairs and
 * sizes the dialog to the number of rows.
 */
using System.Drawing;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.VaultConnectionStatus
{
    /// <summary> The connection status while signed in: the server, the vault and the user. </summary>
    internal class VaultConnectionStatusLoggedInDialog : global::Connectivity.Common.CommonDialog
    {
        public VaultConnectionStatusLoggedInDialog(Connection connection)
        {
            // Each inner array is a caption followed by its value; Build also uses the caption as
            // the name of the value label.
            StatusDialogLayout.Build(this, new[]
            {
                new[] { "Server", connection.Server },
                new[] { "Vault", connection.Vault },
                new[] { "User Name", connection.UserName },
            });
        }
    }

    /// <summary> The connection status while signed out. </summary>
    internal class VaultConnectionStatusLoggedOutDialog : global::Connectivity.Common.CommonDialog
    {
        public VaultConnectionStatusLoggedOutDialog()
        {
            StatusDialogLayout.Build(this, new[] { new[] { "Status", "Not signed in to a vault." } });
        }
    }

    internal static class StatusDialogLayout
    {
        /// <summary> Lays out the dialog: one caption and value per row, and an OK button. </summary>
        public static void Build(Form dialog, string[][] rows)
        {
            dialog.Name = dialog.GetType().Name;
            dialog.Text = "Vault Connection Status";
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.MinimizeBox = false;
            dialog.MaximizeBox = false;
            dialog.StartPosition = FormStartPosition.CenterParent;
            // The height grows 26 pixels per row plus 50 for margins and the button, so three rows
            // give 50 + 78 = 128.
            dialog.ClientSize = new Size(360, 50 + rows.Length * 26);
            for (int i = 0; i < rows.Length; i++)
            {
                // Rows step down 26 pixels each, and captions start at x 12 with the values at x
                // 110 beside them.
                dialog.Controls.Add(new Label { Text = rows[i][0], Location = new Point(12, 12 + i * 26), AutoSize = true });
                // The value label is named after its caption, for example "Vault", so it can be
                // looked up by that name.
                dialog.Controls.Add(new Label { Name = rows[i][0], Text = rows[i][1], Location = new Point(110, 12 + i * 26), Width = 240 });
            }
            // The button sits just below the last row; with three rows it is at y 16 + 78 = 94.
            Button ok = new Button { Name = "OK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(270, 16 + rows.Length * 26) };
            dialog.Controls.Add(ok);
            dialog.AcceptButton = ok;
            // OK serves as both the accept and the cancel button, so Enter and Escape both close
            // the dialog with OK.
            dialog.CancelButton = ok;
        }
    }
}
