/*
 * Checks out the latest version of each selected file that is not already checked out, and records
 * this machine and a path under OpenCommand.LocalFolder for it. Each file is checked out on its
 * own, and the context is told after each one, so the view follows each file as it changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Document
{
    /// <summary> Quick check out: checks the selected files out to the local folder without downloading them. </summary>
    public class QuickCheckoutCommand : ExplorerCommand
    {
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            // Enabled while at least one selected file is neither checked out nor cloaked; with
            // two files selected and one checked out, it is still enabled.
            commandState.Enabled = CommandUtils.GetFileVersionList(context.CurrentSelectionSet).Any(v => !v.File.CheckedOut && !v.File.Cloaked);
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            OnExecute(context, CommandUtils.GetEntityList(context.CurrentSelectionSet));
        }

        /// <summary> Checks out the files among the entities (files or file versions). </summary>
        public void OnExecute(ExplorerCommandContext context, List<IEntity> entities)
        {
            // A null list is treated as empty, so nothing is checked out.
            foreach (IEntity entity in entities ?? new List<IEntity>())
            {
                // A file version stands for its file. An entity that is neither a FileVersion nor
                // a File gives null and is skipped.
                File file = entity is FileVersion ? ((FileVersion)entity).File : entity as File;
                if (file == null)
                    continue;
                // The latest file is read from the vault again, so a checkout made since the
                // selection was loaded is seen and that file is skipped.
                File latest = RequestWrapper.GetLatestFileRequestWrapper(file);
                if (latest.CheckedOut)
                    continue;
                RequestWrapper.CheckoutLatestFileVersionRequestWrapper(latest, null, Environment.MachineName,
                    Path.Combine(OpenCommand.LocalFolder, latest.Name), string.Empty, (string)null, null);
                FileTransferCommandUtils.OnUpdate(context, latest);
            }
        }
    }
}
