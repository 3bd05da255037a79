/*
 * Provides the go-to box for item numbers: a typed name is resolved on the server to an item
 * revision and wrapped as an explorer object for the base GotoCommand to open. Recently used names
 * come from FrequentlyUsedItemNumbers and are reloaded into the combo after each vault sign-in,
 * through the handler registered in the constructor. OnUpdate hides and disables the command
 * unless the item master control is the current view. There, visibility follows the item feature
 * flag, and the command is disabled while the selection contains BOM components.
 */
using System;

using DevExpress.XtraEditors.Repository;

using Connectivity.Explorer.Document;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.Item
{
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    public class GoToItemCommand : GotoCommand
    {
        #region Constructors

        public GoToItemCommand (RepositoryItemComboBox combo)
            : base (combo)
        {
            NullText = Connectivity.Explorer.Item.Resource.IDS_GOTO_ITEM_NULLTEXT;
            // The combo is refilled with recent item numbers every time the application raises its
            // sign-in event.
            VaultExplorerAppBase.Instance.AppSignin += new EventHandler(Application_VaultSignin);
        }

        #endregion

        #region IExplorerCommand Members

        public override void OnUpdate (ExplorerCommandContext context,
                                      ref ExplorerCommand.CommandState commandState)
        {
            if (!(ExplorerApp.Application.ExplorerForm.ViewControl is ItemMasterControl))
            {
                commandState.Visible = false;
                commandState.Enabled = false;
                return;
            }

            // Enabled is set true regardless of visibility and then cleared only when the
            // selection contains BOM components.
            commandState.Visible = ItemCOUIEnablementCache.Instance.ItemEnabled;
            commandState.Enabled = true;
			if (ItemRevCommandBase.SelectionContainsBOMComponents (context))
			{
				commandState.Enabled = false;
			}
		}

        #endregion

        #region abstract methods

        protected override RecentlyUsedNameList GetRecentlyUsedNameList ()
        {
            return FrequentlyUsedItemNumbers.Instance();
        }

        /// <summary>
        /// A null or empty name shows the empty-number error, and an unknown number shows the
        /// no-such-revision error; both return null, otherwise the server revision is wrapped.
        /// </summary>
        protected override IExplorerObject ResolveNamedObject (string objectName)
        {
            if ((objectName == null) || (objectName.Equals (string.Empty)))
            {
                HandleErrors (ErrorType.EmptyItemNumber);
                return null;
            }
            ItemRevision item = ItemDataMgr.GetItemRevisionFromServer (objectName);
			if (item == null)
			{
				HandleErrors (ErrorType.NoSuchItemRevision);
				return null;
			}
			else
			{
				return new ItemRevisionExplorerObject (item);
			}
        }
        #endregion

        #region private methods

        /// <summary>
        /// EmptyItemNumber starts at 1, so NoSuchItemRevision is 2; HandleErrors maps each value to
        /// its own message, and both use one caption.
        /// </summary>
        enum ErrorType {EmptyItemNumber = 1, NoSuchItemRevision};

        private void HandleErrors (ErrorType errorType)
        {
            string msg;
            string caption;
            switch (errorType) 
            {
                case ErrorType.EmptyItemNumber:
                    msg = Connectivity.Explorer.Item.Resource.IDS_ENTER_ITEMNUMBER_FIRST;
                    caption = Connectivity.Explorer.Item.Resource.IDS_INVALID_ITEM_NUMBER_CAPTION;
                    Library.ShowError (msg, caption);
                    break;

                case ErrorType.NoSuchItemRevision:
                    msg = Connectivity.Explorer.Item.Resource.IDS_INVALID_ITEMNUMBER;
                    caption = Connectivity.Explorer.Item.Resource.IDS_INVALID_ITEM_NUMBER_CAPTION;
                    Library.ShowError (msg, caption);
                    break;
            }
        }            
        #endregion

        void Application_VaultSignin(object sender, EventArgs e)
        {
            this.LoadRecentlyUsed(GetRecentlyUsedNameList().GetNames());
        }
    }
}
