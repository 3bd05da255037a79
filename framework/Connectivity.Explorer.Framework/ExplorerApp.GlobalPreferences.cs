using Connectivity.Common;

namespace Connectivity.Explorer.Framework
{
    public abstract partial class ExplorerApp
    {
        private static readonly GlobalPreferences s_globalPreferences = new GlobalPreferences();

        /// <summary> The preferences shared by the application's components. </summary>
        public static GlobalPreferences GlobalPreferences
        {
            get { return s_globalPreferences; }
        }
    }
}
