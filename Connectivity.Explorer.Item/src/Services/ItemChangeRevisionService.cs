/*
 * Supplies the item-revision behaviour behind the change-revision command and its dialog.
 * OnUpdateCommand and PreOnExecuteCommand decide whether the command runs. PreOnExecuteCommand
 * then refills the caller's entity list with the selected revisions. Per-entity accessors expose
 * revision, scheme id, version, category and lifecycle consumability, and the grid methods lock or
 * colour rows from the revision's state and its restriction object. Both Set methods send the
 * changed entities with their new revision numbers, plus scheme IDs in the definition case, to
 * ItemServices on the shared connection and return the updated entities.
 */
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.Utils;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using Connectivity.Services.Item;

using Connectivity.Request.Foundation.Shared;

using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;
using static Connectivity.Explorer.Document.EntityRestrictionManager;
using Connectivity.Explorer.Foundation.Services;

using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Item.Services
{
    #region IChangeRevisionService

    public class ItemChangeRevisionService : IChangeRevisionService
    {
        #region IChangeRevisionService Members

        public bool OnUpdateCommand(ExplorerCommandContext context)
        {
            // This service's shared validation covers only the open edit dialog and the
            // edit-allowed context, so the remaining conditions live in OnUpdateCommand alone.
            if (CommonValidate(context) == false)
                return false;

            bool bItemEnableCondResult = ItemRevCommandBase.EnableMultiItemRev(context.CurrentSelectionSet);

            // The two branches differ only in the reserved-item check, which applies only outside
            // an edit context.
            if (ItemRevCommandBase.IsInEditContext(context))
                return (bItemEnableCondResult && ItemRevCommandBase.IsAdvanceFindDuringEdit(context) == false);

            else
                return (bItemEnableCondResult
                    && ItemRevCommandBase.IsAdvanceFindDuringEdit(context) == false
                    // If there is at least one Reserved Item, block the command and disable the Tool Bar Button, 
                    // regardless to whether or not it is mixed with reserved and non-reserved items.
                    // This will prevent Execute to be called and a check to Reserved items will not be triggered.
                    && ItemRevCommandBase.SelectionContainsReservedItems(context) == false);
        }

        private bool CommonValidate(ExplorerCommandContext context)
        {
            if (EditCreateForm.EditModeDialogExists
                || ItemRevCommandBase.EditAllowedFromCurrentContext(context) == false)
                return false;

            return true;
        }

        /// <summary>
        /// The accessors below dereference this result directly, so every entity passed to them
        /// must be an ItemRevision.
        /// </summary>
        private ItemRevision ItemRevision(IEntity entity)
        {
            return entity as ItemRevision;
        }

        public bool IsConsumable(IEntity entity)
        {
            ItemRevision ir = ItemRevision(entity);
            // A revision without lifecycle info counts as not consumable.
            return ir.LifecycleInfo != null && ir.LifecycleInfo.IsConsumable == true;
        }

        public bool IsTipVersionOfCurrentRevision(IEntity entity)
        {
            return ItemRevision(entity).IsTipVersionOfCurrentRevision;
        }

        public List<IEntity> SetEntityRevisionDefinitionAndNumbers(List<IEntity> changedEntities,
                                                                   List<RevisionScheme> changedRevSchms,
                                                                   List<string> changedEntityRevisionNumbers,
                                                                   string comment)
        {
            // Revision schemes are reduced to their IDs and sent alongside the entities and the
            // new revision numbers as separate lists.
            return ItemServices.Instance.UpdateRevisionDefinitionsAndNumbers(
                ConnectionManager.Instance.Connection,
                changedEntities,
                changedRevSchms.Select(scheme => scheme.ID).ToList(),
                changedEntityRevisionNumbers,
                comment).Cast<IEntity>().ToList();
        }

        public List<IEntity> SetEntityRevisionNumbers(List<IEntity> changedEntities,
                                                              List<string> changedEntityRevisionNumbers,
                                                              string comment)
        {
            // Same call shape as above but without schemes, so only revision numbers change.
            return ItemServices.Instance.UpdateItemRevisionNumbers(
                ConnectionManager.Instance.Connection,
                changedEntities,
                changedEntityRevisionNumbers,
                comment).Cast<IEntity>().ToList();
        }

        public string Revision(IEntity entity)
        {
            return ItemRevision(entity).Revision;
        }

        public long RevisionSchemeId(IEntity entity)
        {
            return ItemRevision(entity).RevisionSchemeId;
        }

        public long VersionNumber(IEntity entity)
        {
            return ItemRevision(entity).VersionNumber;
        }

        public long CategoryId(IEntity entity)
        {
            return ItemRevision(entity).CategoryInfo.CategoryId;
        }

        public bool IsHistorySelection(ExplorerCommandContext context)
        {
            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

            int count = (selectionSet != null) && (selectionSet.Objects) != null ? selectionSet.Objects.Count : 0;

            // The result is false whatever the selection holds.
            return false;
        }

        public IRelationshipGatherer CreateRelationshipGatherer(List<IEntity> entities)
        {
            return new ViewModel.ItemRevisionRelationshipGatherer(entities);
        }

        public bool CheckedOut(IEntity entity)
        {
            // Every entity is reported as not checked out.
            return false;
        }

        public void UpdateBulkRestrictions(object restrictionManagerObj, List<IEntity> entities)
        {
        }

        public void ShowingUI()
        {
        }

        public DialogResult ClosingUI(List<IEntity> entities)
        {
            return DialogResult.OK;
        }

        public string MultipleObjectsTitle(IEntity entity)
        {
            return Resource.ChangeBehaviorForMultipleItemsTitle;
        }

        public bool PreOnExecuteCommand(ExplorerCommandContext context, List<IEntity> entities)
        {
            // Only the shared checks run here, not the multi-selection, advanced-find or
            // reserved-item checks from OnUpdateCommand.
            if (CommonValidate(context) == false)
                return false;

            if (entities == null)
                entities = new List<IEntity>();

            ItemDataMgr dataMgr = new ItemDataMgr();

            // The selection is resolved with a fresh ItemDataMgr, two true flags and the
            // change-revision command text.
            List<ItemRevisionExplorerObject> itemRevs = ItemRevCommandBase.GetItemRevsFromMultiSel(context, dataMgr, true, true, Resource.cmdItemChangeRevisionText);

            // A null or empty result cancels the command.
            if (itemRevs == null || itemRevs.Count == 0)
                return false;

            // The caller's list is cleared and refilled in place with the selected revisions, in
            // the order returned.
            entities.Clear();

            // add the item revisions to the entity list
            itemRevs.ForEach(ir => entities.Add(ir.ItemRevision));

            return true;
        }

        public void CustomizeAppearance(IEntity entity, bool bIsFocused, AppearanceObject appearance, object restrictionObj)
        {
            // A restriction object of any other type leaves the appearance untouched, as does a
            // suppressed restriction.
            EntityRestriction restriction = restrictionObj as EntityRestriction;

            // Color Red when the restriction is not suppressed.
            if (restriction != null && !restriction.Suppressed)
                appearance.ForeColor = Color.Red;
        }

        public string GetToolTip(IEntity entity, object restrictionObj)
        {
            EntityRestriction restriction = restrictionObj as EntityRestriction;

            // This uses the same rule as CustomizeAppearance, so only red rows carry a tooltip;
            // all other rows get an empty string.
            if (restriction != null && !restriction.Suppressed)
                return restriction.RestrictionMessage;

            return string.Empty;
        }

        #region Custom Grid
        public bool IsCheckStateLocked(IEntity entity, List<IEntity> originalSelectedEntities)
        {
            // The check box can change only for the tip version of the current revision. Because
            // every entity starts checked, any other revision stays checked.
            return ItemRevision(entity).IsTipVersionOfCurrentRevision == false;
        }

        public bool GetInitialCheckState(IEntity entity, List<IEntity> originalSelectedEntities)
        {
            return true;
        }
        #endregion

        #region Unimplemented Members
        public bool IsDesignVisualization(IEntity entity)
        {
            // Every entity is reported as not a design visualization, and GetImageCode always
            // returns null.
            return false;
        }

        public string GetImageCode(IEntity entity)
        {
            return null;
        }

        public EViewOptions GetSupportedViewOptions()
        {
            // The three view options are combined as bit flags.
            return EViewOptions.AllView | EViewOptions.AllViewLatest | EViewOptions.AssembliesView;
        }

        public RelationshipFeatures GetSupportedRelationshipFeatures()
        {
            // The same three relationship features as the other item services are combined into
            // one value.
            ERelationshipFeatures features = ERelationshipFeatures.SupportsDifferences | ERelationshipFeatures.SupportsExpandoBars | ERelationshipFeatures.SupportsProperties;
            return new RelationshipFeatures(features);
        }
        #endregion Unimplemented Members

        #endregion IChangeRevisionService Members
    }

    #endregion IChangeRevisionService
}
