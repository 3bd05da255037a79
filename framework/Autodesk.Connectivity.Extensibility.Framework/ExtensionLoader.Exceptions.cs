using System.Collections.Generic;

namespace Autodesk.Connectivity.Extensibility.Framework
{
    public partial class ExtensionLoader
    {
        private readonly List<ExtensionException> m_exceptions = new List<ExtensionException>();

        /// <summary>The failures of LoadExtensions, one for each extension file that could not be loaded.</summary>
        public ICollection<ExtensionException> Exceptions
        {
            get { return m_exceptions; }
        }
    }
}
