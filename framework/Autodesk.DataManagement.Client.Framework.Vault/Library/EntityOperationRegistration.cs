using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces;

namespace Autodesk.DataManagement.Client.Framework.Vault.Library
{
    /// <summary> The entity operation providers, by entity class id; a provider added later for a class replaces the earlier one. </summary>
    public static class EntityOperationRegistration
    {
        private static readonly Dictionary<string, IEntityOperationProvider> s_providers = new Dictionary<string, IEntityOperationProvider>();

        public static void AddProvider(IEntityOperationProvider provider)
        {
            if (provider == null)
                return;
            lock (s_providers)
            {
                foreach (string entityClassId in provider.SupportedEntityClasses)
                    s_providers[entityClassId] = provider;
            }
        }

        /// <summary> The provider of the entity class, or null. </summary>
        public static IEntityOperationProvider GetProvider(string entityClassId)
        {
            lock (s_providers)
            {
                IEntityOperationProvider provider;
                return s_providers.TryGetValue(entityClassId, out provider) ? provider : null;
            }
        }
    }

    /// <summary> The property extension providers, by entity class id. </summary>
    public static class PropertyExtensionRegistration
    {
        private static readonly Dictionary<string, List<IPropertyExtensionProvider>> s_providers = new Dictionary<string, List<IPropertyExtensionProvider>>();

        public static void AddPropertyExtensionProvider(IPropertyExtensionProvider provider)
        {
            lock (s_providers)
            {
                foreach (string entityClassId in provider.SupportedEntityClasses)
                {
                    List<IPropertyExtensionProvider> providers;
                    if (!s_providers.TryGetValue(entityClassId, out providers))
                        s_providers.Add(entityClassId, providers = new List<IPropertyExtensionProvider>());
                    if (!providers.Contains(provider))
                        providers.Add(provider);
                }
            }
        }

        /// <summary> The providers of the entity class (none when no provider serves it). </summary>
        public static IEnumerable<IPropertyExtensionProvider> GetPropertyExtensionProviders(string entityClassId)
        {
            lock (s_providers)
            {
                List<IPropertyExtensionProvider> providers;
                return s_providers.TryGetValue(entityClassId, out providers) ? providers.ToArray() : new IPropertyExtensionProvider[0];
            }
        }
    }

    /// <summary> Ids of entities the server does not hold: the same class and key always give the same (negative) id. </summary>
    public static class EntityIDGenerator
    {
        private static readonly Dictionary<string, long> s_ids = new Dictionary<string, long>();

        public static long Generate(Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass entityClass, string key)
        {
            lock (s_ids)
            {
                string fullKey = entityClass.Id + "\n" + key;
                long id;
                if (!s_ids.TryGetValue(fullKey, out id))
                    s_ids.Add(fullKey, id = -(s_ids.Count + 1));
                return id;
            }
        }
    }
}
