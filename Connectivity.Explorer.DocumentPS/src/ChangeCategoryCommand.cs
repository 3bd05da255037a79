/*
 * Changes the category of the selected entities. OnUpdate looks up a category service for the
 * first selected entity's server class id and stores it, together with the selected entities, in
 * fields that OnExecute reads later, so OnUpdate must have run for the current selection before
 * OnExecute. OnExecute lets the service cancel the run, then shows ChangeCategoryForm over a view
 * model and submits the change. For the file service it first checks for duplicate names. A failed
 * submit is turned into restriction and reason pairs shown in a restrictions dialog, or into a
 * plain error if there are none. The entities that were updated are then pushed into the context's
 * change list so the explorer views show the new state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using Autodesk.Connectivity.WebServices;

using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using Connectivity.Common;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Explorer.Foundation.Services;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Dialogs;
using Connectivity.Explorer.Document.ViewModel;

namespace Connectivity.Explorer.DocumentPS
{
    public class ChangeCategoryCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            // for performance measuring
            PerformanceLoggingUtil.LogPerformanceMessage("ChangeCategoryCommand_OnExecute_Start");

            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

            // before execution
            if (!m_service.PreOnExecuteCommand(context, m_selectedEntities))
            {
                // If the service's pre-check fails, the command ends before any dialog appears.
                return;
            }

            // The view model is built from the service and entities that OnUpdate cached, not from
            // the selection read above.
            DocumentPS.ViewModel.EntityChangeCategory viewModel =
                new DocumentPS.ViewModel.EntityChangeCategory(m_service, m_selectedEntities);
            //Executes
            IList<IEntity> entities = null;
            using (DocumentPS.ChangeCategoryForm frm = new DocumentPS.ChangeCategoryForm(m_service, viewModel))
            {
                // Only OK goes on; if the form is cancelled, entities stays null and the
                // after-execution block does nothing.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        if (m_service is Services.FileChangeCategoryService)
                        {
                            if (CommandUtils.HasDuplicatedNames(viewModel.EntitiesToChange))
                            {
                                // Returning here leaves the method entirely, so nothing is
                                // submitted and the change list is not touched.
                                return;
                            }
                        }
                        
                        // SubmitChanges takes the form's comment text and returns the updated
                        // entities that the after-execution block reports.
                        entities = viewModel.SubmitChanges(frm.Comments);
                    }
                    catch (Exception ex)
                    {
                        // Holds the pairs already found in the exception. It can be null; the
                        // parsed restrictions below are appended to it.
                        ArrayList realRestrictions = RestrictionUtils.GetRestrictionReasonPairList(ex);

                        IList<ExceptionRestriction> restrictions = ExceptionParser.GetRestrictions(ex);
                        // use restrictions
                        if ((restrictions != null) && (restrictions.Count != 0))
                        {
                            foreach (ExceptionRestriction res in restrictions)
                            {
                                string restriction;
                                string reason;
                                m_service.BuildRestrictionAndReason(res, out restriction, out reason);
                                // A restriction is dropped when the service gives it no
                                // restriction text or no reason.
                                if (StringUtils.IsNullOrEmpty(restriction) ||
                                    StringUtils.IsNullOrEmpty(reason))
                                {
                                    continue;
                                }
                                else
                                {
                                    // The list is created only when a real pair exists, so
                                    // realRestrictions stays null when nothing usable was found,
                                    // which selects the plain error at the else branch.
                                    if (realRestrictions == null)
                                    {
                                        realRestrictions = new ArrayList();
                                    }
                                    realRestrictions.Add(new Connectivity.Explorer.Framework.RestrictionsDialog.RestrictionReasonPair(restriction, reason));
                                }
                            }
                        }

                        // For example, if the first lookup gives null and two parsed restrictions
                        // both have text and reason, the dialog lists those two. If neither has
                        // text, ShowError(ex) runs instead.
                        if (realRestrictions != null)
                        {
                            using (Connectivity.Explorer.Framework.RestrictionsDialog rd = new Connectivity.Explorer.Framework.RestrictionsDialog(realRestrictions))
                            {
                                rd.SetMessagesExplicit(Resource.ChangeCategory_ChangeCategoryError, Resource.ChangeCategory_Restic_TextInfo, null, string.Empty);
                                rd.ShowDetails = true;
                                rd.ShowDialog();
                            }
                        }
                        else
                        {
                            Library.ShowError(ex);
                        }
                    }
                }
            }

            //after execution
            try
            {
                if (entities != null)
                {
                    EntityToExplorerObjectService entityToExplorerObjectService = 
                        ((ApplicationClass)ExplorerApp.Instance).Services.Get<EntityToExplorerObjectService>();

                    foreach (IEntity entity in entities)
                    {
                        IExplorerObject eo = entityToExplorerObjectService.GetExplorerObject(entity);

                        // A file version object is replaced by an object for its file, so the
                        // update targets the file entry rather than one version.
                        if (eo is FileVersionExplorerObject)
                        {
                            eo = new FileExplorerObject(((FileVersionExplorerObject)eo).FileVersion.File);
                        }

                        // Custom entities add themselves to the change list instead of going
                        // through OnUpdate.
                        if (eo is CustomEntityExplorerObject)
                        {
                            (eo as CustomEntityExplorerObject).CustomEntity.AddToUpdateList(context.ChangeList);
                        }
                        else
                        {
                            // The view model maps each updated entity back to its pre-change
                            // entity, so the change list can swap the old explorer object for the
                            // new one.
                            IExplorerObject orgEo = entityToExplorerObjectService.GetExplorerObject(viewModel.OriginalEntity(entity));

                            if (eo is FileExplorerObject)
                            {
                                // File objects are updated on their own, without the original
                                // object.
                                context.ChangeList.OnUpdate(eo, true);
                            }
                            else
                            {
                                context.ChangeList.OnUpdate(eo, orgEo, true);
                            }
                        }
                    }
                }
            }
            catch
            {
                // If updating the change list fails in any way, the whole form is refreshed
                // instead.
                ExplorerApp.Application.RefreshForm();
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            // The service is found again on every update. It is null when the selection is empty
            // or holds any object that does not wrap an entity, and in that case Enabled is left
            // as it came in.
            m_service = CommandUtils.GetCommandService<IChangeCategoryService>(context);

            if (m_service != null)
            {
                // fill input parameters
                commandState.Enabled = m_service.OnUpdateCommand(context);
                // The selection is cached here for the next OnExecute.
                m_selectedEntities = CommandUtils.GetSelectedEntities(context);
            }
        }

        private IChangeCategoryService m_service;
        private List<IEntity> m_selectedEntities;
    }
}
