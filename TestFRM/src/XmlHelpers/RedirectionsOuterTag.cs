using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace TestFRM.XmlHelpers
{
    /// <summary>
    /// This is the outer-most XML element that is defined by the Redirection data XML schema, since the data is represented
    /// as the serialization of leaf classes to XML, this XML serialization is out of the XML framework... so it is necessary to
    /// provide the own file i/o with these serialization objects as input
    /// For Xml serialization, this object is serialized to the RedirectionData.xml file
    /// </summary>
    [XmlRoot(ElementName="Redirections")]
    public class RedirectionsOuterTag
    {
        /// <summary>
        /// Defaults to "1.0" so a newly built object serializes with a version attribute.
        /// Deserializing a file that carries the attribute replaces the default.
        /// </summary>
        private string m_schemaVersion = "1.0";

        private LastSave m_lastSave;
        private Location m_oldLocation;
        private Location m_newLocation;
        private Redirections m_databaseRedirections;
        private Redirections m_documentRedirections;

        public RedirectionsOuterTag()
        {
        }

        /// <summary>
        /// Gets and sets the the schema version
        /// </summary>
        [XmlAttribute]
        public string SchemaVersion
        {
            get { return m_schemaVersion; }
            set { m_schemaVersion = value; }
        }

        /// <summary>
        /// Gets the last save tab.
        /// </summary>
        public LastSave LastSave
        {
            get { return m_lastSave; }
            set { m_lastSave = value; }
        }

        /// <summary>
        /// Gets the Old Loc.
        /// </summary>
        public Location OldLoc
        {
            get { return m_oldLocation; }
            set { m_oldLocation = value; }
        }

        /// <summary>
        /// Gets the New Loc tab.
        /// </summary>
        public Location NewLoc
        {
            get { return m_newLocation; }
            set { m_newLocation = value; }
        }

        /// <summary>
        /// Gets the Database redirections.
        /// </summary>
        public Redirections DatabaseRedirections
        {
            get { return m_databaseRedirections; }
            set { m_databaseRedirections = value; }
        }

        /// <summary>
        /// Gets Document redirections.
        /// </summary>
        public Redirections DocumentRedirections
        {
            get { return m_documentRedirections; }
            set { m_documentRedirections = value; }
        }

        // helper
        public Redirection FindRedirectionByIndex(int redirectionIndex, bool isDatabaseRedirection)
        {
            // Throws NullReferenceException if the chosen Redirections object or its list was
            // never set, for example when the XML had no such element.
            List<Redirection> redirects = (isDatabaseRedirection ? m_databaseRedirections.Redirection : m_documentRedirections.Redirection);
            foreach(Redirection r in redirects)
            {
                if(r.Index == redirectionIndex)
                {
                    return r;
                }
            }
            return null;
        }
    }
}
