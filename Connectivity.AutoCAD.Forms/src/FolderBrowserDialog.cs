/*
 * Wraps the WinForms FolderBrowserDialog and exposes only a few of its settings: the new-folder
 * button and description (set only), the selected path (get and set), and ShowDialog.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace Connectivity.AutoCAD.Forms
{
    #region class FolderBrowserDialog

    public class FolderBrowserDialog
    {
        /// <summary>
        /// A single inner dialog lives for the wrapper's lifetime, so a SelectedPath set before
        /// ShowDialog is the starting folder and afterward holds the user's choice.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog m_folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();

        public FolderBrowserDialog() { }
        
        public bool ShowNewFolderButton { set { m_folderBrowserDialog.ShowNewFolderButton = value; } }
        public string Description { set { m_folderBrowserDialog.Description = value; } }
        public string SelectedPath { get { return this.m_folderBrowserDialog.SelectedPath; } set { this.m_folderBrowserDialog.SelectedPath = value; } }

        public DialogResult ShowDialog() { return this.m_folderBrowserDialog.ShowDialog(); }
    }

    #endregion class FolderBrowserDialog
}
