using System;
using System.Windows.Forms;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    public static partial class Library
    {
        /// <summary> Shows an error whose link runs the given action; the owner defaults to the active form. </summary>
        public static DialogResult ShowError(string message, string caption, string linkLabel, Action linkAction, IWin32Window owner = null)
        {
            using (ErrorDialog dialog = new ErrorDialog(message, caption, null, null))
            {
                if (!string.IsNullOrEmpty(linkLabel) && linkAction != null)
                {
                    LinkLabel link = new LinkLabel { Name = "Link", Text = linkLabel, AutoSize = true, Location = new System.Drawing.Point(15, 116) };
                    link.LinkClicked += (s, e) => linkAction();
                    dialog.Controls.Add(link);
                }
                return dialog.ShowDialog(owner ?? Form.ActiveForm);
            }
        }
    }
}
