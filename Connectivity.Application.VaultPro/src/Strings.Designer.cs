namespace Connectivity.Application.VaultPro {
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Strings {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Strings() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Connectivity.Application.VaultPro.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string ApplicationName {
            get {
                return ResourceManager.GetString("ApplicationName");
            }
        }

        internal static string Version {
            get {
                return ResourceManager.GetString("Version");
            }
        }
    }
}
