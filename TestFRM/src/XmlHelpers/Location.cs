using System.Xml;
using System.Xml.Serialization;

namespace TestFRM.XmlHelpers
{
    /// <summary>
    /// This class represents location attributes of the Old and New Loc elements of a
    /// Redirection Data XML file. The Old and New complex elements are hierarchially located
    /// below the Redirection element.
    ///
    /// For Xml serialization, the element objects are added to a RedirectionsOuterTag object. (See class below). The
    /// RedirectionsOuterTag class contains the element "Redirections" which in turn include this element and the different
    /// "Redirection" elements, which represent the file references. The serialized RedirectionsOuterTag object results in the
    /// XML Redirection data.
    /// </summary>
    public class Location
    {
        /// <summary>
        /// All three values are serialized as attributes, not child elements, and a null value
        /// leaves its attribute out of the XML.
        /// </summary>
        private string m_fullPath;
        private string m_relativePath;
        private string m_libraryName;

        public Location()
        {
        }

        /// <summary>
        /// Gets and sets the full path
        /// </summary>
        [XmlAttribute(AttributeName = "FullPath")]
        public string FullPath
        {
            get { return m_fullPath; }
            set { m_fullPath = value; }
        }

        /// <summary>
        /// Gets and sets the relative path
        /// </summary>
        [XmlAttribute(AttributeName = "RelPath")]
        public string RelativePath
        {
            get { return m_relativePath; }
            set { m_relativePath = value; }
        }

        /// <summary>
        /// Gets and sets the library name
        /// </summary>
        [XmlAttribute(AttributeName = "LibraryName")]
        public string LibraryName
        {
            get { return m_libraryName; }
            set { m_libraryName = value; }
        }
    }
}
