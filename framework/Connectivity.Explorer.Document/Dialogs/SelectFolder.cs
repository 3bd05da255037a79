/*
 * Lists the given folders by FullName, with OK and Cancel along the bottom. The first folder is
 * picked at the start, so an immediate OK returns it. A double-click or OK closes the form, and
 * the caller then reads SelectedFolder.
 */
using System.Windows.Forms;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.Document
{
    /// <summary> Asks which of the folders a file lies in (a file shared into several folders) to use. </summary>
    public class SelectFolder : Form
    {
        private readonly ListBox m_folders = new ListBox();

        public SelectFolder(File file, Folder[] folders)
        {
            Text = file.Name;
            Width = 420;
            Height = 300;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            m_folders.Dock = DockStyle.Fill;
            m_folders.DisplayMember = "FullName";
            m_folders.Items.AddRange(folders);
            // An empty array leaves no row picked, so SelectedFolder is null even after OK.
            if (folders.Length > 0)
                m_folders.SelectedIndex = 0;
            // Setting DialogResult on a modal form closes it, so a double-click acts as OK on the
            // row clicked.
            m_folders.DoubleClick += (sender, e) => DialogResult = DialogResult.OK;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // The list is added before the bottom panel, so the panel is docked first and the list
            // fills only the space left.
            Controls.Add(m_folders);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary> The folder chosen; null when none is. </summary>
        public Folder SelectedFolder
        {
            // The as cast gives null rather than throwing when no row is picked.
            get { return m_folders.SelectedItem as Folder; }
        }
    }
}
