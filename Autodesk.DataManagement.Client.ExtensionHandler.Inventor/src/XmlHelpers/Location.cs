namespace Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers
{
    /// <summary>
    /// Serialized as the OldLoc or NewLoc element; each of its three strings becomes an attribute,
    /// and a null one is omitted.
    /// </summary>
    public class Location
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create this type when
        /// deserializing.
        /// </summary>
        public Location()
        {
            // Empty default constructor.
        }

        /// <summary>
        /// Path to the file
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "FullPath")]
        public string FullPath { get => m_fullPath; set => m_fullPath = value; }

        /// <summary>
        /// relative path to the file
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "RelPath")]
        public string RelativePath { get => m_relativePath; set => m_relativePath = value; }

        /// <summary>
        /// Vault library name
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "LibraryName")]
        public string LibraryName { get => m_libraryName; set => m_libraryName = value; }

        private string m_fullPath;
        private string m_relativePath;
        private string m_libraryName;        
    }
}
