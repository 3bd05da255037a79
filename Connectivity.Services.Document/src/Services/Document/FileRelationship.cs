/*
 * Records a parent and child FileInstance with a relation type and link type, identified by a key
 * built once in the constructor. Equality and hashing use only that key, so two links that differ
 * only in link type are equal.
 */
using System;
using Connectivity.Proxies.Document.DocumentServiceProxy;

namespace Connectivity.Services.Document
{
    public class FileRelationship
    {
        private FileInstance m_parent;
        
        private FileInstance m_child;

        private RelationType m_relationType;

        private string m_key;
        private string m_linkType;

        public FileRelationship(FileInstance parent, FileInstance child, 
            RelationType relation, string linkType)
        {
            m_parent = parent;
            m_child = child;
            m_relationType = relation;
            m_linkType = linkType;
            // For parent version 12 and child version 34 the key is "12-34-" followed by the
            // relation type's name.
            m_key = m_parent.FileVersion.VersionId.ToString() + "-" +
                m_child.FileVersion.VersionId.ToString() + "-" + m_relationType.ToString();
        }

        public FileInstance Parent
        {
            get { return m_parent; }
        }

        public FileInstance Child
        {
            get { return m_child; }
        }

        public RelationType RelationType
        {
            get { return m_relationType; }
            // The key is not rebuilt, so equality still uses the relation type given at
            // construction.
            set { m_relationType = value; }
        }

        public string LinkType
        {
            get { return m_linkType; }
        }

        public string Key
        {
            get
            {
                return m_key;
            }
        }

        public override bool Equals(object obj)
		{
			if (obj == null || !(obj is FileRelationship))
			{
				return false;
			}

			FileRelationship r = obj as FileRelationship;

            return m_key.Equals(r.m_key);
		}

		public override int GetHashCode()
		{
			return m_key.GetHashCode();
		}
    }
}
