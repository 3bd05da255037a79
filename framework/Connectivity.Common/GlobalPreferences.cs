using System.Collections.Generic;

namespace Connectivity.Common
{
    /// <summary> Preferences shared by the client's components, by category and name, for the session. </summary>
    public class GlobalPreferences
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public bool Get(string categoryName, string prefName, bool defaultValue)
        {
            object value;
            return m_values.TryGetValue(categoryName + "\n" + prefName, out value) && value is bool ? (bool)value : defaultValue;
        }

        public void Set(string categoryName, string prefName, object prefValue)
        {
            m_values[categoryName + "\n" + prefName] = prefValue;
        }
    }
}
