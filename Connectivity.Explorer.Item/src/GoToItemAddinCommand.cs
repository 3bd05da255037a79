/*
 * Navigates to the item revision for a single selected object. The object may be an item revision,
 * an item UI object, or a file or file version whose associated item is looked up. The command is
 * hidden when items are disabled by ItemCOUIEnablement. Otherwise it is enabled for any single
 * file selection, or for a single item selection whose revision is not new.
 */
using System;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework.Services;

namespace Connectivity.Explorer.Item
{
  [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
  public class GoToItemAddinCommand : ExplorerCommand
  {
    public override void OnExecute(ExplorerCommandContext context)
    {
      PerformanceLoggingUtil.LogPerformanceMessage("GoToItemAddin_OnExecute_Start");

      try
      {
        ExplorerSelectionSet currentSelection = context.CurrentSelectionSet;
        if (currentSelection == null || currentSelection.Objects.Count != 1) return;

        ItemRevisionExplorerObject item = null;
        IExplorerObject currentObject = currentSelection.GetSingleSelection();

        // These checks run one after another without else, so the last matching type decides. A
        // file lookup can still return null, and then nothing is opened.
        if (currentObject is ItemRevisionExplorerObject)
        {
          item = currentObject as ItemRevisionExplorerObject;
        }
        if (currentObject is ItemUIObject)
        {
          item = (currentObject as ItemUIObject).ItemRevision;
        }

        if (currentObject is FileExplorerObject || currentObject is FileVersionExplorerObject)
        {
          item = GoToAssociatedItemCommand.GetItemRevFromFile(currentObject);
        }

        if (item != null)
        {
          Connectivity.Explorer.Framework.FrameworkUtils.GoToUrlObject(item);
        }
        // Usage is recorded only after a single selection, because the early return skips it;
        // exceptions are shown to the user instead.
        CIPService.GetInstance().RecordCommandExecuted("Vault.GoTo.Item");
      }
      catch (Exception ex)
      {
        Library.ShowError(ex);
      }
    }

    public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
    {
      Document.ItemCOUIEnablement enablement = Framework.ItemCOUIEnablementCache.Instance.ItemCOUIEnablement;
      if (!enablement.ItemEnabled)
      {
        commandState.Visible = false;
        commandState.Enabled = false;
        return;
      }

      commandState.Visible = true;
      commandState.Enabled = false;

      ExplorerSelectionSet currentSelection = context.CurrentSelectionSet;
      if (currentSelection == null || currentSelection.Objects.Count != 1) return;

      IExplorerObject currentObject = currentSelection.GetSingleSelection();

      // Files are enabled without checking for an associated item, so that lookup happens only on
      // execute.
      if (currentObject is FileExplorerObject || currentObject is FileVersionExplorerObject)
      {
        commandState.Enabled = true;
        return;
      }

      var item = currentObject as ItemRevisionExplorerObject;
      if (item == null)
        item = (currentObject as ItemUIObject)?.ItemRevision;

      if (item?.ItemRevision != null)
      {
        commandState.Enabled = !(item.ItemRevision).IsNew;
        return;
      }
    }
  }
}
