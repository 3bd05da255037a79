/*
 * Toggles whether the item edit form stays on top of other windows. When a form is open, the
 * command shows as checked if the form is already on top.
 */
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
  class AlwaysOnTopCommand : ItemRevCommandBase
  {
    public override void OnExecute(ExplorerCommandContext context)
    {
      EditCreateForm form = GetForm(context);
      form.TopMost = !form.TopMost;
    }

    public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
    {
      EditCreateForm form = GetForm(context);
      // When there is no form, the command state is left as the caller passed it in.
      if (form == null) return; // only show in form
      commandState.Visible = true;
      commandState.Enabled = true;
      commandState.Checked = form.TopMost;
    }
  }
}
