// Stand-in for the native Inventor service wrapper's preferences (InventorServiceWrapper.Util.ApplicationPreferences):
// values by category and name, kept for the process.
using System.Collections.Generic;

namespace InventorServiceWrapper.Util
{
    public static class ApplicationPreferences
    {
        private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        public static T Get<T>(string category, string name, T defaultValue)
        {
            lock (s_values)
            {
                object value;
                return s_values.TryGetValue(category + "\n" + name, out value) && value is T ? (T)value : defaultValue;
            }
        }

        public static void Set(string category, string name, object value)
        {
            lock (s_values)
                s_values[category + "\n" + name] = value;
        }
    }
}
