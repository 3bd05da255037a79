/*
 * Decides when the advanced search command is shown and enabled. It is always visible, but enabled
 * only when item features are on and a BOM control that is not in new mode is found. That control
 * must be either the active control or the visible tab of an active create/edit dialog.
 */
using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    public class AdvancedSearchCommand : ExplorerCommand
    {
        public AdvancedSearchCommand()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = false;

            // With item features off, the command stays visible but disabled.
            if (!ItemCOUIEnablementCache.Instance.ItemEnabled)
                return;

            ItemRevBomControl bomControl = context.ActiveControl as ItemRevBomControl;
            if (bomControl == null)
            {
                // check if we are attempting to create a new item (via dialog)
                EditCreateForm.EditCreateFormControlObject df = context.ActiveControl as EditCreateForm.EditCreateFormControlObject;
                if (df == null)
                    return;

                EditCreateForm form = df.Control as EditCreateForm;
                if (form == null)
                    return;

                // In the dialog case only the visible tab is checked, so any other tab yields null
                // and the command stays disabled.
                bomControl = form.TabControl.VisibleControl as ItemRevBomControl;
            }

            if (bomControl == null)
                return;

            if (bomControl.Mode != ComponentMode.NEW_MODE)
                commandState.Enabled = true;
        }
    }
}
