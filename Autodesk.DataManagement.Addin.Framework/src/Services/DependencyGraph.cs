/*
 * Keeps a directed graph of values rooted at one fixed node, with an edge value stored on each
 * parent-to-child link. Nodes are found by value through _nodes, and each DependencyNode holds
 * both its outgoing links and its set of parents so reachability can be checked upward. Removing a
 * link deletes the child when it can no longer be reached from the root, then cascades through
 * that child's own links, so a removal prunes whatever the removed link alone kept attached.
 */
using System.Linq;
using System.Collections.Generic;
namespace Autodesk.DataManagement.Addin.Framework.Services
{
    public class DependencyGraph<NodeT, EdgeT>
    {
        /// <summary>
        /// Equality and hashing go by the wrapped value, so two wrappers of equal values count as
        /// the same key in the children dictionary and the parent set.
        /// </summary>
        private class DependencyNode
        {
            Dictionary<DependencyNode, EdgeT> _children = new Dictionary<DependencyNode, EdgeT>();
            HashSet<DependencyNode> _parents = new HashSet<DependencyNode>();

            public DependencyNode(NodeT node)
            {
                Node = node;
            }

            /// <summary>
            /// Returns false instead of throwing when this parent already links to an equal child,
            /// leaving the existing edge value in place; the back-link to the parent is recorded
            /// only after the dictionary add succeeds.
            /// </summary>
            public bool AddChild(DependencyNode child, EdgeT edge)
            {
                try
                {
                    _children.Add(child, edge);
                    child.AddParent(this);
                    return true;
                }
                catch (System.ArgumentException)
                {
                    return false;
                }
            }
            /// <summary>
            /// Clears the back-link first and reports whether a forward link actually existed.
            /// </summary>
            public bool RemoveChild(DependencyNode child)
            {
                child.RemoveParent(this);
                return _children.Remove(child);
            }

            private bool AddParent(DependencyNode parent)
            {
                return _parents.Add(parent);
            }
            private bool RemoveParent(DependencyNode parent)
            {
                return _parents.Remove(parent);
            }
            public NodeT Node
            {
                get;
                private set;
            }
            public IEnumerable<KeyValuePair<DependencyNode, EdgeT>> Children
            {
                get { return _children; }
            }
            public IEnumerable<DependencyNode> Parents
            {
                get { return _parents; }
            }
            public bool HasChild
            {
                get
                {
                    return _children.Count > 0;
                }
            }
            public bool HasParent
            {
                get
                {
                    return _parents.Count > 0;
                }
            }
            public override bool Equals(object obj)
            {
                return Equals(obj as DependencyNode);
            }
            public bool Equals(DependencyNode dn)
            {
                if (this == dn)
                    return true;
                return (dn == null) ? false : dn.Node.Equals(Node);
            }
            public override int GetHashCode()
            {
                return Node.GetHashCode();
            }
        }

        DependencyNode _rootNode;
        Dictionary<NodeT, DependencyNode> _nodes = new Dictionary<NodeT, DependencyNode>();
        public DependencyGraph(NodeT root)
        {
            _rootNode = new DependencyNode(root);
            _nodes.Add(root, _rootNode);
        }
        public NodeT RootNode { get { return _rootNode.Node; } }

        public IEnumerable<NodeT> Nodes { get { return _nodes.Keys; } }
        
        /// <summary>
        /// Looking up the parent with the indexer throws KeyNotFoundException when the parent is
        /// not in the graph; a new child node is registered in _nodes only after that lookup, so a
        /// failed call leaves no stray node behind.
        /// </summary>
        public bool AddChild(NodeT parent, NodeT child, EdgeT edge)
        {
            DependencyNode childNode = null;
            bool exists = _nodes.TryGetValue(child, out childNode);
            if (!exists)
            {
                childNode = new DependencyNode(child);
            }
            bool retVal = _nodes[parent].AddChild(childNode, edge);
            if (!exists)
            {
                _nodes.Add(child, childNode);
            }

            return retVal;
        }
        public bool RemoveChild(NodeT parent, NodeT child)
        {
            DependencyNode parentNode = null;
            if (!_nodes.TryGetValue(parent, out parentNode))
                return false;

            DependencyNode childNode = null;
            if (!_nodes.TryGetValue(child, out childNode))
                return false;

            // Reachability results are shared across the whole cascade of one removal, keyed by
            // node: true for nodes found reachable and false for nodes being pruned.
            Dictionary<DependencyNode, bool> knownNodes = new Dictionary<DependencyNode, bool>();
            return RemoveChild(parentNode, childNode, knownNodes);
        }

        public IEnumerable<System.Tuple<NodeT, EdgeT>> GetChildren(NodeT node)
        {
            return _nodes[node].Children.Select(p => new System.Tuple<NodeT, EdgeT>(p.Key.Node, p.Value));
        }
        public IEnumerable<NodeT> GetParents(NodeT node)
        {
            return _nodes[node].Parents.Select(p => p.Node);
        }

        public bool Contains(NodeT node)
        {
            return _nodes.ContainsKey(node);
        }

        /// <summary>
        /// Example: root R links to A and B, and A links to B. Removing R to A leaves A with no
        /// parent, so A is marked unreachable. Its link to B is removed recursively, B still has R
        /// as a parent and stays, and A is dropped from _nodes.
        /// </summary>
        bool RemoveChild(DependencyNode parentNode, DependencyNode childNode, Dictionary<DependencyNode, bool> knownNodes)
        {
            bool retVal = parentNode.RemoveChild(childNode);
            // Links into the root never delete the root.
            if (childNode.Equals(_rootNode))
                return retVal;

            bool isReachable = true;
            bool knownReachability = true;
            if (knownNodes.TryGetValue(childNode, out knownReachability))
            {
                isReachable = knownReachability;
            }
            else if (!childNode.HasParent)
            {
                knownNodes[childNode] = false;
                isReachable = false;
            }
            else
            {
                HashSet<DependencyNode> processedNodes = new HashSet<DependencyNode>();
                isReachable = IsReachableFromRoot(childNode, knownNodes, processedNodes);

                if (!isReachable)
                {
                    foreach (DependencyNode node in processedNodes)
                    {
                        knownNodes[node] = false;
                    }
                }
            }

            if (!isReachable)
            {
                // Each recursive call removes the first child link, so the loop ends once every
                // outgoing link is gone.
                while (childNode.HasChild)
                {
                    KeyValuePair<DependencyNode, EdgeT> kvp = childNode.Children.First();
                    RemoveChild(childNode, kvp.Key, knownNodes);
                }
                _nodes.Remove(childNode.Node);
            }
            return retVal;
        }
        /// <summary>
        /// Walks parent links upward depth first and returns true on meeting the root or a node
        /// already known to be reachable. processedNodes records every node visited in this search,
        /// so a cycle yields false instead of recursing forever, and the caller marks all of those
        /// nodes unreachable when the search fails.
        /// </summary>
        bool IsReachableFromRoot(DependencyNode node, Dictionary<DependencyNode, bool> knownNodes, HashSet<DependencyNode> processedNodes)
        {
            bool retVal = true;
            if (knownNodes.TryGetValue(node, out retVal))
                return retVal;
            
            //Terminate Loops.
            if (processedNodes.Contains(node))
                return false;

            processedNodes.Add(node);
            foreach (DependencyNode parentNode in node.Parents)
            {
                if(parentNode.Equals(_rootNode) || IsReachableFromRoot(parentNode, knownNodes, processedNodes))
                {
                    knownNodes[node] = true;
                    return true;
                }
            }
            return false;
        }
    }
}
