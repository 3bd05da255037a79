using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Internal.ExtensionHandlers
{
    /// <summary>
    /// Finds the extension handlers of the loaded request libraries by the
    /// <see cref="ExtensionHandlerAttribute"/> they carry, creates them and keeps each created
    /// handler under the id its caller gives, until the caller removes it. The handlers of a library
    /// whose <see cref="IExtensionHandlerGroup"/> says its application is absent are passed over.
    /// </summary>
    public class ExtenionHandlerUtil
    {
        private readonly RequestContext m_context;
        private readonly Dictionary<Guid, object> m_handlers = new Dictionary<Guid, object>();

        public ExtenionHandlerUtil(RequestContext rContext)
        {
            m_context = rContext;
        }

        /// <summary>
        /// Creates the handler of kind <typeparamref name="T"/> registered for the owner, or null when
        /// no loaded library holds one.
        /// </summary>
        public T CreateHandler<T>(FileOwner owner, Guid handlerId) where T : class
        {
            return Create<T>(HandlerTypes<T>().Where(h => h.Value.FileOwner == owner), handlerId);
        }

        /// <summary>
        /// Creates the handler of kind <typeparamref name="T"/> registered for the file extension
        /// (with or without the dot, any case), or null when there is none. A handler registered with
        /// no owner is a dispatcher to the owners' handlers and is taken first.
        /// </summary>
        public T CreateHandler<T>(string extension, Guid handlerId) where T : class
        {
            string ext = extension.TrimStart('.');
            var candidates = HandlerTypes<T>()
                .Where(h => h.Value.Extensions.Any(e => string.Equals(e, ext, StringComparison.OrdinalIgnoreCase)))
                .OrderBy(h => h.Value.FileOwner == FileOwner.None ? 0 : 1);
            return Create<T>(candidates, handlerId);
        }

        public bool ContainsHandler(Guid handlerId)
        {
            return m_handlers.ContainsKey(handlerId);
        }

        /// <summary> Forgets the handler, disposing it when it holds resources. </summary>
        public void RemoveHandler(Guid handlerId)
        {
            object handler;
            if (m_handlers.TryGetValue(handlerId, out handler))
            {
                m_handlers.Remove(handlerId);
                IDisposable disposable = handler as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
        }

        private T Create<T>(IEnumerable<KeyValuePair<Type, ExtensionHandlerAttribute>> candidates, Guid handlerId) where T : class
        {
            foreach (var candidate in candidates)
            {
                T handler = (T)Activator.CreateInstance(candidate.Key, true);
                m_handlers[handlerId] = handler;
                return handler;
            }
            return null;
        }

        private static IEnumerable<KeyValuePair<Type, ExtensionHandlerAttribute>> HandlerTypes<T>()
        {
            foreach (Assembly library in RequestRuntime.Libraries)
            {
                List<IExtensionHandlerGroup> groups = RequestRuntime.GetTypes(library)
                    .Where(t => typeof(IExtensionHandlerGroup).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface)
                    .Select(t => (IExtensionHandlerGroup)Activator.CreateInstance(t, true)).ToList();
                foreach (Type type in RequestRuntime.GetTypes(library))
                {
                    if (type.IsAbstract || type.IsInterface || !typeof(T).IsAssignableFrom(type))
                        continue;
                    if (groups.Any(g => !g.IsGroupAvailable(type)))
                        continue;
                    ExtensionHandlerAttribute attribute = (ExtensionHandlerAttribute)type.GetCustomAttributes(typeof(ExtensionHandlerAttribute), false).FirstOrDefault();
                    if (attribute != null)
                        yield return new KeyValuePair<Type, ExtensionHandlerAttribute>(type, attribute);
                }
            }
        }
    }
}
