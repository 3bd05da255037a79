namespace Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers
{
    /// <summary>
    /// One redirected reference; Index is the key FindRedirectionByIndex matches on, so it should
    /// be unique within one list.
    /// </summary>
    public class Redirection
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create this type when
        /// deserializing.
        /// </summary>
        public Redirection()
        {
            // Empty default constructor.
        }

        /// <summary>
        /// Index that links back to the cache for redirection information.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "Index")]
        public int Index { get => m_index; set => m_index = value; }

        /// <summary>
        /// Shows original library information
        /// </summary>
        public Location OldLoc { get => m_oldLoc; set => m_oldLoc = value; }

        /// <summary>
        /// Post processially loaded information to handle Driver paths.
        /// Allows broken driven doc post-processing, without first releasing the driver, and then driven
        /// </summary>
        public Location NewLoc { get => m_newLoc; set => m_newLoc = value; }

        private int m_index;
        private Location m_oldLoc;
        private Location m_newLoc;
    }
}
