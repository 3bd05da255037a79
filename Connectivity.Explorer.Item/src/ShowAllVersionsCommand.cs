/*
 * Toggles the shared ShowAllItemVersions setting from the item view. Outside that view the command
 * is hidden, disabled and does nothing; inside it, the checked state mirrors the setting.
 */
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
  class ShowAllVersionsCommand : ItemRevCommandBase
  {
    public override void OnExecute(ExplorerCommandContext context)
    {
      if (!IsInItemView(context))  return;

      ItemSettingsCache.ShowAllItemVersions = !ItemSettingsCache.ShowAllItemVersions;
    }

    public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
    {
      commandState.Enabled = false; commandState.Visible = false;
      if (!IsInItemView(context)) return;

      commandState.Enabled = true; commandState.Visible = true;
      commandState.Checked = ItemSettingsCache.ShowAllItemVersions;
    }
  }
}
