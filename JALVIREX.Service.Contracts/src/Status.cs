/*
 * Three-valued status in which Never is a third state beside True and False; False is zero, the
 * default.
 */
using System.Runtime.Serialization;
using Autodesk.Common.Windows;

namespace JALVIREX.Service.Contracts
{
    //
    // <summary>
    // Enum for Status.
    // </summary>
    //
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public enum Status
    {
        [EnumMember]
        False = 0,

        [EnumMember]
        True,

        [EnumMember]
        Never,
    }
}
