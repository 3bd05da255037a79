using System;
using System.Collections.Generic;
using System.IO;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary> What the rename handlers share: finding the files a rename touches and renaming a local copy. </summary>
    public static class RenameExtHandler
    {
        /// <summary>
        /// The nodes of a rename of fileVersion: the file itself, its visualization (when
        /// includeDwf) and the files that reference it, which must have their references fixed.
        /// Referencing files that filterParent picks are left out and returned in excludedParents;
        /// the file's own node comes first in restoredParents.
        /// </summary>
        public static List<PluginOperationNode> GetDependentOperationNodes(FileVersion fileVersion, bool includeDwf,
            GetFileVersionDependentsHelper.FilterParentDelegate filterParent, ref GetFileVersionDependentsHelper fvdHelper,
            out List<PluginOperationNode> excludedParents, out List<PluginOperationNode> restoredParents)
        {
            if (fvdHelper == null)
                fvdHelper = new GetFileVersionDependentsHelper(null);
            excludedParents = new List<PluginOperationNode>();
            restoredParents = new List<PluginOperationNode>();
            List<PluginOperationNode> nodes = new List<PluginOperationNode>();

            PluginOperationNode self = fvdHelper.GetOpNode(fileVersion);
            nodes.Add(self);
            restoredParents.Add(self);

            if (includeDwf)
            {
                FileVersion dwf = fileVersion.GetAssociatedDWFFileVersion();
                if (dwf != null)
                    nodes.Add(fvdHelper.GetOpNode(dwf));
            }

            foreach (FileVersion.Dependency dependency in fileVersion.GetParentDependencies(Connectivity.Services.Document.File.Attributes.None))
            {
                PluginOperationNode parent = fvdHelper.GetOpNode(dependency.Parent);
                if (filterParent != null && filterParent(dependency))
                {
                    excludedParents.Add(parent);
                    continue;
                }
                if (!self.Parents.Contains(parent))
                    self.Parents.Add(parent);
                if (!nodes.Contains(parent))
                    nodes.Add(parent);
            }
            return nodes;
        }

        /// <summary>
        /// Renames a local copy. Null when there is no copy to rename; else the result, failed when
        /// the target exists or the move fails.
        /// </summary>
        public static RenameResult RenameFile(string currentPath, string newPath)
        {
            if (string.IsNullOrEmpty(currentPath) || !System.IO.File.Exists(currentPath))
                return null;
            if (string.Compare(currentPath, newPath, StringComparison.OrdinalIgnoreCase) != 0 && System.IO.File.Exists(newPath))
                return new RenameResult(currentPath, newPath, false);
            try
            {
                System.IO.File.SetAttributes(currentPath, System.IO.File.GetAttributes(currentPath) & ~FileAttributes.ReadOnly);
                System.IO.File.Move(currentPath, newPath);
                return new RenameResult(currentPath, newPath, true);
            }
            catch (Exception)
            {
                return new RenameResult(currentPath, newPath, false);
            }
        }
    }
}
