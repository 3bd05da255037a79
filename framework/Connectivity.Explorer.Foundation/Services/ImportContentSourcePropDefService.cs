using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Foundation.Services
{
    /// <summary> Tells an import which content-source properties an entity can take values from. </summary>
    public interface IImportContentSourcePropDefProvider
    {
        ContentSourcePropertyDefinition[] GetContentSourcePropertyDefinitions(long entityMasterId);

        /// <summary> Those of the entity's reference designators. </summary>
        ContentSourcePropertyDefinition[] GetRefDesContentSourcePropertyDefinitions(long entityMasterId);
    }

    /// <summary> A provider reading the definitions from the vault through the given look-ups (a missing one finds none). </summary>
    public class VaultImportContentSourcePropDefProvider : IImportContentSourcePropDefProvider
    {
        public delegate ContentSourcePropertyDefinition[] Lookup(Connection connection, long entityMasterId);

        private readonly Lookup m_entityLookup;
        private readonly Lookup m_refDesLookup;

        public VaultImportContentSourcePropDefProvider(Lookup entityLookup, Lookup refDesLookup = null)
        {
            m_entityLookup = entityLookup;
            m_refDesLookup = refDesLookup;
        }

        public ContentSourcePropertyDefinition[] GetContentSourcePropertyDefinitions(long entityMasterId)
        {
            return Run(m_entityLookup, entityMasterId);
        }

        public ContentSourcePropertyDefinition[] GetRefDesContentSourcePropertyDefinitions(long entityMasterId)
        {
            return Run(m_refDesLookup, entityMasterId);
        }

        private static ContentSourcePropertyDefinition[] Run(Lookup lookup, long entityMasterId)
        {
            return lookup == null ? new ContentSourcePropertyDefinition[0] : lookup(ExplorerApp.Application.GetVdfConnection(), entityMasterId);
        }
    }

    /// <summary> The providers of each entity class, which the plug-ins register. </summary>
    public class ImportContentSourcePropDefService
    {
        private readonly Dictionary<string, List<IImportContentSourcePropDefProvider>> m_providers = new Dictionary<string, List<IImportContentSourcePropDefProvider>>();

        public void RegisterProviders(EntityClass entityClass, List<IImportContentSourcePropDefProvider> providers)
        {
            m_providers[entityClass.Id] = providers;
        }
    }
}
