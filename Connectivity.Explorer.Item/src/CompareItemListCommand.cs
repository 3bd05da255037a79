/*
 * Sets the command's state: it is always visible, and enabled only when a BOM control reached from
 * the active control holds an item revision that is not in new mode.
 */
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    public class CompareItemListCommand : ExplorerCommand
    {
        public CompareItemListCommand()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = false;

            // The BOM control is either the active control itself or, inside an edit/create form,
            // the form's visible tab control; any other active control leaves the command
            // disabled.
            if (!(context.ActiveControl is ItemRevBomControl ctrl))
            {
                if (!(context.ActiveControl is EditCreateForm.EditCreateFormControlObject formCtrlObj))
                {
                    return;
                }
                if (!(formCtrlObj.Control is EditCreateForm editForm))
                {
                    return;
                }
                ctrl = editForm.TabControl.VisibleControl as ItemRevBomControl;

            }

            if (ctrl == null) return;

            // New mode or a null revision keeps the command disabled.
            if (ctrl.Mode != ComponentMode.NEW_MODE &&
                ctrl.ItemRevision != null)
            {
                commandState.Enabled = true;
            }
        }
    }
}
