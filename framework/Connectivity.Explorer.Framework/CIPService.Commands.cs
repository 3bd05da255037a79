namespace Connectivity.Explorer.Framework
{
    /// <summary> Where a command ran: from the user's window or unattended. </summary>
    public enum CommandContext
    {
        Foreground,
        Background,
        Default,
        ToolBar,
        ContextMenu,
        None,
        SingleItemMenu,
        MENU = Foreground,
        Unknown = Default
    }

    // The usage-reporting stand-in (see CIPService.cs): it records no commands.
    public partial class CIPService
    {
        public void Initialize()
        {
        }

        public void RecordCommandExecuted(string commandName, CommandContext context)
        {
        }

        public void RecordCommandExecuted(string commandName)
        {
        }

        public void RecordCommandExecutedWithAttributes(string commandName, CommandContext context, System.Collections.Generic.Dictionary<string, string> attributes)
        {
        }
    }
}
