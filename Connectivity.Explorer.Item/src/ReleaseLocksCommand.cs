/*
 * Asks the user to confirm, then deletes the connection's uncommitted items. After the success
 * message it clears the property cache and refreshes navigation. The command is blocked while an
 * edit-mode dialog exists, both in enablement and again at execution, and a failure shows an error
 * instead.
 */
using System;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
  class ReleaseLocksCommand : ItemRevCommandBase
  {
    public ReleaseLocksCommand()
      : base()
    {
    }

    public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
    {
      // When not connected, the state is left as the caller passed it in.
      if (!VaultVisibilityCommand.IsConnected()) return;

      commandState.Visible = true;
      commandState.Checked = false;
      commandState.Enabled = !EditCreateForm.EditModeDialogExists;
    }

    public override void OnExecute(ExplorerCommandContext context)
    {
      if (EditCreateForm.EditModeDialogExists) return;
      PerformanceLoggingUtil.LogPerformanceMessage("ReleaseLocksCommand_OnExecute_Start");
      DialogResult dr = Library.ShowMessage(Resource.ReleaseLocksMessage, Resource.cmdReleaseLocksCaption, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo);
      if (dr == DialogResult.Yes)
      {
        // invoke release dummies process
        try
        {
          ItemServices.Instance.DeleteUncommittedItems(ConnectionManager.Instance.Connection, true);
          if (Library.ShowMessage(Resource.ReleaseLocksSuccess, Resource.cmdReleaseLocksCaption, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OKOnly) == DialogResult.OK)
          {
            // This runs only when the success message returns OK, so cached properties and the
            // tree reflect the deleted items.
            FoundationRequestWrapper.ClearPropertyCache();
            ExplorerApp.Application.ExplorerForm.NavigationControl.RefreshControl();
          }
        }
        catch (Exception)
        {
          Library.ShowError(Resource.ReleaseLocksFailed, Resource.cmdReleaseLocksCaption);
        }
      }
      // The finish message is logged on every path past the edit-dialog check, including No and
      // failure.
      PerformanceLoggingUtil.LogPerformanceMessage("ReleaseLocksCommand_OnExecute_Finished");
    }

  }
}
