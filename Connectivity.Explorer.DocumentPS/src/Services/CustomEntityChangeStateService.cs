/*
 * Adapts the generic change-state workflow to custom entities. The command is enabled only when
 * every selected object is an uncloaked custom entity and all share one subtype. The other members
 * cast each IEntity to CustomEntity to read its iteration id, lifecycle state and definition.
 * Lifecycle updates for all entities go through one request wrapper call. Dialog titles come from
 * the subtype's plural display name, which a server request fetches. Relationship options are
 * limited to recursive children and links, and cloaked entities start unchecked and locked.
 */
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.Foundation.Services;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Common;
using Connectivity.Request.DocumentPS.Requests.Entities;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Currency;

namespace Connectivity.Explorer.DocumentPS.Services
{
    public class CustomEntityChangeStateService : IChangeStateService
    {
        public CustomEntityChangeStateService()
        {
        }

        #region IChangeStateService Members

        public bool PreOnExecuteCommand(ExplorerCommandContext context, List<IEntity> selection)
        {
            return true;
        }

        public bool OnUpdateCommand(ExplorerCommandContext context)
        {
            // Unwraps each selected explorer object into its contained entity; an object whose
            // content is not an IEntity becomes a null entry rather than being dropped.
            List<IEntity> selEntities = (from eo in context.CurrentSelectionSet.Objects.Cast<IExplorerObject>() select eo.ContainedObject as IEntity).ToList();
            // The as-then-is test is false for both non-custom entities and null entries, so
            // either kind disables the command.
            if (selEntities.Any(ent => !((ent as CustomEntity) is CustomEntity)))
            {
                return false;
            }

            List<CustomEntity> ceList = (from e in selEntities select e as CustomEntity).ToList();
            // The first entity's subtype is the reference; a selection mixing, for example,
            // subtypes 5 and 7 makes the Find below return a match and disables the command.
            long stId = (selEntities[0] as CustomEntity).SubtypeId;
            if (ceList.Find(ce => ce.SubtypeId != stId) != null)
            {
                return false;
            }

            //We don't allow changing the state of cloaked objects
            if (ceList.Find(ce => ce.IsCloaked == true) != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Restricts displayed links to the first entity's class id, so the list needs at least one
        /// entry, and entities of other classes in it do not widen the filter.
        /// </summary>
        public RelationshipFeatures GetSupportedRelationshipFeatures(List<IEntity> entityList)
        {
            // Dependencies and whereused relationship can't be supported for custom entities
            ERelationshipFeatures eRValue = ERelationshipFeatures.IncludeRecursiveChildren | ERelationshipFeatures.IncludeLinks;
            RelationshipFeatures relationshipFeatures = new RelationshipFeatures(eRValue);
            relationshipFeatures.IncludeLinks_ShowOnlyTheseEntityClassIds = new string[] { entityList[0].EntityClassId };
            return relationshipFeatures; 
        }

        public EViewOptions GetSupportedViewOptions()
        {
            return EViewOptions.LifecycleTransition | EViewOptions.Relationships;
        }

        /// <summary>
        /// Generate relashionship gatherer for CustomEntity
        /// </summary>
        /// <param name="entityList">An IEntity list</param>
        /// <returns>Relationship gatherer for CustomEntity</returns>
        public IRelationshipGatherer CreateRelationshipGatherer(List<IEntity> entityList)
        {
            // Cast throws if any entry is not a CustomEntity, so callers must pass only custom
            // entities, as OnUpdateCommand requires of the selection.
            IEnumerable<CustomEntity> ceList = entityList.Cast<CustomEntity>().ToList();

            return new CustomEntityRelationshipGatherer(ceList);
        }

        public IEntityChangeStateInfo CreateChangeStateInfo(IEntity entity, LifecycleState fromState, LifecycleDefinition fromDefiniton)
        {
            // The starting state and definition come from the caller rather than being read from
            // the entity's LifecycleInfo here.
            CustomEntity ce = entity as CustomEntity;

            return new CustomEntityChangeStateInfo(fromDefiniton, fromState, ce);
        }

        public long GetEntityId(IEntity entity)
        {
            // The iteration id, not another id of the entity, is what this service reports as the
            // entity id.
            return (entity as CustomEntity).EntityIterationId;
        }

        public long GetStateId(IEntity entity)
        {
            return (entity as CustomEntity).LifecycleInfo.StateId;
        }

        public long GetDefinitionId(IEntity entity)
        {
            return (entity as CustomEntity).LifecycleInfo.DefinitionId;
        }

        public IEnumerable<IEntity> UpdateLifecycleStates(Connection vdfConn, IEnumerable<IEntity> entities, IEnumerable<LifecycleState> toStates, string strComment, long? changeOrderId = null)
        {
            // All entities and target states go to the wrapper in a single call, and the entities
            // it returns become the result.
            return DocumentPSRequestWrappers.UpdateCustomEntityLifecycleStatesRequestWrapper(entities.Select(e => e as CustomEntity), toStates, strComment);
        }

        public IEnumerable<IEntity> UpdateLifecycleDefinitions(Connection vdfConn, IEnumerable<IEntity> entities, IEnumerable<LifecycleDefinition> toDefinitions, IEnumerable<LifecycleState> toStates, string strComment, long? changeOrderId = null)
        {
            return DocumentPSRequestWrappers.UpdateCustomEntityLifeCycleDefinitionsRequestWrapper(entities.Select(e => e as CustomEntity), toDefinitions, toStates, strComment);
        }

        public bool SupportsComments()
        {
            // Comments are not supported for CustomEntity
            return false;
        }

        public string MultipleObjectsTitle(IEntity entity)
        {
            return GetPluralName(entity);
        }

        public string RestrictionInfoText(IEntity entity)
        {
            return GetPluralName(entity);
        }

        /// <summary>
        /// Each call builds and executes a request on the shared connection before reading its
        /// result, so every title or restriction text costs one server round trip.
        /// </summary>
        private string GetPluralName(IEntity entity)
        {
            CustomEntity ce = entity as CustomEntity;
            GetCustomEntitySubtypeByEntityClassId request = new GetCustomEntitySubtypeByEntityClassId(ConnectionManager.Instance.Connection, ce.EntityClassId);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result.PluralDisplayName;
        }

        public void BuildRestrictionAndReason(ExceptionRestriction res, out string restriction, out string reason)
        {
            // Produces no restriction or reason text for any exception restriction.
            restriction = null;
            reason = null;
        }

        public bool IsCheckStateLocked(IEntity entity)
        {
            // Cloaked entities are locked, and GetInitialCheckState returns false for them, so
            // they stay unchecked.
            if (entity.IsCloaked)
            {
                return true;
            }

            return false;
        }

        public bool GetInitialCheckState(IEntity entity)
        {
            if (entity.IsCloaked)
            {
                return false;
            }
            return true;
        }

        public string RelationshipPreferencesCategoryName ()
        {
            return "ChangeState Dialog RelationshipOptions";
        }

        public void ShowingUI()
        {
        }

        public void UpdateBulkRestrictions(object restrictionManagerObj, List<IEntity> entities)
        {
        }

        public DialogResult ClosingUI(List<IEntity> entities)
        {
            // Closing is never blocked here, unlike the file services in this document, which
            // check a bulk-file threshold first.
            return DialogResult.OK;
        }
        #endregion
    }
}
