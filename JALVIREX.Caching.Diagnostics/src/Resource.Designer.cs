//------------------------------------------------------------------------------
// Strongly-typed access to the cache diagnostics' localized strings (Resource.resx).
//------------------------------------------------------------------------------

namespace JALVIREX.Caching.Diagnostics {
    using System;
    
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JALVIREX.Caching.Diagnostics.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No cache instance found for {0}..
        /// </summary>
        internal static string InstanceNotFound {
            get {
                return ResourceManager.GetString("InstanceNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The cache name is not valid..
        /// </summary>
        internal static string InvalidCacheName {
            get {
                return ResourceManager.GetString("InvalidCacheName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The listener cannot be null..
        /// </summary>
        internal static string ListenerCannotBeNull {
            get {
                return ResourceManager.GetString("ListenerCannotBeNull", resourceCulture);
            }
        }
    }
}
