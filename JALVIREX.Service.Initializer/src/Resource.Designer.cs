//------------------------------------------------------------------------------
// Strongly-typed access to the service initializer's localized strings (Resource.resx); public,
// since the Windows service (part 138) reads them too.
//------------------------------------------------------------------------------

namespace JALVIREX.Service.Initializer {
    using System;
    
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JALVIREX.Service.Initializer.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file operation system is already initialized in this process..
        /// </summary>
        public static string AlreadyInitializedEx {
            get {
                return ResourceManager.GetString("AlreadyInitializedEx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file operation service is initializing..
        /// </summary>
        public static string JALVIREXWinServiceInit {
            get {
                return ResourceManager.GetString("JALVIREXWinServiceInit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file operation service is already started..
        /// </summary>
        public static string ServiceAlreadyStartedEx {
            get {
                return ResourceManager.GetString("ServiceAlreadyStartedEx", resourceCulture);
            }
        }
    }
}
