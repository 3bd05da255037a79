/*
 * The constructor fills a list from the controller's GetAllFolders and preselects the first entry.
 * Clicking OK opens a sign-in dialog for the selected folder's HTTP address. Only when that
 * sign-in returns OK are the address and the credentials it used stored and this dialog closed
 * with OK. If nothing is selected or the sign-in is cancelled, this dialog stays open and its
 * properties stay unchanged.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

using Connectivity.Services.SharePoint;

namespace Connectivity.Explorer.SharePoint.Admin
{
    /// <summary>
    /// Lists the SharePoint folders the administrator configured; OK signs in to the chosen folder
    /// and keeps its address and the credentials that reached it.
    /// </summary>
    public class SelectSharePointFolderDialog : Connectivity.Common.CommonDialog
    {
        private ListBox m_folderList;
        private Button m_okButton;
        private Button m_cancelButton;

        public SelectSharePointFolderDialog(ISharePointFolderController controller)
        {
            m_folderList = new ListBox { Name = "m_folderList", Location = new Point(10, 10), Size = new Size(365, 150) };
            m_okButton = new Button { Name = "m_okButton", Text = "OK", Location = new Point(215, 170) };
            m_cancelButton = new Button { Name = "m_cancelButton", Text = "Cancel", Location = new Point(300, 170), DialogResult = DialogResult.Cancel };
            m_okButton.Click += new EventHandler(m_okButton_Click);
            Controls.AddRange(new Control[] { m_folderList, m_okButton, m_cancelButton });
            AcceptButton = m_okButton;
            CancelButton = m_cancelButton;
            ClientSize = new Size(385, 205);
            Name = "SelectSharePointFolderDialog";
            Text = Resource.SendToSharePointPlugin_DisplayName;

            // The list holds the folder objects themselves, shown through their ToString, so the
            // OK handler can cast the selection back to a SharePointFolder.
            m_folderList.Items.AddRange(controller.GetAllFolders().ToArray());
            // This guard is needed because setting SelectedIndex to 0 on an empty ListBox throws
            // ArgumentOutOfRangeException.
            if (m_folderList.Items.Count > 0)
            {
                m_folderList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Address of the chosen folder, set once its sign-in succeeded.
        /// </summary>
        public string SelectedSharePointFolder { get; private set; }

        /// <summary>
        /// Credentials that the sign-in to the chosen folder used.
        /// </summary>
        public ICredentials UsedCredentials { get; private set; }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            // The as-cast gives null when nothing is selected.
            SharePointFolder folder = m_folderList.SelectedItem as SharePointFolder;
            if (folder == null)
            {
                return;
            }

            // The credentials are copied out inside the using block, before the sign-in dialog is
            // disposed.
            using (SharePointSignInDialog dlg = new SharePointSignInDialog(folder.FolderHTTPUrl))
            {
                if (DialogResult.OK != dlg.ShowDialog())
                {
                    return;
                }
                SelectedSharePointFolder = folder.FolderHTTPUrl;
                UsedCredentials = dlg.UsedCredentials;
            }

            // The OK button has no DialogResult of its own, so the result is set here only after
            // the sign-in succeeds.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
