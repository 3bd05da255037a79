using Connectivity.Common;

namespace d
{
    class GlobalObjects
    {
        public GlobalObjects()
        {
        }

        /// <summary>
        /// Static field: one GlobalPreferences instance shared by every caller in the process.
        /// </summary>
        public static GlobalPreferences m_globalPref = new GlobalPreferences();
    }
}
