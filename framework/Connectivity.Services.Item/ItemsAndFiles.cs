using System.Collections.Generic;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// What an assign or update of items from files produced: the item iterations, their links to
    /// the files, the iterations at the top of the assigned structures and those of them that
    /// have children.
    /// </summary>
    public class ItemsAndFiles
    {
        private readonly List<ItemRevision> m_itemRevisions;
        private readonly List<ItemFileLink> m_fileLinks;
        private readonly List<long> m_rootNodes;
        private readonly List<long> m_rootNodesWithChildren;

        public ItemsAndFiles(List<ItemRevision> itemRevisions, List<ItemFileLink> fileLinks, List<long> rootNodes, List<long> rootNodesWithChildren)
        {
            m_itemRevisions = itemRevisions ?? new List<ItemRevision>();
            m_fileLinks = fileLinks ?? new List<ItemFileLink>();
            m_rootNodes = rootNodes ?? new List<long>();
            m_rootNodesWithChildren = rootNodesWithChildren ?? new List<long>();
        }

        public List<ItemRevision> GetItemRevisions()
        {
            return m_itemRevisions;
        }

        public List<ItemFileLink> GetFileLinks()
        {
            return m_fileLinks;
        }

        /// <summary> The iteration ids at the top of the structures; callers may add to it. </summary>
        public List<long> GetRootNodes()
        {
            return m_rootNodes;
        }

        public List<long> GetRootNodesThatContainChildren()
        {
            return m_rootNodesWithChildren;
        }
    }
}
