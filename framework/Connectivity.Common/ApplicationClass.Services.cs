using System;
using System.Collections.Generic;

namespace Connectivity.Common
{
    public abstract partial class ApplicationClass
    {
        private readonly ApplicationServices m_services = new ApplicationServices();

        /// <summary> The services that plug-ins offer each other, by interface. </summary>
        public ApplicationServices Services
        {
            get { return m_services; }
        }
    }

    /// <summary> Service objects by the type they are registered under. </summary>
    public class ApplicationServices
    {
        private readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();
        private readonly Dictionary<Tuple<Type, object>, object> m_keyedServices = new Dictionary<Tuple<Type, object>, object>();

        public void Add<T>(T service)
        {
            m_services[typeof(T)] = service;
        }

        /// <summary> The service registered under T, or null. </summary>
        public T Get<T>() where T : class
        {
            object service;
            return m_services.TryGetValue(typeof(T), out service) ? (T)service : null;
        }

        /// <summary> Registers a service under T for one key (such as an entity class id). </summary>
        public void Add<T, TKey>(T service, TKey key)
        {
            m_keyedServices[Tuple.Create(typeof(T), (object)key)] = service;
        }

        /// <summary> The service registered under T for the key, or null. </summary>
        public T Get<T, TKey>(TKey key) where T : class
        {
            object service;
            return m_keyedServices.TryGetValue(Tuple.Create(typeof(T), (object)key), out service) ? (T)service : null;
        }
    }
}
