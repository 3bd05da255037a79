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

        /// <summary> A new handler of the command with that id, or null when the configuration has no such command. </summary>
        public ExplorerCommand FindExplorerCommand(string commandId)
        {
            CommandConfiguration.Command command = m_configuration == null ? null : m_configuration.FindCommand(commandId);
            return command == null || command.Handler == null ? null : command.CreateHandler();
        }
    }
}
