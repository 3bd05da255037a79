using System;

namespace Autodesk.Connectivity.Extensibility.Framework
{
    public partial class Extension<T>
    {
        /// <summary>The assembly that holds the extension's type.</summary>
        public ExtensionAssembly ExtensionAssembly
        {
            get { return new ExtensionAssembly(m_type.Assembly); }
        }

        /// <summary>A new instance of the extension's type, made with the given constructor arguments (null: none).</summary>
        public T NewInstance(object[] args)
        {
            return (T)Activator.CreateInstance(m_type, args);
        }
    }
}
