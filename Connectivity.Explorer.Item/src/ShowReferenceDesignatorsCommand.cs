/*
 * Toggles display of reference designators in a BOM control and reports the toggle state for the
 * menu. The control is taken from the edit dialog's visible tab when a dialog is open, otherwise
 * from the active control.
 */
using System.Diagnostics.CodeAnalysis;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// This is the ShowReferenceDesignators U/I command
    /// </summary>
    class ShowReferenceDesignatorsCommand : ItemRevCommandBase
    {     
        /// <summary>
        /// Performs the command processing.
        /// </summary>
        /// <param name="context"></param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            var editForm = GetForm(context);
            ItemRevBomControl bomControl = null;

            if (editForm != null)
            {
                bomControl = editForm.TabControl.VisibleControl as ItemRevBomControl;
            }
            else
            {
                bomControl = context.ActiveControl as ItemRevBomControl;
            }

            // Nothing happens without a BOM control or while it is in ADD_FROM_CO_MODE.
            if (bomControl != null && bomControl.Mode != ComponentMode.ADD_FROM_CO_MODE)
            {                
                // Flips the current display state.
                bomControl.EnableRefDesignators(!bomControl.ShowRefDesignators);
            }
        }

        /// <summary>
        /// Updates the command.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="commandState"></param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            var editForm = GetForm(context);
            ItemRevBomControl bomControl = null;

            if (editForm != null)
            {
                bomControl = editForm.TabControl.VisibleControl as ItemRevBomControl;
            }
            else
            {
                bomControl = context.ActiveControl as ItemRevBomControl;
            }

            // Without a BOM control, or in ADD_FROM_CO_MODE, the command state is left as passed
            // in.
            if (bomControl != null && bomControl.Mode != ComponentMode.ADD_FROM_CO_MODE)
            {                
                commandState.Visible = true;

                if (bomControl.CanShowRefDesignators)
                {
                    commandState.Enabled = true;
                }
                else
                {
                    commandState.Enabled = false;
                }

                // Checked is only ever set here, never cleared, so it stays as passed in when
                // designators are hidden.
                if(bomControl.ShowRefDesignators)
                {
                    commandState.Checked = true;
                }
            }
        }
    }
}
