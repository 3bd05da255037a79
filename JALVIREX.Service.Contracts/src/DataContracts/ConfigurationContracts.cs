/*
 * Gives the serializable shape of provider settings. ProviderConfig is the root: it holds the
 * provider's own settings, then one object each for the reference service and the property
 * service. These are built from small typed settings that pair either an Options set or a Minimum
 * and Maximum with ReadOnly, Default and Value. The types only carry data; nothing here checks
 * that Value lies within Options or the bounds, or enforces ReadOnly. The Cfg and Config types
 * with like names are distinct types with distinct contract names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JALVIREX.Service.Contracts
{
    /// <summary>
    /// An enabled-status setting.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class EnabledStatusCfg
    {
        /// <summary>
        /// The choices a console may offer; as an array it arrives null when the sender omits it,
        /// because the serializer does not run constructors or initializers.
        /// </summary>
        [DataMember]
        public EnabledStatus[] Options { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public EnabledStatus Default { get; set; }

        /// <summary>
        /// The current value, held apart from Default so the default stays available beside it.
        /// </summary>
        [DataMember]
        public EnabledStatus Value { get; set; }
    }

    /// <summary>
    /// A yes/no setting.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class BoolCfg
    {
        /// <summary>
        /// BoolConfig below has these same four members but is a different type.
        /// </summary>
        [DataMember]
        public bool[] Options { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public bool Default { get; set; }

        [DataMember]
        public bool Value { get; set; }
    }

    /// <summary>
    /// A bounded whole-number setting.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class IntegerCfg
    {
        /// <summary>
        /// Minimum and Maximum bound Default and Value only by agreement; an out-of-range value
        /// deserializes without error.
        /// </summary>
        [DataMember]
        public int Minimum { get; set; }

        [DataMember]
        public int Maximum { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public int Default { get; set; }

        [DataMember]
        public int Value { get; set; }
    }

    /// <summary>
    /// A list-of-text setting.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class StringsCfg
    {
        /// <summary>
        /// A List here, where StringsConfig uses arrays, so code moving values between the two must
        /// convert.
        /// </summary>
        [DataMember]
        public List<string> Default { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public List<string> Value { get; set; }
    }

    /// <summary>
    /// A yes/no setting of a provider.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class BoolConfig
    {
        /// <summary>
        /// Mirrors BoolCfg member for member; this is the form used inside ProviderConfig and the
        /// service settings.
        /// </summary>
        [DataMember]
        public bool[] Options { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public bool Default { get; set; }

        [DataMember]
        public bool Value { get; set; }
    }

    /// <summary>
    /// A list-of-text setting of a provider (extensions).
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class StringsConfig
    {
        /// <summary>
        /// Default and Value may each be null or empty after deserialization; the two states are
        /// not the same.
        /// </summary>
        [DataMember]
        public string[] Default { get; set; }

        [DataMember]
        public string[] Value { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// The enabled setting of a provider or one of its services.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class EnabledStatusConfig
    {
        /// <summary>
        /// Uses Status, where EnabledStatusCfg uses EnabledStatus, so the two enabled settings are
        /// not interchangeable.
        /// </summary>
        [DataMember]
        public Status[] Options { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public Status Default { get; set; }

        [DataMember]
        public Status Value { get; set; }
    }

    /// <summary>
    /// A bounded whole-number setting of a provider.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class IntegerConfig
    {
        /// <summary>
        /// ProviderConfig uses this type for Instances and UnloadAfterMinutesOfInactivity, and both
        /// service settings use it for Priority; the bounds travel with the value.
        /// </summary>
        [DataMember]
        public int Minimum { get; set; }

        [DataMember]
        public int Maximum { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public int Default { get; set; }

        [DataMember]
        public int Value { get; set; }
    }

    /// <summary>
    /// How a provider's instances share processes.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class ProcessesTypeConfig
    {
        /// <summary>
        /// The process-sharing choices offered, with the same Options, Default and Value layout as
        /// the other settings.
        /// </summary>
        [DataMember]
        public ProcessesType[] Options { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public ProcessesType Default { get; set; }

        [DataMember]
        public ProcessesType Value { get; set; }
    }

    /// <summary>
    /// A configured provider property.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class ProviderPropertyConfig
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Id is a byte array, so two settings with equal ids are still different objects; compare
        /// contents, not references.
        /// </summary>
        [DataMember]
        public byte[] Id { get; set; }

        [DataMember]
        public PropertyDataTypeConfig DataType { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public bool IsPublic { get; set; }

        [DataMember]
        public bool ResultIsGlobal { get; set; }

        /// <summary>
        /// Default and Value are text whatever DataType says; converting them is left to the code
        /// that reads them.
        /// </summary>
        [DataMember]
        public string Default { get; set; }

        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// ResultPropName and ResultPropDataType use shorter names than ResultPropertyName and
        /// ResultDataType on BaseProviderProperty, so code mapping between the two types must pair
        /// them by hand.
        /// </summary>
        [DataMember]
        public string ResultPropName { get; set; }

        [DataMember]
        public PropertyDataTypeConfig ResultPropDataType { get; set; }
    }

    /// <summary>
    /// The settings of a provider's reference service.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class FileReferencesConfig
    {
        /// <summary>
        /// Each service has its own Enabled setting beside the provider's Enabled in
        /// ProviderConfig.
        /// </summary>
        [DataMember]
        public EnabledStatusConfig Enabled { get; set; }

        [DataMember]
        public BoolConfig CacheEnabled { get; set; }

        [DataMember]
        public StringsConfig SupportedExtensions { get; set; }

        [DataMember]
        public StringsConfig UnsupportedExtensions { get; set; }

        /// <summary>
        /// Only the reference service has this third list; FilePropertiesConfig has supported and
        /// unsupported extensions only.
        /// </summary>
        [DataMember]
        public StringsConfig FilteredExtensions { get; set; }

        [DataMember]
        public IntegerConfig Priority { get; set; }

        [DataMember]
        public BoolConfig ThreadSafe { get; set; }

        /// <summary>
        /// Properties appear in ProviderConfig and in each service as separate arrays.
        /// </summary>
        [DataMember]
        public ProviderPropertyConfig[] Properties { get; set; }
    }

    /// <summary>
    /// Block-property settings of a property service.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class BlockPropertyConfig
    {
        /// <summary>
        /// Reached through FilePropertiesConfig.CustomConfig.BlockPropConfig; any link in that
        /// chain can be null after deserialization.
        /// </summary>
        [DataMember]
        public BoolConfig SupportBlockProperty { get; set; }

        [DataMember]
        public StringsConfig BlockFilterNames { get; set; }
    }

    /// <summary>
    /// Custom settings of a property service.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class FilePropertiesCustomConfig
    {
        [DataMember]
        public BlockPropertyConfig BlockPropConfig { get; set; }
    }

    /// <summary>
    /// The settings of a provider's property service.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class FilePropertiesConfig
    {
        [DataMember]
        public EnabledStatusConfig Enabled { get; set; }

        [DataMember]
        public BoolConfig CacheEnabled { get; set; }

        [DataMember]
        public BoolConfig ThreadSafe { get; set; }

        [DataMember]
        public StringsConfig SupportedExtensions { get; set; }

        [DataMember]
        public StringsConfig UnsupportedExtensions { get; set; }

        /// <summary>
        /// Wraps the block-property settings one level deeper than the other service settings.
        /// </summary>
        [DataMember]
        public FilePropertiesCustomConfig CustomConfig { get; set; }

        [DataMember]
        public IntegerConfig Priority { get; set; }

        [DataMember]
        public ProviderPropertyConfig[] Properties { get; set; }
    }

    /// <summary>
    /// The configuration of one provider.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class ProviderConfig
    {
        /// <summary>
        /// The Clone extension copies only members marked DataMember, here and in nested types; a
        /// member added without the attribute is left at its default in the copy.
        /// </summary>
        [DataMember]
        public byte[] UniqueId { get; set; }

        /// <summary>
        /// With no Order on DataMember, the serializer writes members in alphabetical order, so
        /// moving properties in source keeps the wire layout, but renaming one changes it.
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// Icon and BrandLogo are raw bytes; this type fixes no image format for them.
        /// </summary>
        [DataMember]
        public byte[] Icon { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public byte[] BrandLogo { get; set; }

        [DataMember]
        public string ReleaseInfo { get; set; }

        [DataMember]
        public string Copyright { get; set; }

        [DataMember]
        public string LicenseInfoSource { get; set; }

        [DataMember]
        public string Credits { get; set; }

        [DataMember]
        public EnabledStatusConfig Enabled { get; set; }

        [DataMember]
        public IntegerConfig Instances { get; set; }

        [DataMember]
        public ProcessesTypeConfig Processes { get; set; }

        [DataMember]
        public BoolConfig LoadOnDemand { get; set; }

        [DataMember]
        public BoolConfig ShowAboutInfo { get; set; }

        [DataMember]
        public IntegerConfig UnloadAfterMinutesOfInactivity { get; set; }

        /// <summary>
        /// FileReferences and FileProperties hold the per-service settings, each with its own
        /// Enabled, Priority and extension lists.
        /// </summary>
        [DataMember]
        public FileReferencesConfig FileReferences { get; set; }

        [DataMember]
        public FilePropertiesConfig FileProperties { get; set; }

        [DataMember]
        public ProviderPropertyConfig[] Properties { get; set; }
    }
}
