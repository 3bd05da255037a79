using System;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.ChangeOrderObjects.Forum;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Implements the <see cref="Connectivity.Explorer.Framework.ExplorerCommand"/> for Respond to CO.
    /// </summary>   
    public class RespondCommand : ExplorerCommand
    {
        /// <summary>
        /// Implements Command Execution by this instance of the <see cref="Connectivity.Explorer.Framework.ExplorerCommand"/>
        /// </summary>
        /// <param name="context">An <see cref="Connectivity.Explorer.Framework.ExplorerCommandContext"/>
        /// providing the execution context in which the command the executed.</param>
        public override void OnExecute(ExplorerCommandContext context)
        {
        }

        /// <summary>
        /// Updates the state of the command.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="commandState">State of the command.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            try
            {
                // Visible at all times; Enabled is assigned only when exactly one change order is
                // selected, and in every other case the default value is kept.
                commandState.Visible = true;
               

                if (context.CurrentSelectionSet == null)
                {
                    return;
                }
                if (context.CurrentSelectionSet.Objects.Count != 1)
                {
                    return;
                }
                else
                {
                    ChangeOrderExplorerObject coEO = context.CurrentSelectionSet.GetSingleSelection() as ChangeOrderExplorerObject;
                    if (coEO == null)
                    {
                        return;
                    }

                    // Responding is allowed in any state except Cancelled or Closed.
                    commandState.Enabled = (coEO.ChangeOrder.StateName != "Cancelled" && coEO.ChangeOrder.StateName != "Closed");
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }
    }
}
