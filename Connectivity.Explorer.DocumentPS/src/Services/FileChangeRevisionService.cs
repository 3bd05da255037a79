/*
 * Supplies the change-revision dialog's behaviour for files. Entities may arrive as File or
 * FileVersion, and the accessors go through GetFileVersion or GetFileVersions, which take a File's
 * FileVersion and use a FileVersion as is. The command needs a non-empty selection that passes the
 * CommandUtils invalid-object and tip-version checks. A version may be revised only if it is not
 * design-visualization, not checked out, and the tip version of the tip revision; this rule sets
 * each row's lock and initial check. Revision data is written through request wrappers, and the
 * same bulk-file threshold handling as the category service guards opening, restrictions and
 * closing.
 */
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.Foundation.Services;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using System.Drawing;
using System.Windows.Forms;
using File = Connectivity.Services.Document.File;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;

namespace Connectivity.Explorer.DocumentPS.Services
{
    public class FileChangeRevisionService : IChangeRevisionService
    {
        public FileChangeRevisionService()
            : base()
        { 

        }

        #region IChangeRevisionService Members
        public bool OnUpdateCommand(ExplorerCommandContext context)
        {
            // The null and empty guards short-circuit, so the CommandUtils checks run only on a
            // non-empty selection; the invalid-object check is limited to files or versions and
            // uses a status check.
            if( context.CurrentSelectionSet == null || context.CurrentSelectionSet.Objects == null ||
                context.CurrentSelectionSet.Objects.Count == 0 || CommandUtils.HasInvalidObjsInSelectionList(context, EEntitiesToCheck.OnlyFileOrVersion, ECheckType.StatusCheck) ||
                !CommandUtils.IsAllSelectionTipVersion( context ) )
            {
                return false;
            }
            return true;
        }

        public bool IsConsumable(IEntity entity)
        {
            return GetFileVersion(entity).LifecycleInfo.IsConsumable;
        }

        public bool IsTipVersionOfCurrentRevision(IEntity entity)
        {
            return GetFileVersion(entity).RevisionInfo.IsTipVersionOfCurrentRevision;
        }

        /// <summary>
        /// Sets Definition, Revision Scheme, Revision Number for all file versions specified; a single update operation is performed
        /// </summary>
        /// <param name="changedEntities">List of entity versions</param>
        /// <param name="changedRevSchms">List of latest revision schemes</param>
        /// <param name="changedEntityRevisionNumbers">List of latest revision numbers</param>
        /// <param name="comment">Comment describing task</param>
        /// <returns>List of entity versions</returns>
        public System.Collections.Generic.List<IEntity> SetEntityRevisionDefinitionAndNumbers(System.Collections.Generic.List<IEntity> changedEntities, System.Collections.Generic.List<RevisionScheme> changedRevSchms, System.Collections.Generic.List<string> changedEntityRevisionNumbers, string comment)
        {
            // Entities are converted to file versions first, so File entries are accepted; the
            // versions the wrapper returns are turned back into an IEntity list.
            return DocumentPSRequestWrappers.SetFileRevisionDefinitionAndNumbersRequestWrapper(GetFileVersions(changedEntities), changedRevSchms, changedEntityRevisionNumbers, comment).Cast<IEntity>().ToList();
        }

        /// <summary>
        /// Sets revision number for all file versions specified; a single update operation is performed
        /// </summary>
        /// <param name="changedEntities">List of entity versions</param>
        /// <param name="changedEntityRevisionNumbers">List of latest revision numbers</param>
        /// <param name="comment">Comment describing task</param>
        /// <returns>List of entity versions</returns>
        public System.Collections.Generic.List<IEntity> SetEntityRevisionNumbers(System.Collections.Generic.List<IEntity> changedEntities, System.Collections.Generic.List<string> changedEntityRevisionNumbers, string comment)
        {
            // Same conversion as above, but only revision numbers are sent, without schemes or
            // definitions.
            return DocumentPSRequestWrappers.SetFileRevisionNumbersRequestWrapper(GetFileVersions(changedEntities), changedEntityRevisionNumbers, comment).Cast<IEntity>().ToList();
        }

        public string Revision(IEntity entity)
        {
            return GetFileVersion(entity).RevisionInfo.RevisionLabel;
        }

        public long RevisionSchemeId(IEntity entity)
        {
            return GetFileVersion(entity).RevisionInfo.RevSchemaId;
        }

        public long VersionNumber(IEntity entity)
        {
            return GetFileVersion(entity).VersionNumber;
        }

        public long CategoryId(IEntity entity)
        {
            return GetFileVersion(entity).CategoryInfo.CategoryId;
        }

        public bool IsHistorySelection(ExplorerCommandContext context)
        {
            // Only the first selected object's type is checked, so a selection that starts with a
            // FileVersionExplorerObject counts as a history selection whatever follows.
            var selectionSet = context.CurrentSelectionSet;
            if (selectionSet == null || selectionSet.Objects == null || selectionSet.Objects.Count <= 0)
            {
                return false;
            }

            if (!(selectionSet.Objects[0] is FileVersionExplorerObject))
            {
                return false;
            }

            return true;
        }

        public IRelationshipGatherer CreateRelationshipGatherer(List<IEntity> entities)
        {
            // The gatherer receives converted file versions, so both File and FileVersion entries
            // work.
            return new RevisionRelationshipGatherer(GetFileVersions(entities));
        }

        public bool CheckedOut(IEntity entity)
        {
            return GetFileVersion(entity).File.CheckedOut;
        }

        private void CheckAndUpdateBulkFileThresholdRestriction(EntityRestrictionManager restrictionManager, List<IEntity> entities)
        {
            // One entity more than MaximumThreshold adds the restriction; a count equal to it, or
            // a null list, removes it.
            if (entities != null && (entities.Count > BulkFileThresholdUtil.MaximumThreshold))
            {
                restrictionManager.AddGeneralRestriction(Resource.MaximumThresholdExceedRestriction, Resource.MaximumThresholdExceedRestriction_AffectObjects);
            }
            else
            {
                restrictionManager.RemoveGeneralRestriction(Resource.MaximumThresholdExceedRestriction);
            }
        }

        public void UpdateBulkRestrictions(object restrictionManagerObj, List<IEntity> entities)
        {
            var practicalObj = restrictionManagerObj as EntityRestrictionManager;
            if (practicalObj == null)
            {
                return;
            }
            CheckAndUpdateBulkFileThresholdRestriction(practicalObj, entities);
        }

        public void ShowingUI()
        {
            // Refreshes the cached threshold before the restriction and closing checks use it.
            BulkFileThresholdUtil.RefreshThresholdCache();
        }

        public DialogResult ClosingUI(List<IEntity> entities)
        {
            // A failed threshold check returns None instead of OK.
            if (BulkFileThresholdUtil.CheckBulkFileThresholdWhenProcessFiles(entities.Count()) == false)
            {
                return DialogResult.None;
            }
            return DialogResult.OK;
        }

        public bool PreOnExecuteCommand(ExplorerCommandContext context, List<IEntity> entities)
        {
            // Same latest-files step as the category service, with the revise error message.
            return CommandUtils.GetLatestFiles(context, entities, Resource.ChangeRevisionCommand_ReviseError);
        }


        public void CustomizeAppearance(IEntity entity, bool bIsFocused, AppearanceObject appearance, object restrictionObj)
        {
            FileVersion fileVersion = GetFileVersion(entity);
            // Checked-out rows are bold. When the row is not focused, a file checked out by the
            // connected user turns blue and one checked out by another user turns gray; the
            // focused row keeps its ForeColor.
            if (fileVersion.File.CheckedOut == true)
            {
                appearance.Font = FontUtils.CreateDerivativeFont(appearance.Font, FontStyle.Bold);
                if (!bIsFocused)
                {
                    appearance.ForeColor = (fileVersion.File.CheckedOutUserId == ConnectionManager.Instance.Connection.UserID) ? Color.Blue : Color.Gray;
                }
            }
            else
            {
                // Only rows whose file is not checked out reach this branch, so checked-out
                // styling takes precedence over the red marking of an unsuppressed restriction.
                Connectivity.Explorer.Document.EntityRestrictionManager.EntityRestriction practicalRestrictionObj = restrictionObj as Connectivity.Explorer.Document.EntityRestrictionManager.EntityRestriction;
                if (practicalRestrictionObj != null && practicalRestrictionObj.Suppressed != true)
                {
                    appearance.ForeColor = Color.Red;
                }
            }
        }

        public string GetToolTip(IEntity entity, object restrictionObj)
        {
            FileVersion fileVersion = GetFileVersion(entity);
            // Design-visualization files always get their fixed tooltip ahead of any restriction
            // message; otherwise an unsuppressed restriction's message is shown, and an empty
            // string is returned when neither applies.
            if (fileVersion != null && fileVersion.FileClass == FileClassification.DesignVisualization)
            {
                return Resource.DesignVisualizationRestriction;
            }
            else
            {
                Connectivity.Explorer.Document.EntityRestrictionManager.EntityRestriction practicalRestrictionObj = restrictionObj as Connectivity.Explorer.Document.EntityRestrictionManager.EntityRestriction;
                if (practicalRestrictionObj != null && practicalRestrictionObj.Suppressed != true)
                {
                    return practicalRestrictionObj.RestrictionMessage; 
                }
            }

            return String.Empty;
        }

        private bool IsReviseAllowed(IEntity entity)
        {
            FileVersion fileVersion = GetFileVersion(entity);
            // Any one of the three conditions blocks revising; for example, an older version of
            // the tip revision fails the tip check even when it is not checked out.
            if ((IsDesignVisualization(fileVersion) || fileVersion.File.CheckedOut == true || (fileVersion.RevisionInfo.IsTipVersionOfTipRevision == false)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The row is locked exactly when revising is not allowed, and GetInitialCheckState returns
        /// the inverse, so allowed rows start checked and editable.
        /// </summary>
        public bool IsCheckStateLocked(IEntity entity, List<IEntity> originalSelectedEntities)
        {
            FileVersion fileVersion = GetFileVersion(entity);
            return !IsReviseAllowed(entity);
        }

        public bool GetInitialCheckState(IEntity entity, List<IEntity> originalSelectedEntities)
        {
            return IsReviseAllowed(entity);
        }

        public bool IsDesignVisualization(IEntity entity)
        {
            return GetFileVersion(entity).FileClass == FileClassification.DesignVisualization;
        }

        public string GetImageCode(IEntity entity)
        {
            // Returns a code only for configuration-factory, configuration-member and
            // design-substitute files, and null for every other class or a missing version.
            string imageCode = null;
            FileVersion fileVersion = GetFileVersion(entity);
            if (fileVersion != null)
            {
                if (fileVersion.FileClass == FileClassification.ConfigurationFactory)
                {
                    imageCode = "CF";
                }
                else if (fileVersion.FileClass == FileClassification.ConfigurationMember)
                {
                    imageCode = "CM";
                }
                else if (fileVersion.FileClass == FileClassification.DesignSubstitute)
                {
                    imageCode = "DS";
                }
            }

            return imageCode;
        }

        public EViewOptions GetSupportedViewOptions()
        {
            return EViewOptions.Categories | EViewOptions.LifecycleTransition | EViewOptions.Revisions | EViewOptions.Relationships;
        }

        public RelationshipFeatures GetSupportedRelationshipFeatures()
        {
            // Unlike the category service, links are not part of the flag set at all.
            return new RelationshipFeatures(ERelationshipFeatures.IncludeChildren | ERelationshipFeatures.IncludeDependencies | ERelationshipFeatures.IncludeHistory | ERelationshipFeatures.IncludeRecursiveChildren | ERelationshipFeatures.IncludeParents);
        }

        public string MultipleObjectsTitle(IEntity entity)
        {
            return Resource.ChangeBehaviorForMultipleFilesTitle;
        }
        #endregion
        private Connectivity.Services.Document.FileVersion GetFileVersion(IEntity entity)
        {
            // A File maps to its FileVersion property; any other entity is converted with as,
            // giving null when it is not a FileVersion.
            return entity is File ? (entity as File).FileVersion : entity as FileVersion;
        }

        private List<FileVersion> GetFileVersions(List<IEntity> entities)
        {
            // Sized to the input count; the output keeps input order with one version per entry.
            List<FileVersion> fileVersions = new List<FileVersion>(entities.Count);
            entities.ForEach(e => fileVersions.Add(e is FileVersion ? e as FileVersion : (e as File).FileVersion));
            return fileVersions;
        }
    }
}
