namespace Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers
{
    /// <summary>
    /// Serialized as the LastSave element of RedirectionsOuterTag; both values are written as
    /// attributes, and a null value leaves its attribute out.
    /// </summary>
    public class LastSave
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create this type when
        /// deserializing.
        /// </summary>
        public LastSave()
        {
            // Empty default constructor.
        }

        /// <summary>
        /// Overall revision ID of the file
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "revisionID")]
        public string RevisionID { get => m_revisionID; set => m_revisionID = value; }

        /// <summary>
        /// Redirection rev id required for rev behavior.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "RedirectionRevID")]
        public string RedirectionRevID { get => m_redirectionRevID; set => m_redirectionRevID = value; }

        private string m_revisionID;
        private string m_redirectionRevID;
    }
}
