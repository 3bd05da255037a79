using System;
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Turns a location string ("vaultfolderpath:$/A", "vaultfilepath:$/A/b.ipt", ...) into the
    /// explorer object it names, through the resolvers the plug-ins register for their kinds.
    /// </summary>
    public partial class LocationContext
    {
        private static readonly List<Func<string, IExplorerObject>> s_resolvers = new List<Func<string, IExplorerObject>>();

        public static void RegisterResolver(Func<string, IExplorerObject> resolver)
        {
            s_resolvers.Add(resolver);
        }

        /// <summary> The object the location names, or null. </summary>
        public static IExplorerObject Resolve(string location)
        {
            if (string.IsNullOrEmpty(location))
                return null;
            foreach (Func<string, IExplorerObject> resolver in s_resolvers)
            {
                IExplorerObject found = resolver(location);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
