using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Connectivity.Common
{
    /// <summary>
    /// The user's persistent objects (view states, preferences), kept by key: one asked for under a
    /// new key is read from its file in the user's preference folder when there is one, else made
    /// new; Save writes every object back as XML.
    /// </summary>
    public class PersistenceObjectManager
    {
        private readonly Dictionary<string, object> m_objects = new Dictionary<string, object>();
        private readonly string m_folder;

        public PersistenceObjectManager(string folder)
        {
            m_folder = folder;
        }

        private string PathOf(string key)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                key = key.Replace(c, '_');
            return Path.Combine(m_folder, key + ".xml");
        }

        /// <summary> The object kept under the key, or null. </summary>
        public object Acquire(string key)
        {
            object value;
            return m_objects.TryGetValue(key, out value) ? value : null;
        }

        /// <summary> The object kept under the key; read from its file, or made with the arguments, when there is none of the type. </summary>
        public object Acquire(string key, Type type, object[] args)
        {
            object value = Acquire(key);
            if (value != null && type.IsInstanceOfType(value))
                return value;
            value = null;
            string path = PathOf(key);
            if (File.Exists(path))
            {
                try
                {
                    using (FileStream stream = File.OpenRead(path))
                        value = new XmlSerializer(type).Deserialize(stream);
                }
                catch (InvalidOperationException)
                {
                    value = null;
                }
            }
            if (value == null)
                value = Activator.CreateInstance(type, args ?? new object[0]);
            m_objects[key] = value;
            return value;
        }

        public bool KeyExists(string key)
        {
            return m_objects.ContainsKey(key) || File.Exists(PathOf(key));
        }

        /// <summary> Drops the object and its file; an IPersistentObject is told first. </summary>
        public void Remove(string key)
        {
            IPersistentObject persistent = Acquire(key) as IPersistentObject;
            if (persistent != null)
                persistent.Remove(key);
            m_objects.Remove(key);
            string path = PathOf(key);
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary> Writes each object that XML serialization can write; the others stay in memory only. </summary>
        public void Save()
        {
            Directory.CreateDirectory(m_folder);
            foreach (KeyValuePair<string, object> entry in m_objects)
            {
                XmlSerializer serializer;
                try
                {
                    serializer = new XmlSerializer(entry.Value.GetType());
                }
                catch (InvalidOperationException)
                {
                    continue;
                }
                using (FileStream stream = File.Create(PathOf(entry.Key)))
                    serializer.Serialize(stream, entry.Value);
            }
        }
    }
}
