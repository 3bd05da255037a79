/*
 * Changes the lifecycle state of the selected entities through a dialog and then updates the
 * explorer view with the results. OnUpdate caches the change-state service and the current
 * selection, and OnExecute passes them on. Execute builds the view model and shows the dialog. On
 * OK it runs the change-definition step and then the state-only step. If either step throws, the
 * exception goes to the restriction handler; otherwise both result sets are fed to the change list
 * so the view refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Currency;
using ExceptionParser = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser;

using Connectivity.Common;
using Connectivity.Common.Utils;

using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Foundation.Services;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Request.Foundation.Currency;

using Connectivity.Explorer.DocumentPS.Services;
using Connectivity.Explorer.DocumentPS.ViewModel;
using ISOL = System.Collections.Generic.List<Connectivity.Request.Foundation.Currency.IEntity>;

namespace Connectivity.Explorer.DocumentPS
{
    public class ChangeLifecycleStateCommand : ExplorerCommand
    {
        public ChangeLifecycleStateCommand() { }

        /// <summary>
        /// Assigned in OnUpdate, or in Execute from the first entity when it is still null.
        /// Execute_HandledException also reads it to choose how the restriction header is worded.
        /// </summary>
        private IChangeStateService m_service;
        /// <summary>
        /// Captured in the same OnUpdate call as m_service, so OnExecute acts on the selection seen
        /// at the last state update.
        /// </summary>
        private ISOL m_selectedEntities;

        /// <summary>
        /// Copied into the dialog before it opens. Execute returns without changing anything when
        /// this is true and the dialog also reports that OK was clicked with no changes.
        /// </summary>
        public bool NoChangesOnOKAllowed { get; set; }

        /// <summary>
        /// Set to true once the dialog returns OK, and set back to false only when a change step
        /// throws. Execute does not clear it at the start, so a cancelled run leaves any earlier
        /// value in place.
        /// </summary>
        public bool Success { get; set; }

        public override void OnExecute(ExplorerCommandContext context)
        {
            // Log to indicate start execute change lifecycle state.
            Connectivity.Explorer.Framework.PerformanceLoggingUtil.LogPerformanceMessage("ChangeLifecycleStateCommand_OnExecute_Start");

            try
            {
                // The service can veto the run. A false result ends the command silently, before
                // any folder lookup or dialog.
                if ( !m_service.PreOnExecuteCommand(context, m_selectedEntities) )
                    return;

                // The folder is needed only later, as the parent for removals of cloaked entities
                // in Execute_RefreshGUI.
                DocFolder navFolder = null;
                if (context.NavSelectionSet != null && context.NavSelectionSet.Objects.Count == 1)
                    navFolder = context.NavSelectionSet.Objects[0] as DocFolder;

                // With no navigation selection, several selected objects, or a single selection
                // that is not a DocFolder, the root folder is used instead.
                if (navFolder == null)
                    navFolder = new DocFolder(RequestWrapper.GetRootFolderRequestWrapper());

                Execute(context, m_selectedEntities, navFolder);
            }
            catch (Exception ex)
            {
                // This catch also receives an ExtensionException that Execute_HandledException
                // rethrows.
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Can be called directly with any entity list and an optional change order id. The id is
        /// passed straight to the view model.
        /// </summary>
        public void Execute(ExplorerCommandContext context, ISOL entities, DocFolder docFolder, long? changeOrderId = null)
        {
            // A direct call made before OnUpdate resolves the service from the first entity, so
            // the list must not be empty.
            if ( m_service == null )
                m_service = CommandUtils.GetCommandService<IChangeStateService>(entities.First());

            ChangeLifecycleState viewModel = null;
            try
            {
                // A constructor failure is swallowed, and the command then ends without a dialog
                // or an error message.
                viewModel = new ChangeLifecycleState(m_service, entities, changeOrderId);
            }
            catch (Exception) { }
            if (viewModel == null)
                return;

            using (var dialog = new ChangeStateDialog(viewModel))
            {
                dialog.NoChangesOnOK = NoChangesOnOKAllowed;
                var result = dialog.ShowDialog();

                if (result != DialogResult.OK)
                    return;

                // Success means only that the user confirmed. The change steps below can still
                // reset it.
                Success = true;

                // Skip the command executing if OK button was clicked with no changes while that is allowed
                if (NoChangesOnOKAllowed && dialog.NoChangesOnOK)
                    return;

                if (result == DialogResult.OK)
                {
                    // Taken before the changes run, so the handler and the refresh get the
                    // entities as they were first selected.
                    var selectedLifecycleEntities = viewModel.ChangeStateInfos.GetLifecycleEntities();
                    if (selectedLifecycleEntities == null)
                        return;

                    LifecycleEntities updatedLifecycleEntities_ChangeDefinition = null;
                    LifecycleEntities updatedLifecycleEntities_ChangeStateOnly = null;

                    Exception handledException = null;
                    try
                    {
                        // Both steps always run, even if this first one throws.
                        updatedLifecycleEntities_ChangeDefinition = viewModel.ExecuteLifecycleStateChange_ChangeDefinitions(dialog.Comment);
                    }
                    catch( Exception ex)
                    {
                        handledException = ex;
                    }

                    try
                    {
                        // If both steps throw, only this second exception is kept, because it
                        // overwrites the first.
                        updatedLifecycleEntities_ChangeStateOnly = viewModel.ExecuteLifecycleStateChange_ChangeStateOnly(dialog.Comment);
                    }
                    catch (Exception ex)
                    {
                        handledException = ex;
                    }

                    if ( handledException != null)
                    {
                        Success = false;
                        Execute_HandledException(context, viewModel, selectedLifecycleEntities, handledException);
                        return;
                    }
                    
                    // Results from both steps are merged so that one refresh pass covers every
                    // changed entity.
                    LifecycleEntities updatedLifecycleEntities = updatedLifecycleEntities_ChangeDefinition.Concat(updatedLifecycleEntities_ChangeStateOnly);
                    Execute_RefreshGUI(updatedLifecycleEntities, selectedLifecycleEntities, context.ChangeList, docFolder);
                }
            }
        }

        /// <summary>
        /// Entities with IsCloaked set are removed from under navFolder, and custom entities queue
        /// their own update. Every other entity is updated against the explorer object built from
        /// the original entity with the same EntityMasterId.
        /// </summary>
        private void Execute_RefreshGUI(LifecycleEntities updatedLifecycleEntities,             
                                        LifecycleEntities originalLifecycleEntities,
                                        ExplorerChangeList changeList, DocFolder navFolder)
        {
            var service = CommonApp.Instance.Services.Get<EntityToExplorerObjectService>();
            List<IEntity> originalEntityList = originalLifecycleEntities.Entities.ToList();

            foreach (IEntity updatedEntity in updatedLifecycleEntities.Entities)
            {
                IExplorerObject expObj = service.GetExplorerObject(updatedEntity);
                if (updatedEntity.IsCloaked)
                {
                    changeList.OnRemoval(expObj, navFolder);
                }
                else
                {
                    if (expObj is CustomEntityExplorerObject)
                        (expObj as CustomEntityExplorerObject).CustomEntity.AddToUpdateList(changeList, false);
                    else
                    {
                        // Find returns null when no original entity shares the master id. That
                        // null is then passed to GetExplorerObject.
                        IEntity originalEntity = originalEntityList.Find(e=>e.EntityMasterId == updatedEntity.EntityMasterId);
                        IExplorerObject oldExplorerObjModel = service.GetExplorerObject(originalEntity);

                        // File objects are updated without the old model, while every other type
                        // is given the old model to compare against.
                        if (expObj is FileExplorerObject)
                            changeList.OnUpdate(expObj, true);
                        else
                            changeList.OnUpdate(expObj, oldExplorerObjModel, true);
                    }
                }
            }
        }
        /// <summary>
        /// Without parsed restrictions, the raw error is shown unless the entities have duplicated
        /// names. With restrictions, a dialog lists them. The selected entities are then refreshed
        /// if any were restricted; otherwise an ExtensionException is rethrown to the caller.
        /// </summary>
        private void Execute_HandledException(ExplorerCommandContext context, ChangeLifecycleState viewModel, LifecycleEntities entities, Exception ex)
        {
            if (viewModel == null || entities == null)
                return;

            IList<ExceptionRestriction> restrictions = ExceptionParser.GetRestrictions(ex);

            if (restrictions == null || restrictions.Count == 0)
            {
                if (!CommandUtils.HasDuplicatedNames(entities.Entities))
                    Library.ShowError(ex);
            }
            else
            {
                LifecycleEntities restrictedEntities = null;
                // BuildRestriction returns the messages and fills restrictedEntities through the
                // ref argument.
                ArrayList messages = viewModel.BuildRestriction(restrictions, ref restrictedEntities);

                if (messages != null)
                {
                    // The header text comes from the first restricted entity, or from the first
                    // selected entity when nothing was marked as restricted.
                    IEntity restrictedEntity = restrictedEntities.Entities.Count() != 0
                        ? restrictedEntities.Entities.FirstOrDefault()
                        : entities.Entities.FirstOrDefault();

                    if (restrictedEntity == null)
                        throw new ArgumentException("restricted entity is null");

                    // The service is resolved for the restricted entity itself, so it may differ
                    // from m_service.
                    var somem = CommandUtils.GetCommandService<IChangeStateService>(restrictedEntity);
                    var restrictionInfo = somem.RestrictionInfoText(restrictedEntity);
                    // For the custom-entity service, the restriction text is placed inside a
                    // formatted resource message; for any other service it is used as it is.
                    string multipleEntityNames = ( m_service is CustomEntityChangeStateService )
                        ? string.Format(Resource.restrictionDialogMessage_IntransitableCustomEntities, restrictionInfo)
                        : restrictionInfo;

                    using (RestrictionsDialog dlg = new RestrictionsDialog(messages))
                    {
                        dlg.ItemsDisplay = true;

                        dlg.SetMessagesExplicit(Resource.ChangeLifecycleState_RestrictionsDialogTitle,
                                                multipleEntityNames,
                                                string.Empty, Resource.RestrictionsDialog_promptText);

                        dlg.Type = RestrictionsDialog.DialogType.OK;
                        dlg.Buttons = RestrictionsDialog.ButtonConfiguration.OK;

                        dlg.ShowDialog();
                    }
                }

                // All selected entities are refreshed, not just the restricted ones, so the view
                // reflects whatever the partial run changed.
                if (restrictedEntities.Entities.Count() > 0)
                {
                    EntityToExplorerObjectService conv = CommonApp.Instance.Services.Get<EntityToExplorerObjectService>();

                    foreach (var newEntity in entities.Entities)
                        context.ChangeList.OnUpdate(conv.GetExplorerObject(newEntity), true);
                }
                else
                {
                    if (ex is Autodesk.Connectivity.Extensibility.Framework.ExtensionException)
                    {
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// The command is always visible, and only enablement depends on the service. If no service
        /// is found, Enabled is left untouched and the cached selection is not refreshed.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;

            m_service = CommandUtils.GetCommandService<IChangeStateService>(context);
            if ( m_service != null )
            {
                commandState.Enabled = m_service.OnUpdateCommand(context);
                m_selectedEntities = CommandUtils.GetSelectedEntities(context);
            }
        }
    }    
}
