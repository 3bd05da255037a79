using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;
using EntityCategory = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory;
using VdfEntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.Foundation.Admin.Utils
{
    /// <summary>
    /// The editing side of a property definition: a new one (no definition yet) or an existing
    /// one; the configure dialog edits the name, data type and active state, and the derived models
    /// say which features the kind of definition supports and how it is saved.
    /// </summary>
    public partial class PropertyDefinitionViewModel
    {
        public enum Mode
        {
            New,
            Edit,
        }

        /// <summary> What the configure dialog offers for a kind of definition. </summary>
        public class Configuration
        {
            public class PropertyConfiguration
            {
                public bool ContentSourceMappingsRequired { get; set; } = true;
                public bool SupportsConstraints { get; set; } = true;
                public bool SupportsEquivalence { get; set; } = true;
                public bool SupportsInitialValue { get; set; } = true;
                public bool SupportsListOfValues { get; set; } = true;
            }

            public PropertyConfiguration PropertyConfig { get; } = new PropertyConfiguration();
        }

        protected Configuration m_featureConfiguration;
        private readonly List<string> m_entityClassIds = new List<string>();

        /// <summary> A model for a new definition: a text property with no name yet, active. </summary>
        public PropertyDefinitionViewModel()
        {
            EditMode = Mode.New;
            DisplayName = string.Empty;
            DataType = PropertyDefinition.EDataType.String;
            Active = true;
        }

        public Mode EditMode { get; private set; } = Mode.Edit;

        public string DisplayName
        {
            get { return m_displayName ?? (PropertyDefinition == null ? string.Empty : PropertyDefinition.DisplayName); }
            set { m_displayName = value; }
        }

        private string m_displayName;

        public PropertyDefinition.EDataType DataType
        {
            get { return m_dataType ?? (PropertyDefinition == null ? PropertyDefinition.EDataType.String : PropertyDefinition.DataType); }
            set { m_dataType = value; }
        }

        private PropertyDefinition.EDataType? m_dataType;

        public bool Active
        {
            get { return m_active ?? (PropertyDefinition == null || PropertyDefinition.Active); }
            set { m_active = value; }
        }

        private bool? m_active;

        /// <summary> Associates the definition with an entity class (an unknown class, null, is left out). </summary>
        protected void AddEntityClassAssociation(VdfEntityClass entityClass)
        {
            if (entityClass != null && !m_entityClassIds.Contains(entityClass.Id))
                m_entityClassIds.Add(entityClass.Id);
        }

        /// <summary> The entity classes (with their categories) the user may associate the definition with. </summary>
        public virtual Dictionary<VdfEntityClass, List<EntityCategory>> GetAvailableAssociations()
        {
            return new Dictionary<VdfEntityClass, List<EntityCategory>>();
        }

        /// <summary> Saves the edited definition; the kinds of definitions save in their own way. </summary>
        public virtual void SaveChanges()
        {
        }

        public virtual Configuration FeatureConfiguration
        {
            get { return m_featureConfiguration ?? (m_featureConfiguration = new Configuration()); }
        }

        public virtual bool CanMapPropertyDefinitionToEntityClass(VdfEntityClass eclass)
        {
            return true;
        }

        public virtual bool SupportCategoryConstraints
        {
            get { return true; }
        }

        public virtual bool SupportsBasicSearch
        {
            get { return true; }
        }

        public virtual bool ReindexRequired
        {
            get { return false; }
        }

        /// <summary> Whether the display name is taken by another definition than this one. </summary>
        protected virtual bool isDuplicatePropertyDefinitionDisplayName(PropertyDefinition propDef, string displayName)
        {
            return false;
        }

        /// <summary> Checks the edited name: not empty and not taken; the reason it is refused, or null. </summary>
        public string ValidateDisplayName()
        {
            if (string.IsNullOrEmpty(DisplayName) || DisplayName.Trim().Length == 0)
                return "Enter a name for the property.";
            if (isDuplicatePropertyDefinitionDisplayName(PropertyDefinition, DisplayName.Trim()))
                return "A property of that name exists.";
            return null;
        }

        /// <summary> The definition as edited: the existing one's id with the edited name, type, state and associations. </summary>
        protected PropertyDefinition GetInternalPropDef()
        {
            PropertyDefinition definition = PropertyDefinition == null
                ? new PropertyDefinition(0, null, DisplayName.Trim(), DisplayName.Trim(), DataType)
                : new PropertyDefinition(PropertyDefinition.Id, PropertyDefinition.ServerDefinition, PropertyDefinition.SystemName, DisplayName.Trim(), DataType);
            definition.Active = Active;
            IEnumerable<string> classIds = m_entityClassIds.Count > 0 || PropertyDefinition == null
                ? m_entityClassIds
                : PropertyDefinition.AssociatedEntityClasses.Select(a => a.EntityClass.Id);
            foreach (string classId in classIds)
                definition.AssociatedEntityClasses.Add(new EntityClassAssociation(new EntityClass(classId)));
            return definition;
        }
    }
}
