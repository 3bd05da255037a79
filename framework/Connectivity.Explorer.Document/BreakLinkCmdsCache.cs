using System.Collections.Generic;

namespace Connectivity.Explorer.Document
{
    /// <summary> The commands that may break the links between files and their CAD hosts' data (their check-in asks first). </summary>
    public enum CommandId
    {
        CHANGE_CATEGORY,
        CHANGE_LIFECYCLE_DEF,
        CHANGE_LIFECYCLE_STATE,
        CHANGE_REVISION_SCHEME,
        SYNCHRONIZE_PROPERTIES,
        REVISE_REVISION,
        AttachFile,
        SyncProperties = SYNCHRONIZE_PROPERTIES,
    }

    /// <summary>
    /// The commands of the signed-in vault that can break links, with their display names; the
    /// plug-ins make theirs available at sign-in, and a command asks whether it breaks links
    /// before it checks a file in.
    /// </summary>
    public class BreakLinkCmdsCache
    {
        private static readonly BreakLinkCmdsCache s_instance = new BreakLinkCmdsCache();
        private readonly Dictionary<CommandId, string> m_available = new Dictionary<CommandId, string>();

        public static BreakLinkCmdsCache Instance
        {
            get { return s_instance; }
        }

        /// <summary> Makes the commands available (by display name), replacing earlier names. </summary>
        public void MakeCommandsAvailable(Dictionary<CommandId, string> commands)
        {
            foreach (KeyValuePair<CommandId, string> command in commands)
                m_available[command.Key] = command.Value;
        }

        /// <summary> Whether the command breaks links, so its check-in asks first: only commands made available do. </summary>
        public bool BreakLink(CommandId command)
        {
            return m_available.ContainsKey(command);
        }
    }
}
