namespace JALVIREX.Service.Contracts {
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Names of the framework's caches.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.autodesk.com/ws/2014/02/11/JALVIREX")]
    public enum FrameworkCacheNames {
        
        /// <summary>
        /// All caches.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        /// <summary>
        /// Uses GetReferencesResult cache.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        GetReferencesResultCache = 1,
    }
}
