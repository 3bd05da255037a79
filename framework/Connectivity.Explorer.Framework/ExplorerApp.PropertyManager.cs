using System;
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public abstract partial class ExplorerApp
    {
        private static readonly ExplorerPropertyManager s_propertyManager = new ExplorerPropertyManager();

        /// <summary> The property providers that plug-ins register, one per explorer object type. </summary>
        public static ExplorerPropertyManager PropertyManager
        {
            get { return s_propertyManager; }
        }
    }

    /// <summary> The registered property providers, found by the type (or its full name) of the objects they describe. </summary>
    public partial class ExplorerPropertyManager
    {
        private readonly Dictionary<string, PropertyProvider> m_providers = new Dictionary<string, PropertyProvider>();

        public void AddProvider(PropertyProvider provider)
        {
            m_providers[provider.ObjectType.FullName] = provider;
        }

        /// <summary> The registered provider of the type, or null when none is. </summary>
        public PropertyProvider GetProviderCache(string typeName)
        {
            PropertyProvider provider;
            return m_providers.TryGetValue(typeName, out provider) ? provider : null;
        }

        public PropertyProvider GetProviderCache(Type type)
        {
            return GetProviderCache(type.FullName);
        }

        /// <summary> Every registered provider. </summary>
        public IEnumerable<PropertyProvider> Providers
        {
            get { return m_providers.Values; }
        }
    }
}
