/*
 * Holds one process-wide GlobalPreferences instance, created during static initialization.
 */
using Connectivity.Common;

namespace d
{
    partial class GlobalObjects
    {
        public static GlobalPreferences m_globalPref = new GlobalPreferences();
    }
}
