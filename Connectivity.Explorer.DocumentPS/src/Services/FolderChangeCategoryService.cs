/*
 * Supplies the folder behaviour of the change-category command and its dialog. Enablement and
 * relationship gathering are handed to the change-state service registered for the first entity's
 * class id, so folders follow the selection rules that service applies. SubmitChanges pairs each
 * folder with the category at the same position and sends all pairs in one UpdateFolderCategories
 * request. Most other members return fixed answers: no row is locked, every row starts checked,
 * comments are not supported and no bulk restrictions apply. Several members are virtual so that
 * derived services can change the view options, relationship features, titles, category ids and
 * submission.
 */
namespace Connectivity.Explorer.DocumentPS.Services
{
    using Autodesk.DataManagement.Client.Framework.Currency;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
    using Connectivity.Application.VaultBase;
    using Connectivity.Common;
    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Document.Dialogs;
    using Connectivity.Explorer.Foundation;
    using Connectivity.Explorer.Framework;
    using Connectivity.Explorer.Foundation.Services;
    using Connectivity.Request.Foundation.Currency;
    using Connectivity.Request.Foundation.Shared;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Connectivity.Services.Document;
    using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
    using Resource = Connectivity.Explorer.DocumentPS.Resource;
    using Folder = Connectivity.Services.Document.Folder;

    public class FolderChangeCategoryService : IChangeCategoryService
    {
        public bool OnUpdateCommand(ExplorerCommandContext context)
        {
            var selection = context.CurrentSelectionSet.Objects.Cast<IExplorerObject>().Select(eo => eo.ContainedObject as IEntity).ToList();

            // Only the first item's class picks the service. An empty selection disables the command,
            // and a null first entity throws on EntityClassId.
            if (selection.Count == 0)
            {
                return false;
            }

            // The service found here then checks the whole selection in its own OnUpdateCommand.
            // If no service is registered for that class id, the command is disabled.
            var changeStateService = CommonApp.Instance.Services.Get<IChangeStateService,string>(selection.First().EntityClassId);
            if (changeStateService == null)
            {
                return false;
            }

            return changeStateService.OnUpdateCommand(context);
        }

        public bool PreOnExecuteCommand(ExplorerCommandContext context, List<IEntity> selectedEntities)
        {
            return true;
        }

        public virtual RelationshipFeatures GetSupportedRelationshipFeatures()
        {
            var eFeatures = ERelationshipFeatures.ALL;
            // Starts from every feature and clears only ADVANCEDLINKS when the capability is off,
            // so all other features stay.
            if (!SupportsLinks())
            {
                eFeatures &= ~ERelationshipFeatures.ADVANCEDLINKS;
            }

            return new RelationshipFeatures(eFeatures);
        }

        public virtual EViewOptions GetSupportedViewOptions()
        {
            return EViewOptions.LATEST_FOLDERS;
        }

        public virtual string RelationshipPreferencesCategoryName()
        {
            return "ChangeFolderCategory Dialog RelationshipOptions";
        }

        public bool SupportsCategoryRules()
        {
            return true;
        }

        public IRelationshipGatherer CreateRelationshipGatherer(List<IEntity> entities)
        {
            // The list must not be empty, since First throws on an empty list. If no change-state
            // service is registered, the gatherer is null.
            var changeStateService = CommonApp.Instance.Services.Get<IChangeStateService,string>(entities.First().EntityClassId);
            if (changeStateService == null)
            {
                return null;
            }

            return changeStateService.CreateRelationshipGatherer(entities);
        }

        public void RemoveRestrictedEntities(IEnumerable<long> restrictedIDs, ref List<IEntity> entities)
        {

        }

        public virtual IList<IEntity> SubmitChanges(Connection vdfConn,
            IEnumerable<IEntity> entities, List<EntityCategory> categories, string comments)
        {
            // When the counts differ, this returns null without sending any request, so callers
            // must handle null.
            if (entities.Count() != categories.Count())
                return null;

            var entitiesCat = new Dictionary<Folder, EntityCategory>();
            // Every entity must be a Folder or Cast throws.
            var folderList = entities.Cast<Folder>().ToList();
            for (var i = 0; i < folderList.Count(); i++)
            {
                // Pairs by position, so folder i gets category i. Add throws if the same folder
                // appears twice.
                entitiesCat.Add(folderList[i], categories[i]);
            }

            var request = new Request.DocumentPS.Requests.Categories.UpdateFolderCategories(ConnectionManager.Instance.Connection, entitiesCat);
            // Result is read as soon as Execute returns. The returned folders, not the ones passed
            // in, are handed back as IEntity.
            Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

            var folders = request.Result;

            return new List<IEntity>(folders.Cast<IEntity>());
        }


        /// <summary>
        /// True if all of the folders can have a category applied
        /// </summary>
        /// <param name="entity">Select folders</param>
        /// <returns>True if all of the folders can have a category applied</returns>
        public bool IsColumnEditable(IEntity entity)
        {
            return true;
        }

        /// <summary>
        /// True if the service supports comments for multiple items
        /// </summary>
        /// <returns>True if the services supports comments </returns>
        public bool SupportsComments()
        {
            return false;
        }

        /// <summary>
        /// True if this service supports links
        /// </summary>
        /// <returns>True if links are supported</returns>
        public bool SupportsLinks()
        {
            // Reads the capability on every call; GetSupportedRelationshipFeatures relies on it.
            return ExplorerApp.Instance.Capabilities.IsCapabilitySupported(Capabilities.AdvancedLinks);
        }

        /// <summary>
        /// Gets the Id property value from the entity if available. This is used
        /// to assign the id back to the properties of the object
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>the category id of the folder of -1 if id unavailable</returns>
        public virtual long CategoryId(Request.Foundation.Currency.IEntity entity)
        {
            // A non-folder entity and a folder without CategoryInfo both give -1 through the
            // null-conditional chain.
            return (entity as Folder)?.CategoryInfo?.CategoryId ?? -1;
        }

        public bool IsCheckStateLocked(IEntity entity)
        {
            return false;
        }

        public bool GetInitialCheckState(IEntity entity)
        {
            return true;
        }

        public void BuildRestrictionAndReason(ExceptionRestriction res, out string restriction, out string reason)
        {
            restriction = null;
            reason = null;
        }
        public void ShowingUI()
        {

        }

        public void UpdateBulkRestrictions(object restrictionManagerObj, List<IEntity> entities)
        {
            
        }
        public DialogResult ClosingUI(List<IEntity> entities)
        {
            // Closing always goes ahead, since folders have no bulk check here.
            return DialogResult.OK;
        }

        public virtual string MultipleObjectsTitle(IEntity entity)
        {
            return Resource.ChangeBehaviorForMultipleFoldersTitle;
        }


        public List<IEntity> GetRefreshedEntities(ExplorerCommandContext context, List<IEntity> originalEntities)
        {
            return null;
        }
    }
}
