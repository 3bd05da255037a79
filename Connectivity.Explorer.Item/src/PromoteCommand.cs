/*
 * Turns the selected files into items: OnExecute collects the Id of each selected file's latest
 * version, then shows a three-step progress form. The form's DoWork handler calls
 * UpdatePromoteUtil.DoUpdateOrPromote with those Ids. Its RunWorkerCompleted handler resolves the
 * resulting root item revisions, checks them for locks and hands off to
 * UpdatePromoteUtil.FinishUpdateOrPromote. The handlers read the context, data manager, selection
 * set and form from fields that OnExecute sets, so those fields must stay set until the handlers
 * have run. OnExecute's finally block clears them afterwards.
 */
using System;
using System.Collections.Generic;

using Connectivity.Common;
using Connectivity.Common.Windows;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Request.Common;
using Connectivity.Request.Document;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Connectivity.Explorer.Framework;
using DevExpress.XtraEditors;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The command applies to files and file versions, and to custom entities only in the preview
    /// view.
    /// </summary>
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class PromoteCommand : ItemRevCommandBase
    {
        #region member
        const int LIFECYCLE_WIP = 0;
        /// <summary>
        /// State for one execution, shared with the progress-form handlers. OnExecute assigns it
        /// and resets it to null in its finally block.
        /// </summary>
        private ExplorerCommandContext m_context = null;
        private ItemDataMgr m_itemDataMgr = null;
        private ExplorerSelectionSet m_currSelSet = null;
        /// <summary>
        /// Kept in a field so RunWorkerCompleted can dispose the form and DoWork's argument list
        /// can carry it.
        /// </summary>
        private MultiStepProgressForm m_progressBar = null;
        #endregion member

        #region constructor
        public PromoteCommand() : base()
        { }
        
        /// <summary>
        /// A selection set passed here takes precedence over the context's selection. It is cleared
        /// after the first execution, so later runs use context.CurrentSelectionSet.
        /// </summary>
        public PromoteCommand(ExplorerSelectionSet currSelSet)
        {
            m_currSelSet = currSelSet;
        }
        #endregion constructor

        #region OnExecute Override
        /// <summary>
        /// Promote an object from its current lifecycle state to the next.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            Connectivity.Explorer.Framework.PerformanceLoggingUtil.LogPerformanceMessage("PromoteCommand_Execute_Start");
            try
            {
                // Log the command being executed, if it has a common command context
                CIPService cip = CIPService.GetInstance();
                // Usage is still recorded when the context, its dynamic context or the common
                // command context entry is missing, with CommandContext.Unknown.
                if ((context == null) ||
                    (context.DynamicContext == null) ||
                    (!context.DynamicContext.ContainsKey(CommandManager.CommonCommandContext)))
                {
                    cip?.RecordCommandExecuted(
                        "Vault.AssignUpdateItem",
                        CommandContext.Unknown
                    );
                }
                else
                {
                    CommandContext commandContext = (CommandContext)context.DynamicContext[CommandManager.CommonCommandContext];
                    cip?.RecordCommandExecuted(
                        "Vault.AssignUpdateItem",
                        commandContext
                    );
                }

                // Nothing is started while another item is being edited.
                if (CheckIfOtherItemIsInEditMode())
                    return;

                m_context = context;
                //clear and reset dataMgr in edit mode
                m_itemDataMgr = ItemDataMgr.EditModeInstance;
                // The shared edit-mode data manager is cleared so that items from an earlier
                // assign or update do not mix into this one.
                m_itemDataMgr.Clear();

                if (m_currSelSet == null)
                {
                    m_currSelSet = context.CurrentSelectionSet;
                }

                if (m_currSelSet == null) return;


                // Duplicate file masters are removed so a file picked through several of its
                // versions is processed once.
                CommandUtils.RemoveDuplicateFileMastersFromFileVersionSelectionSet(m_currSelSet);

                System.Collections.IEnumerator objEnumerator = m_currSelSet.Objects.GetEnumerator();
                List<long> fileMasterIds = new List<long>(m_currSelSet.Objects.Count);
                try
                {
                    while (objEnumerator.MoveNext())
                    {
                        File file = null;
                        // Both object kinds reduce to a File. Any other selected object, such as a
                        // custom entity, adds no Id.
                        if (objEnumerator.Current is FileExplorerObject)
                        {
                            file = ((FileExplorerObject)objEnumerator.Current).File;
                        }
                        else if (objEnumerator.Current is FileVersionExplorerObject fileVersion)
                        {
                            file = fileVersion.FileVersion.File;
                        }

                        if (file != null)
                        {
                            // The latest version is used whatever version was picked. For example,
                            // selecting version 2 of a file whose latest is version 5 adds version
                            // 5's Id.
                            FileVersion latestVersion = RequestWrapper.GetLatestFileVersionRequestWrapper(file, false);
                            fileMasterIds.Add(latestVersion.Id);
                        }
                    }
                }
                catch (Exception latestVersionException)
                {
                    // A failed lookup for any file aborts the whole command before the progress
                    // form is shown.
                    ItemRestrictionUtility.HandleException(latestVersionException, (long)ItemRestrictionUtility.RestrictionLevel.ERROR_EXIT);
                    return;
                }

                // The item BOM type is switched into assign mode on this data manager.
                // RunWorkerCompleted's finally block switches it back.
                ItemBomObjectType typeObj = ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)] as ItemBomObjectType;
                if (typeObj != null && m_itemDataMgr != null)
                {
                    typeObj.SetDataMgr(m_itemDataMgr);
                    typeObj.UpdateProviderUnderAssignMode(true);
                }

                List<StepInformation> stepInformationCollection = new List<StepInformation>();
                stepInformationCollection.Add(new StepInformation(Resource.PrepareForPromoteStep1, StepInformation.StepType.REQUEST));
                stepInformationCollection.Add(new StepInformation(Resource.PrepareForPromoteStep2, StepInformation.StepType.VERIFICATION));
                stepInformationCollection.Add(new StepInformation(Resource.PrepareForPromoteStep3, StepInformation.StepType.REQUEST));

                // The form is assigned to both the local and the field: the using block disposes
                // it, and the handlers reach it through the field.
                using (MultiStepProgressForm progressBar = m_progressBar = new MultiStepProgressForm(stepInformationCollection, Resource.IDS_PROMOTE_TITLE, string.Empty, string.Empty))
                {
                    m_progressBar.Text1 = Resource.PrepareForPromoteStep1Text1;
                    m_progressBar.Text2 = string.Empty;

                    m_progressBar.DoWork += new System.ComponentModel.DoWorkEventHandler(progressBar_DoWork);
                    m_progressBar.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(progressBar_RunWorkerCompleted);

                    // DoWork reads this list by position: index 0 is the Id list, index 1 is the
                    // form.
                    List<object> arguments = new List<object> { fileMasterIds, m_progressBar };
                    m_progressBar.Argument = arguments;

                    m_progressBar.ShowDialog(ExplorerApp.Application.ExplorerForm);
                }
            }
            catch (Exception e)
            {
                ItemRestrictionUtility.HandleException(e, (long)ItemRestrictionUtility.RestrictionLevel.ERROR_EXIT);
            }
            finally
            {
                // RunWorkerCompleted may have raised the edit form to topmost. It is always
                // lowered again here, whatever the outcome.
                if (EditCreateForm.EditInstance != null)
                {
                    EditCreateForm.EditInstance.TopMost = false;
                }

                m_context = null;
                m_itemDataMgr = null;
                m_currSelSet = null;
                
            }

        }

        /// <summary>
        /// Interprets the worker result. Cancelled means the promote reported failure, an Exception
        /// result is rethrown into the catch below, and an ItemsAndFiles result continues to the
        /// wizard.
        /// </summary>
        private void progressBar_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            bool executionSuccess = false;
            AssignUpdateItemsDataModel dataModelResult = null;
            try
            {
                if ((ExplorerApp.Instance).MainForm != null)
                {
                    m_progressBar.Dispose();
                    (ExplorerApp.Instance).MainForm.Activate();
                }

                // Cancelled is set only when DoUpdateOrPromote returned false. Partly created
                // items are then deleted.
                if (e.Cancelled)
                {
                    //delete all uncomitted items/files
                    m_itemDataMgr.DeleteUncommittedItems();
                    return;
                }

                ItemsAndFiles resultNested = e.Result as ItemsAndFiles;
                if (resultNested == null)
                {
                    Exception resultException = e.Result as Exception;
                    if (resultException != null)
                    {
                        // Rethrowing sends worker exceptions through the same handling and
                        // uncommitted-item cleanup as errors on this thread.
                        throw (resultException);
                    }
                }

                if (resultNested == null)
                {
                    //Some other unknown condition causing promote to fail.
                    throw (new ItemClientException(ItemClientException.ClientRestrictionCode.UNKNOWN_PROMOTE_ERROR));
                }

                List<ItemRevision> assignedItemRevisions = new List<ItemRevision>();
                // Each root iteration Id is mapped to its revision in the data manager loaded by
                // the worker.
                List<long> assignedIterIds = resultNested.GetRootNodes();

                if (assignedIterIds != null)
                {
                    foreach (long assignedIterId in assignedIterIds)
                    {
                        ItemRevision assignedRoot = m_itemDataMgr.GetItemRevisionByIterationID(assignedIterId);
                        assignedItemRevisions.Add(assignedRoot);
                    }
                }

                // Finding no items only shows an error. executionSuccess is still set to true
                // afterwards.
                if (assignedItemRevisions.Count == 0)
                {
                    // Failed to find the applicable items to promote.
                    string strTitle = Resource.IDS_PROMOTE_OPERATION_FAILS_TITLE;
                    string strMessage = Resource.IDS_PROMOTE_NOITEM;
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(strMessage, strTitle);
                }
                else
                {
                    // When the lock check fails, the method returns with executionSuccess still
                    // false. The finally block still restores the provider mode.
                    if (!CheckForLockedItems(resultNested, m_itemDataMgr, assignedItemRevisions, false))
                    {
                        return;
                    }

                    //show the model
                    dataModelResult = new AssignUpdateItemsDataModel(m_context, m_currSelSet, m_itemDataMgr, resultNested, PromoteWizarMode.PROMOTE_MODE);

                    // The data model and this command are handed to the shared finish step, which
                    // promote and update both use.
                    UpdatePromoteUtil.FinishUpdateOrPromote(m_itemDataMgr, resultNested, dataModelResult, assignedItemRevisions, this, m_context, null, false);

                    if (EditCreateForm.EditInstance != null)
                    {
                        EditCreateForm.EditInstance.TopMost = true;
                    }

                }

                executionSuccess = true;
                // A data model whose cancel failed marks the run as unsuccessful.
                if (dataModelResult != null && dataModelResult.CancelFailed)
                {
                    executionSuccess = false;
                }
            }
            catch (Exception ex)
            {
                // The result of comparing the error code with 303 decides later whether a failure
                // of the cleanup delete is reported.
                bool checkoutError = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(ex) == "303";

                ItemRestrictionUtility.HandleException(ex, (long)ItemRestrictionUtility.RestrictionLevel.ERROR_EXIT);

                // Cleanup runs after the error is reported. Its own failure is reported only when
                // the code was not 303.
                try
                {
                    //delete all uncomitted items/files
                    m_itemDataMgr.DeleteUncommittedItems();
                }
                catch (Exception deleteException)
                {
                    if (!checkoutError)
                    {
                        ItemRestrictionUtility.HandleException(deleteException, (long)ItemRestrictionUtility.RestrictionLevel.ERROR_EXIT);
                    } 
                }
            }
            finally
            {
                // The data manager is set again before assign mode is turned off, because the
                // shared type object may have been switched meanwhile.
                ItemBomObjectType typeObj = ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)] as ItemBomObjectType;
                if (typeObj != null && m_itemDataMgr != null)
                {
                    typeObj.SetDataMgr(m_itemDataMgr);
                    try
                    {
                        typeObj.UpdateProviderUnderAssignMode(false);
                    } 
                    catch 
                    { 
                        // A failure to leave assign mode is rethrown only after a successful run.
                        // After a failed run it is swallowed, so the earlier error stays the one
                        // reported.
                        if (executionSuccess)
                        {
                            throw; 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the promote as the form's background work and reports through e.Result and
        /// e.Cancel.
        /// </summary>
        private void progressBar_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            List<object> arguments = e.Argument as List<object>;
            List<long> fileMasterIds = arguments[0] as List<long>;
            MultiStepProgressForm progressBar = arguments[1] as MultiStepProgressForm;

            try
            {
                ItemsAndFiles result = null;
                bool success = false;
                // A false return becomes e.Cancel, which the completion handler treats as a
                // request to delete uncommitted items.
                success = UpdatePromoteUtil.DoUpdateOrPromote(m_itemDataMgr, null, fileMasterIds, progressBar, Resource.IDS_PROMOTE_TITLE, out result);

                if (success)
                {
                    e.Result = result;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // The exception is stored as the result instead of being thrown, so
                // RunWorkerCompleted can rethrow it and clean up.
                e.Result = ex;
            }
        }

        #endregion OnExecute Override

        #region OnUpdate Override
        /// <summary>
        /// Determines when UI is visible/enabled for this command.  Called by framework
        /// </summary>
        /// <param name="context">ExplorerCommandContext</param>
        /// <param name="commandState">CommandState</param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // The command is hidden unless both the item feature and item assignment are enabled
            // in the cache.
            if (!ItemCOUIEnablementCache.Instance.ItemEnabled)
            {
                commandState.Visible = false;
                return;
            }

            if (!ItemCOUIEnablementCache.Instance.AssignItemEnabled)
            {
                commandState.Visible = false;
                return;
            }

            commandState.Visible = true;
            commandState.Enabled = true;

            ExplorerSelectionSet currSelSet = context.CurrentSelectionSet;

            // Once visible, the command is disabled for an empty selection or one containing
            // objects that CommandUtils rejects.
            if (currSelSet == null || currSelSet.Objects.Count < 1)
            {
                commandState.Enabled = false;
                return;
            }

            if (CommandUtils.HasInvalidObjsInSelectionList(context))
            {
                commandState.Enabled = false;
                return;
            }
        }
        #endregion OnUpdate Override
    }
}
