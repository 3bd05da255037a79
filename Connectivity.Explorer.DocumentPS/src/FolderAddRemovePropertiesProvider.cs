/*
 * Provides the folder parts of the add/remove properties command. The selection may contain only
 * DocFolder objects, and updates go through DocumentPSRequestWrappers. After a non-empty update,
 * the property cache of the updated folders is cleared.
 */
using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS
{
    public class FolderAddRemovePropertiesProvider : IAddRemovePropertiesProvider
    {
        /// <summary>
        /// Every selected object must be a DocFolder, and none may have the full name "$". The
        /// first object that fails either test rejects the whole selection. An empty selection
        /// passes because the loop never runs.
        /// </summary>
        public bool HasValidSelections(ExplorerCommandContext context)
        {
            foreach(object selected in context.CurrentSelectionSet.Objects)
            {
                DocFolder eo = selected as DocFolder;
                if(eo == null)
                {
                    return false;
                }

                if(eo.Folder.FullName == "$")
                {
                    return false;
                }
            }

            return true;
        }

        public bool PreprocessSelections(ExplorerCommandContext context, List<IEntity> entities)
        {
            // nothing to perform in the pre-process
            return true;
        }

        public List<IEntity> UpdateEntityPropertyDefinitions(List<IEntity> entities, List<PropertyDefinition> propDefsToAdd, List<PropertyDefinition> propDefsToRemove)
        {

            List<Folder> convertedEntities = new List<Folder>();

            foreach (IEntity entity in entities)
            {
                // The entities are cast to Folder in their original order for the folder-specific
                // request wrapper.
                convertedEntities.Add(entity as Folder);
            }

            List<Folder> updatedEntects = DocumentPSRequestWrappers.UpdateFolderPropertyDefinitions(convertedEntities, propDefsToAdd, propDefsToRemove);
            List<IEntity> returnEntities = new List<IEntity>();
            // The results are copied back into an IEntity list so that the return type matches the
            // provider interface.
            foreach (Folder folder in updatedEntects)
            {
                returnEntities.Add(folder);
            }

            // The cache clear uses the SINGLE_PROP_MODIFY clear type and covers only the folders
            // that the request returned.
            if (returnEntities.Count > 0)
            {
                // miss out the clearing if it is a empty array
                Connectivity.Explorer.Foundation.FoundationRequestWrapper.ClearPropertyCacheByEntity(returnEntities, Connectivity.Request.Foundation.Shared.PropertyUtils.EClearType.SINGLE_PROP_MODIFY);
            }

            return returnEntities;
        }

        /// <summary>
        /// For folders, a canceled dialog needs no cleanup.
        /// </summary>
        public void CommandCanceled(List<IEntity> entities)
        {
        }
    }
}
