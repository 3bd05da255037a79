using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Document.Objects;
using UnitOfMeasure = Connectivity.Services.Item.UnitOfMeasure;

namespace Connectivity.Explorer.Item
{
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    public class CreateItemCommand : ItemRevCommandBase
    {
        public CreateItemCommand()
            : base()
        {
        }

        #region Helpers

        /// <summary>
        /// The category prompt appears only if the server setting allows category assignment and
        /// the user has not turned the dialog off.
        /// </summary>
        static bool AdminAllowsPromptForCategory()
        {
            return ItemServices.Instance.GetAllowAssignCategory(ConnectionManager.Instance.Connection);
        }

        static bool UserPromptForCategory()
        {
            return !ExplorerSelectNewItemCategoryDialogSuppressionOption.Setting;
        }

        static bool CanPromptForCategory()
        {
            return AdminAllowsPromptForCategory() && UserPromptForCategory();
        }

        /// <summary>
        /// Create Item Revision
        /// </summary>
        public static bool CreateItemRevision(ItemDataMgr itemDataMgr, out ItemRevision itemRevision, bool bCategoryPrompt = false)
        {
            // -1 means no category was found; it is passed on when the default category request
            // returns no result.
            long categoryId = -1;
            if (bCategoryPrompt && CanPromptForCategory())
            {
                using (ItemCategoryForm frm = new ItemCategoryForm())
                {
                    // Cancelling the category dialog stops creation before anything is created on
                    // the server.
                    if (frm.ShowDialog() != DialogResult.OK)
                    {
                        itemRevision = null;
                        return false;
                    }
                    categoryId = frm.SelectedCategory.ID;
                }
            }
            else
            {
                Request.Foundation.Requests.Categories.GetDefaultCategory categoryRequest =
                    new Request.Foundation.Requests.Categories.GetDefaultCategory(ConnectionManager.Instance.Connection, "ITEM");
                Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(categoryRequest);
                if (categoryRequest.Result != null)
                {
                    categoryId = categoryRequest.Result.ID;
                }
            }

            itemRevision = itemDataMgr.CreateItemRevision(categoryId);

            if (itemRevision == null)
            {
                return false;
            }

            // RDT 132935
            // Using the WS SelectUnitOfMeasures to return a list of
            // UOMs that the Java WS was supplying the Thin Client.
            // Find the default UOM's in that list and set the UOM ID and unit to
            // the default value.

            List<UnitOfMeasure> unitsOfMeasure = UnitsOfMeasureCache.Instance.GetUnitsOfMeasure();

            // Only the first unit marked default is used; if none is marked, the revision keeps
            // the unit it was created with.
            foreach (UnitOfMeasure uom in unitsOfMeasure)
            {
                if (uom.IsDefault)
                {
                    itemRevision.Unit = uom.UnitName;
                    itemRevision.UnitOfMeasureId = uom.Id;
                    break;
                }
            }

            List<ItemRevision> revisions = new List<ItemRevision>();
            // With no item number assigned yet, the user must pick one; cancelling, or getting
            // anything but exactly one item back, ends creation.
            if (string.IsNullOrEmpty(itemRevision.ItemNumber))
            {
                revisions.Add(itemRevision);

                DialogResult result = DialogResult.OK;

                using (ChangeItemNumberForm frm = new ChangeItemNumberForm(revisions, ChangeItemNumberForm.ChangeItemNumberType.Create))
                {
                    result = frm.ShowDialog();

                    if (result != DialogResult.OK || frm.ItemsToUpdate.Count != 1)
                    {
                        return false;
                    }
                    // The dialog returns the updated revision, which replaces the local one.
                    itemRevision = frm.ItemsToUpdate[0];
                }
            }
            return true;
        }

        #endregion Helpers

        #region Commands

        public override void OnExecute(ExplorerCommandContext context)
        {
            ItemDataMgr itemDataMgr = null;
            ItemRevision itemRevision = null;
            try
            {
                itemDataMgr = ItemDataMgr.EditModeInstance;
                if (itemDataMgr == null)
                {
                    // A missing edit-mode data manager goes to the catch block, so the error is
                    // reported the usual way.
                    throw new Exception();
                }

                // CREATION HAPPENS HERE...
                bool required = !CreateItemRevision(itemDataMgr, out itemRevision, true);

                // At this point we've made the request to create a new item, we now
                // have our own functionality to clean up if they canceled.  
                // So let's make some noise.
                if (!required)
                {
                    // Need to reload property definitions because look up categories might
                    // have been edited at the server, after the server object was created.
                    PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject));
                    if (provider != null)
                    {
                        provider.ReloadDefinitions();
                    }

                    EditCreateForm Frm = new EditCreateForm(context, itemDataMgr);
                    Frm.SetMode(ComponentMode.NEW_MODE, false);
                    Frm.SetItemRevision(new ItemRevisionExplorerObject(itemRevision), true);
                    Frm.Show();
                }
                else
                {
                    //undo item creation/reservation
                    // Delete the item iteration created above.
                    itemDataMgr.DeleteItemIteration(itemRevision, false);
                }
            }
            catch (Exception exp)
            {
                // Removes a revision created before the failure so no half-built item is left
                // behind.
                if (itemRevision != null && itemDataMgr != null)
                {
                    //this is a unique item, hence there won't be any references to this, so its safe to
                    //delete the new revision of the item created
                    itemDataMgr.DeleteItemIteration(itemRevision, false);
                }
                ItemRestrictionUtility.HandleException(exp, BlobProviderUtils.BlobOperationTypes.Edit);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            //are we single selecting an Itemmaster??
            ExplorerSelectionSet selection = context.NavSelectionSet;
            if (selection == null)
                return;

            // Enabled only when exactly one item master is selected and editing is allowed from
            // this context.
            ItemMaster itemMaster = (ItemMaster)selection.GetSingleSelection(typeof(ItemMaster));

            if (itemMaster == null)
                return;

            if (!EditAllowedFromCurrentContext(context))
                return;

            commandState.Enabled = true;
        }

        #endregion Commands
    }
}
