/*
 * Provides the file-specific parts of the add/remove properties command: selection validation, a
 * preprocessing step, the update request and an empty cancel hook. The update goes through
 * RequestWrapper, and its results are returned as plain entities.
 */
using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS
{
    public class FileAddRemovePropertiesProvider : IAddRemovePropertiesProvider
    {
        /// <summary>
        /// The selection is rejected if CommandUtils reports any invalid object in general, or then
        /// any file that fails the vault and master checkout check. Only a selection that passes
        /// both checks enables the command.
        /// </summary>
        public bool HasValidSelections(ExplorerCommandContext context)
        {
            if(CommandUtils.HasInvalidObjsInSelectionList(context))
            {
                return false;
            }

            // check if it is vaulted and has master files checked out
            if(CommandUtils.HasInvalidObjsInSelectionList(context, EEntitiesToCheck.FILES, ECheckType.VAULT_AND_MASTER_CHECKOUT))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Always returns true, so for files the add-property command never stops at preprocessing.
        /// </summary>
        public bool PreprocessSelections(ExplorerCommandContext context, List<IEntity> entities)
        {
            List<FileVersion> linkList = new List<FileVersion>();
            foreach (IEntity entity in entities)
            {
                // Both file versions and files are accepted; a File contributes its FileVersion.
                if (entity is FileVersion)
                {
                    linkList.Add(entity as FileVersion);
                }
                else if (entity is Connectivity.Services.Document.File)
                {
                    linkList.Add(((Connectivity.Services.Document.File)entity).FileVersion);
                }
            }

            return true;
        }

        

        public List<IEntity> UpdateEntityPropertyDefinitions(List<IEntity> entities, List<PropertyDefinition> propDefsToAdd, List<PropertyDefinition> propDefsToRemove)
        {
            // Delegates to RequestWrapper.UpdateFilePropertyDefinitions and copies its results
            // into a new IEntity list for the caller.
            return new List<IEntity>(RequestWrapper.UpdateFilePropertyDefinitions(entities, propDefsToAdd, propDefsToRemove).Cast<IEntity>());
        }

        /// <summary>
        /// No action is needed when the dialog is canceled for files.
        /// </summary>
        public void CommandCanceled(List<IEntity> entities)
        {
        }
    }
}
