namespace Connectivity.Explorer.Product {
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Connectivity.Explorer.Product.Resources", typeof(Resources).Assembly);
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

        internal static string AllFoldersGroupText {
            get {
                return ResourceManager.GetString("AllFoldersGroupText");
            }
        }

        internal static string AllFoldersWorklistPanelText {
            get {
                return ResourceManager.GetString("AllFoldersWorklistPanelText");
            }
        }

        internal static string AllFoldersShortcutPanelText {
            get {
                return ResourceManager.GetString("AllFoldersShortcutPanelText");
            }
        }

        internal static string ChangeOrderGroupText {
            get {
                return ResourceManager.GetString("ChangeOrderGroupText");
            }
        }

        internal static string ChangeOrderWorklistPanelText {
            get {
                return ResourceManager.GetString("ChangeOrderWorklistPanelText");
            }
        }

        internal static string ChangeOrderShortcutPanelText {
            get {
                return ResourceManager.GetString("ChangeOrderShortcutPanelText");
            }
        }

        internal static string ItemMasterGroupText {
            get {
                return ResourceManager.GetString("ItemMasterGroupText");
            }
        }

        internal static string ItemMasterShortcutPanelText {
            get {
                return ResourceManager.GetString("ItemMasterShortcutPanelText");
            }
        }
    }
}
