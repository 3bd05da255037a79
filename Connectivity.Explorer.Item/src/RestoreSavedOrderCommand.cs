using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// This is an item revision command that will restore the saved order of the bom tree.
    /// </summary>
    public class RestoreSavedOrderCommand : ItemRevCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RestoreSavedOrderCommand"/> class.
        /// </summary>
        public RestoreSavedOrderCommand() : base() { }

        /// <summary>
        /// Restores the saved order of the bill of materials tree.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void OnExecute(ExplorerCommandContext context)
        {            
            ItemRevBomControl bomControl = GetItemRevBOMControlFromEditCreateForm(context);
            if (bomControl == null)
            {
                return;
            }

            BomUIMgr bomUIMgr = (BomUIMgr)bomControl.BomEditor;
            if (bomUIMgr == null)
            {
                return;
            }

            try
            {
                // Fire the order reset change event. At the end of which it would redraw the screen.
                bomControl.SuppressDrawing();
                bomUIMgr.FireResetOrderChangeEvent();
            }
            finally
            {
                // Turn on the redraw flag of the tree. This will have the tree be redrawn when ready.
                bomControl.ResumeDrawing(true);
            }

            // Order is restored to original.
            bomControl.IsReordered = false;
            bomControl.IsRestoredOrder = true;

            // Set the dirty flag on our bom control, to get links updated.
            bomControl.IsDirty = true;
        }

        /// <summary>
        /// Determines whether this command is applicable or not in this context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="commandState">State of the command.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = false;

            if (!EditAllowedFromCurrentContext(context))
            {
                commandState.Enabled = false;
                return;
            }

            ItemRevBomControl bomControl = GetItemRevBOMControlFromEditCreateForm(context);
            if (bomControl == null)
            {
                return;
            }

            // This is enabled only for an editable, displayed tree in edit or new mode that was
            // reordered and has not already been restored. It is disabled while reference
            // designators or compare mode are showing.
            if ((bomControl != null) &&
                (bomControl.Mode.IsEditOrNewMode()) &&
                (!bomControl.ShowRefDesignators) &&                
                (bomControl.IsEditableVersionDisplayed) && 
                (bomControl.IsTreeDisplayed) && 
                (!bomControl.CompareMode) && 
                (bomControl.IsReordered) &&
                (!bomControl.IsRestoredOrder))
            {
                commandState.Enabled = true;
            }
        }
    }
}
