/*
 * Data-contract enum of trace event kinds; each member is a distinct power of two, matching the
 * values of System.Diagnostics.TraceEventType.
 */
using System.Runtime.Serialization;
using Autodesk.Common.Windows;
using System;

namespace JALVIREX.Service.Contracts
{
    //
    // <summary>
    // Enum for trace event type
    // </summary>
    //
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public enum TraceEventTypeResult
    {
        [EnumMember]
        Critical = 1,

        [EnumMember]
        Error = 2,

        [EnumMember]
        Warning = 4,

        [EnumMember]
        Information = 8,

        [EnumMember]
        Verbose = 16,

        /// <summary>
        /// Values jump from 16 to 256, leaving 32, 64 and 128 unassigned; without a Flags
        /// attribute, combined values have no name.
        /// </summary>
        [EnumMember]
        Start = 256,

        [EnumMember]
        Stop = 512,

        [EnumMember]
        Suspend = 1024,

        [EnumMember]
        Resume = 2048,

        [EnumMember]
        Transfer = 4096,
    }
}
