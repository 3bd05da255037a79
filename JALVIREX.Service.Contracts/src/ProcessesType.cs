/*
 * Data-contract choice between one process and one per instance; Single is zero, so it is the
 * default.
 */
using System.Runtime.Serialization;
using Autodesk.Common.Windows;

namespace JALVIREX.Service.Contracts
{
    //
    // <summary>
    // Enum for processes type.
    // </summary>
    //
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public enum ProcessesType
    {
        [EnumMember]
        Single = 0,

        [EnumMember]
        PerInstance,
    }
}
