// The property service proxy's data types that the part uses and does not hold, in the proxy's
// style: only the members that are used.
namespace Connectivity.Proxies.Document.PropertyServiceProxy
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public partial class PropDefInfo
    {
        /// <summary>
        /// A property definition together with its content-source configurations, constraints and
        /// list values.
        /// </summary>
        public PropDef PropDef { get; set; }
        public EntClassCtntSrcPropCfg[] EntClassCtntSrcPropCfgArray { get; set; }
        public PropConstr[] PropConstrArray { get; set; }
        /// <summary>
        /// The list values are typed as object, so callers cast each item themselves.
        /// </summary>
        public object[] ListValArray { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public partial class AssocPropDefInfo
    {
        /// <summary>
        /// Carries the same definition and list values as PropDefInfo, but without the
        /// configuration and constraint arrays.
        /// </summary>
        public PropDef PropDef { get; set; }
        public object[] ListValArray { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public partial class PropDef
    {
        public long Id { get; set; }
        public string SysName { get; set; }
        public string DispName { get; set; }
        /// <summary>
        /// Typ gives the DataType of the definition's values. If it was never set, it reads as
        /// String, because String is 0.
        /// </summary>
        public DataType Typ { get; set; }
        public bool IsSys { get; set; }
        public bool IsAct { get; set; }
        public int UsageCount { get; set; }
        /// <summary>
        /// Each entry names one entity class by its string EntClassId.
        /// </summary>
        public EntClassAssoc[] EntClassAssocArray { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public partial class EntClassAssoc
    {
        public string EntClassId { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public partial class PropInst
    {
        /// <summary>
        /// One value of definition PropDefId on entity EntityId.
        /// </summary>
        public long EntityId { get; set; }
        public long PropDefId { get; set; }
        /// <summary>
        /// Val is typed as object. ValTyp records which DataType it holds, so callers check ValTyp
        /// before casting.
        /// </summary>
        public object Val { get; set; }
        public DataType ValTyp { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public partial class EntClassCtntSrcPropCfg
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public partial class PropConstr
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public partial class PropCompFail
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public partial class PropRestric
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public partial class TripleSysNamePair
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public partial class SecurityHeader : System.Web.Services.Protocols.SoapHeader
    {
        /// <summary>
        /// PropertyService.UpdateSecurityHeaderValue copies the user id and ticket from its
        /// security context into these two members. It writes into the existing
        /// SecurityHeaderValue, so a header object must be assigned before ReSignIn is called.
        /// </summary>
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }

    /// <summary>
    /// XmlSerializer writes these enum values by name. The numbers only matter when a value is cast
    /// to or from int.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public enum DataType
    {
        String = 0,
        Numeric = 1,
        Bool = 2,
        DateTime = 3,
        Image = 4,
    }

    /// <summary>
    /// None is 3, not 0, so a MappingDirection field that was never set reads as Read.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://AutodeskDM/Services/Property/1/25/2010/")]
    public enum MappingDirection
    {
        Read = 0,
        Write = 1,
        ReadAndWrite = 2,
        None = 3,
    }

}
