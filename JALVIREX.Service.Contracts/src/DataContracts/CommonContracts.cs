using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JALVIREX.Service.Contracts
{
    /// <summary>
    /// A named input value passed with an operation (an add-in provider property).
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class Property
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }
    }

    /// <summary>
    /// One metadata entry of a reference.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class MetaData
    {
        public MetaData()
        {
        }

        public MetaData(string key, string value)
        {
            Key = key;
            Value = value;
        }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }
    }

    /// <summary>
    /// The fault detail of every operation of the service.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class ServiceException
    {
        public ServiceException()
        {
        }

        public ServiceException(string message)
        {
            Message = message;
        }

        [DataMember]
        public string Message { get; set; }
    }

    /// <summary>
    /// A result property a provider returns with an operation.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class ProviderPropertyResult
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public bool IsGlobal { get; set; }

        [DataMember]
        public TraceEventTypeResult? Status { get; set; }

        [DataMember]
        public string StatusMessage { get; set; }
    }

    /// <summary>
    /// The definition of a provider property.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class BaseProviderProperty
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public byte[] Id { get; set; }

        [DataMember]
        public PropertyDataType DataType { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool IsPublic { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public string DefaultValue { get; set; }

        [DataMember]
        public string ResultPropertyName { get; set; }

        [DataMember]
        public PropertyDataType ResultDataType { get; set; }

        [DataMember]
        public bool ResultIsGlobal { get; set; }
    }

    /// <summary>
    /// A provider property with its current value.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class ProviderProperty
    {
        [DataMember]
        public BaseProviderProperty Property { get; set; }

        [DataMember]
        public byte[] Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }
    }

    /// <summary>
    /// Identifies a cancellable operation; the caller chooses the id and cancels by it.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class OperationCancellationToken
    {
        [DataMember]
        public string Id { get; set; }
    }

    /// <summary>
    /// The answer to a cancellation request.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class OperationCancellationResult
    {
        [DataMember]
        public CancellationStatusEnum Status { get; set; }

        [DataMember]
        public string Message { get; set; }
    }

    /// <summary>
    /// How a cancellable operation ended.
    /// </summary>
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public class CancellationStatus
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public StatusCode Code { get; set; }
    }
}
