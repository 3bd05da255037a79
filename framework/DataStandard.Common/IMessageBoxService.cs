/*
 * Shows information and warning texts to the user through an interface, implemented with Windows
 * Forms message boxes that differ only in their icon.
 */
using System.Windows.Forms;

namespace Common
{
    /// <summary>Messages to the user.</summary>
    public interface IMessageBoxService
    {
        void ShowMessage(string message, string caption);
        void ShowWarning(string message, string caption);
    }

    /// <summary>Messages in message boxes.</summary>
    public class MessageBoxService : IMessageBoxService
    {
        public void ShowMessage(string message, string caption)
        {
            // Show is modal and returns only after the user presses OK.
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void ShowWarning(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
