/*
 * Outcome codes returned by CancelOperation; Completed is zero, so an unset result reads as
 * Completed.
 */
using System.Runtime.Serialization;
using Autodesk.Common.Windows;

namespace JALVIREX.Service.Contracts
{
    //
    // <summary>
    // Enum for StatusCode result of CancelOperation
    // </summary>
    //
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public enum StatusCode
    {
        [EnumMember]
        Completed = 0,

        [EnumMember]
        Cancelled,

        [EnumMember]
        Failed,

        /// <summary>
        /// Value 3 follows the three codes listed on CancelOperation.
        /// </summary>
        [EnumMember]
        CancellationTokenRegistrationFailed,
    }
}
