namespace Connectivity.Explorer.Framework
{
    public enum MenuVisibilityOption
    {
        None,
        HideWhenDisabled,
        /// <summary> Shown whatever the context, enabled or not. </summary>
        AnyContext
    }

    /// <summary> A command that can hide itself when disabled. </summary>
    public abstract class MenuVisibilityCommand : ExplorerCommand
    {
        private readonly MenuVisibilityOption m_option;

        /// <summary> A command whose menu item shows whether or not it is enabled. </summary>
        protected MenuVisibilityCommand()
            : this(MenuVisibilityOption.None)
        {
        }

        protected MenuVisibilityCommand(MenuVisibilityOption option)
        {
            m_option = option;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            base.OnUpdate(context, ref commandState);
            if (m_option == MenuVisibilityOption.HideWhenDisabled)
                commandState.Visible = commandState.Enabled;
        }
    }
}
