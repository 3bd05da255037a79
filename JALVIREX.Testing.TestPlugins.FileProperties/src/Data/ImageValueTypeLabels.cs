using System.Collections.Generic;

namespace JALVIREX.Testing.TestPlugins.FileProperties.Data
{
    /// <summary>
    /// Fixed labels for the choices of image value; the doubled angle brackets keep Null distinct
    /// from the "&lt;null&gt;" shown in grid cells.
    /// </summary>
    public class ImageValueTypeLabels
    {
        public const string Null = "<<null>>";
        public const string EmptyByteArray = "Empty Byte Array";
        public const string JunkByteArray = "Junk Byte Array";

        /// <summary>
        /// Returns all the labels present in this class as a list.
        /// </summary>
        public static List<string> GetAllLabels()
        {
            // A new list on each call, so callers may change it freely.
            return new List<string> {Null, EmptyByteArray, JunkByteArray};
        }
    }
}
