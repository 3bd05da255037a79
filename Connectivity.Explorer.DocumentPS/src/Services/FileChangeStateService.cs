/*
 * Supplies the file-specific behaviour of the change-state command and its dialog. OnUpdateCommand
 * enables the command only for files or file versions that are the tip version of the tip revision
 * and are neither cloaked nor checked out. PreOnExecuteCommand then checks the rule that ties
 * lifecycle changes to change orders and, if that passes, hands off to
 * CommandUtils.GetLatestFiles. Inside the dialog, the per-entity members cast each IEntity to
 * FileVersion, lock rows that cannot change state, and send the final updates through
 * DocumentPSRequestWrappers. ShowingUI refreshes the bulk threshold cache that
 * UpdateBulkRestrictions and ClosingUI later compare entity counts against.
 */
namespace Connectivity.Explorer.DocumentPS.Services
{
    using Autodesk.DataManagement.Client.Framework.Currency;
    using Autodesk.DataManagement.Client.Framework.Forms.Controls;
    using static Autodesk.DataManagement.Client.Framework.Forms.Library;
    using Autodesk.DataManagement.Client.Framework.Forms.Settings;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
    using Autodesk.DataManagement.Client.Framework.Vault.Forms;
    using Autodesk.Connectivity.WebServices;
    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Document.Dialogs;
    using Connectivity.Explorer.Document.ViewModel;
    using Connectivity.Explorer.DocumentPS.ViewModel;
    using Connectivity.Explorer.Framework;
    using Connectivity.Explorer.Foundation.Services;
    using Connectivity.Request.Foundation.Currency;
    using Connectivity.Request.Foundation.Shared;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Connectivity.Services.Document;
    using Connectivity.Common;
    using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
    using Resource = Connectivity.Explorer.DocumentPS.Resource;
    using File = Connectivity.Services.Document.File;
    using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
    using CommandUtils = Connectivity.Explorer.DocumentPS.CommandUtils;

    public class FileChangeStateService : IChangeStateService
    {
        public bool PreOnExecuteCommand(ExplorerCommandContext context, List<IEntity> entities)
        {
            // If file lifecycle state changes are restricted to change orders and the user lacks the permission, the command is refused.
            var conn = Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection;
            var hasPermission = Explorer.Document.RequestWrapper.IsUserAllowed(113L);
            var restrictLifeCycleStateChange = conn.WebServiceManager.DocumentServiceExtensions.GetRestrictFileLifeCycleStateChangeToChangeOrder();
            // Refuses in two cases. The first is when the setting allows changes only through
            // linked change orders, which refuses everyone, even users with the permission. The
            // second is when the user lacks the permission and the setting is anything but
            // Allow_None. A user with the permission passes under every other setting.
            if (restrictLifeCycleStateChange == RestrictLifecycleChange.Allow_LinkedToChangeOrderOnly
                || (!hasPermission && restrictLifeCycleStateChange != RestrictLifecycleChange.Allow_None))
            {
                // Needs at least one entity, since entities[0] is read without a check; this class
                // returns the same restriction text for any entity.
                var entity = entities[0];
                var restrictionInfoText = RestrictionInfoText(entity);
                var settings = new ShowRestrictionsSettings(ExplorerApp.Application.Title, ShowRestrictionsSettings.IconType.Stop);
                settings.SetDescription(restrictionInfoText, restrictionInfoText);
                // A single file shows its own name; two or more files share one generic
                // multiple-files label.
                var items = entities.Count == 1 ? entities[0].EntityName : Resource.RestrictedToCOMultipleFiles;
                var message = Resource.IDS_Error_Description_FileManualLifecycleStateChangeNotAllowed;
                var restriction = new Restriction(items, message, false);
                settings.AddRestriction(restriction);
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowRestrictions(settings);

                // False ends the command once the restriction dialog has been shown.
                return false;
            }

            // Otherwise the result of getting the latest files decides whether the command goes
            // on.
            return CommandUtils.GetLatestFiles(context, entities, Resource.ChangeStateNoFileTitle);
        }

        public bool OnUpdateCommand(ExplorerCommandContext context)
        {
            // Contained objects that are not entities become null here and then fail the type test
            // below, which disables the command.
            var selection = context.CurrentSelectionSet.Objects.Cast<IExplorerObject>().Select(eo => eo.ContainedObject as IEntity).ToList();

            // One entity that is neither File nor FileVersion disables the command for the whole
            // selection. An empty selection passes both this test and the loop, so the method
            // returns true.
            if (selection.Any(ent => !(ent is File) && !(ent is FileVersion)))
                return false;

            foreach (var item in selection)
            {
                // A File is judged by its FileVersion, so files and versions go through the same
                // checks.
                var version = item is File ? (item as File).FileVersion : item as FileVersion;

                // Only the newest version of the newest revision may change state. For example,
                // the latest version of revision B fails once a revision C exists.
                if (!version.RevisionInfo.IsTipVersionOfTipRevision)
                    return false;

                if (version.IsCloaked || version.File.CheckedOut)
                    return false;
            }

            return true;
        }


        public RelationshipFeatures GetSupportedRelationshipFeatures(List<IEntity> entityList)
        {
            // Offers every file relationship feature, whatever entities are passed.
            return new RelationshipFeatures(ERelationshipFeatures.FILESALL);
        }

        public EViewOptions GetSupportedViewOptions()
        {
            return EViewOptions.ALL;
        }

        public IRelationshipGatherer CreateRelationshipGatherer(List<IEntity> entityList)
        {
            // Every entity must be a FileVersion or Cast throws. The gatherer is set not to get
            // latest and not to bias towards released versions, so it starts from exactly the
            // versions given.
            return new DocumentPS.ViewModel.RevisionRelationshipGatherer(entityList.Cast<FileVersion>().ToList()) { GetLatest = false, ReleasedBiased = false };
        }

        public IEntityChangeStateInfo CreateChangeStateInfo(IEntity entity, LifecycleState fromState, LifecycleDefinition fromDefiniton)
        {
            var entityItem = entity as FileVersion;
            var changeStateInfo = new FileChangeStateInfo(fromDefiniton, fromState, entityItem);
            // Files classed as Input are marked as not affected by the command; IsCheckStateLocked
            // locks those same rows.
            changeStateInfo.SetAffectedByCommand(entityItem.FileClass != FileClassification.Input);
            return changeStateInfo;
        }

        public long GetEntityId(IEntity entity)
        {
            // Uses the version's id, so two versions of one file count as different entities.
            return (entity as FileVersion).VersionId;
        }

        public long GetStateId(IEntity entity)
        {
            return (entity as FileVersion).LifecycleInfo.StateId;
        }

        public long GetDefinitionId(IEntity entity)
        {
            return (entity as FileVersion).LifecycleInfo.DefinitionId;
        }

        public IEnumerable<IEntity> UpdateLifecycleStates(Connection vdfConn,
            IEnumerable<IEntity> entities, IEnumerable<LifecycleState> toStates, string strComment, long? changeOrderId = null)
        {
            // All entities must be FileVersions; the optional change order id is passed to the
            // wrapper.
            return DocumentPSRequestWrappers.UpdateFileLifecycleStatesRequestWrapper(entities.Cast<FileVersion>().ToList(), toStates, strComment, changeOrderId);
        }

        public IEnumerable<IEntity> UpdateLifecycleDefinitions(Connection vdfConn,
            IEnumerable<IEntity> entities, IEnumerable<LifecycleDefinition> toDefinitions, IEnumerable<LifecycleState> toStates, string strComment, long? changeOderId = null)
        {
            // Same as the state update, with definitions and states passed side by side.
            return DocumentPSRequestWrappers.UpdateFileLifeCycleDefinitionsRequestWrapper(entities.Cast<FileVersion>().ToList(), toDefinitions, toStates, strComment, changeOderId);
        }

        public bool SupportsComments()
        {
            return true;
        }

        public string MultipleObjectsTitle(IEntity entity)
        {
            return Resource.ChangeBehaviorForMultipleFilesTitle;
        }


        public string RestrictionInfoText(IEntity entity)
        {
            return Resource.restrictionDialogMessage_IntransitableFiles;
        }

        public void BuildRestrictionAndReason(ExceptionRestriction res, out string restriction, out string reason)
        {
            // Exception restrictions get no text; both outputs are null.
            restriction = null;
            reason = null;
        }

        public bool IsCheckStateLocked(IEntity entity)
        {
            // The cloaked test runs before the FileVersion cast, so it locks any cloaked entity,
            // not only versions.
            if (entity.IsCloaked)
                return true;

            var version = entity as FileVersion;
            if (version != null)
            {
                // LCS on non Tip, CO files or checked out files are not allowed
                if (version.File.CheckedOut || !version.RevisionInfo.IsTipVersionOfTipRevision || version.FileClass == FileClassification.Input)
                    return true;
            }
            // Entities that are not FileVersions and not cloaked stay unlocked.
            return false;
        }

        public bool GetInitialCheckState(IEntity entity)
        {
            // Rows start checked exactly when they are editable.
            return !IsCheckStateLocked(entity);
        }

        public string RelationshipPreferencesCategoryName()
        {
            return "ChangeFileState Dialog RelationshipOptions";
        }

        public void ShowingUI()
        {
            // Refreshes the cached threshold that UpdateBulkRestrictions and ClosingUI read later.
            BulkFileThresholdUtil.RefreshThresholdCache();
        }

        private void CheckAndUpdateBulkFileThesholdRestriction(EntityRestrictionManager restrictionManager, List<IEntity> entities)
        {
            // The test is strictly greater, so a count equal to MaximumThreshold is allowed; a
            // null list removes the restriction.
            if (entities != null && entities.Count > BulkFileThresholdUtil.MaximumThreshold)
            {
                restrictionManager.AddGeneralRestriction(Resource.MaximumThresholdExceedRestriction, Resource.MaximumThresholdExceedRestriction_AffectObjects);
            }
            else
            {
                // Removing the restriction clears it again when the selection falls back under the
                // limit.
                restrictionManager.RemoveGeneralRestriction(Resource.MaximumThresholdExceedRestriction);
            }
        }
        public void UpdateBulkRestrictions(object restrictionManagerObj, List<IEntity> entities)
        {
            // A null manager, or a manager of any other type, is ignored.
            var restrictionManager = restrictionManagerObj as EntityRestrictionManager;
            if (restrictionManager == null)
            {
                return;
            }

            CheckAndUpdateBulkFileThesholdRestriction(restrictionManager, entities);
        }
        public DialogResult ClosingUI(List<IEntity> entities)
        {
            // Entities must not be null. When the threshold check fails, this returns None instead
            // of OK.
            if (!BulkFileThresholdUtil.CheckBulkFileThresholdWhenProcessFiles(entities.Count))
            {
                return DialogResult.None;
            }

            return DialogResult.OK;
        }
    }
}
