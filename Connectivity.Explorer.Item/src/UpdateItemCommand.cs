/*
 * Runs the item Update operation for one or more item revisions, taken either from a list given to
 * the constructor or from the current selection. OnExecute blocks the run when another item is in
 * edit mode, picks the shared edit-mode ItemDataMgr, and calls DoUpdate. DoUpdate opens a
 * three-step MultiStepProgressForm: its DoWork handler runs UpdatePromoteUtil.DoUpdateOrPromote,
 * and its completion handler finishes the update, switches the BOM type provider into and out of
 * assign mode, and decides which window is raised. Data passes between these stages through fields
 * set in DoUpdate and through the worker's argument and result lists. Any failure is kept in
 * LastException. ViewSelectorCommand is a menu-like holder that is enabled only when a BOM control
 * can be found from the edit form.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Application.VaultBase;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// UpdateItem command.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    [AssociatedObjectType(Type = typeof(Document.CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class UpdateItemCommand : ItemRevCommandBase
    {
        #region Private Fields

        private const int LIFECYCLE_WIP = 0;
        /// <summary>
        /// Set by DoUpdate so the completion handler, which runs later, can build the data model
        /// from the same context and selection.
        /// </summary>
        ExplorerCommandContext m_context;
        ExplorerSelectionSet m_currSelSet;
        /// <summary>
        /// Refers to the same form that DoUpdate's using block owns; the completion handler
        /// disposes it before finishing the update.
        /// </summary>
        private Connectivity.Common.MultiStepProgressForm m_progressBar;
        /// <summary>
        /// When preset through the constructor, these revisions are updated instead of the
        /// selection; OnExecute's finally clears the field after each run.
        /// </summary>
        protected List<ItemRevision> m_parentObjects;
        /// <summary>
        /// Reset at the start of OnExecute and set by whichever stage fails: execute, background
        /// work or completion.
        /// </summary>
        private System.Exception m_lastException;
        /// <summary>
        /// The edit form the command was started from, its edit-mode flag and its original TopMost
        /// value, which the completion handler restores.
        /// </summary>
        EditCreateForm m_sourceItemForm;
        bool m_sourceItemFormWasInEditMode;
        bool m_sourceItemFormTopMost;
        /// <summary>
        /// Set in OnExecute only when there is no Explorer main form, from the active
        /// ItemRevBomControl and its parent form.
        /// </summary>
        private System.Windows.Forms.Form m_mainForm;
        ItemRevBomControl m_IRBomControl;
        /// <summary>
        /// Used by the completion handler as the data manager when the work was cancelled and
        /// produced no result list.
        /// </summary>
        private ItemDataMgr m_itemDataMgr;
        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// UpdateItem constructor.
        /// </summary>
        public UpdateItemCommand()
            : base()
        {
        }

        /// <summary>
        /// Set the set of parent objects to update.
        /// </summary>
        /// <param name="parentObjects"></param>
        public UpdateItemCommand(List<ItemRevision> parentObjects)
            : base()
        {
            // The list is used by the next OnExecute and then cleared in its finally.
            m_parentObjects = parentObjects;
        }
        #endregion Constructor

        #region Base Overrides
        /// <summary>
        /// OnExecute and save results to commandState.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("UpdateItemCommand_Execute_Start");

            // With no Explorer main form, the active control, if it is an ItemRevBomControl, and
            // its parent form become the window to repopulate and raise after the update; either
            // can be null.
            if (ExplorerApp.Instance.MainForm == null)
            {
                m_IRBomControl = context.ActiveControl as ItemRevBomControl;
                m_mainForm = m_IRBomControl?.ParentForm;
            }

            m_sourceItemForm = null;
            m_sourceItemFormWasInEditMode = false;
            m_sourceItemFormTopMost = false;
            try
            {
                // clear any previous error
                m_lastException = null;

                // Need to check before creating ItemDataMgr, as call generates dialog
                EditCreateForm ecf = GetForm(context);
                // A source form already in edit or new mode counts as the current edit session, so
                // the check for other items in edit mode is skipped.
                if (ecf != null)
                {
                    if (ecf.Mode.IsEditOrNewMode())
                    {
                        m_sourceItemFormWasInEditMode = true;
                    }
                }

                if (!m_sourceItemFormWasInEditMode)
                {
                        // Another item already in edit mode stops the command.
                        if (CheckIfOtherItemIsInEditMode())
                        return;
                }

                // The shared edit-mode data manager is cleared only when no edit dialog is open,
                // so data from an open edit session is kept.
                ItemDataMgr itemDataMgr = ItemDataMgr.EditModeInstance;
                if (EditCreateForm.EditModeDialogExists == false)
                    itemDataMgr.Clear();

                if (m_parentObjects == null)
                {
                    // Without a preset list, revisions come from the multi-selection; a null or
                    // empty result ends the command.
                    List<ItemRevisionExplorerObject> itemRevs = GetItemRevsFromMultiSel(context, itemDataMgr, true, true, Connectivity.Explorer.Item.Resource.cmdItemUpdateText);
                    if (itemRevs == null || itemRevs.Count < 1)
                        return;

                    m_parentObjects = new List<ItemRevision>();
                    foreach (ItemRevisionExplorerObject iroe in itemRevs)
                    {
                        m_parentObjects.Add(iroe.ItemRevision);
                    }
                }

                // Records that the Update command was run from the menu.
                CIPService.GetInstance().RecordCommandExecuted("Vault.UpdateItem", CommandContext.MENU);

                // An empty list can still reach this point when the constructor was given one; it
                // produces an error box instead of an update.
                if (m_parentObjects.Count > 0)
                {
                    DoUpdate(m_parentObjects, context, itemDataMgr);
                }
                else
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(Resource.IDS_PROPREPUPDATE_ERROR, null);
                }
            }
            catch (System.Exception exception)
            {
                m_lastException = exception;
                // Errors raised before the progress dialog opens are stored and passed to the
                // handler with code 3.
                ItemRestrictionUtility.HandleException(exception, 3);
            }
            finally
            {
                // Cleared even on failure, so a later run reads the selection again.
                m_parentObjects = null;
            }
        }
        /// <summary>
        /// OnUpdate and save results to commandState.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="commandState">state of the command.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Always visible; enabled only when EnableMultiItemRev accepts the current selection.
            commandState.Visible = true;

            // enable once we have a valid set of selected objects

            bool enable = EnableMultiItemRev(context.CurrentSelectionSet);
            commandState.Enabled = enable;
        }
        #endregion Base Overrides

        #region Private Methods
        /// <summary>
        /// Update item routine
        /// </summary>
        /// <param name="parentObjects"></param>
        /// <param name="context"></param>
        /// <param name="itemDataMgr"></param>
        protected void DoUpdate(List<ItemRevision> parentObjects, ExplorerCommandContext context, ItemDataMgr itemDataMgr)
        {
            // These values are copied into fields because progressBar_RunWorkerCompleted runs
            // later and reads them from there, not from parameters.
            m_context = context;
            m_currSelSet = m_context.CurrentSelectionSet;
            m_parentObjects = parentObjects;
            m_itemDataMgr = itemDataMgr;

            m_sourceItemForm = GetForm(context);
            if (m_sourceItemForm != null)
            {
                // The form's TopMost value is saved so the completion handler's finally can
                // restore it.
                m_sourceItemFormTopMost = m_sourceItemForm.TopMost;
            }

            // Three steps, in order single, determinate and single; the dialog is passed to
            // DoUpdateOrPromote so the update can report progress.
            List<StepInformation> stepInfos = new List<StepInformation>();
            stepInfos.Add(new StepInformation(Resource.PrepareForPromoteStep1, StepInformation.StepType.SINGLE));
            stepInfos.Add(new StepInformation(Resource.PrepareForPromoteStep2, StepInformation.StepType.DETERMINATE));
            stepInfos.Add(new StepInformation(Resource.PrepareForPromoteStep3, StepInformation.StepType.SINGLE));

            using (Connectivity.Common.MultiStepProgressForm progressDialog = m_progressBar = new Connectivity.Common.MultiStepProgressForm(stepInfos, Resource.IDS_UPDATE_TITLE, String.Empty, String.Empty))
            {
                m_progressBar.Text1 = Resource.PrepareForPromoteStep1Text1;
                m_progressBar.Text2 = String.Empty;
                m_progressBar.DoWork += new DoWorkEventHandler(progressBar_DoWork);
                m_progressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(progressBar_RunWorkerCompleted);
                // The argument order is fixed: 0 is the parent list, 1 the progress dialog and 2
                // the data manager; progressBar_DoWork reads the list by these indexes.
                List<object> argumentsList = new List<object>() { m_parentObjects, m_progressBar, itemDataMgr };
                m_progressBar.Argument = argumentsList;
                m_progressBar.ShowDialog();
            }
        }

        /// <summary>
        /// A true result from DoUpdateOrPromote stores the items-and-files and the data manager as
        /// the result; false marks the work cancelled. An exception is stored as the result instead
        /// of being rethrown, so the completion handler can raise it again.
        /// </summary>
        private void progressBar_DoWork(object sender, DoWorkEventArgs e)
        {
            List<object> argumentsList = e.Argument as List<object>;
            List<ItemRevision> regUpdateParents = argumentsList[0] as List<ItemRevision>;
            MultiStepProgressForm progressDialog = argumentsList[1] as MultiStepProgressForm;
            ItemDataMgr itemDataMgr = argumentsList[2] as ItemDataMgr;

            try
            {
                ItemsAndFiles itemsAndFiles = null;
                bool undo = UpdatePromoteUtil.DoUpdateOrPromote(itemDataMgr, regUpdateParents, null, progressDialog, Resource.IDS_UPDATE_TITLE, out itemsAndFiles);
                if (undo)
                {
                    e.Result = new List<object>() { itemsAndFiles, itemDataMgr };
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (System.Exception exc)
            {
                m_lastException = exc;
                e.Result = exc;
            }
        }

        private void progressBar_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ItemDataMgr itemDataMgr = null;
            try
            {
                // Cancelled is checked first because reading RunWorkerCompletedEventArgs.Result on
                // a cancelled operation throws InvalidOperationException.
                System.Exception exc = e.Cancelled ? null : e.Result as System.Exception;
                if (exc != null)
                {
                    // An exception captured during the background work is rethrown here, so it
                    // reaches the catch below and the handler with code 3.
                    throw exc;
                }

                List<object> resultList = e.Cancelled ? null : e.Result as List<object>;
                ItemsAndFiles itemsAndFiles = resultList?[0] as ItemsAndFiles;
                // On cancel there is no result list, so the data manager saved by DoUpdate is used
                // instead.
                itemDataMgr = resultList != null ? resultList[1] as ItemDataMgr : m_itemDataMgr;

                m_progressBar.Dispose();
                ExplorerApp.Instance.MainForm?.Activate();

                if (e.Cancelled)
                {
                    // A cancelled update deletes its uncommitted items and returns; the finally
                    // still restores windows and the BOM provider.
                    itemDataMgr.DeleteUncommittedItems();
                    return;
                }

                if (itemDataMgr == null)
                {
                    // A completed run without a data manager is treated as a failed update.
                    throw new Exception();//Update failed
                }

                //The Item Root Node may have been changed.
                ItemBomObjectType bomObjectType = ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)] as ItemBomObjectType;
                // Gives the BOM type this data manager and switches its provider into assign mode
                // for the finishing step; the finally switches it back with false.
                if (bomObjectType != null)
                {
                    bomObjectType.SetDataMgr(itemDataMgr);
                    bomObjectType.UpdateProviderUnderAssignMode(true);
                }

                List<ItemRevision> modifiedRoots = new List<ItemRevision>();
                // Root iteration IDs are mapped to revisions through the data manager; a null list
                // leaves modifiedRoots empty.
                List<long> rootIds = itemsAndFiles.GetRootNodes();
                if (rootIds != null)
                {
                    foreach (long itemIterationId in rootIds)
                    {
                        ItemRevision rootItemRevision = itemDataMgr.GetItemRevisionByIterationID(itemIterationId);
                        modifiedRoots.Add(rootItemRevision);
                    }
                }

                // A false result from the locked-items check stops the update before it finishes;
                // the finally still runs.
                if (!CheckForLockedItems(itemsAndFiles, itemDataMgr, modifiedRoots, false))
                {
                    return;
                }

                // The data model uses UPDATE_MODE and the context and selection that DoUpdate
                // captured.
                AssignUpdateItemsDataModel assignUpdateItemsDataModel = new AssignUpdateItemsDataModel(m_context, m_currSelSet, itemDataMgr, itemsAndFiles, PromoteWizarMode.UPDATE_MODE);
                UpdatePromoteUtil.FinishUpdateOrPromote(
                    itemDataMgr, // data manager
                    itemsAndFiles,
                    assignUpdateItemsDataModel,
                    modifiedRoots,
                    this,
                    m_context,
                    m_sourceItemForm,
                    m_sourceItemFormWasInEditMode);

                // On the BOM-control path, the parent form is raised and the preview is refilled
                // with the single modified root, or else the first revision in the model's
                // AllItemList.
                if (m_mainForm != null && m_IRBomControl != null)
                {
                    m_mainForm.TopMost = true;

                    ItemRevisionExplorerObject irExplorerObj = null;
                    if (modifiedRoots.Count == 1)
                    {
                        irExplorerObj = new ItemRevisionExplorerObject(modifiedRoots[0]);
                    }
                    else
                    {
                        irExplorerObj = new ItemRevisionExplorerObject(assignUpdateItemsDataModel.AllItemList[0]);
                    }
                    m_IRBomControl.Populate(itemDataMgr, ComponentMode.PREVIEW_MODE, irExplorerObj.ItemRevision, true);
                }
                else
                if (m_sourceItemForm != null)
                {
                    // Otherwise the source edit form is raised, or failing that the Explorer main
                    // form.
                    m_sourceItemForm.TopMost = true;
                }
                else
                {
                    ExplorerApp.Instance.MainForm.TopMost = true;
                }
            }
            catch (System.Exception exc)
            {
                m_lastException = exc;
                ItemRestrictionUtility.HandleException(exc, 3);
            }
            finally
            {
                // Undoes the raise: the BOM host form and the app main form drop TopMost, and the
                // source form gets back its saved value.
                if (m_mainForm != null)
                {
                    m_mainForm.TopMost = false;
                }
                else if (m_sourceItemForm != null)
                {
                    m_sourceItemForm.TopMost = m_sourceItemFormTopMost;
                }
                else
                {
                    CommonApp.Instance.MainForm.TopMost = false;
                }
                ItemBomObjectType bomObjectType = ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)] as ItemBomObjectType;
                // itemDataMgr stays null when the failure came before it was set, and then the BOM
                // provider is left as it is.
                if (bomObjectType != null && itemDataMgr != null)
                {
                    bomObjectType.SetDataMgr(itemDataMgr);
                    bomObjectType.UpdateProviderUnderAssignMode(false);
                }
            }
        }

        /// <summary>
        /// Gets the exception occured during Update
        /// </summary>
        public System.Exception LastException
        {
            get
            {
                // Returns null after a run with no failure.
                return m_lastException;
            }
        }
        #endregion Private Methods
    }

    /// <summary>
    /// A command that manages the Edit Revision tab view modes.
    /// </summary>
    public class ViewSelectorCommand : ExplorerCommand
    {
        #region Constructor

        /// <summary>
        /// ViewSelectorCommand constructor.
        /// </summary>
        public ViewSelectorCommand()
            : base()
        {
        }
        #endregion Constructor

        #region Base Overrides
        /// <summary>
        /// OnExecute and save results to commandState.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void OnExecute(ExplorerCommandContext context)
        {
        }

        /// <summary>
        /// OnUpdate and save results to commandState.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="commandState">state of the command.</param>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Set the command to looks and feels like a menu. The real action is done in child controls.
            commandState.Visible = true;
            // Disabled by default; the child controls do the actual work.
            commandState.Enabled = false;

            // Enabled only when a BOM control can be found from the edit form.
            ItemRevBomControl ctrlMgr = ItemRevCommandBase.GetItemRevBOMControlFromEditCreateForm(context);
            if (ctrlMgr == null)
                return;

            commandState.Enabled = true;

            #endregion
        }
    }
}
