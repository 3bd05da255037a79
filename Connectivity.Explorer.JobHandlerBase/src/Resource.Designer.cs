namespace Connectivity.Explorer.JobHandlerBase {

    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Connectivity.Explorer.JobHandlerBase.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string for the comment of created files.
        /// </summary>
        public static string CreateFileComment {
            get {
                return ResourceManager.GetString("CreateFileComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cannot downloaded as it checked out.
        /// </summary>
        public static string ErrVaultCadFileIsCheckedOut {
            get {
                return ResourceManager.GetString("ErrVaultCadFileIsCheckedOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to path does not exist in Vault.
        /// </summary>
        public static string ErrVaultPathDoesNotExist {
            get {
                return ResourceManager.GetString("ErrVaultPathDoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to attach output file to source.
        /// </summary>
        public static string FileAttachmentError {
            get {
                return ResourceManager.GetString("FileAttachmentError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to add output file to Vault.
        /// </summary>
        public static string FilePublicationError {
            get {
                return ResourceManager.GetString("FilePublicationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activation Version action cannot be performed on a historical version of a non released file.
        /// </summary>
        public static string HistoricalNonReleasedVersionError {
            get {
                return ResourceManager.GetString("HistoricalNonReleasedVersionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action cannot be performed on a historical version of a file.
        /// </summary>
        public static string HistoricalVersionError {
            get {
                return ResourceManager.GetString("HistoricalVersionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is an invalid job.  It has an invalid version id.
        /// </summary>
        public static string InvalidFileVersionId {
            get {
                return ResourceManager.GetString("InvalidFileVersionId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Project File defined on desired server.
        /// </summary>
        public static string NoProjectFile {
            get {
                return ResourceManager.GetString("NoProjectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not an Inventor file.
        /// </summary>
        public static string NotInventorFile {
            get {
                return ResourceManager.GetString("NotInventorFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Life Cycle State Machine is not defined on the desired Vault Server.
        /// </summary>
        public static string StateNotDefinedError {
            get {
                return ResourceManager.GetString("StateNotDefinedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update File Properties.
        /// </summary>
        public static string SyncPropertiesComment {
            get {
                return ResourceManager.GetString("SyncPropertiesComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize File Revision Number.
        /// </summary>
        public static string SyncRevisionComment {
            get {
                return ResourceManager.GetString("SyncRevisionComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to synchronize the file revision number.
        /// </summary>
        public static string SyncRevisionError {
            get {
                return ResourceManager.GetString("SyncRevisionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to synchronize with source file.
        /// </summary>
        public static string SyncStateError {
            get {
                return ResourceManager.GetString("SyncStateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DXF export is not supported for folded SM parts or flat-pattern view of assemblies exclusively. Either SM or flat pattern view of assembly DXF has to be excluded from the DXF export settings.
        /// </summary>
        public static string UnsupportedDXFPart {
            get {
                return ResourceManager.GetString("UnsupportedDXFPart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to compare with downloaded version..
        /// </summary>
        public static string UpdateFileComment {
            get {
                return ResourceManager.GetString("UpdateFileComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to update File properties values.
        /// </summary>
        public static string UpdateFilePropertiesError {
            get {
                return ResourceManager.GetString("UpdateFilePropertiesError", resourceCulture);
            }
        }
    }
}
