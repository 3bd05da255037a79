/*
 * Explorer commands for change orders: open one read-only, print it, edit its attached files and
 * post markups, refresh it, enable a detail-form refresh, run its Reject or Re-Work workflow step,
 * and jump from a file to a linked change order. Each command pairs OnUpdate, which sets
 * visibility and enablement from the current selection, with OnExecute, which does the work and
 * sends exceptions to an error handler. Most commands re-fetch the change order through the shared
 * ChangeOrderMgr.Instance before using it, then push a fresh explorer object into the change list.
 * RejectCOCommand stores the change order in OnUpdate and OnExecute reads it. MarkupCOCommand
 * keeps per-run state in fields that its save handler reads while the form is open.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using ChangeOrder=Connectivity.Services.ChangeOrder.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Explorer.Foundation;
using Connectivity.Common.Windows;
using Connectivity.Request.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Message = Connectivity.Services.ChangeOrder.Message;
using Connectivity.Common;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Re-fetches the selected change order, shows it in a read-only detail dialog, and refreshes
    /// the list entry only when the dialog reports that its file view changed.
    /// </summary>
    public class OpenCOCommand : ExplorerCommand
    {
        /// <summary>
        /// Set at the start of every OnExecute and used only within that call.
        /// </summary>
        private ChangeOrderMgr m_CODataMgr;

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                m_CODataMgr = GetCODataMgr();
                // A missing manager raises a bare exception, so the command ends through the catch
                // below instead of continuing with a null manager.
                if (m_CODataMgr == null)
                {
                    throw new Exception();
                }
                // Uses the first selected object as a change order, which matches the single
                // change-order selection that OnUpdate enables the command for.
                ChangeOrderExplorerObject explorerObject = 
                    context.CurrentSelectionSet.Objects[0] as ChangeOrderExplorerObject;

                ChangeOrder changeOrder = explorerObject.ChangeOrder;
                // Swaps the list's copy for one fetched by id, so the dialog shows the manager's
                // data rather than whatever the list row held.
                changeOrder = m_CODataMgr.GetChangeOrderById(changeOrder.Id, true);

                CODetailForm form = new CODetailForm();
                form.ExplorerDataModel = m_CODataMgr;
                form.ChangeOrder = changeOrder;
                form.Mode = ComponentMode.OPEN_READONLY_MODE;
                
                // Populate runs only after the data model, the change order and the mode have all
                // been assigned.
                form.Populate();

                form.ShowDialog();
                // Just viewing leaves the list alone. A forced refresh is pushed only when the
                // file view was updated, and it wraps form.ChangeOrder rather than the copy
                // fetched before the dialog.
                if (form.TabControl.IsFileViewUpdated)
                {
                    explorerObject = new ChangeOrderExplorerObject(form.ChangeOrder);
                    explorerObject.ForceRefresh = true;
                    context.ChangeList.OnUpdate(explorerObject, true);
                }
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }

        public override void OnUpdate
            (ExplorerCommandContext context,
             ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                // Always visible. The early returns below leave Enabled as the framework passed
                // it, and only exactly one change-order selection sets it to true.
                commandState.Visible = true;

                ExplorerSelectionSet contextSet = context.CurrentSelectionSet;
                if (contextSet == null || contextSet.Objects.Count != 1)
                {
                    return;
                }

                ChangeOrderExplorerObject explorerObject =
                    contextSet.Objects[0]
                    as ChangeOrderExplorerObject;
                if (explorerObject == null)
                {
                    return;
                }

                commandState.Enabled = true; //the right-click "Open" menu item should be always enabled.
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }

        /// <summary>
        /// Returns the singleton. OnExecute's null check covers the case where it is not available.
        /// </summary>
        private ChangeOrderMgr GetCODataMgr()
        {
            return ChangeOrderMgr.Instance;
        }
    }

    /// <summary>
    /// Also linked to custom entity objects, but only in the preview view. OnUpdate still enables
    /// the command only for a change-order selection.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class PrintCOCommand : ExplorerCommand
    {
        /// <summary>
        /// Prints the selected change order. When a detail form is supplied in the dynamic context,
        /// unsaved or new data is settled first so the printout matches what the user expects.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                ExplorerSelectionSet contextSet = context.CurrentSelectionSet;
                ChangeOrderExplorerObject explorerObject = contextSet.Objects[0] as ChangeOrderExplorerObject;
                ChangeOrder changeOrder = explorerObject.ChangeOrder;
                CODetailForm coForm = null;

                // Case table: Cancel prints nothing. No on a new form prints nothing. No on a
                // dirty existing form re-fetches the stored change order and drops the edits from
                // the printout. Yes saves the form and prints its saved change order, and a failed
                // save prints nothing.
                if (context.DynamicContext.ContainsKey("COForm"))
                {
                    coForm = context.DynamicContext["COForm"] as CODetailForm;

                    // A form in NEW_MODE triggers the prompt even when nothing is dirty.
                    if (coForm.TabControl.IsDirty() || ComponentMode.NEW_MODE == coForm.Mode)
                    {
                        DialogResult result = Library.ShowWarning(
                            Resource.IDS_DATA_LOSS_MESSAGE,
                            ExplorerApp.Application.Title, ButtonConfiguration.YesNoCancel);
                        if (result == DialogResult.Cancel)
                        {
                            return;
                        }
                        else if (result == DialogResult.No)
                        {
                            if (ComponentMode.NEW_MODE == coForm.Mode)
                            {
                                return;
                            }
                            else if (coForm.TabControl.IsDirty())
                            {
                                changeOrder = ChangeOrderMgr.Instance.GetChangeOrderById(changeOrder.Id, true);
                            }
                        }
                        else
                        {
                            if (!coForm.SaveForm())
                            {
                                return;
                            }
                            else
                            {
                                changeOrder = coForm.ChangeOrder;
                            }
                        }
                    }
                }

                COPrintUtil printUtil = new COPrintUtil(changeOrder);
                // The detail form owns the print UI when one came from the context; otherwise the
                // main application form does.
                printUtil.Print(coForm ?? CommonApp.Instance.MainForm);
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }

        public override void OnUpdate
            (ExplorerCommandContext context,
             ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                commandState.Visible = true;
                // Disabled by default, so any selection other than exactly one
                // ChangeOrderExplorerObject, including a custom entity object, leaves the command
                // disabled.
                commandState.Enabled = false;

                ExplorerSelectionSet contextSet = context.CurrentSelectionSet;
                if (contextSet != null && contextSet.Objects.Count == 1 &&
                    contextSet.Objects[0] is ChangeOrderExplorerObject)
                {
                    commandState.Enabled = true;
                }
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }
    }

    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class MarkupCOCommand : ExplorerCommand
    {
        /// <summary>
        /// Matched against both the raw exception message and the parsed error code in AddMarkups.
        /// </summary>
        protected const string CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE = "180";
        protected Workflow m_wf;
        /// <summary>
        /// Snapshot of the attached file master ids as they were when the form opened. AddMarkups
        /// compares the edited list against it.
        /// </summary>
        private List<long> m_originFileMasterIds;
        /// <summary>
        /// The form of the current run. AddMarkups reads it through the OnSaveClick handler, so it
        /// must be assigned before the dialog opens.
        /// </summary>
        private CODetailForm m_form;

        /// <summary>
        /// Opens the selected change order in markup mode. Saving inside the dialog goes through
        /// AddMarkups, and the list is refreshed afterwards depending on how the dialog closed.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                ExplorerSelectionSet contextSet = context.CurrentSelectionSet;
                if (null != contextSet && contextSet.Objects.Count == 1)
                {
                    ChangeOrderExplorerObject explorerObject = contextSet.Objects[0] as ChangeOrderExplorerObject;
                    if (explorerObject == null)
                    {
                        return;
                    }
                    ChangeOrder co = explorerObject.ChangeOrder;
                    co = ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true);
                    // Copied into a new list because AddMarkups clears and refills
                    // co.AttachedFileMasterIds. Without the copy, the baseline would change along
                    // with the edits.
                    m_originFileMasterIds = new List<long>(co.AttachedFileMasterIds);

                    // Property definitions are reloaded and the review status is updated before
                    // the form is built.
                    PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
                    provider.ReloadDefinitions();
                    ChangeOrderObjectType type = (ChangeOrderObjectType)ExplorerApp.Application.ExplorerTypeManager[
                                                        typeof(ChangeOrderExplorerObject)];
                    type.UpdateReviewStatus(co);

                    m_form = new CODetailForm();
                    // The handler is subscribed before ShowDialog so that every save click in the
                    // dialog calls AddMarkups, and its bool result goes back to the caller of the
                    // event.
                    m_form.OnSaveClick += AddMarkups;
                    m_form.ExplorerDataModel = ChangeOrderMgr.Instance;
                    m_form.Mode = ComponentMode.MARKUP_MODE;
                    m_form.ChangeOrder = co;
                    // On OK, the list gets the form's change order and the form is disposed. On
                    // any other result, the change order is re-fetched, and a forced refresh is
                    // pushed only if the file view was updated.
                    if (m_form.ShowDialog() == DialogResult.OK)
                    {
                        context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_form.ChangeOrder), true);
                        m_form.Dispose();
                    }
                    else
                    {
                        co = ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true);
                        if (m_form.TabControl.IsFileViewUpdated)
                        {
                            explorerObject = new ChangeOrderExplorerObject(co);
                            explorerObject.ForceRefresh = true;
                            context.ChangeList.OnUpdate(explorerObject, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }

        /// <summary>
        /// Posts markups for m_form's change order and reports success. It does the work only when
        /// the file control is dirty and its last file is saved; otherwise it returns false without
        /// calling the server.
        /// </summary>
        private bool AddMarkups()
        {
            bool success = true;

            ChangeOrder co = m_form.ChangeOrder;
            COPreviewTabControl tab = m_form.TabControl;
            MsgFileAttachmentControl fileControl = tab.FilesControl;

            try
            {
                // Attached ids are rebuilt from the manually attached files. Version ids are kept
                // per entry, and master ids are de-duplicated. Example: versions 11 and 12 of
                // master 5 give version ids [11, 12] and master ids [5].
                if (fileControl.IsDirty() && fileControl.IsLastFileSaved())
                {
                    List<FileVersionAndPin> files = tab.ManuallyAttachedFiles;

                    // re-set attached file IDs and master IDs.

                    if (co.AttachedFileVersionIds.Count > 0)
                    {
                        // Both lists are cleared only when the version list is non-empty.
                        co.AttachedFileVersionIds.Clear();
                        co.AttachedFileMasterIds.Clear();
                    }

                    for (int i = 0; i < files.Count; i++)
                    {
                        FileVersionAndPin file = files[i];
                        // Null entries in the attached list are skipped.
                        if (null == file) continue;

                        co.AttachedFileVersionIds.Add(file.File.Id);
                        if (!co.AttachedFileMasterIds.Contains(file.File.MasterId))
                        {
                            co.AttachedFileMasterIds.Add(file.File.MasterId);
                        }
                    }

                    List<long> addFiles = null;
                    List<long> deleteFiles = null;
                    // Compares the snapshot with the rebuilt master ids to produce add and delete
                    // lists. Only the add list is sent to AddMarkup.
                    COChangeParser.GetUpdateIds(m_originFileMasterIds, co.AttachedFileMasterIds,
                                                out addFiles,out deleteFiles);
                    
                    // The message board is looked up through the current connection. Its emails
                    // are copied into a new list before ClearMessageEmails runs, so clearing does
                    // not empty what was passed to the server.
                    COServices.Instance.AddMarkup(ConnectionManager.Instance.Connection, co.Id, addFiles,
                                                        co.MsgBoard(ConnectionManager.Instance.Connection).NewAddServerState, new List<MessageEmail>(co.MsgBoard(ConnectionManager.Instance.Connection).MessageEmails));
                    co.MsgBoard(ConnectionManager.Instance.Connection).ClearMessageEmails();

                    // clear file view updated flag; make file control up to date.
                    fileControl.ClearDirty();
                    // These reset steps run only after AddMarkup succeeds. An exception skips
                    // them, so the control and the message board stay dirty.
                    co.MsgBoard(ConnectionManager.Instance.Connection).IsDirty = false;
                }
                else
                {
                    success = false;
                }
            }
            catch (Exception e)
            {
                success = false;

                // Error routing: code "180", taken from the message or the parsed code, shows a
                // file-not-available error. "401" shows the raw exception. Anything else goes to
                // CORestrictionUtility.HandleException.
                if (e.Message == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE ||
                    Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(e).Trim() == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE)
                {
                    Library.ShowError(Resource.IDS_CO_ATTACH_FILE_ERROR_FILE_NOT_AVAILABLE, Resource.IDS_CO_ATTACH_FILE_ERROR);
                }
                else if ( Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(e).Trim().Equals("401"))
                {
                    Library.ShowError(e);
                }
                else
                {
                    CORestrictionUtility.HandleException(e);
                }

                // After a failure, if new markups exist and the control is still dirty, their file
                // names are listed. Example: markups A and B give the message text, a blank line,
                // then A and B on their own lines.
                ArrayList markups = fileControl.NewMarkupList;
                if (markups.Count > 0 && fileControl.IsDirty())
                {
                    string msg = Resource.IDS_SAVED_MARKUPS_MESSAGE + "\n";

                    foreach (string markupFile in markups)
                    {
                        msg += "\n" + markupFile;
                    }

                    Library.ShowMessage(msg, Resource.IDS_SAVED_MARKUPS_TITLE, ButtonConfiguration.OK);
                }
            }

            return success;
        }

        public override void OnUpdate
            (ExplorerCommandContext context,
             ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                commandState.Visible = true;

                ExplorerSelectionSet contextSet = context.CurrentSelectionSet;
                if (null == contextSet || contextSet.Objects.Count != 1)
                {
                    return;
                }

                ChangeOrderExplorerObject explorerObject =
                    contextSet.Objects[0] as ChangeOrderExplorerObject;
                if (explorerObject == null)
                {
                    return;
                }

                // Enabled unless the state name is exactly "Cancelled" or "Closed". The comparison
                // is ordinal and case-sensitive.
                commandState.Enabled = (explorerObject.ChangeOrder.StateName != "Cancelled") && (explorerObject.ChangeOrder.StateName != "Closed");
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }
    }

    /// <summary>
    /// Typed smart command. It refreshes only the first selected change order, even when several
    /// are selected, and pushes the result without setting ForceRefresh.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    public class RefreshCommand : SmartCommand, 
                                  ISmartCommandHandler<object, ChangeOrderExplorerObject>
    {
        public void OnExecute(object navSelection,
                              IList<ChangeOrderExplorerObject> selections,
                              SmartCommandContext context)
        {
            try
            {
                // An empty selection does nothing.
                if (selections.Count == 0) return;

                ChangeOrderExplorerObject explorerObject = selections[0];
                ChangeOrderMgr coDataMgr = GetCODataMgr();
                if (coDataMgr == null)
                {
                    throw new Exception();
                }
                ChangeOrder changeOrder = 
                    coDataMgr.GetChangeOrderById(explorerObject.ChangeOrder.Id, true);

                explorerObject = new ChangeOrderExplorerObject(changeOrder);
                context.ChangeList.OnUpdate(explorerObject, true);
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }

        /// <summary>
        /// Empty, so the command state stays as the framework passed it.
        /// </summary>
        public void OnUpdate(object navSelection,
                             IList<ChangeOrderExplorerObject> selections,
                             ref ExplorerCommand.CommandState commandState)
        {
        }

        private ChangeOrderMgr GetCODataMgr()
        {
            return ChangeOrderMgr.Instance;
        }
    }

    /// <summary>
    /// OnExecute does nothing. This class only decides whether the refresh command is enabled for
    /// the active detail form.
    /// </summary>
    public class RefreshEditCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
        }

        /// <summary>
        /// Enabled only when connected and the active control wraps a CODetailForm that is not in
        /// NEW_MODE. NEW_MODE sets it false explicitly, and the other early returns leave Enabled
        /// untouched.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;

            if (!ConnectionManager.Instance.Connection.IsConnected)
            {
                return; 
            }

            CODetailForm.CODetailFormControlObject activeControl = context.ActiveControl as CODetailForm.CODetailFormControlObject;
            if (activeControl == null)
            {
                return;
            }

            CODetailForm form = activeControl.Control as CODetailForm;
            if (form == null)
            {
                return;
            }

            if (form.Mode.Equals(ComponentMode.NEW_MODE))
            {
                commandState.Enabled = false;
                return;
            }

            commandState.Enabled = true;
        }
    }

    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class RejectCOCommand : COActivityCommandBase
    {
        /// <summary>
        /// Set by OnUpdate from the single selection and read by OnExecute, so OnExecute depends on
        /// OnUpdate having run. It is reassigned with each server result during OnExecute.
        /// </summary>
        private ChangeOrder m_changeOrder;
        private ChangeOrderMgr m_CODataMgr;
        /// <summary>
        /// -1 means no activity found. It is kept in a field so the catch block can cancel the
        /// activity with the same id.
        /// </summary>
        private long actId = -1;

        public override void OnExecute(ExplorerCommandContext context)
        {
            base.OnExecute(context);

            // True only between BeginChangeOrderActivity and CompleteChangeOrderActivity, so the
            // catch cancels an activity on the server only while one is open.
            bool activityBegun = false;
            try
            {
                if (m_changeOrder == null)
                {
                    return;
                }

                CODetailForm coDetailForm = null;
                if (context != null && context.ActiveControl != null)
                {
                    coDetailForm = context.ActiveControl.Control as CODetailForm;
                }
                // Clears a cancel flag left by an earlier run, and resets ActivityInProcess with
                // it.
                if (coDetailForm != null && coDetailForm.ActivityCancelled)
                {
                    coDetailForm.ActivityCancelled = false;
                    coDetailForm.ActivityInProcess = false;
                }

                m_CODataMgr = GetCODataMgr();
                if (m_CODataMgr == null)
                {
                    throw new Exception();
                }
                m_changeOrder = m_CODataMgr.GetChangeOrderById(m_changeOrder.Id, false);

                WorkflowInfo workflowInfo = COServices.Instance.GetWorkflowInfo(ConnectionManager.Instance.Connection, m_changeOrder.Workflow.Id);
                string workflowName = workflowInfo.ActivityDisplayName("Reject");
                string workComment = Resource.IDS_ADD_COMMENT_TEXT;
                string coNumber = m_changeOrder.Number;
                string coState;
                // Sets the target state shown in the dialog. "Check" shows the Submitted display
                // name; every other state shows Rejected.
                if (m_changeOrder.StateName == "Check")
                {
                    //Submitted
                    coState = workflowInfo.StateDisplayName("Submitted");
                }
                else
                {
                    //Rejected
                    coState = workflowInfo.StateDisplayName("Rejected");
                }
                // Looks up "Reject" first and falls back to "Re-Work". If neither is found, the
                // command returns before any activity begins.
                if ((actId = ActivityId(m_changeOrder, "Reject")) == -1)
                {
                    //we need to handle Re-Work back to Check state case.
                    if ((actId = ActivityId(m_changeOrder, "Re-Work")) == -1)
                    {
                        return;
                    }
                }

                // Begin is keyed by state id and state-entered date and returns the updated change
                // order. The id is looked up again against this result after the dialog.
                m_changeOrder = ChangeOrderMgr.Instance.BeginChangeOrderActivity(m_changeOrder.Id, actId, m_changeOrder.StateId,
                                                                        m_changeOrder.StateEnteredDate);
                activityBegun = true;
                // Title is the activity name, a dash and the comment text. The prompt is number,
                // activity name, the to-comment text and the target state, separated by spaces.
                CommentActionDialog msgForm = new CommentActionDialog(
                    workflowName + " - " + workComment, coNumber + " " + workflowName+ " " + Resource.IDS_TO_COMMENT + " " + coState, String.Empty);

                msgForm.Owner = ExplorerApp.Application.ExplorerForm;
                msgForm.Mode = CommentActionControl.OpenMode.ADD_MODE;
                msgForm.SetChangeOrderInformation(m_changeOrder, coState, false);
                msgForm.ShowDialog();

                if (msgForm.DialogResult == DialogResult.OK)
                {
                    // The message is stamped with the current user and the change order's state
                    // name before the activity completes.
                    Message message = msgForm.Message;
                    message.CreateUserID = UserID;
                    message.CreateUser = UserName;
                    message.State = m_changeOrder.StateName;

                    List<Message> messages = new List<Message>();
                    messages.Add(message);

                    List<MessageEmail> messageEmails = new List<MessageEmail>();
                    if (msgForm.MessageEmail != null)
                    {
                        messageEmails.Add(msgForm.MessageEmail);
                    }
                    if ((actId = ActivityId(m_changeOrder, "Reject")) == -1)
                    {
                        //we need to handle Re-Work back to Check state case.
                        if ((actId = ActivityId(m_changeOrder, "Re-Work")) == -1)
                        {
                            return;
                        }
                    }
                    // Completes with one message and at most one email. activityBegun is cleared
                    // right away, so a later failure in the refresh steps cannot cancel an
                    // activity that has already completed.
                    m_changeOrder = m_CODataMgr.CompleteChangeOrderActivity(
                                    m_changeOrder.Id, actId, m_changeOrder.StateId,
                                    m_changeOrder.StateEnteredDate, messages, messageEmails);
                    activityBegun = false;

                    //Fire the event.
                    context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_changeOrder), true);
                    
                    //To Clear cache in SDK
                    FoundationRequestWrapper.ClearPropertyCacheByEntity(m_changeOrder);
                    //Update item state cache
                    COAssociatedRecordUtils.UpdateItemsAndFilesAfterChangeState(context, m_changeOrder);
                }
                else if (msgForm.DialogResult == DialogResult.Cancel)
                {
                    if ((actId = ActivityId(m_changeOrder, "Reject")) == -1)
                    {
                        //we need to handle Re-Work back to Check state case.
                        if ((actId = ActivityId(m_changeOrder, "Re-Work")) == -1)
                        {
                            return;
                        }
                    }

                    // Flags the form so the next run resets its activity flags, then cancels the
                    // begun activity on the server.
                    if (coDetailForm != null)
                    {
                        coDetailForm.ActivityCancelled = true;
                    }
                    m_changeOrder = ChangeOrderMgr.Instance.CancelChangeOrderActivity(m_changeOrder.Id, actId);
                }
            }
            catch (Exception e)
            {
                // Cancels only an activity that was begun and not completed, using the last actId,
                // and then passes the exception on to the restriction handler.
                if (activityBegun)
                {
                    CancelBegunActivity(m_changeOrder, actId);
                }
                CORestrictionUtility.HandleException(e);
            }
        }

        public override void OnUpdate
            (ExplorerCommandContext context,
             ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                commandState.Visible = true;
                commandState.Enabled = false;

                ExplorerSelectionSet contextSet = context.CurrentSelectionSet;
                if (contextSet == null)
                {
                    return;
                }

                // Caches the single selected change order for OnExecute. The command is enabled if
                // either Reject or Re-Work is enabled for the active control, and ?. passes null
                // when no control is active.
                ChangeOrderExplorerObject explorerObject = contextSet.GetSingleSelection() as ChangeOrderExplorerObject;
                if (explorerObject != null)
                {
                    m_changeOrder = explorerObject.ChangeOrder;
                    commandState.Enabled =
                        EnableActivity(m_changeOrder, "Reject", context.ActiveControl?.Control) ||
                        EnableActivity(m_changeOrder, "Re-Work", context.ActiveControl?.Control);
                }
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }
    }

    /// <summary>
    /// Resolves a change order from a file-linked entry, a file or a file version, and navigates to
    /// it. Only file-linked entries and controlled file versions are enabled in OnUpdate.
    /// </summary>
    [AssociatedObjectType(Type = typeof(FileLinkedChangeOrder))]
    public class GoToCOObjectCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("GoToExplorerObject_OnExecute_Start");
            try
            {
                ExplorerSelectionSet contextSet = context.CurrentSelectionSet;
                if (null == contextSet || contextSet.Objects.Count != 1)
                {
                    return;
                }
                // A file-linked entry carries its change order directly. A file or file version is
                // resolved by master id through the server.
                ChangeOrder chgOrder = null;
                IExplorerObject selObject = contextSet.GetSingleSelection();
                if (selObject is FileLinkedChangeOrder)
                {
                    chgOrder = ((FileLinkedChangeOrder)selObject).ChangeOrder;
                }
                else if (selObject is FileExplorerObject || selObject is FileVersionExplorerObject)
                {
                    Connectivity.Services.Document.File file = null;
                    if (selObject is FileExplorerObject)
                    {
                        file = ((FileExplorerObject)selObject).File;
                    }
                    else
                    {
                        file = ((FileVersionExplorerObject)selObject).FileVersion.File;
                    }

                    if (file == null)
                    {
                        return;
                    }

                    List<ChangeOrderFile> changeOrderFiles =
                        COServices.Instance.GetChangeOrderFilesByFileMasterId(
                            ConnectionManager.Instance.Connection, file.MasterId);
                    // Only change orders not in "Cancelled" or "Closed" are kept. Example: three
                    // linked orders with one Closed leave two, which opens the selection dialog.
                    List<ChangeOrder> notCompletedCOs = new List<ChangeOrder>();
                    foreach (ChangeOrderFile cof in changeOrderFiles)
                    {
                        if ((cof.ChangeOrder.StateName != "Cancelled") &&
                            (cof.ChangeOrder.StateName != "Closed"))
                        {
                            notCompletedCOs.Add(cof.ChangeOrder);
                        }
                    }

                    // With none left the command returns early, which also skips the
                    // executed-command record below.
                    if (notCompletedCOs.Count == 0)
                    {
                        return;
                    }
                    else if (notCompletedCOs.Count == 1)
                    {
                        chgOrder = notCompletedCOs[0];
                    }
                    else
                    {
                        // When a file version led here, a file object is built from its file,
                        // since the selection form expects a FileExplorerObject.
                        SelectChangeOrder form = new SelectChangeOrder(notCompletedCOs, 
                                                                selObject as FileExplorerObject ?? new FileExplorerObject(file));
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            chgOrder = form.SelectedCO;
                        }
                    }
                }
                if (null != chgOrder)
                {
                    ChangeOrderExplorerObject explorerObject = new ChangeOrderExplorerObject(chgOrder);
                    // Navigates to a new explorer object that wraps the resolved change order.
                    FrameworkUtils.GoToUrlObject(explorerObject);
                }

                // Fire the command executed event.
                CIPService.GetInstance().RecordCommandExecuted("Vault.GoTo.CO", CommandContext.SingleItemMenu);
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }
        public override void OnUpdate
            (ExplorerCommandContext context,
             ref ExplorerCommand.CommandState commandState)
        {
            // Hidden and disabled when the cached enablement turns change orders off.
            ItemCOUIEnablement itemCOUIEnablement = ItemCOUIEnablementCache.Instance.ItemCOUIEnablement;
            if (!itemCOUIEnablement.COEnabled)
            {
                commandState.Visible = false;
                commandState.Enabled = false;
                return;
            }

            commandState.Visible = true;
            commandState.Enabled = false;

            ExplorerSelectionSet contextSet = context.CurrentSelectionSet;
            if (null == contextSet || contextSet.Objects.Count != 1)
            {
                return;
            }

            IExplorerObject selectedObject = contextSet.GetSingleSelection();
            // Enabled only for a file-linked entry or a file version whose file is
            // ControlledByChangeOrder. A plain file selection stays disabled here, even though
            // OnExecute can handle one.
            if ((selectedObject is FileLinkedChangeOrder)
                || (selectedObject is FileVersionExplorerObject && ((FileVersionExplorerObject)selectedObject).FileVersion.File.ControlledByChangeOrder))
            {
                commandState.Enabled = true;
            }
        }
    }
}
