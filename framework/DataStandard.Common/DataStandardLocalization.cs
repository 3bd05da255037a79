/*
 * Keeps one shared table of interface texts, built once when the class is first used; callers read
 * it through Instance.UIString.
 */
using System.Collections.Generic;

namespace Common.Localization
{
    /// <summary>The data standard's user-interface strings, by key.</summary>
    public class DataStandardLocalization
    {
        private static readonly DataStandardLocalization s_instance = new DataStandardLocalization();

        private DataStandardLocalization()
        {
            // Keys match exactly and case-sensitively under the default comparer; a {0}
            // placeholder is filled with the menu item or command site name.
            UIString = new Dictionary<string, string>
            {
                { "MSG5", "Menu definitions" },
                { "MSG6", "The menu item {0} is defined more than once; only the first is used." },
                { "MSG7", "The menu item {0} has no Label and is left out." },
                { "MSG8", "The menu item {0} has no PSFile and is left out." },
                { "MSG9", "The command site {0} has no valid Location and is left out." },
            };
        }

        public static DataStandardLocalization Instance
        {
            get { return s_instance; }
        }

        public Dictionary<string, string> UIString { get; private set; }
    }
}
