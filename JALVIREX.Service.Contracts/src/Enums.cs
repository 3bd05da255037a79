/*
 * Declares the enumerations the service contracts share; the data-contract serializer sends only
 * members marked EnumMember, by name, so a new member needs that attribute too.
 */
using System.Runtime.Serialization;

namespace JALVIREX.Service.Contracts
{
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public enum ClassificationEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Standard,
        [EnumMember]
        Custom,
    }

    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public enum CancellationStatusEnum
    {
        /// <summary>
        /// Zero is the default of the enum, so a status that is never set reads as InvalidToken.
        /// </summary>
        [EnumMember]
        InvalidToken = 0,
        [EnumMember]
        Failed,
        [EnumMember]
        Success,
    }

    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public enum CacheActions
    {
        [EnumMember]
        Add = 0,
        [EnumMember]
        Fetch,
    }
}
