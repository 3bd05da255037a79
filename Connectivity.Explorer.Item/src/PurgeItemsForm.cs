using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Asks before the purge of the selected items' older versions; OK goes on with the purge.
    /// A null message shows the plain question.
    /// </summary>
    public class PurgeItemsForm : Connectivity.Explorer.Framework.XtraExplorerDialog
    {
        public PurgeItemsForm(string message)
        {
            Text = Resource.cmdPSPurgeItem;
            ClientSize = new Size(360, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            Label label = new Label { Text = message ?? "Purge the older versions of the selected items?", AutoSize = false };
            label.SetBounds(12, 12, 336, 50);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(192, 76, 75, 23);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(273, 76, 75, 23);
            Controls.AddRange(new Control[] { label, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
