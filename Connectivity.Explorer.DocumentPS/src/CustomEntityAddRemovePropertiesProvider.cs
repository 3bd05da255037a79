/*
 * Lets the add/remove-properties command work on custom entities. A selection is accepted only
 * when every selected custom entity passes the check-out check. One request then adds and removes
 * the given property definitions on all of the entities. The entities the server returns replace
 * the inputs, and their cached property values are cleared so later reads fetch fresh values.
 * Preprocessing and cancelation need no work here.
 */
using System.Collections.Generic;
using Connectivity.Services.Document;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;
using Connectivity.Explorer.Framework;
using Autodesk.Connectivity.WebServices;
using static Connectivity.Explorer.Framework.PropertyProvider;
using Connectivity.Request.Document.Request.CustomEntity;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency;
using Connectivity.Explorer.Document;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Shared;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Explorer.DocumentPS
{
    public class CustomEntityAddRemovePropertiesProvider : IAddRemovePropertiesProvider
    {
        List<CustomEntity> editableCustomEntities = new List<CustomEntity>();

        #region IAddRemovePropertiesProvider Members

        /// <summary>
        /// Any selected custom entity that fails the check-out check makes the whole selection
        /// invalid.
        /// </summary>
        public bool HasValidSelections(Explorer.Framework.ExplorerCommandContext context)
        {
            if (CommandUtils.HasInvalidObjsInSelectionList(context, Explorer.Document.EEntitiesToCheck.CustomEntity, ECheckType.IsCheckOut))
                return false;

            return true;
        }

        public bool PreprocessSelections(Explorer.Framework.ExplorerCommandContext context, List<IEntity> entities)
        {
            return true;
        }

        public List<IEntity> UpdateEntityPropertyDefinitions(List<IEntity> entities, List<PropertyDefinition> propDefsToAdd, List<PropertyDefinition> propDefsToRemove)
        {
            List<CustomEntity> explorerEntities = new List<CustomEntity>();
            foreach (IEntity entity in entities)
            {
                // The as cast gives null for an entity that is not a CustomEntity, and that null
                // is still added, so the list keeps the same length as the input.
                explorerEntities.Add(entity as CustomEntity);
            }

            Request.Document.Request.CustomEntity.UpdateCustomEntityPropertyDefinitions ucepdReq = new Request.Document.Request.CustomEntity.UpdateCustomEntityPropertyDefinitions(Application.VaultBase.ConnectionManager.Instance.Connection, explorerEntities, propDefsToAdd, propDefsToRemove);

            // Result is read right after Execute returns, so this call must have finished the
            // request before the loop below reads it.
            Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(ucepdReq);

            List<IEntity> serviceEntities = new List<IEntity>();
            foreach (CustomEntity ce in ucepdReq.Result)
            {
                serviceEntities.Add(ce);
            }
            // Skipped when the server returned no entities, so an empty result makes no cache
            // call.
            if (serviceEntities.Count > 0)
            {
                FoundationRequestWrapper.ClearPropertyCacheByEntity(serviceEntities, PropertyUtils.EClearType.Value);
            }
            return serviceEntities;
        }

        public void CommandCanceled(List<IEntity> entities)
        { }

        #endregion
    }
}
