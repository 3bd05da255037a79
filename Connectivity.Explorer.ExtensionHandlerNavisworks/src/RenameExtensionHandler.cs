/*
 * Renames files in two stages. AcquireRename records, for each operation node of the child file, a
 * mapping from its current local path to the same folder with the new name. DoRename later walks
 * that mapping and renames each file through RenameExtHandler.RenameFile, reporting progress and
 * honouring cancellation. m_fileNameMap is the only state shared between the two calls, so
 * AcquireRename must run first. GetDependents finds the nodes with FilterParent as the parent
 * filter, and the remaining members return fixed answers.
 */
#region PACKAGES
using System;
using System.Collections.Generic;
using System.IO;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Connectivity.Explorer.Document;
using Connectivity.Request.Document;
using File = Connectivity.Services.Document.File;
using Resource = Connectivity.Explorer.Document.Resource;
using PluginDbOpNode = Connectivity.Explorer.Document.PluginOperationNode;
using PluginDWPFrameworkData = System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<Connectivity.Explorer.Document.PluginOperationNode>>;
#endregion

namespace Connectivity.Explorer.ExtensionHandlerNavisworks
{
    public class RenameExtensionHandler : IRenameExtensionHandler
    {
        private const string NAVISWORKSLINKTYPE = "NAVISWORKS";
        
        /// <summary>
        /// Maps each current local path to its new full path. It is created on the first
        /// AcquireRename and kept across calls, so several acquisitions add up to one batch for
        /// DoRename.
        /// </summary>
        private Dictionary<string, string> m_fileNameMap;

        #region CONSTRUCTOR
        /// <summary>
        /// Constructs a RenameExtensionHandler
        /// </summary>
        public RenameExtensionHandler() { }
        #endregion

       public List<PluginDbOpNode> GetDependents(FileVersion fileVersion, bool includeDwf, ref GetFileVersionDependentsHelper fvdHelper) 
        {
            List<PluginDbOpNode> parents;
            List<PluginDbOpNode> virtualParentNodes;

            // The parent and virtual-parent lists from the helper are not used; only the dependent
            // nodes are returned, after the same helper, passed by ref, has handled their virtual
            // paths.
            List<PluginDbOpNode> dependents =
                RenameExtHandler.GetDependentOperationNodes(fileVersion, includeDwf, new GetFileVersionDependentsHelper.FilterParentDelegate(FilterParent), ref fvdHelper, out parents,out virtualParentNodes);

            fvdHelper.GetVirtualPaths(dependents);
            
            return dependents;
            
        }

        public List<PluginDbOpNode> GetAdditionalDependents(PluginDbOpNode parentOpNode)
        {
            return new List<PluginDbOpNode>();
        }
        public bool IsFixableDependent(PluginDbOpNode parent, PluginDbOpNode child) 
        {
               return true;
        }

        public void AcquireRename(File childFile, String newName, bool updatePartNumber, List<PluginDbOpNode> opNodes)
        {
            if (m_fileNameMap == null)
                m_fileNameMap = new Dictionary<String, String>();

            foreach (PluginDbOpNode opNode in opNodes)
            {
                // Matching by MasterId rather than by version picks every node that refers to the
                // child file, whichever version it holds.
                if (opNode.FileVersion.File.MasterId == childFile.MasterId)
                {
                    opNode.NewFileName = newName;

                    // When a path is already mapped, the first new path is kept and later ones are
                    // ignored.
                    if (!m_fileNameMap.ContainsKey(opNode.LocalPath))
                    {
                       
                        // Keeps everything before the last occurrence of the current file name, so
                        // the local path must contain that name. For example, C:\w\a.nwd with name
                        // a.nwd and newName b.nwd gives C:\w\b.nwd.
                        string newPath = opNode.LocalPath.Substring(0, opNode.LocalPath.LastIndexOf(opNode.FileVersion.File.Name));
                        newPath += newName;

                        m_fileNameMap.Add(opNode.LocalPath, newPath);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the user cancelled; false means every mapped file was attempted
        /// or nothing was acquired. mapProjectNodeUsed is always returned empty.
        /// </summary>
        public bool DoRename(Connectivity.Request.Document.Currency.IProgressNotifier progressNotifier, out List<RenameResult> renameResults, out Dictionary<string, string> mapProjectNodeUsed)
        {
            
            
            mapProjectNodeUsed = new Dictionary<string, string>();

            // Without a prior AcquireRename there is nothing to rename, so the results are null
            // rather than empty.
            if (m_fileNameMap == null)
            {
                renameResults = null;
                return false;
            }

            bool userCanceled = false;

            renameResults = new List<RenameResult>();

            progressNotifier.NumFiles = m_fileNameMap.Count;

            foreach (KeyValuePair<String, String> pair in m_fileNameMap)
            {
                // Cancellation is checked before each file, so files already processed keep their
                // entries in renameResults.
                if (progressNotifier.CancellationPending)
                {
                    userCanceled = true;
                    break;
                }

                var currentPath = pair.Key;
                var newPath = pair.Value;
                progressNotifier.Status = string.Format(Resource.renameRenamingFile, Path.GetFileName(currentPath), Path.GetFileName(newPath));

                RenameResult renameResult = RenameExtHandler.RenameFile(currentPath, newPath);
                // A null result from RenameFile is skipped, so the result count can be lower than
                // NumFiles.
                if (renameResult != null)
                    renameResults.Add(renameResult);

                progressNotifier.IncrementProgress();
            }

            return userCanceled;
        }
        /// <summary>
        /// PerformPost Rename steps
        /// 
        /// </summary>
        /// <param name="progressNotifier"></param>
        /// <param name="renameResults"></param>
        public bool PostProcess(Connectivity.Request.Document.Currency.IProgressNotifier progressNotifier, out List<RenameResult> renameResults)
        {
            renameResults = new List<RenameResult>();
            return false;
        }
        
        #region IRenameExhandler Members

        public string GetRenameFileRestriction(string fullFileName)
        {
            return null;
        }

        #endregion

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

        /// <summary>
        /// Passed as the parent filter in GetDependents; it answers false for every dependency.
        /// </summary>
        public bool FilterParent(FileVersion.Dependency fvd)
        {
        return false;
            }
    }
}
