using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Command state for comparing item revisions; it runs nothing itself.
    /// </summary>
    public class CompareItemRevisionsCommand : ExplorerCommand
    {
        public CompareItemRevisionsCommand()
        {
        }

        /// <summary> The base command has nothing to run, so neither has this one. </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = false;

            // Same lookup as for the list comparison: the BOM control directly, or the edit
            // dialog's visible tab.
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

            // Enabled only for a stored revision, never while the item is being created.
            if (ctrl.Mode != ComponentMode.NEW_MODE &&
                ctrl.ItemRevision != null)
            {
                commandState.Enabled = true;
            }
        }
    }
}
