/*
 * Exposes the values typed into the check-in dialogs and copies the native check-in settings into
 * a caller's buffer. Each property reads straight from Form or ErrForm, so the matching form must
 * be assigned before any getter is used. GC.KeepAlive(this) after each read keeps this object
 * reachable until the value has been taken. The second class builds its file scan dialog in its
 * constructor and routes that dialog's index-change event to a handler.
 */
using System;

using Connectivity.AutoCAD.Forms;

using CmdImport;

namespace CmdImport
{
    partial class VaultImportGUI
    {
        public CheckInFolder Form = null;
        public CheckInDetailDlg ErrForm = null;
        private FolderBrowserDialog m_folderBrowser = null;
        private VaultBrowserDialog m_vaultBrowser = null;
        /// <summary>
        /// Native settings pointer, null until assigned; GetSettings uses it as the source of the
        /// copy.
        /// </summary>
        unsafe private Command.CheckIn.Settings* m_pSettings = null;
        private bool m_bQueriedTemplates = false;

        public string FolderLocation
        {
            get
            {
                string foldeLocation=Form.FolderLocationText;
                GC.KeepAlive(this);
                return foldeLocation;
            }
        }
        
        public string VaultLocation
        {
            get
            {
                string vaultLocation=Form.VaultLocationText;
                GC.KeepAlive(this);
                return vaultLocation;
            }
        }
       
        public string Comments
        {
            get 
            {
                string comments = Form.CommentsText;
                GC.KeepAlive(this);
                return comments;
            }
        }
       
        public bool VaultInteractiveMode
        {
            get
            {
                // The form's value is passed through as it stands, with no check or default.
                bool vaultInterActiveMode=Form.VaultInterActiveMode;
                GC.KeepAlive(this);
                return vaultInterActiveMode;
            }
        }

        /// <summary>
        /// Copies the native settings into the caller's buffer; settings must point to writable
        /// memory.
        /// </summary>
        unsafe public void GetSettings( Command.CheckIn.Settings* settings)
        {
            
            NativeMethods.CopySettings(settings, m_pSettings);
            GC.KeepAlive(this);
        }
       
        public int CheckinDetailSelctedIndex
        {
            get
            {
                // Reads from ErrForm, not Form, so this works only once the detail dialog has been
                // set.
                int checkinDetailIndex=ErrForm.CheckinDetailSelectedIndex;
                GC.KeepAlive(this);
                return checkinDetailIndex;
            }
        }

        /// <summary>
        /// The dialog opens on the path currently in the form, and the form is refreshed only when
        /// the user confirms with OK.
        /// </summary>
        private void checkinFolder_FolderLocationClick(object sender, System.EventArgs e)
        {
            // Seeding the browser with the current text keeps the user's last choice as the
            // starting point.
            m_folderBrowser.SelectedPath = Form.FolderLocationText;
            if (m_folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.updateCheckinFolder();
            }
        }

    };

    partial class VaultImportGUI2
    {
        public FileScanDetailDlg FileScanForm;
        public VaultImportGUI2()
        {
            FileScanForm = new FileScanDetailDlg();
            // Subscribed once here, so index changes in FileScanForm reach this instance for as
            // long as the dialog lives.
            FileScanForm.FileScanDetailIndexChanged += new System.EventHandler(this.FileScanDetail_FileScanDetailIndexChanged);
            GC.KeepAlive(this);
        }
    };
}
