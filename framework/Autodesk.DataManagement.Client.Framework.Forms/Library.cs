using System.Windows.Forms;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    /// <summary> Message dialogs of the client. </summary>
    public static partial class Library
    {
        public static DialogResult ShowError(string message, string caption)
        {
            return ShowError(message, caption, null, null);
        }

        /// <summary> Shows an error; with helpButtonText a help button names the help topic. </summary>
        public static DialogResult ShowError(string message, string caption, string helpButtonText, string helpTopicId)
        {
            using (ErrorDialog dialog = new ErrorDialog(message, caption, helpButtonText, helpTopicId))
                return dialog.ShowDialog(Form.ActiveForm);
        }
    }
}
