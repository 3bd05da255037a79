using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>The data-standard services, registered by the extension at start-up and found by type.</summary>
    public class ServiceLocator
    {
        private static readonly ServiceLocator s_instance = new ServiceLocator();
        private readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();

        public static ServiceLocator Instance
        {
            get { return s_instance; }
        }

        public void Register<T>(T service)
        {
            m_services[typeof(T)] = service;
        }

        /// <summary>The service registered as T; a class that is not registered is created on first use.</summary>
        public T Get<T>()
        {
            object service;
            if (!m_services.TryGetValue(typeof(T), out service))
            {
                if (typeof(T).IsInterface || typeof(T).IsAbstract)
                    throw new InvalidOperationException("No " + typeof(T).Name + " is registered.");
                m_services[typeof(T)] = service = Activator.CreateInstance(typeof(T));
            }
            return (T)service;
        }
    }
}
