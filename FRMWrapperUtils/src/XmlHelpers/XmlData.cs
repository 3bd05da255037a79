/*
 * Builds the XML form of a redirection record and turns it into text. The root class carries a
 * schema version, last-save revision ids, an old and new location, and two lists of indexed
 * redirections, one for the database and one for documents. Each redirection holds its own old and
 * new location. SerializeToString writes any such object as indented XML without a declaration,
 * through the writer subclass at the end. FindRedirectionByIndex picks one entry out of either
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;


namespace FRMWrapperUtils.XmlHelpers
{
	public static class CustomXmlSerialization
	{
		/// <summary>
		///     Serializes an object, and serializes it to a string
		/// </summary>
		/// <param name="toSerialize">Object to serialize</param>
		/// <returns>String of serialized XML representing this object.</returns>
		public static string SerializeToString(object toSerialize)
		{
			// Checked first because GetType below needs an instance.
			if (toSerialize == null) throw new ArgumentNullException("toSerialize");

			// Mapping the empty prefix to the empty namespace keeps XmlSerializer from adding
			// xmlns:xsi and xmlns:xsd attributes to the root element.
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			ns.Add("", "");
			XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());

			// Invariant culture keeps number and date formatting the same on every machine.
			using (StringWriter textWriter = new StringWriter(System.Globalization.CultureInfo.InvariantCulture))
			{
				System.Xml.XmlWriter writer = new XmlTextWriterFormattedNoDeclaration(textWriter);
				xmlSerializer.Serialize(writer, toSerialize, ns);
				return textWriter.GetStringBuilder().ToString();
			}
		}


	}

	public class LastSave
	{
		private string m_revisionId;
		private string m_redirectionRevId;
		public LastSave()
		{
		}

		/// <summary>
		/// XML names are case-sensitive, so "revisionID" and "RedirectionRevID" must match existing
		/// files exactly.
		/// </summary>
		[XmlAttribute(AttributeName = "revisionID")]
		public string RevisionID
		{
			get { return m_revisionId; }
			set { m_revisionId = value; }
		}

		[XmlAttribute(AttributeName = "RedirectionRevID")]
		public string RedirectionRevID
		{
			get { return m_redirectionRevId; }
			set { m_redirectionRevId = value; }
		}
	}

	public class Location
	{
		private string m_fullPath;
		private string m_relativePath;
		private string m_libraryName;

		public Location()
		{
		}

		[XmlAttribute(AttributeName = "FullPath")]
		public string FullPath
		{
			get { return m_fullPath; }
			set { m_fullPath = value; }
		}

		[XmlAttribute(AttributeName = "RelPath")]
		public string RelativePath
		{
			get { return m_relativePath; }
			set { m_relativePath = value; }
		}

		[XmlAttribute(AttributeName = "LibraryName")]
		public string LibraryName
		{
			get { return m_libraryName; }
			set { m_libraryName = value; }
		}
	}

	public class Redirection
	{
		private int m_index;
		private Location m_oldLocation;
		private Location m_newLocation;

		public Redirection()
		{
		}

		/// <summary>
		/// Written as an attribute, and read back by FindRedirectionByIndex to match entries.
		/// </summary>
		[XmlAttribute(AttributeName = "Index")]
		public int Index 
        { 
            get { return m_index; } 
            set { m_index = value; }
        }

		/// <summary>
		/// Having no attribute, OldLoc and NewLoc are written as child elements with these names.
		/// </summary>
		public Location OldLoc
        {
            get { return m_oldLocation; }
            set { m_oldLocation = value; }
        }

        public Location NewLoc
		{
			get { return m_newLocation; }
			set { m_newLocation = value; }
		}
	}

	public class Redirections
	{
		private List<Redirection> m_redirectionList;

		public Redirections()
		{
		}

		/// <summary>
		/// A bare XmlElement makes each list item a sibling &lt;Redirection&gt; element directly
		/// under the parent, with no wrapping array element.
		/// </summary>
		[XmlElement()]
		public List<Redirection> Redirection
		{
			get { return m_redirectionList; }
			set { m_redirectionList = value; }
		}

        // Workaround for empty tags. We use explicit serialization rather than dynamic serialization :
        // As explained here : "http://www.codeproject.com/Questions/297574/Outputing-Empty-Tags-if-list-is-empty-in-XML-Seri#xx3392990xx"
        [XmlAttribute]
		public int Count 
        { 
            // Derived from the list, so a null list writes Count="0" and the attribute is always
            // present.
            get 
            { 
                if (m_redirectionList != null)
                    return m_redirectionList.Count;
                else
                    return 0;
            } 
            // XmlSerializer only writes read/write properties, so the setter exists but discards
            // any value read back.
            set { }  
        }
	}

	/// <summary>
	/// The root element shares the name "Redirections" with the list class; only this class maps to
	/// the document root.
	/// </summary>
	[XmlRoot(ElementName="Redirections")]
	public class RedirectionsOuterTag
	{
		LastSave m_lastSave;
		Location m_oldLocation;
		Location m_newLocation;
		Redirections m_databaseRedirections;
		Redirections m_documentRedirections;
		/// <summary>
		/// Written as SchemaVersion="1.0" unless a caller sets another value.
		/// </summary>
		private string m_schemaVersion = "1.0";


		public RedirectionsOuterTag()
		{
		}

		[XmlAttribute]
		public string SchemaVersion
		{
			get { return m_schemaVersion; }
			set { m_schemaVersion = value; }
		}

		public LastSave LastSave
		{
			get { return m_lastSave; }
			set { m_lastSave = value; }
		}

		public Location OldLoc
		{
			get { return m_oldLocation; }
			set { m_oldLocation = value; }
		}

		public Location NewLoc
		{
			get { return m_newLocation; }
			set { m_newLocation = value; }
		}

		public Redirections DatabaseRedirections
		{
			get { return m_databaseRedirections; }
			set { m_databaseRedirections = value; }
		}

		public Redirections DocumentRedirections
		{
			get { return m_documentRedirections; }
			set { m_documentRedirections = value; }
		}

		public Redirection FindRedirectionByIndex(int redirectionIndex, bool isDatabaseRedirection)
		{
			// The chosen Redirections object and its list must both be set before calling.
			List<Redirection> list = (isDatabaseRedirection) ? m_databaseRedirections.Redirection : m_documentRedirections.Redirection;

			// Returns the first entry with a matching Index, or null if none matches. With indexes
			// 0, 2, 2, searching for 2 returns the second entry.
			foreach( Redirection redir in list )
			{
				if (redir.Index == redirectionIndex)
					return redir;
			}

			return null;
		}
	}


	/// <summary>
	/// Strips wrapped xml tags (i.e. no xmldeclaration).
	/// </summary>
	public class XmlTextWriterFormattedNoDeclaration : System.Xml.XmlTextWriter{
		public XmlTextWriterFormattedNoDeclaration(System.IO.TextWriter writer) : base(writer){
			// Indented output puts each element on its own line.
			this.Formatting = System.Xml.Formatting.Indented;
		}
		/// <summary>
		/// The empty override drops the &lt;?xml ...?&gt; declaration that XmlSerializer would
		/// otherwise write first.
		/// </summary>
		public override void WriteStartDocument() {}
	}


}
