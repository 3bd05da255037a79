namespace DynamoServiceHost {
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resource() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DynamoServiceHost.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The central model's project information is checked out by another user..
        /// </summary>
        internal static string E_CENTRALOWNEDBYOTHERUSER {
            get { return ResourceManager.GetString("E_CENTRALOWNEDBYOTHERUSER"); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The model file could not be found..
        /// </summary>
        internal static string E_ERRORDURINGUPDATEVIEW {
            get { return ResourceManager.GetString("E_ERRORDURINGUPDATEVIEW"); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file is not a valid model file..
        /// </summary>
        internal static string E_INVAILDFILE {
            get { return ResourceManager.GetString("E_INVAILDFILE"); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The local model is not current with central..
        /// </summary>
        internal static string E_NOTCURRENTWITHCENTRAL {
            get { return ResourceManager.GetString("E_NOTCURRENTWITHCENTRAL"); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The model has no printable views to export..
        /// </summary>
        internal static string E_NOVIEWS {
            get { return ResourceManager.GetString("E_NOVIEWS"); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronizing with central failed..
        /// </summary>
        internal static string E_SYNCHWITHCENTRALERROR {
            get { return ResourceManager.GetString("E_SYNCHWITHCENTRALERROR"); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The links of {0} could not be updated because a linked model is open..
        /// </summary>
        internal static string ResolveFailed_ChildOpened {
            get { return ResourceManager.GetString("ResolveFailed_ChildOpened"); }
        }
    }
}
