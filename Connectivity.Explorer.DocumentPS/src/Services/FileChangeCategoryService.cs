/*
 * Supplies the change-category dialog's behaviour for file versions. It enables the command by
 * asking the change-state service registered for the first selected entity's class. Before
 * execution it fetches the latest files through CommandUtils. Entities are handled as FileVersion:
 * restricted versions are removed by version id, and checked-out or cloaked files are not
 * editable. Checked-out, non-tip or design-visualization versions are locked unchecked. A
 * bulk-file threshold cache is refreshed when the dialog shows, drives a general restriction while
 * entities change, and is checked again on close. SubmitChanges sends the parent files and chosen
 * categories in one request.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.Foundation.Services;
using Connectivity.Explorer.Framework;
using Connectivity.Request.DocumentPS.Requests.Categories;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
using File = Connectivity.Services.Document.File;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;

namespace Connectivity.Explorer.DocumentPS.Services
{
    public class FileChangeCategoryService : IChangeCategoryService
    {
        public FileChangeCategoryService()
            : base()
        {

        }

        #region IChangeCategoryService Members

        public bool OnUpdateCommand(ExplorerCommandContext context)
        {
            // An empty selection returns before First is called below, which would otherwise
            // throw.
            List<IEntity> entities = (from eo in context.CurrentSelectionSet.Objects.Cast<IExplorerObject>() select eo.ContainedObject as IEntity).ToList();
            if (entities.Count == 0)
            {
                return false;
            }

            // Reuses whatever enablement rules the change-state service keyed by the first
            // entity's class id applies; no registered service disables the command.
            IChangeStateService srv = (IChangeStateService) CommonApp.Instance.Services.Get<IChangeStateService, string>(entities.First().EntityClassId);
            if (srv == null)
            {
                return false;
            }

            return srv.OnUpdateCommand(context);
        }

        public bool PreOnExecuteCommand(ExplorerCommandContext context, List<IEntity> entities)
        {
            // Passes the category-specific error message to CommandUtils.GetLatestFiles and
            // returns that call's result.
            return CommandUtils.GetLatestFiles(context, entities, Resource.ChangeCategory_ChangeCategoryError);
        }

        public RelationshipFeatures GetSupportedRelationshipFeatures()
        {
            // Starts from six relationship flags and clears IncludeLinks when SupportsLinks is
            // false; because SupportsLinks always returns false, links are never offered.
            ERelationshipFeatures eRValue = ERelationshipFeatures.IncludeChildren | ERelationshipFeatures.IncludeDependencies | ERelationshipFeatures.IncludeHistory | ERelationshipFeatures.IncludeLinks | ERelationshipFeatures.IncludeParents | ERelationshipFeatures.IncludeRecursiveChildren;
            if (!SupportsLinks())
            {
                eRValue &= ~ERelationshipFeatures.IncludeLinks;
            }
            return new RelationshipFeatures(eRValue);
        }

        public EViewOptions GetSupportedViewOptions()
        {
            return EViewOptions.Categories | EViewOptions.LifecycleTransition | EViewOptions.Revisions | EViewOptions.Relationships;
        }

        public string RelationshipPreferencesCategoryName()
        {
            return "ChangeCategory Dialog RelationshipOptions";
        }

        /// Decide if current selected entities support CategoryRules
        public bool SupportsCategoryRules()
        {
            return true;
        }
        /// <summary>
        /// Generate relashionship gatherer for file version
        /// </summary>
        /// <param name="entities">An IEntity list</param>
        /// <returns>Relationship gatherer for file version</returns>
        public IRelationshipGatherer CreateRelationshipGatherer(List<IEntity> entities)
        {
            // Cast requires every entry to be a FileVersion.
            return new VersionRelationshipGatherer(entities.Cast<FileVersion>().ToList());
        }

        public void RemoveRestrictedEntities(IEnumerable<long> restrictedIDs, ref List<IEntity> entities)
        {
            // Works on a copy so the caller's list changes only if something was removed. With 4
            // entities and one restricted version id, 3 remain and entities is reassigned to a new
            // list of those 3; with no match the original list object is kept.
            List<FileVersion> copyEntities = entities.Cast<FileVersion>().ToList();
            copyEntities.RemoveAll(fv => restrictedIDs.Contains(fv.VersionId));
            if (copyEntities.Count() != entities.Count())
            {
                entities = new List<IEntity>(copyEntities.Cast<IEntity>());
            }
        }

        public System.Collections.Generic.IList<IEntity> SubmitChanges(Connection vdfConn, IEnumerable<IEntity> entities, List<EntityCategory> categories, string comments)
        {
            // Categories are applied to each version's parent File; the request's result is
            // converted back into the returned entity list.
            List<File> files = entities.Select(e => (e as FileVersion).File).ToList();
            Connectivity.Request.DocumentPS.Requests.Categories.UpdateFileCategories request = new Connectivity.Request.DocumentPS.Requests.Categories.UpdateFileCategories(ConnectionManager.Instance.Connection, files, categories, comments);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

            return new List<IEntity>(request.Result.Cast<IEntity>());
        }

        public bool IsColumnEditable(IEntity entity)
        {
            FileVersion fv = entity as FileVersion;
            // A version whose file is checked out or cloaked cannot have its category cell edited.
            if (fv.File.CheckedOut || fv.File.Cloaked)
            {
                return false;
            }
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
            return (entity as FileVersion).CategoryInfo.CategoryId;
        }

        public bool IsCheckStateLocked(IEntity entity)
        {
            FileVersion fv = entity as FileVersion;
            // Locked when the file is checked out, the version is not the tip version of the tip
            // revision, or the file is design-visualization; GetInitialCheckState negates this, so
            // locked rows always start unchecked.
            if (fv.File.CheckedOut || !fv.RevisionInfo.IsTipVersionOfTipRevision || fv.FileClass == FileClassification.DesignVisualization)
            {
                return true;
            }

            return false;
        }

        public bool GetInitialCheckState(IEntity entity)
        {
            return !IsCheckStateLocked(entity);
        }

        public void BuildRestrictionAndReason(ExceptionRestriction res, out string restriction, out string reason)
        {
            restriction = null;
            reason = null;
        }

        public void ShowingUI()
        {
            // Refreshes the threshold cache when the dialog opens, before UpdateBulkRestrictions
            // and ClosingUI compare counts against it.
            BulkFileThresholdUtil.RefreshThresholdCache();
        }

        private void CheckAndUpdateBulkFileThesholdRestriction(EntityRestrictionManager restrictionManager, List<IEntity> entities)
        {
            // Adds the general restriction only when the count exceeds MaximumThreshold and
            // removes it otherwise, so repeated calls follow the current list. A null list, or a
            // count equal to the threshold, counts as within the limit.
            if (entities != null && (entities.Count > BulkFileThresholdUtil.MaximumThreshold))
            {
                restrictionManager.AddGeneralRestriction(Resource.MaximumThresholdExceedRestriction, Resource.MaximumThresholdExceedRestriction_AffectObjects);
            }
            else
            {
                restrictionManager.RemoveGeneralRestriction(Resource.MaximumThresholdExceedRestriction);
            }
        }

        public void UpdateBulkRestrictions (object restrictionManagerObj, List<IEntity> entities)
        {
            // Any object other than an EntityRestrictionManager, including null, is ignored.
            var practicalObj = restrictionManagerObj as EntityRestrictionManager;
            if (practicalObj == null)
            {
                return;
            }
            CheckAndUpdateBulkFileThesholdRestriction(practicalObj, entities);
        }

        public DialogResult ClosingUI(List<IEntity> entities)
        {
            // A failed threshold check returns DialogResult.None, the WinForms value for no
            // result, instead of OK.
            if (BulkFileThresholdUtil.CheckBulkFileThresholdWhenProcessFiles(entities.Count()) == false)
            {
                return DialogResult.None;
            }

            return DialogResult.OK;
        }

        public string MultipleObjectsTitle(IEntity entity)
        {
            // The same multiple-files title resource is used by the revision service.
            return Resource.ChangeBehaviorForMultipleFilesTitle;
        }

        #endregion
    }
}
