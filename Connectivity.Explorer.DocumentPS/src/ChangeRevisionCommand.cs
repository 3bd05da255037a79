/*
 * Revises the selected entities through a dialog and refreshes the explorer with the revised
 * versions. OnUpdate caches the revision service and the selection. OnExecute asks the service
 * whether to proceed and builds a view model, initialised by whether the selection is a history
 * selection. On OK it revises the checked versions under a wait cursor. Failures are turned into a
 * restrictions dialog using the first parsed restriction, or shown as a plain error, and the
 * dialog is disposed in finally.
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
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Foundation.Services;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.DocumentPS.Services;
using Connectivity.Common.Utils;

namespace Connectivity.Explorer.DocumentPS
{
    public class ChangeRevisionCommand : ExplorerCommand
    {
        /// <summary>
        /// Assigned in OnUpdate and used directly in OnExecute.
        /// </summary>
        private IChangeRevisionService m_service;
        /// <summary>
        /// Refreshed with m_service in each OnUpdate where a service is found.
        /// </summary>
        private List<IEntity> m_selectedEntities;

        public override void OnExecute(ExplorerCommandContext context)
        {
            Connectivity.Explorer.Framework.PerformanceLoggingUtil.LogPerformanceMessage("ChangeRevisionCommand_OnExecute_Start");
            
            // A false result from the service ends the command before the view model or dialog are
            // created.
            if ( !m_service.PreOnExecuteCommand(context, m_selectedEntities) )
                return;

            ChangeRevision viewModel = null;
            ChangeRevisionDialog changeRevisionDlg = null;
            try
            {
                viewModel = new ChangeRevision(m_service, m_selectedEntities);

                bool selectByHistory = m_service.IsHistorySelection( context );
                viewModel.Initialize(selectByHistory, m_selectedEntities);

                changeRevisionDlg = new ChangeRevisionDialog(viewModel);
                bool changeState = (changeRevisionDlg.ShowDialog() == DialogResult.OK);

                if (changeState)
                {
                    // The null check lets the setter run safely even if the dialog reference is
                    // null.
                    Action<Cursor> setter = (c) =>
                    {
                        if (changeRevisionDlg != null)
                            changeRevisionDlg.Cursor = c;
                    };

                    // The changer receives the wait cursor, the dialog's current cursor and the
                    // setter, and is disposed once the revision and the view updates finish.
                    using (var cursor = new CursorChanger(Cursors.WaitCursor, changeRevisionDlg.Cursor, setter))
                    {
                        // Only the versions checked in the dialog are revised. A null result ends
                        // the command without any view update.
                        List<IEntity> updatedEntities = viewModel.ReviseEntities(changeRevisionDlg.CheckedEntityVersions.Cast<IEntity>().ToList());
                        if (updatedEntities == null)
                            return;

                        var service = Connectivity.Explorer.Framework.ExplorerApp.Instance.Services.Get<EntityToExplorerObjectService>();

                        foreach (var changedEntity in updatedEntities)
                        {
                            IExplorerObject changedExplorerObject = service.GetExplorerObject(changedEntity);
                            // Each revised entity is paired with the checked version that has the
                            // same master id, which supplies the old model for non-file objects.
                            IEntity currentEntity = changeRevisionDlg.CheckedEntityVersions.Find(e=>e.EntityMasterId == changedEntity.EntityMasterId);
                            IExplorerObject currentExplorerObjec = service.GetExplorerObject(currentEntity);

                            if (changedExplorerObject is FileExplorerObject)
                            {
                                context.ChangeList.OnUpdate(changedExplorerObject, true);
                            }
                            else
                            {
                                context.ChangeList.OnUpdate(changedExplorerObject, currentExplorerObjec, true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {            
                // Only the first restriction is examined. A code other than 4000, 1001 or 2000
                // adds no message, but the dialog is still shown.
                var restrictions = ExceptionParser.GetRestrictions(ex);

                if ( restrictions.Count > 0)
                {
                    ArrayList messages = new ArrayList();

                    // For code 4000, Params[0] holds a master id and Params[1] is formatted into
                    // the reason. For example, Params[0] "57" labels the row with the name of the
                    // collected version whose id is 57, or with an empty label if none matches.
                    if (restrictions[0].RestrictionCode == 4000)
                    {
                        string labelText = string.Empty;
                        int entityMasterId;
                        // A non-numeric or non-positive id shows the plain error and returns
                        // early. The finally block still disposes the dialog.
                        if (!int.TryParse(restrictions[0].Params[0], out entityMasterId)|| entityMasterId <= 0)
                        {
                            //shows intransitable error dialog if the entity id parameter is invalid as well
                            Library.ShowError(ex);
                            return;
                        }

                        foreach (var e in viewModel.CollectedEntityVersions)
                        {
                            if (e.EntityMasterId == entityMasterId)
                            {
                                labelText = e.EntityName;
                                break;
                            }
                        }

                        //restricted as no revision is available for this item
                        messages.Add(new RestrictionsDialog.RestrictionReasonPair(labelText,                                                                                   
                                                                                    string.Format(Resource.ChangeRevisionDialog_RevisionUnaviaiable, restrictions[0].Params[1])));
                    }                    
                    else if ( restrictions[0].RestrictionCode == 1001)// file checkOut
                    {
                        // For code 1001, Params[0] is used directly as the row label.
                        messages.Add(new RestrictionsDialog.RestrictionReasonPair(restrictions[0].Params[0],
                                                                                    Resource.ChangeRevisionDialog_FileCheckedOutError));
                    }
                    else if( restrictions[0].RestrictionCode == 2000)// locked item
                    {
                        // For code 2000, Params[0] is the label and Params[2] is formatted into
                        // the reason.
                        messages.Add(new RestrictionsDialog.RestrictionReasonPair(restrictions[0].Params[0],
                                                                                    string.Format(Resource.ChangeRevisionDialog_ItemLockedError, restrictions[0].Params[2])));
                    }

                    using (RestrictionsDialog dlg = new RestrictionsDialog(messages))
                    {                       
                        dlg.Buttons = RestrictionsDialog.ButtonConfiguration.OK;
                        dlg.Type = RestrictionsDialog.DialogType.OK;

                        string title = Explorer.Framework.ExplorerApp.Application.Title;
                        string errorMessage = Resource.ChangeRevisionDialog_ReviseErrorInfoText;
                        string info = string.Empty;
                        string promptField = Resource.RestrictionsDialog_promptText;

                        dlg.SetMessagesExplicit(title, errorMessage, info, promptField);
                        dlg.ShowDialog();                        
                    }

                    // The form is refreshed only after a restrictions dialog, and not after the
                    // plain-error paths.
                    Explorer.Framework.ExplorerApp.Application.RefreshForm();
                }
                else
                {
                    //shows intransitable error dialog if there's no restriction found
                    if (viewModel == null || !CommandUtils.HasDuplicatedNames(viewModel.CollectedEntityVersions))
                        Library.ShowError(ex);
                }
                
            }
            finally
            {
                // The dialog is disposed on every path, including the early returns inside the try
                // block.
                if (changeRevisionDlg != null)
                    changeRevisionDlg.Dispose();
            }
        }

        /// <summary>
        /// Always visible; enablement comes from the service. When no service is found, the
        /// previous selection and Enabled value are left as they were.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            commandState.Visible = true;

            m_service = CommandUtils.GetCommandService<IChangeRevisionService>(context);
            if ( m_service != null )
            {
                commandState.Enabled = m_service.OnUpdateCommand(context);
                m_selectedEntities = CommandUtils.GetSelectedEntities(context);
            }
        }
    }
}
