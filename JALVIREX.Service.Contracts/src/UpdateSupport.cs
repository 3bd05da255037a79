/*
 * Two-valued data-contract answer to whether an update is supported; False is zero, so an unset
 * value means unsupported.
 */
using System.Runtime.Serialization;
using Autodesk.Common.Windows;

namespace JALVIREX.Service.Contracts
{
    //
    // <summary>
    // Enum for update support.
    // </summary>
    //
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public enum UpdateSupport
    {
        [EnumMember]
        False = 0,

        [EnumMember]
        True,
    }
}
