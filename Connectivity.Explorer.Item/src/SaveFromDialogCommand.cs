using System;
using System.Linq;
using System.Collections.Generic;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Admin;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework.Forms;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Saves the item open in the edit dialog, either keeping the editor open or saving and closing
    /// it, depending on the flag given at construction.
    /// </summary>
    public class SaveFromDialogCommand : ItemRevCommandBase
    {
        protected bool m_saveAndClose;

        public SaveFromDialogCommand(bool saveAndClose)
        {
            m_saveAndClose = saveAndClose;
        }

        /// <summary>
        /// Lets the flag come from configuration text; Convert.ToBoolean accepts "True" or "False"
        /// in any case and throws FormatException on other text.
        /// </summary>
        public SaveFromDialogCommand(string saveAndClose)
        {
            m_saveAndClose = Convert.ToBoolean(saveAndClose);
        }

        #region Commands

        #region Save From Dialog

        public override void OnExecute(ExplorerCommandContext context)
        {
            // Use the EditForm from the context to get the 
            // item that is open in the editor.
            if (!m_saveAndClose)
            {
                // Without an "EditForm" entry the plain save does nothing, but the save-and-close
                // branch below indexes the entry directly and throws if it is missing.
                if (context.DynamicContext.ContainsKey("EditForm"))
                {
                    EditCreateForm form = context.DynamicContext["EditForm"] as EditCreateForm;
                    
                    // Next step is to get the item in the form
                    // and save the item to vault.
                    SaveFromDialog(context, form);
                }
            }
            else
            {
                if (m_saveAndClose)
                {
                    EditCreateForm form = context.DynamicContext["EditForm"] as EditCreateForm;

                    // Next step is to get the item in the form
                    // and save the item to vault.
                    SaveAndClose(context, form);
                }
            }
        }

        private static void SaveFromDialog(ExplorerCommandContext context, EditCreateForm form)
        {
            // If we don't have a form to save, there is nothing we can do.
            // Also get an editor instance, since there is no point
            // doing this with out the editor.
            if (context == null || form == null)
                return;

            // Commits only when the form's property compliance check passes; otherwise the form
            // stays as it is and nothing is sent.
            if (form.CheckPropertyComplianceForSave())
            {
                form.CommitToServerAndBroadcastUpdate(CommitToServerAndBroadcastUpdateCallback);
                // Set right after the commit starts; the callback also reads EditModeInstance, so
                // both refer to the same data manager.
                form.ExplorerDataModel = ItemDataMgr.EditModeInstance;
            }
        }


        private static void SaveAndClose(ExplorerCommandContext context, EditCreateForm form)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("EditItemDialog_SaveAndClose_Start");
            try
            {
                // Use the EditForm from the context to get the 
                // item that is open in the editor.
                if (context.DynamicContext.ContainsKey("EditForm"))
                {
                    // The cursor changer is disposed when the block ends, so the wait cursor is
                    // restored even if SaveAndClose throws.
                    using (new Common.Utils.CurrentCursorChanger(Cursors.WaitCursor))
                    {
                        form.SaveAndClose();
                    }
                }
            }
            finally
            {
                // In finally so the finish marker is logged even when the save fails, keeping
                // start and finish markers paired.
                PerformanceLoggingUtil.LogPerformanceMessage("EditItemDialog_SaveAndClose_Finish");
            }
        }

        #endregion Save From Dialog

        #region Helpers

        /// <summary>
        /// Callback function called by CommitToSeverAndBroadcastUpdate() 
        /// once the designated item is committed to the Vault.  
        /// 
        /// It has three main sections: handling errors, syncing
        /// values back to the EditForm, and resetting the UI.
        /// </summary>
        /// <param name="updatedItemRev">The ItemRevisionExplorerObject which is committed to the vault.  
        /// It is possible that a custom validator/updater has attached a different ItemRevision 
        /// to this explorer object than the one that was submitted for committment.</param>
        /// <param name="ex">The resulting Exception that may have occurred during committment.</param>
        private static void CommitToServerAndBroadcastUpdateCallback(EditCreateForm form, ItemRevisionExplorerObject updatedItemRev, Exception ex)
        {
            // Errors are handled first, then the form is refreshed; these flags carry the outcome
            // of the first step into the refresh and the finally block.
            bool handledError = false;
            bool needReload = false;
            bool needUnsuppressDrawing = false;

            if (ex != null)
            {
                // ItemCommit can give us multiple items to commit, in which case
                // it throws an exception with a collection of the exception(s).
                if (ex is ItemRevisionToCommitFailuresException)
                {
                    // Handle the given ItemRevision Failure by dealing with
                    // specific failures, and redisplaying the current ItemRevision
                    // with the desired error information.
                    ItemRevisionToCommitFailuresException expObj = ex as ItemRevisionToCommitFailuresException;
                    handledError = true;
                    updatedItemRev = ItemRestrictionUtility.HandleItemRevisionToCommitFailuresException(expObj);

                    // Reload the state unless the restrictions are already covered.
                    needReload = true;

                    foreach (KeyValuePair<ItemRevision, Exception> pair in expObj.ExceptionsDictionary)
                    {
                        VaultServiceErrorException ve = pair.Value as VaultServiceErrorException;
                        // Error 1313 already reports the restrictions to the user, so a reload
                        // would only repeat them; any pair with this code turns the reload off.
                        if (ve != null && ve.ErrorCode == 1313)
                        {
                            // the expected restrictions were covered by the error message, 
                            // so no need to do a reloadstate
                            needReload = false;
                        }
                    }
                }
                else
                {
                    handledError = true;
                    ItemRestrictionUtility.HandleException(ex, BlobProviderUtils.BlobOperationTypes.InvalidOperation);
                    // A circular reference is reported without reloading the BOM tree; every other
                    // failure reloads it.
                    if (ex.Message == Resource.ErrorCircularReferenceDetected)
                    {
                        needReload = false;
                    }
                    else
                    {
                        needReload = true;
                    }
                }
            }

            try
            {
                // The form exists already, so suppress drawing before setting data.
                needUnsuppressDrawing = true;
                // Flagged before the call so the finally block resumes drawing whenever
                // suppression may have started.
                form.SuppressDrawing();

                try
                {
                    ItemDataMgr itemMgr = ItemDataMgr.EditModeInstance;

                    // Clear the caches in order to handle the item number
                    // update correctly for flexible and default item numbering.
                    if (!handledError)
                    {
                        // Clear caches only if all of the previous steps
                        // wiithout any errors.
                        itemMgr.Clear();
                        // Caches are cleared only after a commit without errors, so a failed save
                        // keeps the state that the error display relies on.
                        itemMgr.ClearEditModeCaches();
                    }

                    // A reserved revision is not opened again for editing; the form then keeps its
                    // current revision.
                    if (updatedItemRev != null && !itemMgr.IsReserved(updatedItemRev.ItemRevision))
                    {
                        ItemRevision itemRev = itemMgr.EditItemRevision(updatedItemRev.ItemRevision, true);

                        // Setting the fresh revision redraws the form, so a BOM reload on top of
                        // it is not needed.
                        needReload = false;
                        form.SetMode(ComponentMode.EDIT_MODE, false);

                        form.SetItemRevision(new ItemRevisionExplorerObject(itemRev), true);
                    }
                }
                catch (Exception ex2)
                {
                    // Errors here are reported as an edit failure, and the finally block still
                    // reloads and resumes drawing.
                    ItemRestrictionUtility.HandleException(ex2, BlobProviderUtils.BlobOperationTypes.Edit);
                }
            }
            finally
            {
                // Runs after the error handling so the tree shows server state when the commit
                // failed.
                if (needReload)
                {
                    // Repopulate the list only if needed.
                    form.RepopulateBOMTree();
                }

                if (needUnsuppressDrawing)
                {
                    form.ResumeDrawing(true);
                }
            }
        }

        #endregion Helpers

        #region PreCondition and Visibility

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            // Enabled only while in an edit context; the command is always visible, and the
            // subclass below hides it when disabled.
            commandState.Enabled = IsInEditContext(context);
        }

        #endregion PreCondition and Visibility

        #endregion Commands
    }

    public class SaveFromDialogNotVisibleWhenNotAvailableCommand : SaveFromDialogCommand
    {
        public SaveFromDialogNotVisibleWhenNotAvailableCommand(bool saveAndClose)
            : base(saveAndClose)
        {
        }

        public SaveFromDialogNotVisibleWhenNotAvailableCommand(string saveAndClose)
            : base(saveAndClose)
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            // Records on the form which of save or save-and-close ran last before the save runs; a
            // missing "EditForm" entry throws here.
            EditCreateForm form = context.DynamicContext["EditForm"] as EditCreateForm;
            if (m_saveAndClose && form != null)
            {
                form.SetSaveAndCloseInfo();
            }
            else if (form != null)
            {
                form.SetSaveCommandInfo();
            }

            base.OnExecute(context);
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            base.OnUpdate(context, ref commandState);
            // Unlike the base command, this one is hidden whenever it cannot run.
            commandState.Visible = commandState.Enabled;
        }
    }

    /// <summary>
    /// Static class to create / update / keep track of the Explorer SaveArrow buttons
    /// Save / Save and Close
    /// </summary>
    public static class SaveItemShownInMenu
    {
        private const string CATEGORY = "Save Item Command";
        private const string PROPERTY = "Last save type executed";

        /// <summary>
        /// Stores which save option ran last as an application preference, so the choice lasts
        /// beyond the open dialog.
        /// </summary>
        private static Autodesk.DataManagement.Client.Framework.Forms.Services.IApplicationPreferencesService AppPreferences
        {
            get
            {
                return new Autodesk.DataManagement.Addin.Framework.Configuration.ApplicationPreferencesService();
            }
        }

        /// <summary>
        /// Since this is where the main menu gets updated 
        /// from Save and Save and Close, it needs implemented
        /// by any windows that have a save drop down.
        /// 
        /// Currently it's EditCreateForm and also BomUIMgr.
        /// </summary>
        public static bool IsSaveAndClose
        {
            get
            {
                // "Save, Leave editor open" is the default
                return AppPreferences.Get(CATEGORY, PROPERTY, false);
            }

            set
            {
                AppPreferences.Set(CATEGORY, PROPERTY, value);
            }
        }
    }
}
