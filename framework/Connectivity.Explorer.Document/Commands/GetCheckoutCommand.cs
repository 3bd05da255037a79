using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Get and check out: checks the selected files out to the local folder and downloads them,
    /// either their latest versions or, when asked, exactly the selected versions.
    /// </summary>
    public class GetCheckoutCommand : ExplorerCommand
    {
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = CommandUtils.GetFileVersionList(context.CurrentSelectionSet).Any(v => !v.File.CheckedOut && !v.File.Cloaked);
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            Execute(context, false, CommandUtils.RefreshFileVersionListFromSelectionSet(context.CurrentSelectionSet));
        }

        /// <summary> Checks out each file of the versions; keepSelectedVersions puts the given version (not the latest) in the local copy. </summary>
        public void Execute(ExplorerCommandContext context, bool keepSelectedVersions, List<FileVersion> fileVersions)
        {
            Directory.CreateDirectory(OpenCommand.LocalFolder);
            foreach (FileVersion version in fileVersions)
            {
                File latest = RequestWrapper.GetLatestFileRequestWrapper(version.File);
                if (latest.CheckedOut)
                    continue;
                string localPath = Path.Combine(OpenCommand.LocalFolder, version.Name);
                RequestWrapper.CheckoutLatestFileVersionRequestWrapper(latest, null, Environment.MachineName, localPath, string.Empty,
                    OpenCommand.LocalFolder, null);
                if (keepSelectedVersions)
                    RequestWrapper.DownloadFileVersionRequestWrapper(version, localPath, null);
                FileTransferCommandUtils.OnUpdate(context, latest);
            }
        }
    }
}
