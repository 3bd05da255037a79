/*
 * Holds one portal's settings (name, vault folder, drive location, flags and a list of mapping
 * definitions) in a form XmlSerializer can handle: a public parameterless constructor, with
 * XmlIgnore on runtime-only members. The drive location is stored as a permanent id string and the
 * resolved Item is not serialized. After loading, SharedPathItem stays null and the path
 * properties show placeholder text until a caller sets it. Id has no setter, so XmlSerializer does
 * not write it, and a deserialized instance keeps the new Guid made by the parameterless
 * constructor. The copy constructor shares mapping objects, while MakeFullCopy copies every
 * mapping.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Connectivity.Explorer.ConnectedDrive;

namespace Connectivity.Explorer.Portal
{
    public class PortalDefinition
    {
        #region Fields

        private Guid m_id;
        private String m_name;
        private String m_vaultPath;
        private Int64 m_vaultFolderId;
        private String m_sharedPermanentId;
        /// <summary>
        /// Resolved drive item for SharedPathPermanentId; the two are set independently, and
        /// nothing here keeps them in step.
        /// </summary>
        private Item m_sharedPathItem;
        private String m_connectorName;
        private bool m_enabled;
        private bool m_manualOpsEnabled;
        private bool m_includeDesignDocs;
        private bool m_releaseBiased;
        private List<MappingDefinition> m_mappings = new List<MappingDefinition>();

        #endregion

        #region Properties

        public Guid Id
        {
            get { return m_id; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string VaultPath
        {
            get { return m_vaultPath; }
            set { m_vaultPath = value; }
        }

        public Int64 VaultFolderId
        {
            get { return m_vaultFolderId; }
            set { m_vaultFolderId = value; }
        }

        /// <summary>
        /// Falls back to the no-location resource text when no item is resolved, for example on a
        /// freshly loaded definition.
        /// </summary>
        public string SharedFullPath
        {
            get
            {
                if (m_sharedPathItem != null)
                {
                    return m_sharedPathItem.FullPath;
                }
                else
                {
                    return Resource.peNoDriveLocationAvailable;
                }
            }
        }

        public string SharedRelativePath
        {
            get
            {
                if (m_sharedPathItem != null)
                {
                    return m_sharedPathItem.RelativePath;
                }
                else
                {
                    return Resource.peNoDriveLocationAvailable;
                }
            }
        }

        public string SharedPathPermanentId
        {
            get { return m_sharedPermanentId; }
            set { m_sharedPermanentId = value; }
        }

        [XmlIgnore]
        public Item SharedPathItem
        {
            get { return m_sharedPathItem; }
            set { m_sharedPathItem = value; }
        }

        public string ConnectorName
        {
            get { return m_connectorName; }
            set { m_connectorName = value; }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        /// <summary>
        /// Display text for Enabled, taken from the affirmative or negative resource string.
        /// </summary>
        public string EnabledString
        {
            get
            {
                if (!m_enabled)
                {
                    return Resource.peNegativeString;
                }
                else
                {
                    return Resource.peAffirmativeString;
                }
            }
        }

        public bool ManualOpsEnabled
        {
            get { return m_manualOpsEnabled; }
            set { m_manualOpsEnabled = value; }
        }

        public bool IncludeDesignDocs
        {
            get { return m_includeDesignDocs; }
            set { m_includeDesignDocs = value; }
        }

        public bool ReleaseBiased
        {
            get { return m_releaseBiased; }
            set { m_releaseBiased = value; }
        }

        public List<MappingDefinition> Mappings
        {
            get { return m_mappings; }
            set { m_mappings = value; }
        }

        /// <summary>
        /// Set true only by GetCloakedDefinition, and not serialized.
        /// </summary>
        [XmlIgnore]
        public bool Cloaked { get; private set; }

        #endregion

        /// <summary>
        /// Builds a disabled, cloaked entry carrying just the folder id and name. Other fields keep
        /// the parameterless constructor's defaults, such as a new Id and ManualOpsEnabled true.
        /// </summary>
        public static PortalDefinition GetCloakedDefinition(long folderId, string portalName)
        {
            return new PortalDefinition { VaultFolderId = folderId, Name = portalName, Cloaked = true, Enabled = false };
        }

        #region Constructors

        public PortalDefinition()
        {
            m_id = Guid.NewGuid();
            m_enabled = true;
            m_manualOpsEnabled = true;
            m_includeDesignDocs = true;
            m_releaseBiased = false;
        }

        public PortalDefinition(PortalDefinition portal, bool generateNewId)
        {
            m_id = generateNewId ? Guid.NewGuid() : portal.Id;
            m_name = portal.Name;
            m_vaultPath = portal.VaultPath;
            m_vaultFolderId = portal.VaultFolderId;            
            m_sharedPermanentId = portal.SharedPathPermanentId;
            m_sharedPathItem = portal.SharedPathItem;
            m_enabled = portal.Enabled;
            m_manualOpsEnabled = portal.ManualOpsEnabled;
            m_includeDesignDocs = portal.IncludeDesignDocs;
            m_releaseBiased = portal.ReleaseBiased;
            m_connectorName = portal.ConnectorName;            
            // This is a new list holding the same MappingDefinition objects, so editing a mapping
            // through the copy also changes the source.
            m_mappings = new List<MappingDefinition>(portal.Mappings);
        }

        public PortalDefinition DeepClone()
        {
            return this.MakeFullCopy(false);
        }

        public PortalDefinition DeepCloneUniqueIds()
        {
            return this.MakeFullCopy(true);
        }

        /// <summary>
        /// Returns a copy whose mappings are all new objects, each made with the same makeNewIds
        /// flag as the portal itself.
        /// </summary>
        private PortalDefinition MakeFullCopy(bool makeNewIds)
        {
            PortalDefinition portalCopy = new PortalDefinition(this, makeNewIds);
            // Clears the copy's own list built by the constructor, not the source's, before
            // refilling it with mapping copies.
            portalCopy.Mappings.Clear();
            foreach (MappingDefinition mapping in this.Mappings)
            {
                portalCopy.Mappings.Add(new MappingDefinition(mapping, makeNewIds));
            }
            return portalCopy;
        }

        #endregion
    }
}
