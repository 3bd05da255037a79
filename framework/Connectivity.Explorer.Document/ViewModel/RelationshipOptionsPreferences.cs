using System.Collections.Generic;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary>
    /// The relationship settings each dialog last used, by the dialog's category name, kept for
    /// the session (separately for the shared and the user's own settings).
    /// </summary>
    public static class RelationshipOptionsPreferences
    {
        private static readonly Dictionary<string, RelationshipOptions> s_options = new Dictionary<string, RelationshipOptions>();

        /// <summary> The dialog's last settings, or the default ones when it has none yet. </summary>
        public static RelationshipConfiguration Get(string categoryName, RelationshipConfiguration defaultConfiguration, bool global)
        {
            RelationshipOptions options;
            lock (s_options)
            {
                if (s_options.TryGetValue(Key(categoryName, global), out options))
                    return new RelationshipConfiguration(options);
            }
            return defaultConfiguration;
        }

        public static void Set(string categoryName, RelationshipConfiguration configuration, bool global)
        {
            lock (s_options)
                s_options[Key(categoryName, global)] = configuration.RelationshipOptions;
        }

        private static string Key(string categoryName, bool global)
        {
            return (global ? "global\n" : "user\n") + categoryName;
        }
    }
}
