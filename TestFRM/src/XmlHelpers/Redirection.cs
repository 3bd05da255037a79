using System;
using System.Xml;
using System.Xml.Serialization;

namespace TestFRM.XmlHelpers
{
    /// <summary>
    /// This is the Redirection element class that is defined by the Redirection data XML schema.
    /// An instance of this class is present for each reference file found in a redirection data file.
    /// This class and its related child classes are used to implement xml serialization for FRM.
    /// The redirection data xml file is actually a serialized RedirectionsOuterTag.
    /// and its related child classes
    /// For Xml serialization, the element objects are added to a RedirectionsOuterTag object. The
    /// RedirectionsOuterTag class contains the element "Redirections" which in turn include this element and the different
    /// "Redirection" elements, which represent the file references. The serialized RedirectionsOuterTag object results in the
    /// XML Redirection data.
    /// </summary>
    public class Redirection
    {
        /// <summary>
        /// A default of 0 serializes as Index="0", so an unset index cannot be told apart from a
        /// real index of zero.
        /// </summary>
        private int m_index;
        private Location m_oldLocation;
        private Location m_newLocation;

        public Redirection()
        {
        }

        /// <summary>
        /// Gets and sets the index
        /// </summary>
        [XmlAttribute(AttributeName = "Index")]
        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        /// <summary>
        /// Gets and sets the old references
        /// </summary>
        public Location OldLoc
        {
            get { return m_oldLocation; }
            set { m_oldLocation = value; }
        }

        /// <summary>
        /// Gets the new references
        /// </summary>
        public Location NewLoc
        {
            get { return m_newLocation; }
            set { m_newLocation = value; }
        }

    }
}
