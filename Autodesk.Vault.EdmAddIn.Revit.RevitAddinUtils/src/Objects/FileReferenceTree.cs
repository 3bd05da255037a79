namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// To describe the file reference relations.
    /// </summary>
    public class FileReferenceTree
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rootNode">The root node in tree</param>
        public FileReferenceTree(FileReferenceTreeNode rootNode)
        {
            // Nodes are keyed by the lower-cased file path, so paths that differ only in case map
            // to one node.
            m_root = rootNode;
            m_nodes = new Dictionary<string, FileReferenceTreeNode>();
            // The root is registered at once, so it can serve as the first parent for AddNode.
            m_nodes.Add(m_root.FilePath.ToLower(), m_root);
            m_skippedFiles = new List<String>();
        }
        #endregion

        #region Private members

        private FileReferenceTreeNode m_root;
        private Dictionary<string, FileReferenceTreeNode> m_nodes;
        private List<string> m_skippedFiles;
        #endregion

        #region Public Properties

        /// <summary>
        /// Get Root node
        /// </summary>
        /// <returns>The root node in tree</returns>
        public FileReferenceTreeNode GetRoot() 
        {
            return m_root; 
        }

        /// <summary>
        /// Get Node
        /// </summary>
        /// <returns>The node by the file's path</returns>
        public FileReferenceTreeNode GetNode(string filePath) 
        {
            if (String.IsNullOrEmpty(filePath))
            {
                return null;
            }

            // The key is lower-cased here to match the keys stored by the constructor and by
            // AddNode.
            string keyFilePath = filePath.ToLower();
            if (!m_nodes.ContainsKey(keyFilePath))
            {
                return null;
            }

            return m_nodes[keyFilePath];
        }

        /// <summary>
        /// Add a child node on the parent node
        /// </summary>
        /// <param name="parentFilePath">The parent node's file path</param>
        /// <param name="childFileNode">The child node</param>
        /// <returns>The newly added node</returns>
        public FileReferenceTreeNode AddNode(string parentFilePath, FileReferenceTreeNode childFileNode)
        {
            // The parent must already be in the tree; otherwise the call throws, so nodes have to
            // be added top-down.
            FileReferenceTreeNode parentNode = GetNode(parentFilePath);
            if (parentNode == null)
            {
                throw new RevitAddinUtilsException("Parent node is not in the tree right now, need to add the parent node firstly");
            }

            // When the path is already known, the new object passed in is discarded and the
            // existing node is linked instead.
            FileReferenceTreeNode theNode = childFileNode;
            //Add node if the file is not recorded in the tree
            if (!m_nodes.ContainsKey(theNode.FilePath.ToLower()))
            {
                m_nodes.Add(theNode.FilePath.ToLower(), theNode);
                theNode.ParentFiles.Add(parentNode);
            }
            else//If the file is recorded in the tree
            {
                theNode = m_nodes[theNode.FilePath.ToLower()];

                List<FileReferenceTreeNode> allParentNodes = new List<FileReferenceTreeNode>();
                // Gathers the parent and all of its ancestors to find out whether linking here
                // would create a cycle.
                GetParentNodes(parentNode, allParentNodes);
                
                //this childNode is parent node of parent node, or reference loop is found
                if (allParentNodes.Contains(theNode))
                {
                    // A cycle is recorded only in ChildrenParentFiles and the method returns
                    // early, so ChildrenFiles stays acyclic. For example, Main to A to B to A puts
                    // A in B.ChildrenParentFiles.
                    if (parentNode.ChildrenParentFiles == null)
                    {
                        parentNode.ChildrenParentFiles = new List<FileReferenceTreeNode>();
                    }
                    parentNode.ChildrenParentFiles.Add(theNode);

                    return theNode;
                }
                else
                {
                    // A file with a second parent that does not form a cycle gains that parent,
                    // which turns the tree into a DAG.
                    theNode.ParentFiles.Add(parentNode);
                }
            }
            
            // These null checks cover callers that have set the lists to null through their public
            // setters.
            if (parentNode.ChildrenFiles == null)
            {
                parentNode.ChildrenFiles = new List<FileReferenceTreeNode>();
            }
            parentNode.ChildrenFiles.Add(theNode);

            return theNode;
        }

        /// <summary>
        /// Get nodes count
        /// </summary>
        /// <returns>file references count</returns>
        public int NodesCount
        {
            get
            {
                if (m_nodes == null)
                {
                    return 0;
                }
                return m_nodes.Count;
            }
        }

        /// <summary>
        /// Get skipped files
        /// </summary>
        /// <returns>Skipped files for trav file references</returns>
        public List<String> SkippedFiles
        {
            get { return m_skippedFiles; }
        }

        #endregion

        #region Private helper functions

        /// <summary>
        /// Find all parent node of current node.
        /// </summary>
        /// <param name="node">current node</param>
        /// <param name="allParentNodes">all parent nodes of current node</param>
        private void GetParentNodes(FileReferenceTreeNode node, List<FileReferenceTreeNode> allParentNodes)
        {
            // The starting node counts among its own ancestors, so a self-reference is also
            // treated as a loop.
            if (!allParentNodes.Contains(node))
            {
                allParentNodes.Add(node);
            }

            if ((node.ParentFiles != null) && (node.ParentFiles.Count > 0))
            {
                // Only parents not yet visited are visited, which stops the recursion from going
                // round again on shared ancestors.
                List<FileReferenceTreeNode> needToDetectChildren = (from parentNode in node.ParentFiles
                                                                    where !allParentNodes.Contains(parentNode)
                                                                    select parentNode).ToList();
                if (needToDetectChildren.Count <= 0)
                {
                    return;
                }

                foreach (FileReferenceTreeNode childNode in needToDetectChildren)
                {
                    GetParentNodes(childNode, allParentNodes);
                }
            }
        }
        #endregion
    }
}
