using System;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The object type of any explorer object: its property provider merges those of every registered type. </summary>
    public class AnyObjectType : IExplorerObjectType
    {
        private readonly MultiPropertyProvider m_multiPropertyProvider = new MultiPropertyProvider(typeof(IExplorerObject));

        public AnyObjectType()
        {
        }

        /// <summary> An object type of its own (its provider's settings, such as the grid layout type, are not shared). </summary>
        public AnyObjectType(bool ownProvider)
            : this()
        {
        }

        public override Type Type
        {
            get { return typeof(IExplorerObject); }
        }

        public MultiPropertyProvider MultiPropertyProvider
        {
            get { return m_multiPropertyProvider; }
        }
    }
}
