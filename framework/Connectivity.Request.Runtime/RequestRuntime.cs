using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Connectivity.Request.Runtime
{
    /// <summary>
    /// Loads the request libraries and keeps them for the handler lookups; starts and stops the
    /// <see cref="IRequestLibrary"/> entry points each library holds.
    /// </summary>
    public partial class RequestRuntime
    {
        private static readonly List<Assembly> s_libraries = new List<Assembly>();
        private static readonly List<IRequestLibrary> s_started = new List<IRequestLibrary>();

        /// <summary> The loaded request libraries. </summary>
        public static IList<Assembly> Libraries
        {
            get { return s_libraries.AsReadOnly(); }
        }

        /// <summary>
        /// Adds the libraries and starts each of their entry points; a library given twice is added once.
        /// </summary>
        public static void Start(params Assembly[] libraries)
        {
            foreach (Assembly library in libraries)
            {
                if (s_libraries.Contains(library))
                    continue;
                s_libraries.Add(library);
                foreach (Type type in GetTypes(library).Where(t => typeof(IRequestLibrary).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface))
                {
                    IRequestLibrary entry = (IRequestLibrary)Activator.CreateInstance(type, true);
                    entry.RequestRuntimeStart();
                    s_started.Add(entry);
                }
            }
        }

        /// <summary> Stops every started entry point and forgets the libraries. </summary>
        public static void Stop()
        {
            foreach (IRequestLibrary entry in s_started)
                entry.RequestRuntimeStop();
            s_started.Clear();
            s_libraries.Clear();
        }

        /// <summary> The types of a library that can be loaded. </summary>
        public static IEnumerable<Type> GetTypes(Assembly library)
        {
            try
            {
                return library.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }
    }
}
