using System;
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The registered explorer object types, by the class they describe. </summary>
    public class ExplorerTypeManager
    {
        private readonly Dictionary<Type, IExplorerObjectType> m_types = new Dictionary<Type, IExplorerObjectType>();

        public void Register(IExplorerObjectType objectType)
        {
            m_types[objectType.Type] = objectType;
        }

        public IExplorerObjectType this[Type type]
        {
            get
            {
                IExplorerObjectType objectType;
                return m_types.TryGetValue(type, out objectType) ? objectType : null;
            }
        }

        /// <summary> The registered types. </summary>
        public IEnumerator<IExplorerObjectType> GetEnumerator()
        {
            return m_types.Values.GetEnumerator();
        }

        /// <summary> The type registered for the object's class or its nearest base class. </summary>
        public IExplorerObjectType GetObjectType(object instance)
        {
            for (Type type = instance == null ? null : instance.GetType(); type != null; type = type.BaseType)
            {
                IExplorerObjectType objectType = this[type];
                if (objectType != null)
                    return objectType;
            }
            return null;
        }
    }
}
