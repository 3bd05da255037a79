/*
 * Supplies the item-revision behaviour behind the change-state command and its dialog.
 * PreOnExecuteCommand refreshes the category settings cache and then decides whether lifecycle
 * changes must go through a change order. If they must, it shows a restriction dialog and cancels;
 * otherwise it refills the caller's entity list with the selected revisions. OnUpdateCommand
 * disables the command when any selected revision is controlled by a change order or cloaked.
 * Accessors map each revision to its iteration id, state id and definition id, with fixed
 * fallbacks when lifecycle info is absent. The two update methods each run one request through the
 * shared request executor and return its result.
 */
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using Autodesk.Connectivity.WebServices;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Foundation.Services;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Foundation.Services;
using Connectivity.Request.Common;
using Connectivity.Request.Runtime;
using Connectivity.Services.Item;
using RestrictLifecycleChange = Connectivity.Services.Item.RestrictLifecycleChange;

using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Forms.Settings;

namespace Connectivity.Explorer.Item.Services
{
    #region IChangeStateService

    public class ItemChangeStateService : IChangeStateService
    {
        #region IChangeStateService Members

        public bool PreOnExecuteCommand(ExplorerCommandContext context, List<IEntity> entities)
        {
            Connection conn = ConnectionManager.Instance.Connection;

            // Refresh to get Lifecycle Category settings
            ItemServices.Instance.Cache.Refresh(conn, ItemServiceCache.ItemServiceCacheRefreshFlags.CategorySettings);

            // The permission check uses the fixed value 113; its result only matters when the
            // setting is neither Always nor Never.
            bool hasAdminRights = RequestWrapper.IsUserAllowed(113L);
            // The setting is read after the refresh, so it reflects the category settings just
            // fetched for this connection.
            RestrictLifecycleChange restrictLifecycle = ItemServices.Instance.Cache.RestrictLifeCycleStateChangeToChangeOrder;

            // Always restricts every user and Never restricts no one. Any other value restricts
            // only users without the right: with hasAdminRights false the expression becomes true,
            // and with it true the expression becomes false.
            bool shouldRestrictLifecycle = (restrictLifecycle == RestrictLifecycleChange.Always) || (!hasAdminRights && (restrictLifecycle != RestrictLifecycleChange.Never));

            ItemDataMgr dataMgr = new ItemDataMgr();

            // The selection is resolved before the restriction check because the restriction
            // message needs the revision count and the first revision's name.
            List<ItemRevisionExplorerObject> itemRevs = ItemRevCommandBase.GetItemRevsFromMultiSel(context, dataMgr, true, true, Resource.cmdChangeStateText);

            if (shouldRestrictLifecycle)
            {
                ShowRestrictionsSettings settings = new ShowRestrictionsSettings(Resource.ChangeStateItemsOperationFailedTitle, ShowRestrictionsSettings.IconType.Error);
                settings.SetDescription(Resource.ChangeStateItemsOperationFailedDescription, Resource.ChangeStateItemsOperationFailedDescription);

                // With exactly one revision the message names it; any other count, including zero,
                // uses the multiple-items text.
                string message = (itemRevs.Count == 1) ? string.Format(Resource.IDS_LIFECYCLE_RESTRICTION_ITEM, itemRevs[0].Name) : Resource.RestrictedToCOMultipleItems;
                string restriction = Resource.IDS_LIFECYCLE_CO_CONTROLLED;
                Restriction r = new Restriction(message, restriction, false);
                settings.AddRestriction(r);

                // After the restriction dialog is shown, returning false cancels the command and
                // leaves the caller's list untouched.
                Library.ShowRestrictions(settings);

                return false;
            }

            // The caller's list is cleared and refilled in place with the selected revisions, in
            // the order returned.
            entities.Clear();

            // add the item revisions to the entity list
            itemRevs.ForEach(delegate (ItemRevisionExplorerObject ir)
            {
                entities.Add(ir.ItemRevision);
            });

            return true;
        }

        public bool OnUpdateCommand(ExplorerCommandContext context)
        {
            return CommonValidate(context);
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

            // Any revision controlled by a change order disables the command, as does any cloaked
            // revision below.
            if (itemRevs.Find(delegate (ItemRevisionExplorerObject ir)
            {
                return ir.ItemRevision.ControlledByChangeOrder;
            }) != null)
                return false;

            if (itemRevs.Find(delegate (ItemRevisionExplorerObject ent)
            {
                return ent.ItemRevision.IsCloaked;
            }) != null)
                return false;

            return true;
        }

        public RelationshipFeatures GetSupportedRelationshipFeatures(List<IEntity> entityList)
        {
            // The three relationship features are combined as bit flags; the entity list does not
            // affect the result.
            ERelationshipFeatures features = (ERelationshipFeatures.SupportsDifferences | ERelationshipFeatures.SupportsExpandoBars | ERelationshipFeatures.SupportsProperties);
            return new RelationshipFeatures(features);
        }

        public EViewOptions GetSupportedViewOptions()
        {
            return EViewOptions.AllView | EViewOptions.AllViewLatest | EViewOptions.AssembliesView;
        }

        public IRelationshipGatherer CreateRelationshipGatherer(List<IEntity> entityList)
        {
            return new ViewModel.ItemRevisionRelationshipGatherer(entityList);
        }

        public IEntityChangeStateInfo CreateChangeStateInfo(IEntity entity, LifecycleState fromState, LifecycleDefinition fromDefiniton)
        {
            // The revision's current definition and state are handed to the info object as the
            // starting point of the change.
            return new ItemRevisionChangeStateInfo(fromDefiniton, fromState, entity);
        }

        public long GetEntityId(IEntity entity)
        {
            ItemRevision ir = entity as ItemRevision;
            // The id reported for an entity is the revision's EntityIterationId.
            return ir.EntityIterationId;
        }

        public long GetStateId(IEntity entity)
        {
            ItemRevision ir = entity as ItemRevision;

            // A revision without lifecycle info reports state id -1, while GetDefinitionId reports
            // 0 in the same case.
            if (ir.LifecycleInfo == null)
                return -1;

            return ir.LifecycleInfo.StateId;
        }

        public long GetDefinitionId(IEntity entity)
        {
            ItemRevision ir = entity as ItemRevision;

            if (ir.LifecycleInfo == null)
                return 0;

            return ir.LifecycleInfo.DefinitionId;
        }

        public IEnumerable<IEntity> UpdateLifecycleStates(Connection vdfConn,
                                                          IEnumerable<IEntity> entities,
                                                          IEnumerable<LifecycleState> toStates,
                                                          string strComment,
                                                          long? changeOrderId = null)
        {
            // Select is deferred, so the as-casts happen when the request enumerates the
            // revisions, and any entity that is not an ItemRevision becomes null.
            var ieRevs = entities.Select(e => e as ItemRevision);
            // Target states, comment and the optional change order id, which is null when omitted,
            // are passed to the request unchanged.
            UpdateItemLifecycleStates updateLCS = new UpdateItemLifecycleStates(vdfConn,
                                                                                ieRevs,
                                                                                toStates,
                                                                                strComment, changeOrderId);

            RequestRuntimeManager.Instance.RequestExecutor.Execute(updateLCS);
            // Result is read right after Execute and returned as the updated entities.
            return updateLCS.Result;
        }

        public IEnumerable<IEntity> UpdateLifecycleDefinitions(Connection vdfConn,
                                                               IEnumerable<IEntity> entities,
                                                               IEnumerable<LifecycleDefinition> toDefinitions,
                                                               IEnumerable<LifecycleState> toStates,
                                                               string strComment,
                                                               long? changeOderId = null)
        {
            var ieRevs = entities.Select(e => e as ItemRevision);
            // Target definitions and states go to the request as separate sequences alongside the
            // revisions.
            UpdateItemLifecycleDefinitions updateLCD = new UpdateItemLifecycleDefinitions(vdfConn,
                                                                                          ieRevs,
                                                                                          toDefinitions,
                                                                                          toStates,
                                                                                          strComment, changeOderId);

            RequestRuntimeManager.Instance.RequestExecutor.Execute(updateLCD);
            return updateLCD.Result;
        }

        public bool SupportsComments()
        {
            return true;
        }

        public string MultipleObjectsTitle(IEntity entity)
        {
            return Resource.ChangeBehaviorForMultipleItemsTitle;
        }

        public string RestrictionInfoText(IEntity entity)
        {
            // Every entity gets the same restriction text.
            return Resource.restrictionDialogMessage_IntransitableItems;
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

        #region IChangeStateService Members

        #region Custom Grid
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
            // checked, so it never takes part in the state change.
            if (entity.IsCloaked)
                return false;

            return true;
        }
        #endregion IChangeStateService Members
        #endregion

        public string RelationshipPreferencesCategoryName()
        {
            // This name differs from the change-category service's, so the two dialogs use
            // separate relationship preference categories.
            return "ChangeItemState Dialog RelationshipOptions";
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

        #endregion IChangeStateService Members
    }

    #endregion IChangeStateService
}
