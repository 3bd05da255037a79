/*
 * Command used as a submenu entry. It is always visible and enabled, and running it does nothing.
 */
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Portal
{
    /// <summary>
    /// Implements a submenu command.
    /// </summary>
    public class SubMenuCommand : PortalCommandBase
    {
        #region ExplorerCommand Implementation

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Enabled = true;
            commandState.Visible = true;
        }

        public override void OnExecute(ExplorerCommandContext context)
        { }

        #endregion
    }
}
