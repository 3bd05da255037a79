// The lifecycle roll-back confirmation dialog that the item (041) and change-order (092) roll-back
// commands show: a message and OK/Cancel. Written from those callers.
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// Builds a fixed-size modal confirmation dialog with a message label and OK/Cancel buttons,
    /// titled by the chosen mode. Callers put the message in with SetMainText and may replace the
    /// title with SetFormTitle. The buttons set the dialog result, with Enter mapped to OK and
    /// Escape to Cancel.
    /// </summary>
    public class RollbackLifecycleForm : Form
    {
        public enum Mode
        {
            ITEM_REVISION,
            RollbackChangeOrder
        }

        private readonly Label m_mainText;

        public RollbackLifecycleForm(Mode mode)
        {
            FormMode = mode;
            // Only RollbackChangeOrder gets its own title; ITEM_REVISION falls back to the
            // lifecycle roll-back title.
            Text = mode == Mode.RollbackChangeOrder ? "Cancel Change Order" : "Roll Back Lifecycle State";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 150);

            // The label fills the area above the buttons and stays empty until SetMainText is
            // called.
            m_mainText = new Label { Location = new Point(12, 12), Size = new Size(396, 90) };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(252, 112), Size = new Size(75, 25) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 112), Size = new Size(75, 25) };
            Controls.Add(m_mainText);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Set once in the constructor, so callers can read which mode the dialog was built for.
        /// </summary>
        public Mode FormMode { get; private set; }

        public void SetMainText(string text)
        {
            m_mainText.Text = text;
        }

        public void SetFormTitle(string title)
        {
            // Replaces the mode-based title chosen in the constructor.
            Text = title;
        }
    }
}
