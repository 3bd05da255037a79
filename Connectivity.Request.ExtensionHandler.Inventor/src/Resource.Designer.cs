// The strings of the Inventor request handlers (Resource.resx beside it).
namespace Connectivity.Request.ExtensionHandler.Inventor {
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Connectivity.Request.ExtensionHandler.Inventor.Resource", typeof(Resource).Assembly);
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

        internal static string CannotCopyProjectFile {
            get {
                return ResourceManager.GetString("CannotCopyProjectFile", resourceCulture);
            }
        }

        internal static string CannotSetInvProjectFile {
            get {
                return ResourceManager.GetString("CannotSetInvProjectFile", resourceCulture);
            }
        }

        internal static string CopyCannotOpenFile {
            get {
                return ResourceManager.GetString("CopyCannotOpenFile", resourceCulture);
            }
        }

        internal static string CopyDesignDataLossWarning {
            get {
                return ResourceManager.GetString("CopyDesignDataLossWarning", resourceCulture);
            }
        }

        internal static string CopyFileNeedsToBeMigrated {
            get {
                return ResourceManager.GetString("CopyFileNeedsToBeMigrated", resourceCulture);
            }
        }

        internal static string DataLossQuestion {
            get {
                return ResourceManager.GetString("DataLossQuestion", resourceCulture);
            }
        }

        internal static string LibraryInWorkspace {
            get {
                return ResourceManager.GetString("LibraryInWorkspace", resourceCulture);
            }
        }

        internal static string NoProjectFile {
            get {
                return ResourceManager.GetString("NoProjectFile", resourceCulture);
            }
        }

        internal static string OpenHandlerFileOpenBehaviorLastRun {
            get {
                return ResourceManager.GetString("OpenHandlerFileOpenBehaviorLastRun", resourceCulture);
            }
        }

        internal static string ReferenceUpdated {
            get {
                return ResourceManager.GetString("ReferenceUpdated", resourceCulture);
            }
        }

        internal static string ToolTipCannotChangeIPJ {
            get {
                return ResourceManager.GetString("ToolTipCannotChangeIPJ", resourceCulture);
            }
        }

        internal static string ToolTipInventorIgnore {
            get {
                return ResourceManager.GetString("ToolTipInventorIgnore", resourceCulture);
            }
        }

        internal static string cannotMoveFactoryMember {
            get {
                return ResourceManager.GetString("cannotMoveFactoryMember", resourceCulture);
            }
        }

        internal static string cannotUpdateProjectFile {
            get {
                return ResourceManager.GetString("cannotUpdateProjectFile", resourceCulture);
            }
        }

        internal static string cantViewError {
            get {
                return ResourceManager.GetString("cantViewError", resourceCulture);
            }
        }

        internal static string copyFileLabel {
            get {
                return ResourceManager.GetString("copyFileLabel", resourceCulture);
            }
        }

        internal static string copyGetReferencesLabel {
            get {
                return ResourceManager.GetString("copyGetReferencesLabel", resourceCulture);
            }
        }

        internal static string copyUpdateReferenceFileLabel {
            get {
                return ResourceManager.GetString("copyUpdateReferenceFileLabel", resourceCulture);
            }
        }

        internal static string copyUpdateReferencesLabel {
            get {
                return ResourceManager.GetString("copyUpdateReferencesLabel", resourceCulture);
            }
        }

        internal static string editWarning1 {
            get {
                return ResourceManager.GetString("editWarning1", resourceCulture);
            }
        }

        internal static string editWarning2 {
            get {
                return ResourceManager.GetString("editWarning2", resourceCulture);
            }
        }

        internal static string moveFileIPartInDifferentFolderError {
            get {
                return ResourceManager.GetString("moveFileIPartInDifferentFolderError", resourceCulture);
            }
        }

        internal static string noDefaultProjectFile {
            get {
                return ResourceManager.GetString("noDefaultProjectFile", resourceCulture);
            }
        }

        internal static string openWarning {
            get {
                return ResourceManager.GetString("openWarning", resourceCulture);
            }
        }
    }
}
