namespace Connectivity.Explorer.JobHandlerDuplicateSearchExtractor {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Connectivity.Explorer.JobHandlerDuplicateSearchExtractor.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string FailResult {
            get {
                return ResourceManager.GetString("FailResult", resourceCulture);
            }
        }
        
        internal static string IndexJobDescription {
            get {
                return ResourceManager.GetString("IndexJobDescription", resourceCulture);
            }
        }
        
        internal static string InvalidFileVersionId {
            get {
                return ResourceManager.GetString("InvalidFileVersionId", resourceCulture);
            }
        }
        
        internal static string VersionMissMatch {
            get {
                return ResourceManager.GetString("VersionMissMatch", resourceCulture);
            }
        }
    }
}
