using System.Diagnostics;
using System.IO;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// View in window: downloads the selected version to a viewing folder and shows it with the
    /// program its type is associated with (this build has no viewer window of its own).
    /// </summary>
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
    public class ViewInWindowCommand : ExplorerCommand
    {
        private readonly bool m_useLatestVersion;
        private readonly bool m_openReadOnly;

        public ViewInWindowCommand()
            : this(false, true)
        {
        }

        /// <param name="useLatestVersion">view the file's latest version instead of the selected one</param>
        /// <param name="openReadOnly">mark the viewed copy read-only</param>
        public ViewInWindowCommand(bool useLatestVersion, bool openReadOnly)
        {
            m_useLatestVersion = useLatestVersion;
            m_openReadOnly = openReadOnly;
        }

        /// <summary> Where viewed files are downloaded. </summary>
        public static string ViewFolder
        {
            get { return Path.Combine(Path.GetTempPath(), "VaultView"); }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            ViewCommand.UpdateCommandState(CommandUtils.GetSingleSelectedFileVersion(context, false), ref commandState);
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            Execute(context, CommandUtils.GetSingleSelectedFileVersion(context, false));
        }

        /// <summary> Views one version; the local path it was downloaded to, or null. </summary>
        public string Execute(ExplorerCommandContext context, FileVersion fileVersion)
        {
            if (fileVersion == null)
                return null;
            if (m_useLatestVersion)
                fileVersion = RequestWrapper.GetLatestFileVersionRequestWrapper(fileVersion.File, false) ?? fileVersion;
            string localPath = Path.Combine(ViewFolder, fileVersion.Name);
            Directory.CreateDirectory(ViewFolder);
            if (System.IO.File.Exists(localPath))
                System.IO.File.SetAttributes(localPath, FileAttributes.Normal);
            if (!RequestWrapper.DownloadFileVersionRequestWrapper(fileVersion, localPath, null))
                return null;
            if (m_openReadOnly)
                System.IO.File.SetAttributes(localPath, FileAttributes.ReadOnly);
            Process.Start(new ProcessStartInfo(localPath) { UseShellExecute = true });
            return localPath;
        }
    }
}
