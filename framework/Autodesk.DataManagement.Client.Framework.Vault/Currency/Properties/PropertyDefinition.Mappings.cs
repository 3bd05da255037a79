using System.Collections.Generic;
using System.Linq;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    public partial class PropertyDefinition
    {
        private PropertyDefinitionMappings m_mappings;

        /// <summary> How the property maps to the properties of content sources (file formats). </summary>
        public PropertyDefinitionMappings Mappings
        {
            get { return m_mappings ?? (m_mappings = new PropertyDefinitionMappings()); }
        }
    }

    /// <summary>
    /// The content-source mappings of one property definition. The property manager reads none of the
    /// server's (those come with its definition infos), so a definition read through it starts with none.
    /// </summary>
    public class PropertyDefinitionMappings
    {
        private readonly List<ContentSourcePropertyMapping> m_mappings = new List<ContentSourcePropertyMapping>();

        /// <summary> The mappings of the entity class (e.g. "ITEM") to the content source's properties (e.g. "Inventor"). </summary>
        public ContentSourcePropertyMapping[] GetContentSourcePropertyMappings(string entityClassId, string contentSourceSystemName)
        {
            return m_mappings.Where(m => m.EntityClassId == entityClassId && m.ContentSourceSystemName == contentSourceSystemName).ToArray();
        }
    }

    /// <summary> One mapping of a property to a content source's property. </summary>
    public class ContentSourcePropertyMapping
    {
        public string EntityClassId { get; set; }
        public string ContentSourceSystemName { get; set; }
        public ContentSourcePropertyDefinition ContentPropertyDefinition { get; set; }
    }

    /// <summary> A property of a content source, named by its moniker. </summary>
    public class ContentSourcePropertyDefinition
    {
        public string Moniker { get; set; }
    }
}
