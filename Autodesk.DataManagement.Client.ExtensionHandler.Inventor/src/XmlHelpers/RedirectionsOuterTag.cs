namespace Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers
{
    /// <summary>
    /// The root element is named Redirections, even though a class named Redirections also exists
    /// for the nested lists.
    /// </summary>
    [System.Xml.Serialization.XmlRoot(ElementName = "Redirections")]
    public class RedirectionsOuterTag
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RedirectionsOuterTag"/> class.
        /// </summary>
        public RedirectionsOuterTag()
        {
            // Empty default constructor.
        }

        /// <summary>
        /// Gets or sets the schema version.
        /// </summary>
        /// <value>
        /// The schema version.
        /// </value>
        [System.Xml.Serialization.XmlAttribute]
        public string SchemaVersion
        {
            get => m_schemaVersion;
            set => m_schemaVersion = value;
        }

        /// <summary>
        /// Registeres the last save.
        /// </summary>
        public LastSave LastSave
        {
            get => m_lastSave;
            set => m_lastSave = value;
        }

        /// <summary>
        /// Pre-redirection location
        /// </summary>
        public Location OldLoc
        {
            get => m_oldLoc;
            set => m_oldLoc = value;
        }

        /// <summary>
        /// Post redirection location
        /// </summary>
        public Location NewLoc
        {
            get => m_newLoc;
            set => m_newLoc = value;
        }

        /// <summary>
        /// Redirections from database.
        /// </summary>
        public Redirections DatabaseRedirections
        {
            get => m_databaseRedirections;
            set => m_databaseRedirections = value;
        }

        /// <summary>
        /// Redirections from the document itself.
        /// </summary>
        public Redirections DocumentRedirections
        {
            get => m_documentRedirections;
            set => m_documentRedirections = value;
        }

        /// <summary>
        /// Finds a redirection amongst this Redirection tag's child
        /// redirections.
        /// </summary>
        /// <param name="redirectionIndex">
        /// The index of the redirection to find.
        /// </param>
        /// <param name="isDatabaseRedirection">
        /// Whether to search database redirections or
        /// document redirections.
        /// </param>
        /// <returns></returns>
        public Redirection FindRedirectionByIndex(int redirectionIndex, bool isDatabaseRedirection)
        {
            // The chosen list must be non-null and must hold a non-null list, because the loop
            // below does not check for null.
            Redirections redirections = isDatabaseRedirection ? m_databaseRedirections : m_documentRedirections;

            // This is a linear scan that returns the first match, so if an Index appears twice,
            // the later entries are never found.
            foreach (Redirection redirection in redirections.Redirection)
            {
                if (redirection.Index == redirectionIndex)
                    return redirection;
            }

            // A null result means no entry with that index exists in the chosen list.
            return null;
        }

        /// <summary>
        /// Defaults to "1.0", so every serialized root carries a SchemaVersion unless a caller
        /// overrides it.
        /// </summary>
        private string m_schemaVersion = "1.0";
        private LastSave m_lastSave;
        private Location m_oldLoc;
        private Location m_newLoc;
        private Redirections m_databaseRedirections;
        private Redirections m_documentRedirections;
    }
}
