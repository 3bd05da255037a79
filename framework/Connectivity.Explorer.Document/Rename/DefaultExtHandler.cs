/*
 * Handles "document.rename" for files with no specific handler, treating each file on its own. The
 * calls run in order: GetDependents yields just the file's own node, AcquireRename maps each
 * matching local path to the same folder under the new name, and DoRename renames those paths with
 * progress and cancellation. The map is per instance and shared between the last two calls.
 * GetDefaultCommandHandler creates a new instance per call, so each rename starts with an empty
 * map. The remaining queries report no restriction, no precheck, no part numbers and no project
 * files.
 */
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The document commands' handlers for any file: a rename renames the file's local copy and
    /// touches no other file. Other commands have no default handler here.
    /// </summary>
    public class DefaultExtHandler : IExtHandler
    {
        public const string RENAME_COMMAND = "document.rename";

        /// <summary>
        /// No file-specific handler exists, so every command gets null here.
        /// </summary>
        public object GetCommandHandler(string command, string filename, string fileClass)
        {
            return null;
        }

        public object GetDefaultCommandHandler(string command)
        {
            if (command == RENAME_COMMAND)
                return new DefaultRenameExtensionHandler();
            return null;
        }
    }

    /// <summary> Renames the local copy of a file that no other file references by name. </summary>
    public class DefaultRenameExtensionHandler : IRenameExtensionHandler
    {
        /// <summary>
        /// Maps old local path to new full local path. AcquireRename fills it and DoRename reads
        /// it, and it is never cleared.
        /// </summary>
        private readonly Dictionary<string, string> m_fileNameMap = new Dictionary<string, string>();

        public List<PluginOperationNode> GetDependents(FileVersion fileVersion, bool includeDwf, ref GetFileVersionDependentsHelper fvdHelper)
        {
            // A helper created here has no local root, so GetVirtualPaths sets no LocalPath.
            // AcquireRename then skips that node.
            if (fvdHelper == null)
                fvdHelper = new GetFileVersionDependentsHelper(null);
            List<PluginOperationNode> nodes = new List<PluginOperationNode> { fvdHelper.GetOpNode(fileVersion) };
            fvdHelper.GetVirtualPaths(nodes);
            return nodes;
        }

        public List<PluginOperationNode> GetAdditionalDependents(PluginOperationNode parentOpNode)
        {
            return new List<PluginOperationNode>();
        }

        public bool IsFixableDependent(PluginOperationNode parent, PluginOperationNode child)
        {
            return false;
        }

        public void AcquireRename(File childFile, string newName, bool updatePartNumber, List<PluginOperationNode> opNodes)
        {
            foreach (PluginOperationNode opNode in opNodes)
            {
                // Skips other files' nodes (by master id), nodes without a local copy, and paths
                // already recorded, so the first new name is kept. Example: C:\w\a.ipt with
                // newName b.ipt maps to C:\w\b.ipt.
                if (opNode.FileVersion.File.MasterId != childFile.MasterId || opNode.LocalPath == null || m_fileNameMap.ContainsKey(opNode.LocalPath))
                    continue;
                opNode.NewFileName = newName;
                m_fileNameMap.Add(opNode.LocalPath, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(opNode.LocalPath), newName));
            }
        }

        public bool DoRename(IProgressNotifier progressNotifier, out List<RenameResult> renameResults, out Dictionary<string, string> mapProjectNodeUsed)
        {
            // This handler never uses a project, so the map is always empty.
            mapProjectNodeUsed = new Dictionary<string, string>();
            renameResults = new List<RenameResult>();
            progressNotifier.NumFiles = m_fileNameMap.Count;
            foreach (KeyValuePair<string, string> pair in m_fileNameMap)
            {
                // True is returned only on cancellation. Files renamed before that stay renamed,
                // and their results are still returned.
                if (progressNotifier.CancellationPending)
                    return true;
                RenameResult result = RenameExtHandler.RenameFile(pair.Key, pair.Value);
                // A null result is not recorded, but progress still advances.
                if (result != null)
                    renameResults.Add(result);
                progressNotifier.IncrementProgress();
            }
            return false;
        }

        public bool PostProcess(IProgressNotifier progressNotifier, out List<RenameResult> renameResults)
        {
            renameResults = new List<RenameResult>();
            // There is no post-processing, so this reports false with an empty result list.
            return false;
        }

        public string GetRenameFileRestriction(string fullFileName)
        {
            return null;
        }

        public bool IsPrecheckRequired(FileVersion fileVersion)
        {
            return false;
        }

        public bool SupportsPartNumber(string fileName)
        {
            return false;
        }

        public bool IsProjectFile(string fileName)
        {
            return false;
        }

        public void OnRenameSucceeded(ref List<RenameResult> renameResults)
        {
        }
    }
}
