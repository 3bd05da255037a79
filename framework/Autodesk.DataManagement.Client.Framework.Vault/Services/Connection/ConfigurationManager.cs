using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.PropertyDefinitions;

namespace Autodesk.DataManagement.Client.Framework.Vault.Services.Connection
{
    /// <summary> The client-side configuration of a connection: entity classes the client knows that the server does not report. </summary>
    public class ConfigurationManager
    {
        private readonly Dictionary<string, EntityClassConfiguration> m_internalEntityClasses = new Dictionary<string, EntityClassConfiguration>();

        private static readonly Currency.Entities.EntityClass[] s_serverEntityClasses =
        {
            new Currency.Entities.EntityClass("FILE", "FILE", "File", true, true, true, true, true, true, true, true, false, true),
            new Currency.Entities.EntityClass("FLDR", "FLDR", "Folder", true, true, true, true, true, false, true, true, false, true),
            new Currency.Entities.EntityClass("ITEM", "ITEM", "Item", true, true, true, true, true, true, true, true, false, true),
            new Currency.Entities.EntityClass("CO", "CO", "Change Order", true, true, true, true, true, false, true, true, false, true),
            new Currency.Entities.EntityClass("CUSTENT", "CUSTENT", "Custom Object", true, true, true, true, true, false, true, true, true, true),
            // Bill-of-materials rows and reference designators of items carry properties only.
            new Currency.Entities.EntityClass("BOM_ROW", "BOM_ROW", "Bill of Materials Row", true, false, false, false, true, false, false, false, false, false),
            new Currency.Entities.EntityClass("ITEMRDES", "ITEMRDES", "Reference Designator", true, false, false, false, true, false, false, false, false, false),
        };

        /// <summary> The entity classes of the server's entities. </summary>
        public IEnumerable<Currency.Entities.EntityClass> GetEntityClasses()
        {
            return s_serverEntityClasses;
        }

        /// <summary> The entity class of an id; null for an unknown id. </summary>
        public Currency.Entities.EntityClass GetEntityClass(string entityClassId)
        {
            foreach (Currency.Entities.EntityClass entityClass in s_serverEntityClasses)
                if (entityClass.Id == entityClassId)
                    return entityClass;
            return null;
        }

        /// <summary> The internal entity classes, by id. </summary>
        public IDictionary<string, EntityClassConfiguration> InternalEntityClasses
        {
            get { return m_internalEntityClasses; }
        }

        /// <summary> Adds a client-side entity class; a class already added keeps its first configuration. </summary>
        public void AddInternalEntityClass(string id, string displayName, bool supportsProperties, bool supportsLinks, bool supportsLifecycle,
            bool supportsCategories, bool supportsUserDefinedProperties, bool supportsRevisions, bool supportsSecurity, bool supportsBehaviors, bool supportsCustomEntities)
        {
            if (m_internalEntityClasses.ContainsKey(id))
                return;
            m_internalEntityClasses.Add(id, new EntityClassConfiguration(id, displayName, new[]
            {
                supportsProperties, supportsLinks, supportsLifecycle, supportsCategories, supportsUserDefinedProperties,
                supportsRevisions, supportsSecurity, supportsBehaviors, supportsCustomEntities,
            }));
        }
    }
}
