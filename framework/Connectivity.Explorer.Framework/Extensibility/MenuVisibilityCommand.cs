namespace Connectivity.Explorer.Framework
{
    public enum MenuVisibilityOption
    {
        None,
        HideWhenDisabled
    }

    /// <summary> A command that can hide itself when disabled. </summary>
    public abstract class MenuVisibilityCommand : ExplorerCommand
    {
        private readonly MenuVisibilityOption m_option;

        protected MenuVisibilityCommand(MenuVisibilityOption option)
        {
            m_option = option;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            if (m_option == MenuVisibilityOption.HideWhenDisabled)
                commandState.Visible = commandState.Enabled;
        }
    }
}
