using System;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using FileVersion = Connectivity.Services.Document.FileVersion;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The "View" tab beside a list of attached files: shows the focused file version. The file
    /// viewer and its markup tools are not rebuilt here (this is a plain stand-in for them): the
    /// page names the file and offers "Update View", which queues the visualization job.
    /// </summary>
    public class FileViewMarkupControl : TabPageControl, IViewFileHandler
    {
        public delegate void MarkupFileCreated(FileVersion fileVersion);

        public delegate void EscInViewer();

        public delegate void UpdateViewHandler(FileVersion fileVersion);

        private readonly Label m_fileLabel = new Label();
        private readonly Button m_updateView = new Button();
        private FileVersion m_fileVersion;

        /// <summary> Raised when a markup of the viewed file was saved as a new file. </summary>
        public event MarkupFileCreated OnMarkupFileCreated;

        /// <summary> Raised when Escape is pressed in the viewer. </summary>
        public event EscInViewer escInViewer;

        /// <summary> Raised when markup data is to be saved. </summary>
        public event EventHandler SaveMarkupDataNotify;

        /// <summary> Runs "Update View" for the viewed file; null for the default (the visualization job). </summary>
        public UpdateViewHandler OnUpdateView;

        public FileViewMarkupControl()
        {
            Text = "View";
            m_fileLabel.Dock = DockStyle.Fill;
            m_fileLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            m_updateView.Dock = DockStyle.Bottom;
            m_updateView.Text = "Update View";
            m_updateView.Enabled = false;
            m_updateView.Click += (sender, e) => UpdateView();
            Controls.Add(m_fileLabel);
            Controls.Add(m_updateView);
            KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Escape && escInViewer != null)
                    escInViewer();
            };
        }

        /// <summary> Set while the form that holds the viewer closes (the viewer then asks nothing). </summary>
        public bool IsClosingParentForm { get; set; }

        /// <summary> Whether markups can be made. </summary>
        public bool MarkupEnabled { get; private set; }

        /// <summary> The folder new markup files are checked in to. </summary>
        public Folder MarkupFolder { get; private set; }

        /// <summary> The file version shown; null for none. </summary>
        public FileVersion FileVersion
        {
            get { return m_fileVersion; }
        }

        public void EnableMarkup(bool enable)
        {
            MarkupEnabled = enable;
        }

        public void SetMarkupFolder(Folder markupFolder)
        {
            MarkupFolder = markupFolder;
        }

        /// <summary> Tells the holder that a markup file was made of the viewed file. </summary>
        public void NotifyMarkupFileCreated(FileVersion markupFile)
        {
            if (OnMarkupFileCreated != null)
                OnMarkupFileCreated(markupFile);
        }

        /// <summary> Asks the holder to save the markup data. </summary>
        public void NotifySaveMarkupData()
        {
            if (SaveMarkupDataNotify != null)
                SaveMarkupDataNotify(this, EventArgs.Empty);
        }

        private void UpdateView()
        {
            if (m_fileVersion == null)
                return;
            if (OnUpdateView != null)
                OnUpdateView(m_fileVersion);
            else
                UpdateViewCommand.UpdateView(m_fileVersion, this);
        }

        public bool Visible(IExplorerObject explorerObj)
        {
            return explorerObj is FileVersionExplorerObject;
        }

        public void ViewFile(IExplorerObject explorerObj)
        {
            FileVersionExplorerObject row = explorerObj as FileVersionExplorerObject;
            m_fileVersion = row == null ? null : row.FileVersion;
            m_fileLabel.Text = m_fileVersion == null ? string.Empty : m_fileVersion.Name + " (" + m_fileVersion.VersionName + ")";
            m_updateView.Enabled = m_fileVersion != null;
        }

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }
    }
}
