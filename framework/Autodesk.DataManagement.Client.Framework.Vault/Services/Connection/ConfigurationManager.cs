using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.PropertyDefinitions;

namespace Autodesk.DataManagement.Client.Framework.Vault.Services.Connection
{
    /// <summary> The client-side configuration of a connection: entity classes the client knows that the server does not report. </summary>
    public class ConfigurationManager
    {
        private readonly Dictionary<string, EntityClassConfiguration> m_internalEntityClasses = new Dictionary<string, EntityClassConfiguration>();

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
