using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Framework;

using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// This class defines the base RoleCommand from which all our roles command are driven
    /// </summary>
    public abstract class RoleCommand : ExplorerCommand
    {
        /// <summary>
        /// Updates the state of the command.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="commandState">State of the command.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            // Every role command is always visible and enabled; subclasses that need a condition
            // must override this.
            commandState.Visible = true;
            commandState.Enabled = true;
        }
    }

    /// <summary>
    /// This class defines the "modify Role" command
    /// </summary>
    public class ModifyRoleCommand : RoleCommand
    {
        #region Commands
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            // The dialog is modal and its result is not used; any changes are handled inside the
            // dialog.
            ModifyRoleDialog dialog = new ModifyRoleDialog();
            dialog.ShowDialog();
        }
        #endregion Commands
    }
}
