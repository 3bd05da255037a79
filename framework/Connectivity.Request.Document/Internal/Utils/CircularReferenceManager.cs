using System.Collections.Generic;
using Connectivity.Request.Document.Currency.ExtensionHandler;

namespace Connectivity.Request.Document.Internal.Utils
{
    /// <summary>
    /// Finds the reference cycles below a node of an operation: each node that is reached again
    /// through its own children is kept with the nodes of its cycle, so walks over the parents can
    /// stop there.
    /// </summary>
    public class CircularReferenceManager
    {
        public Dictionary<PluginOperationNode, List<PluginOperationNode>> CircularDependencies { get; } = new Dictionary<PluginOperationNode, List<PluginOperationNode>>();

        public void DetectCircularReferences(PluginOperationNode root)
        {
            Walk(root, new List<PluginOperationNode>(), new HashSet<PluginOperationNode>());
        }

        private void Walk(PluginOperationNode node, List<PluginOperationNode> path, HashSet<PluginOperationNode> done)
        {
            int index = path.IndexOf(node);
            if (index >= 0)
            {
                CircularDependencies[node] = path.GetRange(index, path.Count - index);
                return;
            }
            if (!done.Add(node))
                return;
            path.Add(node);
            foreach (PluginVersionDependency dependency in node.ChildDependencies)
                Walk(dependency.OperationNode, path, done);
            path.RemoveAt(path.Count - 1);
        }
    }
}
