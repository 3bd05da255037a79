/*
 * Renames a vault file in stages, each of which can stop it: the extension's handler gathers the
 * file and its dependents as nodes; restrictions are collected from the rename provider, from
 * checked-out files and from the handler; then the file and its parents are checked out, the
 * handler renames the local copies, and the results are checked in. Every stop before the
 * checkouts leaves the vault untouched. A failure after the checkouts undoes them. Messages for
 * the user build up in one results list, and OnExecute shows that list at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Document.Services;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Renames the selected file through the rename handler of its extension ("document.rename"):
    /// the handler names the files the rename touches and renames the local copies (repointing the
    /// references of the files that use it), then the file is checked in under its new name and
    /// the parents whose references were repointed are checked in with it.
    /// </summary>
    public class RenameCommand : ExplorerCommand
    {
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = CommandUtils.GetSingleSelectedFileVersion(context, false) != null;
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            FileVersion version = CommandUtils.GetSingleSelectedFileVersion(context, true);
            // With no rename handler registered for the file's extension, the command ends without
            // a message.
            IRenameExtensionHandler handler = version == null ? null : FileOperationUtils.GetHandler<IRenameExtensionHandler>(DefaultExtHandler.RENAME_COMMAND, version);
            if (handler == null)
                return;
            string newName;
            bool updatePartNumber;
            // The dialog offers to update the part number only when the handler supports it for
            // the current name.
            using (RenameFileDialog dialog = new RenameFileDialog(version.Name, handler.SupportsPartNumber(version.Name)))
            {
                // A cancelled dialog, an empty name or an unchanged name ends the command before
                // anything is read from the vault.
                if (dialog.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(dialog.NewName) || dialog.NewName == version.Name)
                    return;
                newName = dialog.NewName;
                updatePartNumber = dialog.UpdatePartNumber;
            }
            List<string> results = new List<string>();
            FileVersion renamed = Rename(handler, version, newName, updatePartNumber, results);
            if (renamed != null && context.ChangeList != null)
                FileTransferCommandUtils.OnUpdate(context, renamed.File);
            FileOperationUtils.ShowResults("Rename", results);
        }

        /// <summary>
        /// Renames the file; the new version, or null when a restriction (listed in results) or a
        /// failed local rename stopped it with nothing changed in the vault.
        /// </summary>
        public static FileVersion Rename(IRenameExtensionHandler handler, FileVersion version, string newName, bool updatePartNumber, List<string> results)
        {
            // The same helper is passed on, so the additional dependents are resolved against the
            // same local root as the first ones.
            GetFileVersionDependentsHelper helper = new GetFileVersionDependentsHelper(FileOperationUtils.LocalRoot());
            List<PluginOperationNode> nodes;
            try
            {
                // A failure while gathering dependents goes into results, and the method returns
                // before any download or checkout.
                nodes = FileOperationUtils.WithAdditionalDependents(handler.GetDependents(version, false, ref helper), handler.GetAdditionalDependents, helper);
            }
            catch (Exception ex)
            {
                results.Add(ex.Message);
                return null;
            }
            // The first node is taken to be the renamed file itself.
            PluginOperationNode self = nodes[0];
            List<PluginOperationNode> parents = FileOperationUtils.LatestParents(nodes);
            // The file comes first, then its parents. This list is checked for restrictions,
            // checked out and undone as one group.
            List<PluginOperationNode> checkouts = new[] { self }.Concat(parents).ToList();

            // The restrictions: the application's say on each parent, files checked out, the handler's own.
            IRenameProviderService providers = CommonApp.Instance == null ? null : CommonApp.Instance.Services.Get<IRenameProviderService>();
            // The rename provider is optional; without one, the parents are not checked against
            // it.
            IRenameProvider provider = providers == null ? null : providers.Provider;
            if (provider != null)
            {
                provider.PrepareToProcessParent(self);
                foreach (PluginOperationNode parent in parents)
                {
                    if (!provider.ProcessParentChildren(parent, parent.FileVersion.GetChildDependencies(File.Attributes.None)))
                        results.Add(string.Format("{0} uses another revision of {1}.", parent.FileVersion.Name, version.Name));
                }
            }
            // Each checked-out file in the group adds one message. If one of two parents is
            // checked out, results holds one entry and the rename stops.
            results.AddRange(checkouts.Select(n => FileOperationUtils.CheckedOutRestriction(n.FileVersion.File)).Where(r => r != null));
            // Any entry stops the rename, including one the caller put in results before the call,
            // so callers pass an empty list.
            if (results.Count > 0)
                return null;
            // Every node is downloaded first, because the handler's restriction check below reads
            // the file's local copy.
            foreach (PluginOperationNode node in nodes)
                FileOperationUtils.Download(node);
            string restriction = handler.GetRenameFileRestriction(self.LocalPath);
            if (!string.IsNullOrEmpty(restriction))
            {
                results.Add(restriction);
                return null;
            }

            // Checkout happens only after every restriction has passed.
            foreach (PluginOperationNode node in checkouts)
                FileOperationUtils.Checkout(node, "Rename");
            self.UpdatePartNumber = updatePartNumber;
            List<RenameResult> renameResults;
            Dictionary<string, string> projects;
            FileOperationUtils.Progress progress = new FileOperationUtils.Progress();
            try
            {
                handler.AcquireRename(version.File, newName, updatePartNumber, nodes);
                bool failed = handler.DoRename(progress, out renameResults, out projects);
                // A null list of results from the handler is treated as empty.
                renameResults = renameResults ?? new List<RenameResult>();
                results.AddRange(renameResults.Select(r => r.Message));
                // The renamed copy is expected beside the old one. For example, C:\W\a.ipt renamed
                // to b.ipt gives C:\W\b.ipt.
                string newPath = Path.Combine(Path.GetDirectoryName(self.LocalPath), newName);
                // A reported failure, any unsuccessful result, or no file at the new path all undo
                // the checkouts, so the vault keeps the old name.
                if (failed || renameResults.Any(r => !r.Success) || !System.IO.File.Exists(newPath))
                {
                    FileOperationUtils.UndoCheckouts(checkouts);
                    results.Add(string.Format("{0} was not renamed in the vault.", version.Name));
                    return null;
                }
                // Written into the renamed file (its part number) before it is checked in.
                List<RenameResult> succeeded = new List<RenameResult>();
                // The list starts empty and the handler fills it through the ref.
                handler.OnRenameSucceeded(ref succeeded);
                List<RenameResult> posted;
                handler.PostProcess(progress, out posted);
                results.AddRange(succeeded.Concat(posted).Select(r => r.Message));

                // The file is read again after the checkout above, before it is checked in.
                File file = RequestWrapper.GetLatestFileRequestWrapper(version.File);
                // The new local file is checked in under the new name, and it keeps the old
                // version's child dependencies.
                FileVersion renamed = RequestWrapper.CheckinRenamedFileRequestWrapper(file, "Renamed from " + version.Name, newPath,
                    version.GetChildDependencies(File.Attributes.None).ToArray(), newName);
                // Only the parents are checked in here; the file itself is excluded by reference.
                foreach (PluginOperationNode parent in checkouts.Where(n => n != self))
                {
                    FileOperationUtils.CheckinParent(parent, version, renamed, "References " + newName);
                    results.Add(string.Format("Checked in {0}", parent.FileVersion.Name));
                }
                return renamed;
            }
            catch (Exception ex)
            {
                results.Add(ex.Message);
                // After an exception, only nodes still checked out are undone, because some
                // parents may already be checked in.
                FileOperationUtils.UndoCheckouts(checkouts.Where(n => RequestWrapper.GetLatestFileRequestWrapper(n.FileVersion.File).CheckedOut));
                return null;
            }
        }
    }
}
