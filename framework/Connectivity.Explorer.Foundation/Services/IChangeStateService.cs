/*
 * Declares the hooks the change-state command calls for one kind of entity: its ids, the
 * change-state info built from its current state and definition, the two update calls that write
 * new lifecycle states or definitions over a Vault connection, and the dialog's restrictions and
 * check states. Signatures only; the call order belongs to the caller.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;

namespace Connectivity.Explorer.Foundation.Services
{
    /// <summary>
    /// What the change-state command needs from one kind of entity (file, folder, item, custom
    /// object): its lifecycle ids, the update calls and the dialog's per-entity behaviour.
    /// </summary>
    public interface IChangeStateService
    {
        bool PreOnExecuteCommand(ExplorerCommandContext context, List<IEntity> entities);
        bool OnUpdateCommand(ExplorerCommandContext context);
        /// <summary>
        /// Unlike the category and revision services, this one receives the entity list, so the
        /// features offered can depend on the selection.
        /// </summary>
        RelationshipFeatures GetSupportedRelationshipFeatures(List<IEntity> entityList);
        EViewOptions GetSupportedViewOptions();
        IRelationshipGatherer CreateRelationshipGatherer(List<IEntity> entityList);
        IEntityChangeStateInfo CreateChangeStateInfo(IEntity entity, LifecycleState fromState, LifecycleDefinition fromDefiniton);
        long GetEntityId(IEntity entity);
        long GetStateId(IEntity entity);
        long GetDefinitionId(IEntity entity);
        /// <summary>
        /// changeOrderId is optional and defaults to null; this call takes only target states,
        /// while UpdateLifecycleDefinitions takes target definitions and states.
        /// </summary>
        IEnumerable<IEntity> UpdateLifecycleStates(Connection vdfConn, IEnumerable<IEntity> entities,
            IEnumerable<LifecycleState> toStates, string strComment, long? changeOrderId = null);
        IEnumerable<IEntity> UpdateLifecycleDefinitions(Connection vdfConn, IEnumerable<IEntity> entities,
            IEnumerable<LifecycleDefinition> toDefinitions, IEnumerable<LifecycleState> toStates, string strComment, long? changeOrderId = null);
        bool SupportsComments();
        string MultipleObjectsTitle(IEntity entity);
        string RestrictionInfoText(IEntity entity);
        /// <summary>
        /// Both texts are out parameters and must be assigned before returning.
        /// </summary>
        void BuildRestrictionAndReason(ExceptionRestriction res, out string restriction, out string reason);
        bool IsCheckStateLocked(IEntity entity);
        bool GetInitialCheckState(IEntity entity);
        string RelationshipPreferencesCategoryName();
        void ShowingUI();
        void UpdateBulkRestrictions(object restrictionManagerObj, List<IEntity> entities);
        DialogResult ClosingUI(List<IEntity> entities);
    }
}
