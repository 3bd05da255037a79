/*
 * Holds one node of an occurrence tree: an associated master id, a detail id, a position and a
 * table of child nodes keyed by a long, which lets nodes nest to any depth. All values are set
 * through plain properties with no checks.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.Item
{
    public class OccurrenceNode
    {
        /// <summary>
        /// For Top Level, AssocMasterId Must be -1; 
        /// </summary>
        private long m_assocMasterId = -1;
        private long m_position = -1;
        /// <summary>
        /// Null until a caller assigns a dictionary; a leaf node may stay null.
        /// </summary>
        private Dictionary<long, OccurrenceNode> m_children = null;
        private string m_detailId = null;
        public OccurrenceNode()
        {

        }
        public long AssocMasterId
        {
            get { return m_assocMasterId; }
            set { m_assocMasterId = value; }
        }
        public string DetailId
        {
            get { return m_detailId; }
            set { m_detailId = value; }
        }
        public long Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public Dictionary<long, OccurrenceNode> ChildrenOccurrence
        {
            get
            {
                return this.m_children;
            }
            set
            {
                this.m_children = value;
            }
        }
    }
}
