/*
 * Mirrors PropertyDataType member for member and value for value, but is a separate type, so
 * converting between them needs a cast or mapping.
 */
using System.Runtime.Serialization;
using Autodesk.Common.Windows;

namespace JALVIREX.Service.Contracts
{
    //
    // <summary>
    // Enum for Property Data Type config
    // </summary>
    //
    [DataContract(Namespace = "http://schemas.fileoperations.example/ws/2014/02/11/JALVIREX")]
    public enum PropertyDataTypeConfig
    {
        [EnumMember]
        Bool = 0,

        [EnumMember]
        Integer,

        [EnumMember]
        String,
    }
}
