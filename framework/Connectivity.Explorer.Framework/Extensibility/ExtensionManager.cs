/*
 * Keeps, in one shared instance, a map from each extension assembly's name to the command ids
 * recorded for it. AddCommand appends ids in call order, and GetCommands reads them back.
 */
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Which extension assembly added which command ids. </summary>
    public class ExtensionManager
    {
        private static readonly ExtensionManager s_instance = new ExtensionManager();
        private readonly Dictionary<string, List<string>> m_commands = new Dictionary<string, List<string>>();

        public static ExtensionManager Instance
        {
            get { return s_instance; }
        }

        public void AddCommand(string assemblyName, string commandId)
        {
            List<string> ids;
            // An assembly's first id creates its list, and later ids are appended to it,
            // duplicates included.
            if (!m_commands.TryGetValue(assemblyName, out ids))
                m_commands[assemblyName] = ids = new List<string>();
            ids.Add(commandId);
        }

        /// <summary> The command ids the assembly added. </summary>
        public IList<string> GetCommands(string assemblyName)
        {
            List<string> ids;
            // An unknown assembly gets a fresh empty list that is not stored, while a known one
            // gets its live list.
            return m_commands.TryGetValue(assemblyName, out ids) ? ids : new List<string>();
        }
    }
}
