/*
 * Serializable outcome of an operation; each member has EnumMember, so it crosses the service
 * boundary by name.
 */
using System.Runtime.Serialization;
using Autodesk.Common.Windows;
using System.ServiceModel;

namespace JALVIREX.Service.Contracts
{
    //
    // <summary>
    // Enum for operation status.
    // </summary>
    //
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public enum OperationStatus
    {
        /// <summary>
        /// NotProcessed is zero, the default for any unset status.
        /// </summary>
        [EnumMember]
        NotProcessed,
        [EnumMember]
        Succeeded,
        [EnumMember]
        Failed,
        [EnumMember]
        NoOperationNeeded,
    }
}
