namespace Connectivity.Explorer.Framework
{
    public partial class CommandManager
    {
        /// <summary> The key of a command context's dynamic context under which the place the command was run from (a CommandContext) stands. </summary>
        public const string CommonCommandContext = "CommonCommandContext";
    }
}
