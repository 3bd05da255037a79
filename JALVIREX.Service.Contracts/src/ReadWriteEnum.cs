/*
 * Data-contract access level with values None 0, Read 1 and ReadAndWrite 2; these are plain
 * ordinals, not combinable flags.
 */
using System.Runtime.Serialization;
using Autodesk.Common.Windows;

namespace JALVIREX.Service.Contracts
{
    //
    // <summary>
    // Enum for Read Write.
    // </summary>
    //
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public enum ReadWriteEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Read,

        [EnumMember]
        ReadAndWrite,
    }
}
