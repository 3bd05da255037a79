/*
 * Supplies the folder behaviour of the change-state command and its dialog. OnUpdateCommand
 * enables the command only when every selected item is a folder, none is the vault root and none
 * is cloaked; PreOnExecuteCommand adds no further check. In the dialog, members cast each IEntity
 * to Folder, lock and uncheck only cloaked rows, gather relationships with
 * FolderRelationshipGatherer, and send updates through DocumentPSRequestWrappers without a change
 * order id. No bulk limits apply, so ShowingUI and UpdateBulkRestrictions do nothing and ClosingUI
 * always returns OK.
 */
namespace Connectivity.Explorer.DocumentPS.Services
{
    using Autodesk.DataManagement.Client.Framework.Currency;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Document.ViewModel;
    using Connectivity.Explorer.DocumentPS.ViewModel;
    using Connectivity.Explorer.Framework;
    using Connectivity.Explorer.Foundation.Services;
    using Connectivity.Request.Foundation.Currency;
    using Connectivity.Request.Foundation.Shared;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Connectivity.Services.Document;
    using Connectivity.Explorer.Document.Dialogs;
    using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
    using Resource = Connectivity.Explorer.DocumentPS.Resource;
    using Folder = Connectivity.Services.Document.Folder;

    public class FolderChangeStateService : IChangeStateService
    {
        public bool PreOnExecuteCommand(ExplorerCommandContext context, List<IEntity> selection)
        {
            return true;
        }

        public bool OnUpdateCommand(ExplorerCommandContext context)
        {
            var selection = context.CurrentSelectionSet.Objects.Cast<IExplorerObject>().Select(eo => eo.ContainedObject as IEntity).ToList();

            // A null entry also fails this test, so contained objects that are not entities
            // disable the command. An empty selection passes every check and returns true.
            if (selection.Any(ent => !(ent is Folder))) //invalid selection
                return false;

            //command cannot operate on the mandatory vault root folder.
            if (selection.Find(ent => (ent as Folder).IsVaultRoot) != null)
                return false;

            //command cannot operate on Cloaked folders.
            if (selection.Find(ent => ent.IsCloaked) != null)
                return false;

            return true;
        }


        public RelationshipFeatures GetSupportedRelationshipFeatures(List<IEntity> entityList)
        {
            // Offers only ICP, advanced links and containment, and then limits links to entities
            // whose class id is FLDR.
            var relationshipFeatures = new RelationshipFeatures((ERelationshipFeatures.ICP | ERelationshipFeatures.ADVANCEDLINKS | ERelationshipFeatures.CONTAINMENT));
            relationshipFeatures.IncludeLinks_ShowOnlyTheseEntityClassIds = new string[] { "FLDR" };
            return relationshipFeatures;
        }
        public EViewOptions GetSupportedViewOptions()
        {
            return EViewOptions.LATEST_FOLDERS;
        }
        public IRelationshipGatherer CreateRelationshipGatherer(List<IEntity> entityList)
        {
            return new FolderRelationshipGatherer(entityList);
        }
        public IEntityChangeStateInfo CreateChangeStateInfo(IEntity entity, LifecycleState fromState, LifecycleDefinition fromDefiniton)
        {
            var folder = entity as Folder;
            // For a non-folder, the cast gives null, and that null is passed on to the info object
            // without a check.
            return new FolderChangeStateInfo(fromDefiniton, fromState, folder);
        }

        public long GetEntityId(IEntity entity)
        {
            // Uses the folder's Id; a non-folder entity throws here because the cast result is
            // null.
            return (entity as Folder).Id;
        }

        public long GetStateId(IEntity entity)
        {
            return (entity as Folder).LifecycleInfo.StateId;
        }

        public long GetDefinitionId(IEntity entity)
        {
            return (entity as Folder).LifecycleInfo.DefinitionId;
        }

        public IEnumerable<IEntity> UpdateLifecycleStates(Connection vdfConn,
            IEnumerable<IEntity> entities, IEnumerable<LifecycleState> toStates, string strComment, long? changeOrderId = null)
        {
            // Folders are sent without the optional change order id, and any non-folder entity
            // becomes a null entry.
            return DocumentPSRequestWrappers.UpdateFolderLifecycleStatesRequestWrapper(entities.Select(e => e as Folder), toStates, strComment);
        }

        public IEnumerable<IEntity> UpdateLifecycleDefinitions(Connection vdfConn,
            IEnumerable<IEntity> entities, IEnumerable<LifecycleDefinition> toDefinitions, IEnumerable<LifecycleState> toStates, string strComment, long? changeOderId = null)
        {
            // Definitions and states are forwarded side by side, also without the change order id.
            return DocumentPSRequestWrappers.UpdateFolderLifeCycleDefinitionsRequestWrapper(entities.Select(e => e as Folder), toDefinitions, toStates, strComment);
        }

        public bool SupportsComments()
        {
            return false;
        }

        public string MultipleObjectsTitle(IEntity entity)
        {
            return Resource.ChangeBehaviorForMultipleFoldersTitle;
        }


        public string RestrictionInfoText(IEntity entity)
        {
            return Resource.restrictionDialogMessage_IntransitableFolders;
        }

        public void BuildRestrictionAndReason(ExceptionRestriction res, out string restriction, out string reason)
        {
            restriction = null;
            reason = null;
        }

        public bool IsCheckStateLocked(IEntity entity)
        {
            // When folder is cloaked. State transition is not available while Check state is not configurable thanks to the new design
            if (entity.IsCloaked)
                return true;

            return false;
        }

        public bool GetInitialCheckState(IEntity entity)
        {
            // Cloaked rows start unchecked to match their lock; every other folder starts checked.
            if (entity.IsCloaked)
                return false;

            return true;
        }

        public string RelationshipPreferencesCategoryName()
        {
            return "ChangeFolderState Dialog RelationshipOptions";
        }

        public void ShowingUI()
        {

        }

        public void UpdateBulkRestrictions(object restrictionManagerObj, List<IEntity> entities)
        {

        }
        public DialogResult ClosingUI(List<IEntity> entities)
        {
            return DialogResult.OK;
        }
    }
}
