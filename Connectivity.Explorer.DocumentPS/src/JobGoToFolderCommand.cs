/*
 * Opens the folder view for the file that a single selected job refers to. OnUpdate enables the
 * command only when exactly one job is selected and JobUtils can read a file version id from it.
 * OnExecute resolves the job's file and passes its version to ShowFoldersCommand under a wait
 * cursor, showing any exception through the library error display.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Connectivity.Common.Utils;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

using AdF = Autodesk.DataManagement.Client.Framework;

using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.DocumentPS
{
    public class JobGoToFolderCommand : ExplorerCommand
    {
        public JobGoToFolderCommand()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            List<ExplorerJob> selectedObjects = GetSelectedExploreJobs(context);
            // Does nothing unless exactly one object is selected.
            if (1 != selectedObjects.Count)
            {
                return;
            }

            ExplorerJob selectedJob = selectedObjects[0];
            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
                try
                {
                    File file = JobUtils.GetFileFromJob(selectedJob.Job);
                    // A job whose file or file version cannot be resolved ends quietly with no
                    // folder shown.
                    if (file != null &&
                        file.FileVersion != null)
                    {
                        ShowFoldersCommand cmd = new ShowFoldersCommand();
                        cmd.Execute(context, file.FileVersion);
                    }

                    return;
                }
                catch (System.Exception ex)
                {
                    AdF::Forms.Library.ShowError(ex);
                    return;
                }
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = IsCommandEnabled(context);
        }

        private bool IsCommandEnabled(ExplorerCommandContext context)
        {
            List<ExplorerJob> selectedObjects = GetSelectedExploreJobs(context);
            // A single non-job object appears as a null entry, so this also disables the command
            // for it.
            if (1 != selectedObjects.Count || null == selectedObjects[0])
            {
                return false;
            }

            long versionId;
            // The id itself is unused; the call only tests that the job carries a file version id.
            if (!JobUtils.GetFileVersionIdFromJob(selectedObjects[0].Job, out versionId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns an empty list for a missing or empty selection; non-job objects are added as
        /// null, so callers check the count and the entry.
        /// </summary>
        private List<ExplorerJob> GetSelectedExploreJobs(ExplorerCommandContext context)
        {
            List<ExplorerJob> selectedObjects = new List<ExplorerJob>();
            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
            if (null == selectionSet || null == selectionSet.Objects || 0 == selectionSet.Objects.Count)
            {
                return selectedObjects;
            }

            foreach (IExplorerObject objectCandidate in selectionSet.Objects)
            {
                selectedObjects.Add(objectCandidate as ExplorerJob);
            }

            return selectedObjects;
        }
    }
}
