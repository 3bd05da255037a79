/*
 * Flags enum passed to GetProviderProperties to filter provider properties; bits combine, so
 * Public | Writable is 9.
 */
using System;
using System.Runtime.Serialization;
using Autodesk.Common.Windows;

namespace JALVIREX.Service.Contracts
{
    //
    // <summary>
    // Enum for ProviderPropertyOptions
    // </summary>
    //
    [Flags]
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public enum ProviderPropertyOptions
    {
        /// <summary>
        /// All is zero and sets no bit, so HasFlag(All) is always true; test for it by equality.
        /// </summary>
        [EnumMember]
        All = 0,

        [EnumMember]
        Public = 1,

        [EnumMember]
        Private = 2,

        [EnumMember]
        ReadOnly = 4,

        [EnumMember]
        Writable = 8,
    }
}
