using System;
using System.Collections.Generic;

namespace Autodesk.Connectivity.Extensibility.Framework
{
    /// <summary>
    /// One installed extension: the type that implements T and the settings it was installed with.
    /// </summary>
    public partial class Extension<T> where T : class
    {
        private readonly Type m_type;

        public Extension(Type type, Dictionary<string, string> settings)
        {
            m_type = type;
            Settings = settings;
        }

        public Dictionary<string, string> Settings { get; private set; }

        /// <summary>A new instance of the extension's type.</summary>
        public T NewInstance()
        {
            return (T)Activator.CreateInstance(m_type);
        }
    }
}
