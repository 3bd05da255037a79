/*
 * Keeps a most-recently-used list of up to 10 transmittal template locations. The list is loaded
 * once through XmlPersister from a file in the personal Objects preference folder and cached in a
 * static field. AddTemplatePath moves a path that is already in the list to the front instead of
 * adding it twice, and trims the list from the end. TemplatePath compares entries by type and by
 * path, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Connectivity.Common;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.DocumentPS
{
    public class FrequentlyUsedTemplatePathes
    {
        #region Statics
        static private FrequentlyUsedTemplatePathes m_instance;
        public const int MaxEntries = 10;
        #endregion

        #region Attributes
        private List<TemplatePath> m_pathes = new List<TemplatePath>();
        #endregion

        #region Constructs
        public FrequentlyUsedTemplatePathes()
        {
        }
        #endregion

        #region Methods
        public static FrequentlyUsedTemplatePathes Instance
        {
            get
            {
                // The first access creates the Objects folder if needed and loads the file; later
                // calls return the same cached instance.
                if (m_instance == null)
                {
                    // Get the logical preferences folder
                    string filepath = ExplorerApp.Application.GetPreferenceLocation(EPreferenceLocationType.PERSONAL);
                    filepath += @"\Objects";

                    if (!Directory.Exists(filepath))
                    {
                        Directory.CreateDirectory(filepath);
                    }

                    filepath = filepath + @"\FrequentlyUsedTemplatePathes.xml";

                    // Get the physical location
                    m_instance = XmlPersister.Acquire(typeof(FrequentlyUsedTemplatePathes), filepath) as
                        FrequentlyUsedTemplatePathes;
                }

                return m_instance;
            }
        }

        public void AddTemplatePath(TemplatePath path)
        {
            // A null path is ignored.
            if (path == null)
            {
                return;
            }

            // Make sure we don't add the same path to the beginning of the list multiple times
            if (m_pathes != null)
            {
                // IndexOf and Remove use TemplatePath.Equals, so a path that differs only in
                // letter case is replaced by the new entry.
                if (m_pathes.IndexOf(path) != -1)
                {
                    m_pathes.Remove(path);
                }

                m_pathes.Insert(0, path);

                // Only one entry can be over the limit after a single insert, so removing the
                // last, oldest entry is enough.
                if (m_pathes.Count > MaxEntries)
                {
                    m_pathes.RemoveAt(m_pathes.Count - 1);
                }
            }
        }
        #endregion

        #region Props

        [XmlArray, XmlArrayItem("Pathes", typeof(TemplatePath))]
        public List<TemplatePath> Pathes
        {
            get { return m_pathes; }
            set
            {
                m_pathes = value;

                // Keeps the first 10 entries of the list it is given and drops the rest.
                if (m_pathes != null && m_pathes.Count > MaxEntries)
                    m_pathes.RemoveRange(MaxEntries, m_pathes.Count - MaxEntries);

            }
        }
        #endregion Props
    }

    /// <summary>
    /// TemplatePath is used in the past selections of transmittal report templates.
    /// </summary>
    public class TemplatePath
    {
        [XmlAttribute("PathType")]
        public TemplatePathType PathType { get; set; }
        [XmlAttribute("Path")]
        public string Path { get; set; }
        public TemplatePath()
        { }

        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }
            TemplatePath other = (TemplatePath)obj;
            // Entries are equal when their types match and their paths match ignoring case. For
            // example, C:\T.rdl and c:\t.rdl of the same type are equal.
            return ((other.PathType == this.PathType) && (string.Compare(other.Path, this.Path, true) == 0));
        }

        public override int GetHashCode()
        {
            return Path.GetHashCode();
        }
    }
}
