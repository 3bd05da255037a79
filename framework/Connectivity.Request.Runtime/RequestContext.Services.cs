using System;
using System.Collections.Generic;

namespace Connectivity.Request.Runtime
{
    public partial class RequestContext
    {
        private readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();

        /// <summary> Hands the requests run in this context a service of the caller's (e.g. who listens to changes). </summary>
        public void AddService<T>(T service) where T : class
        {
            m_services[typeof(T)] = service;
        }

        /// <summary> The service of that kind the caller handed in, or null. </summary>
        public T GetService<T>() where T : class
        {
            object service;
            return m_services.TryGetValue(typeof(T), out service) ? (T)service : null;
        }
    }
}
