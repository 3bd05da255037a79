using System.Collections.Generic;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary> What the replace handlers share: finding the files a replace touches. </summary>
    public static class ReplaceExtHandler
    {
        /// <summary>
        /// The nodes of a replace of fileVersion: the file's own node first, then the files that
        /// reference it and that includeParent keeps (true keeps a parent), each linked to the
        /// file through its ChildDependencies and set at its vault folder.
        /// </summary>
        public static List<PluginOperationNode> GetDependentOperationNodes(FileVersion fileVersion,
            GetFileVersionDependentsHelper.FilterParentDelegate includeParent, GetFileVersionDependentsHelper fvdHelper)
        {
            if (fvdHelper == null)
                fvdHelper = new GetFileVersionDependentsHelper();
            List<PluginOperationNode> nodes = new List<PluginOperationNode>();
            PluginOperationNode self = fvdHelper.GetOpNode(fileVersion);
            nodes.Add(self);
            foreach (FileVersion.Dependency dependency in fileVersion.GetParentDependencies(File.Attributes.None))
            {
                if (includeParent != null && !includeParent(dependency))
                    continue;
                PluginOperationNode parent = fvdHelper.GetOpNode(dependency.Parent);
                if (!parent.ChildDependencies.Exists(d => d.OperationNode == self))
                    parent.ChildDependencies.Add(new PluginVersionDependency(self, dependency.IsManulAdd, dependency.LinkType, null, false, null));
                if (!self.Parents.Contains(parent))
                    self.Parents.Add(parent);
                if (!nodes.Contains(parent))
                    nodes.Add(parent);
            }
            fvdHelper.GetVirtualPaths(nodes);
            return nodes;
        }
    }
}
