/*
 * Lets the property editor work on folders. Users choose folders in an advanced search dialog, and
 * locked folders are kept out of editing with a recorded reason. Property changes are sent in one
 * update request per folder, and the per-property outcomes are turned into result rows for
 * display. Reservation is only a lock check, and removing reservations does nothing.
 */
using System.Collections.Generic;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Dialogs;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Common.Currency;
using DocRequests = Connectivity.Request.DocumentPS.Requests;
using Connectivity.Services.Document;
using BaseResource = Connectivity.Explorer.Document.Resource;
using Connectivity.ClientShared.Doc.Presentation.API.Dialogs;

namespace Connectivity.Explorer.DocumentPS
{
    public class FolderEditPropertiesProvider : IEditPropertiesProvider
    {
        public string GetAddMenuText()
        {
            return Resource.editPropertiesAddFolderMenuText;
        }

        /// <summary>
        /// Opens a multi-select advanced search set to the folder provider. Selections are returned
        /// only when the dialog closes with OK, and only their IEntity contained objects are kept.
        /// </summary>
        public List<IEntity> GetEntitiesToAdd()
        {
            List<IEntity> folders = new List<IEntity>();
            using (AdvancedSearchForm search = new AdvancedSearchForm(true, true))
            {
                search.MultiSelect = true;
                search.CloseOnDoubleClick = true;
                search.SetInitialSearchProvider(ExplorerApp.PropertyManager.GetProviderCache(typeof(DocFolder)));
                if (search.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    foreach (IExplorerObject obj in search.SelectionSet.Objects)
                    {
                        if (obj.ContainedObject is IEntity)
                        {
                            folders.Add((IEntity)obj.ContainedObject);
                        }
                    }
                }
                return folders;
            }
        }

        /// <summary>
        /// Entities that are not Folder objects are dropped: they appear in neither the returned
        /// list nor the restrictions. Passing the same locked folder twice makes the dictionary Add
        /// throw.
        /// </summary>
        public List<IEntity> ReserveEntities(List<IEntity> entitiesToReserve, out Dictionary<IEntity, RequestStringInformation> restrictions)
        {
            List<IEntity> successfulEntities = new List<IEntity>();
            restrictions = new Dictionary<IEntity, RequestStringInformation>();
            foreach (IEntity entityToReserve in entitiesToReserve)
            {
                Folder entity = entityToReserve as Folder;
                if (entity != null)
                {
                    if (entity.Locked)
                    {
                        // Locked folders are recorded with the folder name and a reason, and are
                        // not returned for editing.
                        restrictions.Add(entity, new RequestStringInformation(entity.Name, Resource.RestrictionFolderLocked));
                    }
                    else
                    {
                        successfulEntities.Add(entityToReserve);
                    }
                }
            }
            return successfulEntities;
        }

        /// <summary>
        /// Returns the given list unchanged and makes no request.
        /// </summary>
        public List<IEntity> RemoveReservations(List<IEntity> entities)
        {
            return entities;
        }

        //we don't need remove reservations because when the folder property editor closes
        //the server automatically drops any folder reservations
        public bool IsPropertyEditableForEntity(IEntity entity, PropertyDefinition propDef)
        {
            // Every property is reported as editable for every entity.
            return true;
        }

        /// <summary>
        /// The update request is run even when changes is null or empty; the result rows depend
        /// only on changes.
        /// </summary>
        public IEntity UpdateEntity(IEntity entity, Dictionary<PropertyDefinition, object> changes,
            bool syncOnly, string newIterationCommant, out List<ClientShared.Doc.Presentation.API.Dialogs.Result> results)
        {
            Folder toModify = entity as Folder;

            DocRequests.Folder.UpdateFolderProperties updateFolderProperties = new DocRequests.Folder.UpdateFolderProperties(
                ConnectionManager.Instance.Connection, toModify, changes);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(updateFolderProperties);

            results = new List<ClientShared.Doc.Presentation.API.Dialogs.Result>();
            if (changes != null && changes.Count > 0)
            {
                foreach (DocRequests.Folder.UpdateFolderProperties.PropertyResult changesResult in updateFolderProperties.Result)
                {
                    // A success with no info text shows the standard success message. Otherwise
                    // the request's own info text is shown, which covers failures and successes
                    // with details.
                    string resultMessage = (changesResult.Success && string.IsNullOrEmpty(changesResult.Info)) ?
                        BaseResource.editPropertiesSuccess :
                        changesResult.Info;

                    results.Add(new ClientShared.Doc.Presentation.API.Dialogs.Result(
                        toModify.Name,
                        changesResult.PropDef.DisplayName,
                        changesResult.Success,
                        changesResult.OldValue,
                        changesResult.NewValue,
                        resultMessage));
                }
            }
            else
            {
                // With no changes, one successful row is returned with no property name and no
                // values, saying that no changes were needed.
                results.Add(new ClientShared.Doc.Presentation.API.Dialogs.Result(
                    toModify.Name,
                    null,
                    true,
                    null,
                    null,
                    Request.Document.Resource.editPropertyNoChangesNecessaryMessage));
            }

            return toModify;
        }
    }
}
