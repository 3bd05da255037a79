using System;
using System.Collections.Generic;

namespace Autodesk.DataManagement.Client.Framework.Vault.Utilities
{
    /// <summary> Objects by key, each kept until its expiry time (if it has one). Thread-safe. </summary>
    public class Cache
    {
        private readonly Dictionary<string, Tuple<object, DateTime>> m_items = new Dictionary<string, Tuple<object, DateTime>>();

        public bool Contains(string key)
        {
            return Get(key) != null;
        }

        /// <summary> The object, or null when there is none or it has expired. </summary>
        public object Get(string key)
        {
            lock (m_items)
            {
                Tuple<object, DateTime> item;
                if (!m_items.TryGetValue(key, out item))
                    return null;
                if (item.Item2 <= DateTime.Now)
                {
                    m_items.Remove(key);
                    return null;
                }
                return item.Item1;
            }
        }

        public void Insert(string key, object value)
        {
            Insert(key, value, null, DateTime.MaxValue);
        }

        /// <summary> Keeps the object until absoluteExpiration; dependencies are not watched. </summary>
        public void Insert(string key, object value, object dependencies, DateTime absoluteExpiration)
        {
            lock (m_items)
                m_items[key] = Tuple.Create(value, absoluteExpiration);
        }
    }
}
