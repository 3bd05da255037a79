using System.IO;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

namespace Connectivity.Services.Item
{
    public partial class ItemServices
    {
        /// <summary> The content-source properties mapped to item properties, for the content sources of the item's linked files. </summary>
        public ContentSourcePropertyDefinition[] GetContentSourcePropertyDefinitionsByMasterId(Connection connection, long masterId)
        {
            return MappedContentSourceProperties(connection, masterId, "ITEM");
        }

        /// <summary> The content-source properties mapped to reference designator properties, for the content sources of the item's linked files. </summary>
        public ContentSourcePropertyDefinition[] GetRefDesContentSourcePropertyDefinitionsByMasterId(Connection connection, long masterId)
        {
            return MappedContentSourceProperties(connection, masterId, "ITEMRDES");
        }

        /// <summary> A file's content source is the one named after its extension. </summary>
        private ContentSourcePropertyDefinition[] MappedContentSourceProperties(Connection connection, long masterId, string entityClassId)
        {
            ItemRevision tip = GetTipItemRevision(connection, masterId, true);
            if (tip == null)
                return new ContentSourcePropertyDefinition[0];
            string[] sources = GetItemFileLinks(connection, new[] { tip.IterationID })
                .Select(l => Path.GetExtension(l.FileName ?? string.Empty).TrimStart('.')).Distinct().ToArray();
            return connection.PropertyManager.GetPropertyDefinitions(entityClassId, null, PropertyDefinitionFilter.IncludeNonDisplayed).Values
                .SelectMany(d => sources.SelectMany(s => d.Mappings.GetContentSourcePropertyMappings(entityClassId, s)))
                .Select(m => m.ContentPropertyDefinition).Where(p => p != null).Distinct().ToArray();
        }
    }
}
