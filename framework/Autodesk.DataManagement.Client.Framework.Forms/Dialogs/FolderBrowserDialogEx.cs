using System;
using System.Windows.Forms;

namespace Autodesk.DataManagement.Client.Framework.Forms.Dialogs
{
    /// <summary> Asks the user for a local folder; SelectedPath holds the one chosen. </summary>
    public class FolderBrowserDialogEx : IDisposable
    {
        private readonly FolderBrowserDialog m_dialog = new FolderBrowserDialog();

        public string SelectedPath
        {
            get { return m_dialog.SelectedPath; }
            set { m_dialog.SelectedPath = value; }
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            return owner == null ? m_dialog.ShowDialog() : m_dialog.ShowDialog(owner);
        }

        public void Dispose()
        {
            m_dialog.Dispose();
        }
    }
}
