/*
 * Wraps the property synchronization command so that it does nothing while an item edit form is in
 * edit mode. Otherwise, execution and enablement go straight through to the base command
 * unchanged.
 */
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.DocumentPS;

namespace Connectivity.Explorer.Item
{
  public class AssociatedFileSyncPropertiesCommand : SynchronizePropertiesCommand
  {
    public override void OnExecute(ExplorerCommandContext context)
    {
      EditCreateForm form = ItemRevCommandBase.GetForm(context);
      ComponentMode mode = (form == null) ? ComponentMode.NotSet : form.Mode;
      if (form != null && form.IsInEditMode()) return;          // Cancel command in edit mode
      base.OnExecute(context);
    }

    public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
    {
      EditCreateForm form = ItemRevCommandBase.GetForm(context);
      if (form != null && form.IsInEditMode())                  // Cancel command in edit mode
      {
        // In edit mode the command stays visible but greyed out, and the base enablement logic is
        // not consulted.
        commandState.Enabled = false;
        commandState.Visible = true;
      }
      else
      {
        base.OnUpdate(context, ref commandState);
      }
    }
  }
}
