using System;
using System.IO;
using System.Xml.Serialization;

namespace Connectivity.Common
{
    /// <summary> Objects kept as XML files: one is read from its file, or made new when the file is missing or unreadable. </summary>
    public static class XmlPersister
    {
        public static object Acquire(Type type, string fileName)
        {
            if (File.Exists(fileName))
            {
                try
                {
                    using (FileStream stream = File.OpenRead(fileName))
                        return new XmlSerializer(type).Deserialize(stream);
                }
                catch (InvalidOperationException)
                {
                }
            }
            return Activator.CreateInstance(type);
        }
    }
}
