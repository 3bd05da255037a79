/*
 * Supplies the item-revision behaviour behind the change-category command and its dialog.
 * OnUpdateCommand and PreOnExecuteCommand share CommonValidate, so execution stops on exactly the
 * conditions that disable the command. After that, PreOnExecuteCommand refills the caller's entity
 * list with the selected revisions. The dialog then asks per-entity questions here, such as
 * editability, initial check state and category id; cloaked revisions start unchecked, are locked
 * and are read-only. SubmitChanges sends every entity with the chosen categories and comment as
 * one request through the shared request executor and returns that request's results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;

using Autodesk.Connectivity.WebServices;

using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

using Connectivity.Common;
using Connectivity.Application.VaultBase;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Foundation.Services;

using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Services;

using Connectivity.Request.Common;
using Connectivity.Request.Runtime;

using Connectivity.Services.Item;

using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
using ItemRevision = Connectivity.Services.Item.ItemRevision;

namespace Connectivity.Explorer.Item.Services
{
    #region IChangeCategoryService

    public class ItemChangeCategoryService : IChangeCategoryService
    {
        #region IChangeCategoryService Members

        public bool OnUpdateCommand(ExplorerCommandContext context)
        {
            // The enabled state is exactly the shared validation; no item data manager is created
            // on this path.
            return CommonValidate(context);
        }

        public bool PreOnExecuteCommand(ExplorerCommandContext context, List<IEntity> entities)
        {
            // The same checks as OnUpdateCommand run again before any item data is loaded.
            if (CommonValidate(context) == false)
                return false;

            ItemDataMgr dataMgr = new ItemDataMgr();

            // Here the selection is resolved with a fresh ItemDataMgr, two true flags and the
            // command text, whereas CommonValidate passes null, false, false and an empty string.
            List<ItemRevisionExplorerObject> itemRevs = ItemRevCommandBase.GetItemRevsFromMultiSel(context, dataMgr, true, true, Resource.cmdChangeCategoryText);

            // A null or empty result cancels the command and leaves the caller's list as it was
            // passed in.
            if (itemRevs == null || itemRevs.Count < 1)
                return false;

            // The caller's list is cleared and refilled in place, so afterwards it holds only the
            // selected revisions, in the order returned.
            entities.Clear();

            // add the item revisions to the entity list
            itemRevs.ForEach(delegate (ItemRevisionExplorerObject ir)
            {
                entities.Add(ir.ItemRevision);
            });

            return true;
        }

        private bool CommonValidate(ExplorerCommandContext context)
        {
            // Checks run in order and the first failing one returns false, so the selection is
            // only resolved when all four pass.
            if (EditCreateForm.EditModeDialogExists
                || ItemRevCommandBase.EditAllowedFromCurrentContext(context) == false
                || ItemRevCommandBase.EnableMultiItemRev(context.CurrentSelectionSet) == false
                || ItemRevCommandBase.IsAdvanceFindDuringEdit(context))
                return false;

            List<ItemRevisionExplorerObject> itemRevs = ItemRevCommandBase.GetItemRevsFromMultiSel(context, null, false, false, string.Empty);

            // One cloaked revision anywhere in the selection is enough to disable the command.
            if (itemRevs.Find(delegate (ItemRevisionExplorerObject ent)
            {
                return ent.ItemRevision.IsCloaked;
            }) != null)
                return false;

            return true;
        }

        public RelationshipFeatures GetSupportedRelationshipFeatures()
        {
            // The three relationship features are combined as bit flags into one value.
            ERelationshipFeatures features = (ERelationshipFeatures.SupportsDifferences | ERelationshipFeatures.SupportsExpandoBars | ERelationshipFeatures.SupportsProperties);
            return new RelationshipFeatures(features);
        }

        public EViewOptions GetSupportedViewOptions()
        {
            return EViewOptions.AllView | EViewOptions.AllViewLatest | EViewOptions.AssembliesView;
        }

        public string RelationshipPreferencesCategoryName()
        {
            return "ChangeItemCategory Dialog RelationshipOptions";
        }

        public bool SupportsCategoryRules()
        {
            return true;
        }

        public IRelationshipGatherer CreateRelationshipGatherer(List<IEntity> entities)
        {
            return new ViewModel.ItemRevisionRelationshipGatherer(entities);
        }

        public void RemoveRestrictedEntities(IEnumerable<long> restrictedIDs, ref List<IEntity> entities)
        {
            
        }

        public IList<IEntity> SubmitChanges(Connection vdfConn,
                                            IEnumerable<IEntity> entities,
                                            List<EntityCategory> categories,
                                            string comments)
        {
            // Each entity is converted with an as-cast, so an entity that is not an ItemRevision
            // becomes a null entry in the list rather than being dropped.
            var toSubmit = entities.Select(e => e as ItemRevision).ToList();
            UpdateItemCategories updateCategoryRequest = new UpdateItemCategories(vdfConn, toSubmit, categories, comments);

            RequestRuntimeManager.Instance.RequestExecutor.Execute(updateCategoryRequest);
            // Result is read right after Execute, and each returned revision is cast back to
            // IEntity for the caller.
            return updateCategoryRequest.Result.Cast<IEntity>().ToList();
        }

        public bool IsColumnEditable(IEntity entity)
        {
            ItemRevision ir = entity as ItemRevision;

            // Cloaked revisions get no editable column; every other revision does.
            if (ir.IsCloaked)
                return false;

            return true;
        }

        public bool SupportsComments()
        {
            return true;
        }

        public bool SupportsLinks()
        {
            return false;
        }

        public long CategoryId(IEntity entity)
        {
            ItemRevision itemRev = entity as ItemRevision;
            // The category id comes from the revision's CategoryInfo.
            return itemRev.CategoryInfo.CategoryId;
        }

        public bool IsCheckStateLocked(IEntity entity)
        {
            // The check state of a cloaked entity cannot be changed.
            if (entity.IsCloaked)
                return true;

            return false;
        }

        public bool GetInitialCheckState(IEntity entity)
        {
            // Paired with IsCheckStateLocked, a cloaked entity starts unchecked and cannot be
            // checked, so it never takes part in the change.
            if (entity.IsCloaked)
                return false;

            return true;
        }

        public void BuildRestrictionAndReason(ExceptionRestriction res, out string restriction, out string reason)
        {
            // Both out values are set to null first so they are defined when no
            // IRestrictionService is registered; otherwise the service overwrites them.
            restriction = null;
            reason = null;

            IRestrictionService restrictionService = CommonApp.Instance.Services.Get<IRestrictionService>();

            if (restrictionService != null)
                restrictionService.BuildRestrictionAndReason(res, out restriction, out reason);
        }

        public void ShowingUI()
        {
        }

        public void UpdateBulkRestrictions(object restrictionManagerObj, List<IEntity> entities)
        {
        }

        public DialogResult ClosingUI(List<IEntity> entities)
        {
            // The dialog is always allowed to close with OK.
            return DialogResult.OK;
        }

        public string MultipleObjectsTitle(IEntity entity)
        {
            return Resource.ChangeBehaviorForMultipleItemsTitle;
        }

        #endregion IChangeCategoryService Members
    }

    #endregion IChangeCategoryService
}
