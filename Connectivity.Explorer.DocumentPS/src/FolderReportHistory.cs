/*
 * Keeps the most recent folder report selections in an XML file under the personal preference
 * folder's History subfolder. Instance reads through XmlPersister on every access; the result is
 * not cached in this class. AddReportToTop moves an item that already exists to the front, or
 * inserts a new one and raises ReportAdded. FolderReportItem holds one report's name, template
 * location and include options. It compares items by those settings and builds a display label
 * from them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Action = System.Action;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.DocumentPS
{
    [XmlRoot("FolderReportHistory", Namespace = "http://schemas.autodesk.com/msd/plm/FolderReportHistory/2010-05-06")]
    public class FolderReportHistory
    {
        #region FolderReportHistory objtypes.
        /// <summary>
        /// The 20-entry cap is applied only in the Reports setter; AddReportToTop does not trim the
        /// list.
        /// </summary>
        public const int MaxEntries = 20;
        #endregion FolderReportHistory statements

        #region Event
        /// <summary>
        /// Raised only when an item not already in the list is inserted; moving an existing item to
        /// the top does not raise it.
        /// </summary>
        public event EventHandler ReportAdded;
        #endregion

        #region Constructs
        public FolderReportHistory()
        {
        }
        #endregion

        #region Methods
        public static FolderReportHistory Instance
        {
            get
            {
                string filepath = GetPreferenceLocation();
                // Each get builds the file path again, which also creates the History folder if
                // needed, and asks XmlPersister for the object.
                return XmlPersister.Acquire(typeof(FolderReportHistory), filepath) as FolderReportHistory;
            }
        }
        #endregion

        #region Attributes
        private List<FolderReportItem> m_reports = new List<FolderReportItem>();
        #endregion Attributes

        #region Props

        [XmlArray, XmlArrayItem("Reports", typeof(FolderReportItem))]
        public List<FolderReportItem> Reports
        {
            get
            {
                return m_reports;
            }
            set
            {
                // Keeps the first 20 entries of the list it is given and drops the rest.
                m_reports = value;
                if (m_reports != null && m_reports.Count > MaxEntries)
                    m_reports.RemoveRange(MaxEntries, m_reports.Count - MaxEntries);
            }
        }
        #endregion

        #region Methods:Private

        public void AddReportToTop(FolderReportItem item)
        {
            // Contains uses FolderReportItem.Equals, so an item with the same name, template and
            // options counts as already present, even if it is a different object.
            if (m_reports.Contains(item))
            {
                m_reports.Remove(item);
                m_reports.Insert(0, item);
            }
            else
            {
                m_reports.Insert(0, item);
                if (ReportAdded != null)
                    ReportAdded(this, EventArgs.Empty);
            }
        }

        // Get the location that the preference file should be stored in
        private static string GetPreferenceLocation()
        {
            // The history file is always <personal preferences>\History\FolderReportHistory.xml;
            // the folder is created on first use.
            string dirPath = ExplorerApp.Application.GetPreferenceLocation(EPreferenceLocationType.PERSONAL);
            dirPath += @"\History";

            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            return dirPath + @"\FolderReportHistory.xml";
        }
        #endregion
    }

    //Intentionally NOT a subclass of ExtendedEntity, as we want a flat list
    public class FolderReportItem
    {
        public FolderReportItem()
        {
            // IsLabelOnly is not serialized, so it starts as false on every load.
            IsLabelOnly = false;
        }

        [XmlAttribute("ReportName")]
        public string ReportName { get; set; }

        [XmlIgnore]
        public bool IsLabelOnly { get; set; }

        [XmlAttribute("TemplateLocation")]
        public string LogicalTemplateLocation { get; set; }

        /// <summary>
        /// Not serialized; only the logical template location is written to the file.
        /// </summary>
        [XmlIgnore]
        public string PhysicalTemplateLocation { get; set; }

        [XmlAttribute("IncludeSubfolders")]
        public bool IncludeSubfolders { get; set; }

        [XmlAttribute("IncludeDependents")]
        public bool IncludeDependents { get; set; }

        [XmlAttribute("IncludeLinks")]
        public bool IncludeLinks { get; set; }

        [XmlAttribute("LinkTypes")]
        public string LinkTypes { get; set; }

        [XmlIgnore]
        public List<EntityClass> LinkTypeEntityClasses
        {
            get
            {
                // Splits LinkTypes on commas and trims each part. For example, "A, B" gives the
                // lookups "A" and "B". Names the configuration manager does not know are skipped,
                // and an empty or null string gives an empty list.
                List<EntityClass> linkTypes = new List<EntityClass>();
                if (!string.IsNullOrEmpty(LinkTypes))
                {
                    string[] typesSplit = LinkTypes.Split(new char[] { ',' });
                    foreach (string typeString in typesSplit)
                    {
                        EntityClass entityClass = ConnectionManager.Instance.Connection.ConfigurationManager.GetEntityClass(typeString.Trim());
                        if (entityClass != null)
                        {
                            linkTypes.Add(entityClass);
                        }
                    }
                }
                return linkTypes;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }
            FolderReportItem other = (FolderReportItem)obj;
            // Compares the name, template and all include flags. This calls Equals on the string
            // properties, so it throws if ReportName or LogicalTemplateLocation is null
            // on this item.
            return
                ReportName.Equals(other.ReportName) &&
                LogicalTemplateLocation.Equals(other.LogicalTemplateLocation) &&
                IncludeDependents == other.IncludeDependents &&
                IncludeSubfolders == other.IncludeSubfolders &&
                IncludeLinks == other.IncludeLinks &&
                string.Equals(LinkTypes, other.LinkTypes);
        }

        /// <summary>
        /// The hash uses only the template location, so items that are Equal share a hash. Items
        /// without a location use the default object hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (LogicalTemplateLocation == null)
            {
                return base.GetHashCode();
            }
            return LogicalTemplateLocation.GetHashCode();
        }

        public override string ToString()
        {
            string retVal;

            // Builds labels in a fixed order: subfolders, dependents, then links with their class
            // names. For example: Name (Children; Dependents; Links: X, Y).
            List<string> labels = new List<string>();
            if (IncludeSubfolders)
                labels.Add(Resource.FolderReportsIncludeChildrenLabel);
            if (IncludeDependents)
                labels.Add(Resource.FolderReportsIncludeDependentsLabel);
            if (IncludeLinks)
            {
                List<string> linkTypes = new List<string>();
                foreach (EntityClass entityClass in LinkTypeEntityClasses)
                {
                    linkTypes.Add(entityClass.DisplayName);
                }
                labels.Add(string.Format("{0}: {1}", Resource.FolderReportsIncludeLinksLabel, string.Join(", ", linkTypes.ToArray())));
            }

            if (labels.Count > 0)
            {
                retVal = string.Format("{0} ({1})", ReportName, string.Join("; ", labels.ToArray()));
            }
            else
            {
                // With no include options set, the label is just the report name.
                retVal = ReportName;
            }

            return retVal;
        }
    }
}
