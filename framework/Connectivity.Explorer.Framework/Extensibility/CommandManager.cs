namespace Connectivity.Explorer.Framework
{
    /// <summary> The commands of a window's command configuration, found by id. </summary>
    public partial class CommandManager
    {
        public enum Source
        {
            Client,
            Server
        }

        private readonly CommandConfiguration m_configuration;

        public CommandManager(CommandConfiguration configuration)
        {
            m_configuration = configuration;
        }

        private readonly System.Collections.Generic.Dictionary<string, ExplorerCommand> m_handlers = new System.Collections.Generic.Dictionary<string, ExplorerCommand>();

        /// <summary> This manager's handler of the command with that id (the one its bar items run), or null when the configuration has no such command. </summary>
        public ExplorerCommand FindExplorerCommand(string commandId)
        {
            CommandConfiguration.Command command = m_configuration == null ? null : m_configuration.FindCommand(commandId);
            if (command == null || command.Handler == null)
                return null;
            ExplorerCommand handler;
            if (!m_handlers.TryGetValue(commandId, out handler))
                m_handlers[commandId] = handler = command.CreateHandler();
            return handler;
        }
    }
}
