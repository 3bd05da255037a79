using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Opens the selected file: offers to check out the tip version first, downloads the version
    /// to the local folder and starts the program the file's type is associated with.
    /// </summary>
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
    public class OpenCommand : ExplorerCommand
    {
        public OpenCommand()
        {
        }

        /// <summary> Where files are downloaded to open them. </summary>
        public static string LocalFolder
        {
            get { return Path.Combine(Path.GetTempPath(), "VaultOpen"); }
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            IExplorerObject selected = context.CurrentSelectionSet.GetSingleSelection();
            FileVersion current = selected is FileVersionExplorerObject
                ? ((FileVersionExplorerObject)selected).FileVersion
                : selected == null ? null : CommandUtils.GetFileVersionList(context.CurrentSelectionSet).FirstOrDefault();
            if (current == null)
                return;
            Open(current);
        }

        /// <summary> Opens one version; the local path it was downloaded to, or null when it was not. </summary>
        public string Open(FileVersion current)
        {
            FileVersion latest = RequestWrapper.GetLatestFileVersionRequestWrapper(current.File, false);
            if (NeedToCheckVersionNumber() && latest != null && latest.Id != current.Id
                && MessageBox.Show(string.Format("'{0}' is not the latest version. Open it anyway?", current.Name), Text,
                    MessageBoxButtons.YesNo) != DialogResult.Yes)
                return null;
            if (latest != null && NeedToShownCheckOutPromptDialog(latest, current)
                && MessageBox.Show(string.Format("Check out '{0}' before opening it?", current.Name), Text,
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                CheckOut(latest);

            string localPath = Path.Combine(LocalFolder, current.Name);
            Directory.CreateDirectory(LocalFolder);
            if (!RequestWrapper.DownloadFileVersionRequestWrapper(current, localPath, null))
                return null;
            Launch(localPath);
            return localPath;
        }

        private readonly System.Collections.Generic.List<Connectivity.Services.Document.File> m_updateList = new System.Collections.Generic.List<Connectivity.Services.Document.File>();

        /// <summary> Opens the current version (of a record that names it; latest is its file's latest version); the files it touched are kept for GetUpdateList. </summary>
        public void Execute(ExplorerCommandContext context, FileVersion latest, FileVersion current, Folder parentFolder, bool newWindow)
        {
            m_updateList.Clear();
            if (Open(current ?? latest) != null)
                m_updateList.Add((current ?? latest).File);
        }

        /// <summary> The files the last Execute opened (their state may have changed, by a check-out). </summary>
        public System.Collections.Generic.List<Connectivity.Services.Document.File> GetUpdateList()
        {
            return new System.Collections.Generic.List<Connectivity.Services.Document.File>(m_updateList);
        }

        /// <summary> Whether the version can be opened: there is one and it is not hidden from the user. </summary>
        public bool GetCommandState(FileVersion fileVersion)
        {
            return fileVersion != null && !fileVersion.IsCloaked;
        }

        protected virtual string Text
        {
            get { return "Open"; }
        }

        /// <summary> Whether opening an older version asks first. </summary>
        protected virtual bool NeedToCheckVersionNumber()
        {
            return true;
        }

        /// <summary> Whether to offer a check-out: the opened version is the latest and nobody has it checked out. </summary>
        protected virtual bool NeedToShownCheckOutPromptDialog(FileVersion latestFv, FileVersion currentFv)
        {
            return latestFv.Id == currentFv.Id && !latestFv.File.CheckedOut;
        }

        protected virtual void CheckOut(FileVersion latest)
        {
            RequestWrapper.CheckoutLatestFileVersionRequestWrapper(latest.File, null, Environment.MachineName,
                Path.Combine(LocalFolder, latest.Name), string.Empty, LocalFolder, null);
        }

        /// <summary> Starts the program associated with the file. </summary>
        protected virtual void Launch(string localPath)
        {
            Process.Start(new ProcessStartInfo(localPath) { UseShellExecute = true });
        }
    }
}
