/*
 * Lets the user add or remove property definitions on the selected entities through a dialog. Both
 * OnUpdate and OnExecute pick an IAddRemovePropertiesProvider from the application services. The
 * provider is keyed by the server entity class id of the first selected entity, so one provider
 * handles the whole selection. OnUpdate shows the command when such a provider exists and enables
 * it when the provider accepts the selection. OnExecute lets the provider preprocess the entities
 * and loads the available definitions into an AddProperty object. It then shows the dialog,
 * applies the chosen changes and reports the updated entities to the context's change list, or
 * tells the provider that the command was canceled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Request.Foundation.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.DocumentPS.ViewModel;

namespace Connectivity.Explorer.DocumentPS
{
    public class AddPropertyCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            // The null checks run left to right, so each later member is read only when the
            // earlier one exists; any empty selection ends the command.
            if (context == null || context.CurrentSelectionSet == null || context.CurrentSelectionSet.Objects == null || context.CurrentSelectionSet.Objects.Count == 0)
            {
                return;
            }

            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

            // cleanup old files from selection set
            CommandUtils.RemoveDuplicateFileMastersFromFileVersionSelectionSet(selectionSet);

            // get the entities from the selection set
            List<IEntity> affectedEntities = CommandUtils.GetEntityList(selectionSet);

            if (affectedEntities == null || affectedEntities.Count <= 0)
            {
                return;
            }

            // Only the first entity's class id chooses the provider. getProvider requires a
            // homogenous selection before the command is enabled.
            IAddRemovePropertiesProvider provider = CommonApp.Instance.Services.Get<IAddRemovePropertiesProvider, string>(affectedEntities[0].ServerEntityClassId);
            if(provider == null)
            {
                return;
            }

            // The provider can veto the operation here; a false result ends the command before the
            // dialog opens.
            if(!provider.PreprocessSelections(context, affectedEntities))
            {
                return;
            }

            // AffectedEntities must be set before GetAvailableAddRemoveProperties runs. That call
            // fills the available and the not-removable definition lists, and the dialog is built
            // from both.
            AddProperty addProperty = new AddProperty();
            addProperty.AffectedEntities = affectedEntities;

            addProperty.GetAvailableAddRemoveProperties();

            using (AddPropertyDialog dlg = new AddPropertyDialog(addProperty.AvailablePropertyDefinitions, addProperty.CantRemovePropertyDefinitions))
            {
                // in case of multiple files being selected, set the title of the dialog to multiple files
                if (affectedEntities.Count > 1)
                {
                    // The dialog title gets a suffix: a fixed multiple-files caption for two or
                    // more entities, otherwise the single entity's name.
                    dlg.Text = dlg.Text + Connectivity.Explorer.DocumentPS.Resource.AddPropertyDialog_Caption_MultipleFiles;
                }
                else
                {
                    dlg.Text = dlg.Text + affectedEntities[0].EntityName;
                }

                // Changes are applied only on OK with at least one definition to add or remove. OK
                // with both lists null or empty falls to the else branch and is treated like a
                // cancel.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                    ((dlg.AddPropertyDefinitionsList != null && dlg.AddPropertyDefinitionsList.Count != 0) ||
                    (dlg.RemovePropertyDefinitionsList != null && dlg.RemovePropertyDefinitionsList.Count != 0)))
                {
                    // call the add remove property call

                    addProperty.AddPropertyDefinitionsList = dlg.AddPropertyDefinitionsList;
                    addProperty.RemovePropertyDefinitionsList = dlg.RemovePropertyDefinitionsList;
                    // AddRemoveProperties works from both lists assigned above and fills
                    // UpdatedEntities, which drives the refresh loop below.
                    addProperty.AddRemoveProperties();

                    EntityToExplorerObjectService service = CommonApp.Instance.Services.Get<EntityToExplorerObjectService>();
                    if(service != null)
                    {
                        foreach(IEntity entity in addProperty.UpdatedEntities)
                        {
                            IExplorerObject explorerObject = service.GetExplorerObject(entity);
                            // A file version result is replaced by a FileExplorerObject for its
                            // file before it is marked updated. Other explorer objects pass
                            // through unchanged, and null ones are skipped.
                            if(explorerObject is FileVersionExplorerObject)
						    {
                                explorerObject = new FileExplorerObject(((FileVersionExplorerObject)explorerObject).FileVersion.File);
						    }
                            if (explorerObject != null)
                            {
                                context.ChangeList.OnUpdate(explorerObject, true);
                            }
                        }
                    }
                }
                else
                {
                    // Lets the provider react to the cancellation. Both providers shown here do
                    // nothing in this hook.
                    provider.CommandCanceled(affectedEntities);
                }
            }

            return;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Visibility depends only on a provider existing for the selection. Enablement also
            // asks that provider to validate the selection, so getProvider runs twice for each
            // update.
            commandState.Visible = getProvider(context) != null;
            commandState.Enabled = IsCommandEnable(context);
        }

        /// <summary>
        /// Returns the provider for the first selected object. It returns null when the selection
        /// is empty or mixed, or when the first object yields no entity.
        /// </summary>
        private IAddRemovePropertiesProvider getProvider(ExplorerCommandContext context)
        {
            // there must be atleast 1 selected object
            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
            if (selectionSet == null || selectionSet.Objects.Count < 1 || !selectionSet.IsHomogenous())
            {
                return null;
            }

            IExplorerObject firstExpObj = selectionSet.Objects[0] as IExplorerObject;
            if (firstExpObj == null)
            {
                return null;
            }

            // Entity resolution tries three routes. First it uses the contained object itself. For
            // a FileExplorerObject it uses the FileVersion of the File it converts to, which is
            // null if the conversion gives no File. Failing both, it uses the entity inside a
            // contained explorer object one level down.
            IEntity firstEntity = firstExpObj.ContainedObject as IEntity;
            //Try to cast the IEntity
            if (firstExpObj is FileExplorerObject)
                firstEntity = (Document.CommandUtils.ToEntity(firstExpObj) as Connectivity.Services.Document.File)?.FileVersion;
            if (firstEntity == null)
            {
                IExplorerObject explorerObject = firstExpObj.ContainedObject as IExplorerObject;
                if (explorerObject == null)
                {
                    return null;
                }
                firstEntity = explorerObject.ContainedObject as IEntity;
                if (firstEntity == null)
                {
                    return null;
                }
            }

            return CommonApp.Instance.Services.Get<IAddRemovePropertiesProvider, string>(firstEntity.ServerEntityClassId);
        }

        /// <summary>
        /// Enabled only when a provider exists and its HasValidSelections accepts the current
        /// context.
        /// </summary>
        private bool IsCommandEnable(ExplorerCommandContext context)
        {
            IAddRemovePropertiesProvider provider = getProvider(context);
            if(provider == null)
            {
                return false;
            }
            return provider.HasValidSelections(context);
        }
    }
}
