using System.IO;
using System.Xml.Serialization;

namespace Connectivity.Services.BOM.Inventor
{
    /// <summary> Deep copies of the server's BOM records, made by writing them as XML and reading them back. </summary>
    public static class CloneHelper
    {
        public static T DeepClone<T>(T source)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, source);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }
    }
}
