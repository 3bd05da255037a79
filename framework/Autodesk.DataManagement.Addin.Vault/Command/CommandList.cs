using System.Collections.Generic;
using System.Resources;

namespace Autodesk.DataManagement.Addin.Vault.Command
{
    /// <summary>
    /// The commands the add-ins show, one per id, with their texts from the assembly's
    /// Command.Strings resource ("&lt;Id&gt;.Name", ".AlternativeName", ".Tooltip", ".TooltipEx").
    /// The commands carry no icons of their own.
    /// </summary>
    public class CommandList
    {
        private static readonly ResourceManager s_strings = new ResourceManager("Autodesk.DataManagement.Addin.Vault.Command.Strings", typeof(CommandList).Assembly);
        private readonly Dictionary<Id, Impl> m_commands = new Dictionary<Id, Impl>();

        public Impl GetCommand(Id id)
        {
            Impl command;
            if (!m_commands.TryGetValue(id, out command))
            {
                string name = s_strings.GetString(id + ".Name");
                command = new Impl(id)
                {
                    Name = name,
                    AlternativeName = s_strings.GetString(id + ".AlternativeName") ?? name,
                    Tooltip = s_strings.GetString(id + ".Tooltip"),
                    TooltipEx = s_strings.GetString(id + ".TooltipEx"),
                };
                m_commands[id] = command;
            }
            return command;
        }
    }
}
