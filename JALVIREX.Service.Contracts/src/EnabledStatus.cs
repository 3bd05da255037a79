namespace JALVIREX.Service.Contracts {
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Parameter definition enabled status.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.autodesk.com/ws/2014/02/11/JALVIREX")]
    public enum EnabledStatus {
        
        /// <summary>
        /// False
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        False = 0,
        
        /// <summary>
        /// True
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        True = 1,
        
        /// <summary>
        /// Never
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Never = 2,
    }
}
