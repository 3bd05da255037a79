using System.Collections.Generic;

namespace Connectivity.Common
{
    public abstract partial class ApplicationClass
    {
        private readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();

        /// <summary> Keeps a value under a name for the rest of the session (e.g. the entity class last chosen in a dialog). </summary>
        public void SetProperty<T>(string name, T value)
        {
            lock (m_properties)
                m_properties[name] = value;
        }

        /// <summary> The value kept under the name; false when there is none or it is of another type. </summary>
        public bool TryGetProperty<T>(string name, out T value)
        {
            object stored;
            lock (m_properties)
            {
                if (m_properties.TryGetValue(name, out stored) && stored is T)
                {
                    value = (T)stored;
                    return true;
                }
            }
            value = default(T);
            return false;
        }
    }
}
