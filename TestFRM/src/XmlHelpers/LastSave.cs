using System.Xml;
using System.Xml.Serialization;

namespace TestFRM.XmlHelpers
{
    /// <summary>
    /// This class represents LastSave element of the Redirection XML Data. This element basically sits at the
    /// top level of hierarchy of Redirection element along with Old and New Loc elements. It indicates the revision
    /// information of the redirection data.
    ///
    /// For Xml serialization, the element objects are added to a RedirectionsOuterTag object. (See class below). The
    /// RedirectionsOuterTag class contains the element "Redirections" which in turn include this element and the different
    /// "Redirection" elements, which represent the file references. The serialized RedirectionsOuterTag object results in the
    /// XML Redirection data.
    /// </summary>
    public class LastSave
    {
        /// <summary>
        /// Both values are kept as opaque strings and are neither parsed nor validated as GUIDs.
        /// </summary>
        private string m_revisionId;
        private string m_redirectionRevId;

        public LastSave()
        {
        }

        /// <summary>
        /// Gets and sets the revision GUID
        /// </summary>
        [XmlAttribute(AttributeName = "revisionID")]
        public string RevisionID
        {
            get { return m_revisionId; }
            set { m_revisionId = value; }
        }

        /// <summary>
        /// Gets and sets the redirection revision GUID
        /// </summary>
        [XmlAttribute(AttributeName = "RedirectionRevID")]
        public string RedirectionRevID
        {
            get { return m_redirectionRevId; }
            set { m_redirectionRevId = value; }
        }
    }
}
