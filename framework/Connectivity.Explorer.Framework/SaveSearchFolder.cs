using System;
using System.Collections;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The folder of saved searches under a master node (item master, change order master): it
    /// holds the searches saved for the objects of one type.
    /// </summary>
    public class SaveSearchFolder : IExplorerTreenode
    {
        private readonly ArrayList m_searches = new ArrayList();

        public SaveSearchFolder(Type containedType)
        {
            ContainedType = containedType;
        }

        /// <summary> The type of the objects the saved searches find. </summary>
        public Type ContainedType { get; private set; }

        public string Name
        {
            get { return "Saved Searches"; }
        }

        public string DisplayName
        {
            get { return Name; }
        }

        public object ContainedObject
        {
            get { return ContainedType; }
        }

        public bool HasChildren
        {
            get { return m_searches.Count > 0; }
        }

        public void RefreshState()
        {
        }

        public IExplorerTreenode GetParent()
        {
            return null;
        }

        public ArrayList GetChildren()
        {
            return new ArrayList(m_searches);
        }

        public ArrayList GetContainedObjects()
        {
            return new ArrayList(m_searches);
        }

        public override bool Equals(object obj)
        {
            SaveSearchFolder other = obj as SaveSearchFolder;
            return other != null && other.ContainedType == ContainedType;
        }

        public override int GetHashCode()
        {
            return ContainedType.GetHashCode();
        }
    }
}
