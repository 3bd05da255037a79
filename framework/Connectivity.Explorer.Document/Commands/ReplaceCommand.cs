/*
 * Repoints every file that references the selected one at a replacement file picked in the vault.
 * The extension's replace handler gathers the nodes, and restrictions come from the handler, from
 * a missing parent and from checked-out parents; all of them are gathered before the method
 * returns. A data-loss question goes to the caller's confirm delegate. After that, the nodes and
 * the replacement are downloaded, the parents are checked out, the handler updates their
 * references, and each parent is checked in. Any failure after the checkouts undoes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Replaces the selected file, in the files that reference it, with a file picked in the
    /// vault, through the replace handler of its extension ("document.replace"): the parents are
    /// downloaded, their references repointed at the replacement and checked in.
    /// </summary>
    public class ReplaceCommand : ExplorerCommand
    {
        public const string REPLACE_COMMAND = "document.replace";

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = CommandUtils.GetSingleSelectedFileVersion(context, false) != null;
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            FileVersion version = CommandUtils.GetSingleSelectedFileVersion(context, true);
            IReplaceExtensionHandler handler = version == null ? null : FileOperationUtils.GetHandler<IReplaceExtensionHandler>(REPLACE_COMMAND, version);
            if (handler == null)
                return;
            // The picker opens in the file's first parent folder and allows only one file to be
            // chosen.
            SelectVaultEntityWrapper.Results picked = new SelectVaultEntityWrapper().SelectVaultFiles(new SelectVaultEntityWrapper.Settings
            {
                Title = "Replace " + version.Name,
                CurrentFolder = version.File.ParentFolders[0],
                UseDefaultFilters = true,
                Multiselect = false
            });
            if (picked.Cancelled || picked.SelectedFiles.Count == 0)
                return;
            List<string> results = new List<string>();
            // confirm is answered by a Yes/No box; only Yes lets the replace go on.
            Replace(handler, version, picked.SelectedFiles[0], picked.CurrentFolder, results,
                question => MessageBox.Show(question, "Replace", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes);
            FileOperationUtils.ShowResults("Replace", results);
        }

        /// <summary>
        /// Repoints the parents of the file at the replacement and checks them in; false when a
        /// restriction (listed in results), a refused warning or a failure stopped it with nothing
        /// changed in the vault. confirm is asked the handler's data-loss question, if any.
        /// </summary>
        public static bool Replace(IReplaceExtensionHandler handler, FileVersion version, File newFile, Folder newFolder, List<string> results, Func<string, bool> confirm)
        {
            GetFileVersionDependentsHelper helper = new GetFileVersionDependentsHelper(FileOperationUtils.LocalRoot());
            List<PluginOperationNode> nodes;
            try
            {
                nodes = FileOperationUtils.WithAdditionalDependents(handler.GetDependents(version), handler.GetAdditionalDependents, helper);
            }
            catch (Exception ex)
            {
                results.Add(ex.Message);
                return false;
            }
            // The first node is taken to be the file being replaced.
            PluginOperationNode self = nodes[0];
            List<PluginOperationNode> parents = FileOperationUtils.LatestParents(nodes);
            // Unlike the rename, a handler's objection does not return at once; it is listed with
            // the other restrictions below.
            string invalid = handler.ValidateReplaceFile(version.File, nodes, newFile, newFolder);
            if (!string.IsNullOrEmpty(invalid))
                results.Add(invalid);
            // With no parents there is nothing to repoint, which counts as a restriction.
            if (parents.Count == 0)
                results.Add(string.Format("No file in the vault references {0}.", version.Name));
            results.AddRange(parents.Select(n => FileOperationUtils.CheckedOutRestriction(n.FileVersion.File)).Where(r => r != null));
            // Any entry stops the replace, including one the caller put in results before the
            // call.
            if (results.Count > 0)
                return false;
            List<PluginStatus> warnings;
            // Parent names are joined by commas, for example "a.iam, b.iam".
            string question = handler.GetDataLossWarnings(string.Join(", ", parents.Select(p => p.FileVersion.Name)), out warnings);
            // The warnings are placed one per line, with the question last. A null list of
            // warnings is treated as empty, and a refusal returns before anything is downloaded.
            if (!string.IsNullOrEmpty(question) && !confirm(string.Join(Environment.NewLine, (warnings ?? new List<PluginStatus>()).Select(w => w.ToString()).Concat(new[] { question }))))
                return false;

            // The replacement node starts with no local path. The helper is asked for its paths,
            // which the loops below read.
            PluginOperationNode replacement = new PluginOperationNode(newFile.FileVersion, (string)null);
            helper.GetVirtualPaths(new List<PluginOperationNode> { replacement });
            FileResolutionSettings settings = new FileResolutionSettings();
            Dictionary<string, string> folders = new Dictionary<string, string>();
            foreach (PluginOperationNode node in nodes.Concat(new[] { replacement }))
            {
                // Each version is mapped to its local path, so the handler can resolve every file
                // before it is downloaded.
                settings.PathMap[new EntityInstance(node.FileVersion)] = node.LocalPath;
                // Vault folders are mapped to local folders. Nodes in the same folder write the
                // same key, and the last write is kept.
                folders[node.VirtualPath.FolderPathWithoutEndDelimeter()] = Path.GetDirectoryName(node.LocalPath);
            }
            handler.PreDownload(settings, folders);
            foreach (PluginOperationNode node in nodes.Concat(new[] { replacement }))
            {
                // The node whose local path matches the project file path set by PreDownload,
                // ignoring case, is not downloaded.
                if (string.Compare(node.LocalPath, settings.InventorProjectFilePath, StringComparison.OrdinalIgnoreCase) != 0)
                    FileOperationUtils.Download(node);
            }
            string restriction = handler.GetReplaceFileRestriction(replacement.LocalPath);
            if (!string.IsNullOrEmpty(restriction))
            {
                results.Add(restriction);
                return false;
            }

            // Only the parents are checked out; the replaced file itself stays as it is in the
            // vault.
            foreach (PluginOperationNode parent in parents)
                FileOperationUtils.Checkout(parent, "Replace");
            try
            {
                // The file's references move to the replacement (its full local path); each parent gets a new version.
                self.OperationType = PluginOperationNode.FileOperationType.Copy;
                self.NewFileName = replacement.LocalPath;
                parents.ForEach(p => p.OperationType = PluginOperationNode.FileOperationType.RevisionAdd);
                string projectNode;
                List<PluginStatus> statuses = handler.UpdateReferences(nodes, new FileOperationUtils.Progress(), out projectNode);
                results.AddRange(statuses.Select(s => s.ToString()));
                // A single failed status undoes every parent's checkout, so no parent is checked
                // in.
                if (statuses.Any(s => !s.Success))
                {
                    FileOperationUtils.UndoCheckouts(parents);
                    return false;
                }
                foreach (PluginOperationNode parent in parents)
                {
                    FileOperationUtils.CheckinParent(parent, version, newFile.FileVersion, "Replaced " + version.Name + " with " + newFile.Name);
                    results.Add(string.Format("Checked in {0}", parent.FileVersion.Name));
                }
                return true;
            }
            catch (Exception ex)
            {
                results.Add(ex.Message);
                // After an exception, only parents still checked out are undone, because some may
                // already be checked in.
                FileOperationUtils.UndoCheckouts(parents.Where(n => RequestWrapper.GetLatestFileRequestWrapper(n.FileVersion.File).CheckedOut));
                return false;
            }
        }
    }
}
