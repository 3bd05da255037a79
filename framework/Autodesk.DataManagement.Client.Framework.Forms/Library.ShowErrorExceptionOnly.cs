using System;
using System.Windows.Forms;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    public static partial class Library
    {
        /// <summary>Shows the readable message of an exception under the application's name.</summary>
        public static DialogResult ShowError(Exception exception)
        {
            return ShowError(exception, null);
        }
    }
}
