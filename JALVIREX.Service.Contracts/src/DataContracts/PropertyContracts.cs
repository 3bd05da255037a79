/*
 * Gives the request and result shapes for reading, writing and defining file properties. Results
 * nest in two layers: a file-level result carries Success, error text, timings and a
 * FileProperties array. It also holds one service result per provider, each with that provider's
 * properties, result properties, error text and elapsed time. Errors travel as Exception strings
 * inside the results. FilePropertyIn is the slimmer write input: the two ids, a data type and a
 * value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JALVIREX.Service.Contracts
{
    /// <summary>
    /// One property of a file.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class FileProperty
    {
        /// <summary>
        /// PropId and PropSetId are both plain text; FilePropertyIn carries the same pair.
        /// </summary>
        [DataMember]
        public string PropId { get; set; }

        [DataMember]
        public string PropSetId { get; set; }

        /// <summary>
        /// Declares the type of Value; nothing here keeps the two in step.
        /// </summary>
        [DataMember]
        public DataTypeEnum PropertyDataType { get; set; }

        /// <summary>
        /// Typed object, so DataContractSerializer can carry only a runtime type it knows; a value
        /// that is not a primitive or a declared known type fails to serialize.
        /// </summary>
        [DataMember]
        public object Value { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public ReadWriteEnum ReadWrite { get; set; }

        [DataMember]
        public bool CanRemove { get; set; }

        [DataMember]
        public bool CanCreateNew { get; set; }

        [DataMember]
        public ClassificationEnum Classification { get; set; }

        [DataMember]
        public string GlobalKey { get; set; }

        /// <summary>
        /// Also typed object, so the same known-type rule applies.
        /// </summary>
        [DataMember]
        public object Tag { get; set; }

        [DataMember]
        public string ProviderId { get; set; }

        [DataMember]
        public bool IsDefined { get; set; }

        /// <summary>
        /// Error text on a single property, separate from the Exception of the surrounding result.
        /// </summary>
        [DataMember]
        public string Exception { get; set; }
    }

    /// <summary>
    /// A property value to write.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class FilePropertyIn
    {
        [DataMember]
        public string PropId { get; set; }

        [DataMember]
        public string PropSetId { get; set; }

        [DataMember]
        public DataTypeEnum PropertyDataType { get; set; }

        /// <summary>
        /// Typed object like FileProperty.Value, under the same known-type rule.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
    }

    /// <summary>
    /// One provider's answer to a get-properties request.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class GetFilePropertiesServiceResult
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public FileProperty[] FileProperties { get; set; }

        [DataMember]
        public ProviderPropertyResult[] ResultProperties { get; set; }

        [DataMember]
        public string Exception { get; set; }

        /// <summary>
        /// Each provider reports its own time; the file-level result holds separate totals.
        /// </summary>
        [DataMember]
        public long ElapsedTime { get; set; }
    }

    /// <summary>
    /// The properties of a file.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class GetFilePropertiesResult
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string Exception { get; set; }

        /// <summary>
        /// Success and ProviderFailureOccurred are independent flags, and nothing here ties them
        /// together, so readers should check both.
        /// </summary>
        [DataMember]
        public bool ProviderFailureOccurred { get; set; }

        [DataMember]
        public bool IsCached { get; set; }

        /// <summary>
        /// One timing covers the whole request and the other the part spent in provider services.
        /// </summary>
        [DataMember]
        public long ElapsedExecutionTime { get; set; }

        [DataMember]
        public long ElapsedProviderServiceExecutionTime { get; set; }

        [DataMember]
        public FileProperty[] FileProperties { get; set; }

        /// <summary>
        /// One entry per provider answer, alongside the FileProperties array above.
        /// </summary>
        [DataMember]
        public GetFilePropertiesServiceResult[] FilePropertyProviderResults { get; set; }

        [DataMember]
        public ProviderPropertyResult[] ResultPropertiesArray { get; set; }
    }

    /// <summary>
    /// The outcome of one property update.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class UpdatedFileProperty
    {
        [DataMember]
        public FileProperty FileProperty { get; set; }

        /// <summary>
        /// Each updated property carries its own status and error text, so one property can fail
        /// while others succeed.
        /// </summary>
        [DataMember]
        public OperationStatus Status { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Exception { get; set; }
    }

    /// <summary>
    /// One provider's answer to an update-properties request.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class UpdateFilePropertiesServiceResult
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public UpdatedFileProperty[] UpdatedFileProperties { get; set; }

        /// <summary>
        /// A summary flag set apart from the entries in UpdatedFileProperties; nothing here derives
        /// it from them.
        /// </summary>
        [DataMember]
        public bool UpdatedFilePropertyFailureOccurred { get; set; }

        [DataMember]
        public ProviderPropertyResult[] ResultProperties { get; set; }

        [DataMember]
        public long ElapsedTime { get; set; }

        [DataMember]
        public string Exception { get; set; }
    }

    /// <summary>
    /// The answer to an update-properties request.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class UpdateFilePropertiesResult
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string Exception { get; set; }

        [DataMember]
        public bool ProviderFailureOccurred { get; set; }

        /// <summary>
        /// Per-provider update results, with the same two-layer layout as the get-properties
        /// result.
        /// </summary>
        [DataMember]
        public UpdateFilePropertiesServiceResult[] UpdateFilePropertyProvidersResults { get; set; }

        [DataMember]
        public ProviderPropertyResult[] ResultPropertiesArray { get; set; }

        [DataMember]
        public long ElapsedExecutionTime { get; set; }

        [DataMember]
        public long ElapsedProviderServiceExecutionTime { get; set; }
    }

    /// <summary>
    /// One provider's property definition.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class FilePropertyDefinitionServiceResult
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Reuses FileProperty for the definition, so its Value and Tag follow the same known-type
        /// rule.
        /// </summary>
        [DataMember]
        public FileProperty FilePropertyDefinition { get; set; }

        [DataMember]
        public ProviderPropertyResult[] ResultProperties { get; set; }

        [DataMember]
        public string Exception { get; set; }
    }

    /// <summary>
    /// The answer to a property-definition request.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class FilePropertyDefinitionResult
    {
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string Exception { get; set; }

        [DataMember]
        public bool ProviderFailureOccurred { get; set; }

        /// <summary>
        /// Per-provider definitions; the result-level Success and ProviderFailureOccurred are set
        /// apart from these entries.
        /// </summary>
        [DataMember]
        public FilePropertyDefinitionServiceResult[] FilePropertyDefinitionProviderResults { get; set; }

        [DataMember]
        public ProviderPropertyResult[] ResultPropertiesArray { get; set; }
    }
}
