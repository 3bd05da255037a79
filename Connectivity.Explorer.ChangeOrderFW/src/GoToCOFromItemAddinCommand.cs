using System;
using System.Windows.Forms;

using DevExpress.XtraEditors.Repository;

using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;

using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Item;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
   
    public class GoToCOFromItemAddinCommand : GoToCOFromItemCommand
    {
        #region Constructor
        public GoToCOFromItemAddinCommand() : base() { }
        #endregion

        // Overrides OnExecute: the change order is opened through its URL instead of switching the view.
        #region Event Handlers
        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("GoToCOFromItemCommand_OnExecute_Start");

            try
            {
                // Find the change order associated with the item selected from the context.
                ChangeOrder changeOrder = GetChanngeorder(context);

                if (changeOrder != null)
                {
                    // create the url for the change order and redirect it to the client.
                    ChangeOrderExplorerObject selectedCOExplorerObject = new ChangeOrderExplorerObject(changeOrder);
                    FrameworkUtils.GoToUrlObject(selectedCOExplorerObject);
                }

                // Record Command executed for Usage tracking.
                CIPService.GetInstance().RecordCommandExecuted("Vault.GoTo.COFromItem", default(CommandContext));
            }

            catch (Exception e)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e);
            }
        }
        #endregion
    } // class GoToCOFromItemAddinCommand
} // namespace Connectivity.Explorer.ChangeOrderFW
