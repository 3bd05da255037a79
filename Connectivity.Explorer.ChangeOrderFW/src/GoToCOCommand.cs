/*
 * Backs a combo-box go-to field for change orders. Text typed by the user is resolved by change
 * order number into an explorer object, and an empty entry or an unknown number shows an error
 * dialog. The drop-down's recent names come from FrequentlyUsedCONumbers and are reloaded whenever
 * a vault sign-in event fires. The command shows only while the change order master view is active
 * and change orders are enabled.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors.Repository;

using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;

using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.ChangeOrderObjects;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type=typeof(ChangeOrderExplorerObject))]
    public class GoToCOCommand : GotoCommand
    {
	    #region The possible Errors for the Command
        /// <summary>
        /// Each value picks one message pair in HandleErrors; any other value shows nothing.
        /// </summary>
        private enum ErrorType
        {
            EmptyCONumber=1,
            NoSuchCORevision=2
        }
		#endregion

        public GoToCOCommand(
			RepositoryItemComboBox combo) : base(combo)
		{
			this.NullText = Connectivity.Explorer.ChangeOrderFW.Resource.IDS_GOTO_ECO_NULLSTRING;
            // Hook into the sign-in event (so that MRU list can be refreshed appropriately).
            VaultExplorerAppBase.Instance.AppSignin += new EventHandler(Application_VaultSignin);
        }

        protected override RecentlyUsedNameList GetRecentlyUsedNameList()
        {
            return FrequentlyUsedCONumbers.Instance();
        }
        protected override IExplorerObject ResolveNamedObject(string objectName)
        {
            #region Check that a valid name has been entered in the CB
            // Null and empty both count as missing; a string of spaces is not caught here and goes
            // on to the number lookup.
            if (objectName == null || objectName.Equals(string.Empty))
            {
                HandleErrors(ErrorType.EmptyCONumber);
                return null;
            }
            #endregion

            ChangeOrderObjects.ChangeOrderMgr CODataMgr = GetChangeOrderMgr();
            // A missing manager returns null without telling the user.
            if (CODataMgr == null)
                return null;

            #region Get the CO and check if found
            // A null result means no order has that number, so the user sees the invalid-number
            // message.
            ChangeOrder coToUse = CODataMgr.GetChangeOrderByNumber(objectName);
            if (coToUse == null)
            {
                HandleErrors(ErrorType.NoSuchCORevision);
                return null;
            }
            #endregion

            return new ChangeOrderObjects.ChangeOrderExplorerObject(coToUse);
        }

        #region Handle Errors that we get along the way
        private void HandleErrors(ErrorType errorType)
        {
            string message, caption;
            switch (errorType)
            {
                case ErrorType.EmptyCONumber:
                    message = Resource.IDS_ENTER_CONUMBER_FIRST;
                    caption = Resource.IDS_INVALID_CO_NUMBER_CAPTION;
                    Library.ShowError(message, caption);
                    break;

                case ErrorType.NoSuchCORevision:
                    message = Resource.IDS_INVALID_CONUMBER;
                    caption = Resource.IDS_INVALID_CO_NUMBER_CAPTION;
                    Library.ShowError(message, caption);
                    break;

                default:
                    break;
            }
        }
        #endregion

        #region State Collection maintanence
        /// <summary>
        /// Refills the combo's recent names from the shared list each time the sign-in event
        /// subscribed in the constructor fires.
        /// </summary>
        private void Application_VaultSignin(object sender, EventArgs e)
        {
            this.LoadRecentlyUsed(GetRecentlyUsedNameList().GetNames());
        }
        #endregion

        private ChangeOrderMgr GetChangeOrderMgr()
        {
            return ChangeOrderMgr.Instance;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Outside the change order master view the command is hidden and disabled.
            if (!(ExplorerApp.Application.ExplorerForm.ViewControl is COMasterControl))
            {
                commandState.Visible = false;
                commandState.Enabled = false;
                return;
            }

            // Enabled is set to true even when Visible is false because change orders are
            // disabled.
            commandState.Visible = Connectivity.Explorer.Framework.ItemCOUIEnablementCache.Instance.COEnabled;
            commandState.Enabled = true;
        }
    } // class GoToCOCommand
} // namespace Connectivity.Explorer.ChangeOrderFW
