using System.Collections.Generic;
using System.Xml.Serialization;

namespace TestFRM.XmlHelpers
{
    /// <summary>
    /// This is a XML data model abstraction class that used in the FRM API.
    /// An instance of this class represents the list of redirections as part of the Redirection data XML file
    /// This class has a array of Redirection objects associated with it and a count of the total number of redirections
    /// that are defined as part of this array list of redirection objects.
    /// For Xml serialization, the element objects are added to a RedirectionsOuterTag object. The
    /// RedirectionsOuterTag class contains the element "Redirections" which in turn include this element and the different
    /// "Redirection" elements, which represent the file references. The serialized RedirectionsOuterTag object results in the
    /// XML Redirection data.
    /// </summary>
    public class Redirections
    {
        private List<Redirection> m_redirectionList;

        public Redirections()
        {
        }

        /// <summary>
        /// Gets and sets the array of redirection objects.
        /// </summary>
        [XmlElement("")]
        public List<Redirection> Redirection
        {
            get { return m_redirectionList; }
            set { m_redirectionList = value; }
        }

        /// <summary>
        /// Gets and sets the number of redirections.
        /// </summary>
        [XmlAttribute]
        public int Count
        {
            // Count is always computed from the list, 0 when it is null. The empty setter exists
            // only so XmlSerializer will emit the attribute; a Count read from XML is discarded.
            get
            {
                return (m_redirectionList != null) ? m_redirectionList.Count : 0;
            }
            set
            {
            }
        }
    }

}
