/*
 * Toggles whether non-primary file links are shown in an associated files control. The control is
 * taken from the edit form's general tab when a form exists, or otherwise is the active control.
 * Execute and update use the same lookup, so the command is visible and checked only when the
 * toggle has a target.
 */
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
  class ShowNonPrimaryFileLinksCommand : ItemRevCommandBase
  {
    /// <summary>
    /// If the context is the edit form, then we show the sub settings, otherwise we can only have the main settings
    /// </summary>
    public override void OnExecute(ExplorerCommandContext context)
    {
      EditCreateForm editCreateForm = GetForm(context);
      ItemAssocFilesControl assocFilesControl = null;

      if (editCreateForm != null)
      {
        // Inside a form only the general tab counts. If another tab is visible, the command does
        // nothing, even if an associated files control is active.
        GeneralControl generalControl = editCreateForm.TabControl.VisibleControl as GeneralControl;
        if (generalControl != null)
          assocFilesControl = generalControl.AssocFileControl;
      }
      else
      {
        assocFilesControl = context.ActiveControl as ItemAssocFilesControl;
      }

      if (assocFilesControl == null) return;

      assocFilesControl.ShowNonPrimaryFileLinks = !assocFilesControl.ShowNonPrimaryFileLinks;
    }

    public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
    {
      commandState.Enabled = false; commandState.Visible = false;
      EditCreateForm editCreateForm = GetForm(context);
      ItemAssocFilesControl assocFilesControl = null;

      if (editCreateForm != null)
      {
        GeneralControl generalControl = editCreateForm.TabControl.VisibleControl as GeneralControl;
        if (generalControl != null)
          assocFilesControl = generalControl.AssocFileControl;
      }
      else
      {
        assocFilesControl = context.ActiveControl as ItemAssocFilesControl;
      }

      if (assocFilesControl == null) return;

      commandState.Visible = true; commandState.Enabled = true;
      commandState.Checked = assocFilesControl.ShowNonPrimaryFileLinks;
    }
  }
}
