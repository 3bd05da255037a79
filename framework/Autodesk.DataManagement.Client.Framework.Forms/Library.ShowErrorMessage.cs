using System.Windows.Forms;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    public static partial class Library
    {
        /// <summary> Shows an error message under the application's name. </summary>
        public static DialogResult ShowError(string message)
        {
            return ShowError(message, Application.ProductName);
        }
    }
}
