/*
 * Serializable list of Redirection entries, with a Count attribute.
 */
using System.Collections.Generic;

namespace Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers
{
    public class Redirections
    {
        public Redirections()
        {
            // Empty default constructor.
        }

        [System.Xml.Serialization.XmlElement("")]
        public List<Redirection> Redirection
        {
            get => m_redirectionList;
            set => m_redirectionList = value;
        }

        /// <summary>
        /// The setter does nothing, so a deserialized Count is ignored and the value always
        /// reflects the list's size.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public int Count { get => m_redirectionList != null ? m_redirectionList.Count : 0; set { } }

        private List<Redirection> m_redirectionList;
    }
}
