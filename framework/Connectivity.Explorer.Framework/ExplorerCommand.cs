namespace Connectivity.Explorer.Framework
{
    /// <summary> A command of the explorer: menus, toolbar buttons and code run it. </summary>
    public abstract class ExplorerCommand
    {
        public struct CommandState
        {
            public bool Enabled;
            public bool Visible;
            public bool Checked;
        }

        public abstract void OnExecute(ExplorerCommandContext context);

        /// <summary> Sets whether the command is enabled, visible and checked. The state comes in hidden and disabled; this base shows and enables the command. </summary>
        public virtual void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Enabled = true;
            commandState.Visible = true;
        }

        /// <summary> Updates the command's state, then runs it, on the main window's current selection. </summary>
        public void Execute()
        {
            ExplorerCommandContext context = ExplorerCommandContext.Current();
            CommandState state = new CommandState();
            OnUpdate(context, ref state);
            Run(context);
        }

        /// <summary> Runs the command in the context, then tells the views what it changed. </summary>
        internal void Run(ExplorerCommandContext context)
        {
            OnExecute(context);
            context.PublishChanges();
        }

        /// <summary> The command's state for the main window's current selection. </summary>
        public CommandState GetState()
        {
            return GetState(ExplorerCommandContext.Current());
        }

        /// <summary> The command's state in the context. </summary>
        public CommandState GetState(ExplorerCommandContext context)
        {
            CommandState state = new CommandState();
            OnUpdate(context, ref state);
            return state;
        }
    }
}
