/*
 * Deletes one or more selected items after confirmation, taking server-reported delete
 * restrictions into account. OnExecute resolves item revisions from the multi-selection and builds
 * a confirmation: a single item is named, several are counted. On Yes it asks the item data
 * manager for delete restrictions on the revisions' iteration IDs. If any exist, they are shown in
 * a restrictions dialog, and a Yes there triggers an unconditional delete. Without restrictions a
 * plain delete runs. Deleted items are then removed from the change list. DeleteItemMasterCommand
 * is shown but never enabled, and its execute does nothing.
 */
using System;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Currency;

namespace Connectivity.Explorer.Item
{
    public class DeleteItemCommand : ItemRevCommandBase
    {
        public DeleteItemCommand()
            : base()
        {
        }

        #region Commands

        #region Where Used

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                ItemDataMgr itemDataMgr = new ItemDataMgr();

                // The selection is resolved into item revision objects using the delete command
                // text; a null or empty result ends the command without prompting.
                List<ItemRevisionExplorerObject> lstItems = GetItemRevsFromMultiSel(context, itemDataMgr, false, true, true, Resource.cmdItemDeleteText);
                if (lstItems == null || lstItems.Count < 1)
                {
                    return;
                }

                List<long> itemMasterIds = new List<long>();
                foreach(ItemRevisionExplorerObject item in lstItems)
                {
                    itemMasterIds.Add(item.ItemRevision.MasterID);
                }

                // Show the confirm delete dialog.
                string strTitle = Resource.IDS_CONFIRMDELETEITEM_DELETECONFIRMTITLE;
                string strMessage = Resource.IDS_CONFIRMDELETEITEM_DELETECONFIRMMESSAGE;
                if (lstItems.Count == 1)
                {
                    string strTitleInfo = Resource.IDS_CONFIRMDELETEITEM_DELETECONFIRMTITLEITEM;
                    // With one item, the message embeds that object's string form; the title uses
                    // the singular item wording.
                    string strMessageInfo = string.Format(Resource.IDS_CONFIRMDELETEITEM_DELETECONFIRMMESSAGEITEM, lstItems[0]);
                    strTitle = string.Format(strTitle, strTitleInfo);
                    strMessage = string.Format(strMessage, strMessageInfo);
                }
                else
                {
                    string strTitleInfo = Resource.IDS_CONFIRMDELETEITEM_DELETECONFIRMTITLEITEMS;
                    // With several items, the count fills the message, e.g. 3 selected items gives
                    // the plural text formatted with 3.
                    string strMessageInfo = string.Format(Resource.IDS_CONFIRMDELETEITEM_DELETECONFIRMMESSAGEITEMS, lstItems.Count);
                    strTitle = string.Format(strTitle, strTitleInfo);
                    strMessage = string.Format(strMessage, strMessageInfo);
                }

                DialogResult result = Library.ShowMessage(strMessage, strTitle, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo);

                // They can cancel the operation
                // OR they can be OK with the risks and delete any assigned references.
                // Only do if user chose "Yes"
                if (result == DialogResult.Yes)
                {
                    // Explorer objects are converted to service-level revisions, which are the
                    // objects both delete calls accept.
                    List<ItemRevision> itemRevisions = ItemRevisionExplorerObject.ToService(lstItems);                    
                    List<long> itemIds = new List<long>();
                    
                    foreach (ItemRevision itemRevision in itemRevisions)
                    {
                        // Restrictions are looked up by iteration ID, so each selected revision
                        // contributes its own ID.
                        itemIds.Add(itemRevision.IterationID);
                    }

                    bool deleted = false;

                    List<ProductRestriction> deleteRestrictions = itemDataMgr.GetDeleteItemRestrictionsByIds(itemIds);

                    if (deleteRestrictions.Count > 0)
                    {
                        List<ExceptionRestriction> asserts = new List<ExceptionRestriction>();

                        foreach (ProductRestriction pr in deleteRestrictions)
                        {
                            List<string> param = new List<string>();

                            // Each restriction's Params is treated as an object array and turned
                            // into strings, then paired with the restriction code for display.
                            foreach (object o in (object[])pr.Params)
                            {
                                param.Add(o.ToString());
                            }

                            asserts.Add(new ExceptionRestriction(pr.Code, param));
                        }

                        RestrictionsDialog rd = ItemRestrictionUtility.GenerateRestrictionForm(
                                                                asserts, 
                                                                BlobProviderUtils.BlobOperationTypes.Delete, 
                                                                true, 
                                                                false);

                        // Only a Yes answer forces the delete past the restrictions; any other
                        // answer leaves deleted false, so the change list is untouched.
                        if (rd.ShowDialog() == DialogResult.Yes)
                        {
                            itemDataMgr.DeleteItemsUnconditional(itemRevisions);
                            deleted = true;
                        }
                    }
                    else
                    {
                        // With no restrictions reported, the regular delete runs directly.
                        itemDataMgr.DeleteItems(itemRevisions);
                        deleted = true;
                    }

                    // If deleted,  remove from visible ChangeList instances
                    if (deleted)
                    {
                        // Each deleted explorer object is reported to the change list so views
                        // showing it can drop it.
                        foreach (ItemRevisionExplorerObject itemRev in lstItems)                         
                        {
                            context.ChangeList.OnRemoval(itemRev);
                        }
                    }
                }   
            }
            catch (Exception ex)
            {
                // Every failure, including those from the delete calls, is routed through the
                // restriction handler as a Delete operation.
                ItemRestrictionUtility.HandleException(ex, BlobProviderUtils.BlobOperationTypes.Delete);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;            
            // Disabled by default, so each early return below leaves the command unavailable.
            commandState.Enabled = false;

            ExplorerSelectionSet sel = context.CurrentSelectionSet;
            if (sel == null || sel.Objects.Count < 1)
            {
                return;
            }

            if (!EditAllowedFromCurrentContext(context))
            {
                commandState.Enabled = false;
                return;
            }

            // If we're allowing items only to be select
            // we need to pull out our ItemRevision before the isDeleteable check.
            ItemRevisionExplorerObject item = null;
            // Only the first selected object is inspected here. It may be a revision object or an
            // ItemUIObject wrapping one; any other type leaves the command disabled.
            if (sel.Objects[0] is ItemRevisionExplorerObject)
            {
                item = (ItemRevisionExplorerObject)sel.Objects[0];
            }
            else if (sel.Objects[0] is ItemUIObject)
            {
                item = ((ItemUIObject)sel.Objects[0]).ItemRevision;
            }
            if (item == null)
            {
                return;
            }

            // current selection set is enough to tell if selections are all valid.
            bool enableCommand = EnableMultiItemRev(context.CurrentSelectionSet);
            enableCommand |= EnableMultiItemRev(context.ViewSelectionSet);
            commandState.Enabled = ( enableCommand && (!IsAdvanceFindDuringEdit(context)));
        }
        #endregion Where Used

        #endregion Commands
    }

    public class DeleteItemMasterCommand : ExplorerCommand
    {
        public DeleteItemMasterCommand()
            : base()
        {
        }

        /// <summary>
        /// Executing this command has no effect.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            // With Enabled always false, this command can be seen but never run.
            commandState.Enabled = false;
        }
    }
}
