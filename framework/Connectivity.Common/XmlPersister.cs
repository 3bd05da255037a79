using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Connectivity.Common
{
    /// <summary>
    /// Objects kept as XML files: one is read from its file, or made new when the file is missing or
    /// unreadable, once per file; SaveAll writes them back.
    /// </summary>
    public static class XmlPersister
    {
        private static readonly Dictionary<string, object> s_acquired = new Dictionary<string, object>();

        public static object Acquire(Type type, string fileName)
        {
            lock (s_acquired)
            {
                object value;
                if (!s_acquired.TryGetValue(fileName, out value) || !type.IsInstanceOfType(value))
                    s_acquired[fileName] = value = Read(type, fileName);
                return value;
            }
        }

        private static object Read(Type type, string fileName)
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

        /// <summary> Writes every object acquired by a full path (the user's preference files) to its file. </summary>
        public static void SaveAll()
        {
            lock (s_acquired)
            {
                foreach (KeyValuePair<string, object> pair in s_acquired)
                {
                    if (!Path.IsPathRooted(pair.Key))
                        continue;
                    using (FileStream stream = File.Create(pair.Key))
                        new XmlSerializer(pair.Value.GetType()).Serialize(stream, pair.Value);
                }
            }
        }
    }
}
