/*
 * Describes one link between an alias, a local physical path and a vault path, tagged with a
 * MappingType. Read-only properties group the type into Inventor, AutoCAD and out-of-cone
 * mappings, and the UNC form of the physical path is worked out on each read rather than stored.
 * The hidden, nested and valid-library flags are plain settable values, and Clone produces a
 * separate Mapping with the same field values.
 */
using System;
using BulkUpload.Utils;

namespace BulkUpload.Model
{
    /// <summary>
    /// Links a local physical path to a vault path under an alias.
    /// </summary>
    public class Mapping : ICloneable
    {
        #region MappingType

        public enum MappingType
        {
            Workspace,
            Workgroup,
            Library,
            ContentCenter,
            WorkFolder,
            MappedSharedServer,
            OutOfInventorCone,
            OutOfAcadCone,
            /// <summary>
            /// Undefined falls into no group, so IsInventorMapping, IsAcadMapping and
            /// IsOutOfConeMapping all return false for it.
            /// </summary>
            Undefined,
        }

        #endregion

        /// <summary>
        /// The three-argument constructor leaves this at its default, which is Workspace, the
        /// enum's first member, and not Undefined. Such a mapping therefore reports
        /// IsInventorMapping as true.
        /// </summary>
        private MappingType m_type;

        private string m_physicalPath = string.Empty;

        private string m_newPhysicalPath = string.Empty;

        private string m_vaultPath = string.Empty;

        private string m_alias = string.Empty;

        private bool m_nestedMapping;

        private string m_relativeMapping = string.Empty;

        private bool m_isHiddenMapping;

        /// <summary>
        /// Starts true, so a mapping is treated as a valid library until something sets it to
        /// false.
        /// </summary>
        private bool m_isValidLib = true;

        public bool IsHiddenMapping
        {
            get { return m_isHiddenMapping; }
            set { m_isHiddenMapping = value; }
        }

        public bool NestedMapping
        {
            get { return m_nestedMapping; }
            set { m_nestedMapping = value; }
        }

        public string RelativeMapping
        {
            get { return m_relativeMapping; }
            set { m_relativeMapping = value; }
        }

        public MappingType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public string UNCPath
        {
            get
            {
                // Computed from PhysicalPath on every read, so it tracks changes to that path.
                return NormalizedPath.GetNormalizedUNCPath(m_physicalPath);
            }
        }

        public string Alias
        {
            get { return m_alias; }
            set { m_alias = value; }
        }

        public string PhysicalPath
        {
            get { return m_physicalPath; }
            set { m_physicalPath = value; }
        }

        public string NewPhysicalPath
        {
            get { return m_newPhysicalPath; }
            set { m_newPhysicalPath = value; }
        }

        public string VaultPath
        {
            get { return m_vaultPath; }
            set { m_vaultPath = value; }
        }

        /// <summary>
        /// For Workgroup or  ContentCenter Mapping, to indicate whether it's valid
        /// </summary>
        public bool IsValidLib
        {
            get { return m_isValidLib; }
            set { m_isValidLib = value; }
        }

        /// <summary>
        /// Out-of-cone Inventor mappings count as Inventor mappings; WorkFolder is neither Inventor
        /// nor AutoCAD.
        /// </summary>
        public bool IsInventorMapping
        {
            get
            {
                return (MappingType.Workspace == m_type
                    || MappingType.Library == m_type
                    || MappingType.ContentCenter == m_type
                    || MappingType.Workgroup == m_type
                    || MappingType.OutOfInventorCone == m_type);
            }
        }

        public bool IsAcadMapping
        {
            get
            {
                // No type belongs to both this group and the Inventor group, so at most one of
                // IsInventorMapping and IsAcadMapping is true.
                return (MappingType.MappedSharedServer == m_type
                    || MappingType.OutOfAcadCone == m_type);
            }
        }

        public bool IsOutOfConeMapping
        {
            // Both out-of-cone types also satisfy IsInventorMapping or IsAcadMapping, so code that
            // tells in-cone from out-of-cone mappings must test this property as well.
            get { return (MappingType.OutOfInventorCone == m_type || MappingType.OutOfAcadCone == m_type); }
        }

        #region Constructor

        public Mapping(String alias, String physicalPath, String vaultPath)
        {
            // Arguments are stored as given, so passing null replaces the empty-string field
            // defaults with null.
            m_alias = alias;
            m_physicalPath = physicalPath;
            m_vaultPath = vaultPath;
        }

        public Mapping(String alias, String physicalPath, String vaultPath, MappingType type)
            : this(alias, physicalPath, vaultPath)
        {
            m_type = type;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Every field is copied; a new field must be added here or clones will silently lose it.
        /// </summary>
        public object Clone()
        {
            // The type goes through the four-argument constructor and the other five fields
            // through setters, which here only assign, so the clone starts equal to this mapping.
            return new Mapping(m_alias, m_physicalPath, m_vaultPath, m_type)
                {
                    IsHiddenMapping = m_isHiddenMapping,
                    IsValidLib = m_isValidLib,
                    NestedMapping = m_nestedMapping,
                    NewPhysicalPath = m_newPhysicalPath,
                    RelativeMapping = m_relativeMapping
                };
        }

        #endregion
    }
}
