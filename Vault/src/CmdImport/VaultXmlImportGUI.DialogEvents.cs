using System;

using Connectivity.AutoCAD.Forms;

namespace CmdImport
{
    partial class VaultImportGUI
    {
        /// <summary>
        /// Creates the import dialog, its detail dialog and the two browsers; the browse buttons of
        /// the dialog open the browsers.
        /// </summary>
        public VaultImportGUI()
        {
            Form = new CheckInFolder();
            ErrForm = new CheckInDetailDlg();
            m_folderBrowser = new FolderBrowserDialog();
            m_vaultBrowser = new VaultBrowserDialog();
            Form.FolderLocationClick += new System.EventHandler(this.checkinFolder_FolderLocationClick);
            Form.VaultLocationClick += new System.EventHandler(this.checkinFolder_VaultLocationClick);
        }

        /// <summary> Shows the folder the user picked in the folder browser. </summary>
        private void updateCheckinFolder()
        {
            Form.FolderLocationText = m_folderBrowser.SelectedPath;
        }

        /// <summary> As for the folder: the vault browser opens on the current target, which changes only on OK. </summary>
        private void checkinFolder_VaultLocationClick(object sender, System.EventArgs e)
        {
            m_vaultBrowser.SelectedPath = Form.VaultLocationText;
            if (m_vaultBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Form.VaultLocationText = m_vaultBrowser.SelectedPath;
            }
        }
    };

    partial class VaultImportGUI2
    {
        /// <summary> Hands the chosen filter (0 all, 1 errors, 2 warnings, 3 information) to the native scan, which refills the list. </summary>
        private void FileScanDetail_FileScanDetailIndexChanged(object sender, System.EventArgs e)
        {
            NativeMethods.FileScanDetailIndexChanged(FileScanForm.FileScanDetailSelectedIndex);
            GC.KeepAlive(this);
        }
    };
}
