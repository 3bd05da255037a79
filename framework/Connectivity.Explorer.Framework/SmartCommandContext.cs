namespace Connectivity.Explorer.Framework
{
    /// <summary> What a smart command handler gets beside its typed selection: the command's context and its change list. </summary>
    public class SmartCommandContext
    {
        public SmartCommandContext(ExplorerCommandContext commandContext)
        {
            CommandContext = commandContext;
        }

        public ExplorerCommandContext CommandContext { get; private set; }

        /// <summary> The changes the handler made, passed on to the views after the command. </summary>
        public ExplorerChangeList ChangeList
        {
            get { return CommandContext.ChangeList; }
        }
    }
}
