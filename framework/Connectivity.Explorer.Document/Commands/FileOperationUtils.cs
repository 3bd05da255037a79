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
    /// What the rename, replace and paste commands share: the extension handler a file's
    /// extension gives for a command, the local copies of the operation's files in the working
    /// folder, their checkout and check-in.
    /// </summary>
    public static class FileOperationUtils
    {
        /// <summary> Steps of a handler's work; nothing is shown and nothing cancels it. </summary>
        public class Progress : IProgressNotifier
        {
            public int NumFiles { get; set; }
            public string Status { get; set; }
            public bool CancellationPending { get { return false; } }

            public void IncrementProgress()
            {
            }
        }

        /// <summary> The first handler of type T that the file's extension handlers give for the command, or null. </summary>
        public static T GetHandler<T>(string command, FileVersion version) where T : class
        {
            ExtHandlerMgr manager = ExplorerApp.Instance == null ? null : ExplorerApp.Instance.ExtHandlerManager;
            object[] handlers = manager == null ? new object[0] : (object[])manager.GetCommandHandler(command, version.Name, version.FileClass.ToString());
            return handlers.OfType<T>().FirstOrDefault();
        }

        /// <summary> The local folder of the vault root "$". </summary>
        public static string LocalRoot()
        {
            return Connectivity.Common.Vault.CurrentWorkingFolder.Instance.Retrieve(VaultUtils.Connection, "$");
        }

        /// <summary>
        /// The handler's dependents of the operation's file with each one's additional dependents
        /// (once each), their virtual paths set.
        /// </summary>
        public static List<PluginOperationNode> WithAdditionalDependents(List<PluginOperationNode> nodes, Func<PluginOperationNode, List<PluginOperationNode>> additional, GetFileVersionDependentsHelper helper)
        {
            foreach (PluginOperationNode node in nodes.ToList())
                nodes.AddRange(additional(node).Where(n => !nodes.Contains(n)));
            helper.GetVirtualPaths(nodes);
            return nodes;
        }

        /// <summary>
        /// The parents of the operation's file (its node first in nodes) at their files' latest
        /// versions; the nodes of older versions, which keep what they referenced, are dropped.
        /// </summary>
        public static List<PluginOperationNode> LatestParents(List<PluginOperationNode> nodes)
        {
            PluginOperationNode self = nodes[0];
            foreach (PluginOperationNode parent in self.Parents.Where(p => RequestWrapper.GetLatestFileVersionRequestWrapper(p.FileVersion.File, false).Id != p.FileVersion.Id).ToList())
            {
                self.Parents.Remove(parent);
                nodes.Remove(parent);
            }
            return self.Parents.Where(p => nodes.Contains(p) && p.CheckoutAllowed).ToList();
        }

        /// <summary> A restriction when the file is checked out (by anyone), else null. </summary>
        public static string CheckedOutRestriction(File file)
        {
            File latest = RequestWrapper.GetLatestFileRequestWrapper(file);
            return latest.CheckedOut ? string.Format("{0} is checked out.", latest.Name) : null;
        }

        /// <summary> Downloads the node's version to its local path, writable. </summary>
        public static void Download(PluginOperationNode node)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(node.LocalPath));
            if (System.IO.File.Exists(node.LocalPath))
                System.IO.File.SetAttributes(node.LocalPath, FileAttributes.Normal);
            RequestWrapper.DownloadFileVersionRequestWrapper(node.FileVersion, node.LocalPath, VaultUtils.CommandMultiSiteSyncProvider);
            System.IO.File.SetAttributes(node.LocalPath, FileAttributes.Normal);
        }

        /// <summary> Checks the node's file out to its local path (the local copy is taken as it is). </summary>
        public static File Checkout(PluginOperationNode node, string comment)
        {
            File file = RequestWrapper.GetLatestFileRequestWrapper(node.FileVersion.File);
            Folder folder = file.ParentFolders[0];
            return RequestWrapper.CheckoutLatestFileVersionRequestWrapper(file, folder, Environment.MachineName, node.LocalPath, comment, (BOMData)null, null);
        }

        public static void UndoCheckouts(IEnumerable<PluginOperationNode> nodes)
        {
            foreach (PluginOperationNode node in nodes)
                RequestWrapper.UndoCheckoutRequestWrapper(RequestWrapper.GetLatestFileRequestWrapper(node.FileVersion.File), node.LocalPath);
        }

        /// <summary>
        /// Checks a parent in from its local copy with the files it referenced, the one of the
        /// child's master pointing at the child's new version.
        /// </summary>
        public static FileVersion CheckinParent(PluginOperationNode parent, FileVersion oldChild, FileVersion newChild, string comment)
        {
            List<FileVersion.Dependency> dependencies = parent.FileVersion.GetChildDependencies(File.Attributes.None)
                .Select(d => d.Child.File.MasterId == oldChild.File.MasterId ? new FileVersion.Dependency(parent.FileVersion, newChild, d.IsManulAdd, d.LinkType) : d)
                .ToList();
            File file = RequestWrapper.GetLatestFileRequestWrapper(parent.FileVersion.File);
            return RequestWrapper.CheckinFileVersionWithDependenciesRequestWrapper(file, comment, false, parent.LocalPath, dependencies.ToArray());
        }

        /// <summary> Shows the lines of a command's outcome. </summary>
        public static void ShowResults(string caption, IEnumerable<string> lines)
        {
            RefreshView();
            MessageBox.Show(string.Join(Environment.NewLine, lines.Where(l => !string.IsNullOrEmpty(l)).Select(l => l.TrimEnd())), caption);
        }

        /// <summary> Shows the view's files again, as the operation left them. </summary>
        public static void RefreshView()
        {
            if (ExplorerApp.Application != null && ExplorerApp.Application.ExplorerForm != null)
                ExplorerApp.Application.ExplorerForm.RefreshView();
        }
    }
}
