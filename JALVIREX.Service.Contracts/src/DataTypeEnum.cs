namespace JALVIREX.Service.Contracts {
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Parameter definition data type.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.autodesk.com/ws/2014/02/11/JALVIREX")]
    public enum DataTypeEnum {
        
        /// <summary>
        /// Bool
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Bool = 0,
        
        /// <summary>
        /// Numeric
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Numeric = 1,
        
        /// <summary>
        /// String (single line input)
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        String = 2,
        
        /// <summary>
        /// DateTime
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        DateTime = 3,
        
        /// <summary>
        /// Image.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Image = 4,
    }
}
