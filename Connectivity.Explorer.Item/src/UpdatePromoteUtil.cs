using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Common;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Connectivity.Services.ChangeOrder;
using Connectivity.Request.Runtime;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Util class to contain all the logic when an item is added (for assigning, promoting, checking in finished, etc)
    /// </summary>
    class UpdatePromoteUtil
    {
        /// <summary>
        /// Performs the update or promote (the first thing after "Finish" is clicked).
        /// </summary>
        /// <param name="itemDataMgr">The item data mgr.</param>
        /// <param name="itemsToUpdate">The root item revisions to update (or promote).</param>
        /// <param name="fileVersionIdsToPromote">The root file version ids to promote.</param>
        /// <param name="progressNotifier">The progress notifier.</param>
        /// <param name="progressDialogTitle">The progress dialog title.</param>
        /// <param name="itemsAndFiles">Output: the update/promote results.</param>
        /// <returns>true on success.</returns>
        public static bool DoUpdateOrPromote(ItemDataMgr itemDataMgr,
            List<ItemRevision> itemsToUpdate, // root items for updates
            List<long> fileVersionIdsToPromote, // root files for promote
            MultiStepProgressForm progressNotifier,
            string progressDialogTitle,
            out ItemsAndFiles itemsAndFiles)
        {
            bool success = true;
            itemsAndFiles = null;

            DateTime promoteDateTime = DateTime.Now;

            bool autoAssignFirstDuplicateItem = ItemCOUIEnablementCache.Instance.AutoAssignFirstDuplicateItem;

            // step 2: item update prep
            if ((itemsToUpdate != null) && (itemsToUpdate.Count > 0))
            {
                ItemServices.Instance.UpdatePromoteComponents(ConnectionManager.Instance.Connection, itemsToUpdate,
                    autoAssignFirstDuplicateItem, false);
            }
            else if ((fileVersionIdsToPromote != null) && (fileVersionIdsToPromote.Count > 0))
            {
                ItemServices.Instance.AddFilesToPromote(ConnectionManager.Instance.Connection, fileVersionIdsToPromote,
                    autoAssignFirstDuplicateItem, ItemAssignAll.Default);
            }
            else
            {
                // Neither items nor files were given, so nothing was prepared on the server and
                // the promote stops before any work.
                return false;
            }

            if (progressNotifier != null)
            {
                //step 3: determine order and get promote date time
                progressNotifier.ReportProgress(progressDialogTitle, Resource.PrepareForPromoteStep15Text1, string.Empty);
                // A cancel request is honoured only at these checkpoints, between server calls.
                // Server work that already finished is not rolled back here.
                if (progressNotifier.CancellationPending) { return false; }
            }

            GetPromoteOrderResults getPromoteComponentOrder = null;

            // The server sets promoteDateTime here, replacing the local value set earlier. The
            // same value must be passed to PromoteComponents and GetResultsOfPromoteOrUpdate so
            // that they refer to the same promote.
            getPromoteComponentOrder =
                ItemServices.Instance.GetPromoteComponentOrder(ConnectionManager.Instance.Connection, out promoteDateTime);

            if (progressNotifier != null)
            {
                progressNotifier.IncrementStep();
                if (progressNotifier.CancellationPending) { return false; }
            }

            //step 4: actual promote - process by theoretical breakout of items into sets per performance checking first
            List<long> masterItems = new List<long>();
            if (getPromoteComponentOrder.PrimaryArray != null)
            {
                masterItems.AddRange(getPromoteComponentOrder.PrimaryArray);
            }
            int masterItemCount = masterItems.Count;
            int masterSetSize = CalculateSetSize(masterItemCount);
            // Number of batches, rounded up so a partial last batch counts. For example 250 master
            // items at size 100 give 3 sets; with zero items the count is 0 and the loop below
            // runs no set.
            int masterSetCount = (int)Math.Ceiling((double)masterItemCount / masterSetSize);
            List<long> nonMasterItems = new List<long>();
            if (getPromoteComponentOrder.NonPrimaryArray != null)
            {
                nonMasterItems.AddRange(getPromoteComponentOrder.NonPrimaryArray);
            }
            int nonMasterItemCount = nonMasterItems.Count;
            int nonMasterSetSize = CalculateSetSize(nonMasterItemCount);
            int nonMasterSetCount = (int)Math.Ceiling((double)nonMasterItemCount / nonMasterSetSize);

            // Non-master progress is offset by the number of master sets so the percentages keep
            // rising across both phases.
            int offsetMaster = masterSetCount;
            int totalSets = offsetMaster + nonMasterSetCount;
            if (progressNotifier != null)
            {
                progressNotifier.ReportProgress(0, progressDialogTitle, Resource.PrepareForPromoteStep2Text1, string.Format(Resource.PrepareForPromoteStep2Text2, 0));
            }
            // already checked for at least 1 component, so definitely starts with master
            bool fProcessedMaster = false;
            bool fProcessedNonmaster = false;
            // The loop runs exactly twice: the first pass handles the master list and the second
            // handles the non-master list, even when a list is empty.
            while ((!fProcessedMaster) || (!fProcessedNonmaster))
            {
                List<long> targetSet = masterItems;

                int itemCount = masterItemCount;
                int currentSetSize = masterSetSize;
                int totalSetCount = masterSetCount;

                if (fProcessedMaster) // has non-master list, so process
                {
                    targetSet = nonMasterItems;

                    itemCount = nonMasterItemCount;
                    currentSetSize = nonMasterSetSize;
                    totalSetCount = nonMasterSetCount;
                }

                for (int setNumber = 1; setNumber <= totalSetCount; setNumber++)
                {
                    // Only the last set can be short: 250 items at size 100 gives 250 % 100 = 50
                    // for set 3. An exact multiple gives 0, which is corrected below to a full
                    // set.
                    int startSetSize = setNumber == totalSetCount ? itemCount % currentSetSize : currentSetSize;
                    if (startSetSize == 0)
                    {
                        // in the case that there is a multiple of currentSetSize
                        startSetSize = currentSetSize;
                    }

                    int currentSetNumber = setNumber;
                    if (!fProcessedMaster)
                    {
                        // Components are promoted before any links, because the outer loop
                        // finishes every master set before switching to the non-master list. The
                        // GetRange start is (setNumber - 1) * currentSetSize, so set 3 of size 100
                        // starts at index 200.
                        ItemServices.Instance.PromoteComponents(ConnectionManager.Instance.Connection, promoteDateTime, targetSet.GetRange((setNumber - 1) * currentSetSize, startSetSize).ToArray());
                    }
                    else
                    {
                        ItemServices.Instance.PromoteComponentLinks(ConnectionManager.Instance.Connection, targetSet.GetRange((setNumber - 1) * currentSetSize, startSetSize).ToArray());
                        // Link sets follow all component sets in one progress scale. For example,
                        // with 3 master sets, non-master set 1 reports as overall set 4.
                        currentSetNumber += offsetMaster;
                    }

                    // sadly, no way to use an actual progress bar so just report overall percents
                    int percent = (int)(((double)currentSetNumber / (double)totalSets) * 100.0);
                    if (progressNotifier != null)
                    {
                        progressNotifier.ReportProgress(percent, progressDialogTitle, Resource.PrepareForPromoteStep2Text1, string.Format(Resource.PrepareForPromoteStep2Text2, percent));
                        if (progressNotifier.CancellationPending) { return false; }
                    }
                }

                if (!fProcessedMaster)
                {
                    fProcessedMaster = true;
                }
                else
                {
                    fProcessedNonmaster = true;
                }
            }

            //step 5: finish
            if (progressNotifier != null)
            {
                progressNotifier.ReportStepIncrement(progressDialogTitle, Resource.PrepareForPromoteStep3Text1, string.Empty);
            }

            // Results are looked up by the promote timestamp returned by the server.
            itemsAndFiles = itemDataMgr.GetResultsOfPromoteOrUpdate(promoteDateTime);

            // if for some reason only the root was added back, add it to the root list so that it is displayed
            if ((itemsAndFiles.GetItemRevisions().Count == 0) &&
                (itemsAndFiles.GetRootNodes().Count == 0) &&
                (itemsToUpdate != null) && (itemsToUpdate.Count == 1))
            {
                // This only applies when exactly one root item was updated and no results came
                // back. The root is added so that something is still displayed.
                itemsAndFiles.GetRootNodes().Add(itemsToUpdate[0].EntityIterationId);
            }

            if (progressNotifier != null)
            {
                progressNotifier.IncrementStep();
                if (progressNotifier.CancellationPending) { return false; }
            }

            return success;
        }

        /// <summary>
        /// Assigns item numbers.
        /// </summary>
        /// <param name="itemDataMgr">The item data mgr.</param>
        /// <param name="itemsAndFiles">The results from Promote or Update.</param>
        /// <param name="rootList">The root nodes in the results.</param>
        /// <param name="haveItemNumbers">The item revisions that have item numbers.</param>
        /// <param name="reassignedItems">Output: the items assigned (possibly the same)</param>
        /// <param name="removedItems">Output:  the items removed</param>
        /// <returns>true if assignment was successful</returns>
        public static bool AssignItemNumbers(ItemDataMgr itemDataMgr,
            ItemsAndFiles itemsAndFiles,
            List<ItemRevision> rootList,            
            out List<ItemRevision> haveItemNumbers,
            out Dictionary<ItemRevision, ItemRevision> reassignedItems,
            out List<ItemRevision> removedItems)
        {
            List<ItemRevision> noItemNumbers = new List<ItemRevision>();
            haveItemNumbers = new List<ItemRevision>();
            reassignedItems = null;
            removedItems = null;
            // Items are split by whether ItemNumber is null or empty. Only the items without a
            // number go to the assign dialog.
            foreach (ItemRevision itemRev in itemsAndFiles.GetItemRevisions())
            {
                if (String.IsNullOrEmpty(itemRev.ItemNumber))
                {
                    noItemNumbers.Add(itemRev);
                }
                else
                {
                    haveItemNumbers.Add(itemRev);
                }
            }

            DialogResult diagResult = DialogResult.OK;
            ChangeItemNumberForm changeItemNumberForm = null;
            if (noItemNumbers.Count > 0)
            {
                changeItemNumberForm = new ChangeItemNumberForm(noItemNumbers, ChangeItemNumberForm.ChangeItemNumberType.Assign);
                changeItemNumberForm.ItemsAndFiles = itemsAndFiles;
                diagResult = changeItemNumberForm.ShowDialog();
            }

            if (diagResult == DialogResult.OK)
            {
                if (changeItemNumberForm != null)
                {
                    // adjust root nodes and do new promote and those items to "haveItemNumbers"
                    if (changeItemNumberForm.ItemsRemoved != null && changeItemNumberForm.ItemsRemoved.Count > 0)
                    {
                        // Removed items must also leave the root list so they are not opened or
                        // displayed afterwards.
                        changeItemNumberForm.ItemsRemoved.ForEach(x => rootList.Remove(x));
                        removedItems = changeItemNumberForm.ItemsRemoved;
                    }
                    if (changeItemNumberForm.ItemsReassigned != null && changeItemNumberForm.ItemsReassigned.Count > 0)
                    {
                        foreach (KeyValuePair<ItemRevision, ItemRevision> pair in changeItemNumberForm.ItemsReassigned)
                        {
                            // A root that was reassigned is replaced by its new revision so the
                            // target stays valid. Reassigned items that are not roots are only
                            // promoted again.
                            if (rootList.Contains(pair.Key))
                            {
                                rootList.Remove(pair.Key);
                                rootList.Add(pair.Value);
                            }
                        }
                        List<ItemRevision> updateList = changeItemNumberForm.ItemsReassigned.Values.ToList();
                        // do an new promote (do not want to cancel current one because some link may have been removed/added)
                        ItemsAndFiles itemsAndFilesForUpdate = null;
                        // The reassigned revisions are run through a second promote without
                        // progress reporting. Its results replace what the first pass produced for
                        // them.
                        bool success = UpdatePromoteUtil.DoUpdateOrPromote(itemDataMgr, updateList, null, null, null,
                            out itemsAndFilesForUpdate);
                        // new results may contain revs that still may not have item numbers because they were subcomponents of a previously reassigned
                        List<ItemRevision> itemsWithNoItemNumber = new List<ItemRevision>();
                        List<ItemRevision> itemsWithItemNumbers = new List<ItemRevision>();
                        foreach (var rev in itemsAndFilesForUpdate.GetItemRevisions())
                        {
                            if (String.IsNullOrEmpty(rev.ItemNumber))
                            {
                                itemsWithNoItemNumber.Add(rev);
                            }
                            else
                            {
                                itemsWithItemNumbers.Add(rev);
                            }
                        }
                        // Subcomponents that still lack a number after the second promote are
                        // dropped from the item manager instead of being kept.
                        itemDataMgr.DeleteItemIterations(itemsWithNoItemNumber, false);
                        haveItemNumbers.AddRange(itemsWithItemNumbers);
                    }

                    if (changeItemNumberForm.ItemsToUpdate != null)
                    {
                        foreach (var rev in changeItemNumberForm.ItemsToUpdate)
                        {
                            // The Contains check keeps items already collected from being added
                            // twice.
                            if (!haveItemNumbers.Contains(rev))
                            {
                                haveItemNumbers.Add(rev);
                            }
                        }
                    }

                    reassignedItems = changeItemNumberForm.ItemsReassigned;
                }
                // When no item needed a number, no dialog is shown and the result counts as
                // success.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finishes up the update or promote command.
        /// </summary>
        /// <param name="itemDataMgr">The item data mgr.</param>
        /// <param name="itemsAndFiles">The promote or update results.</param>
        /// <param name="assignUpdateItemsDataModel">The assignment/update dialog data model.</param>
        /// <param name="rootList">The root nodes in the results.</param>
        /// <param name="command">The command (can be PromoteCommand or UpdateItemCommand).</param>
        /// <param name="context">The ExplorerCommand context.</param>
        /// <param name="formCommandRunFrom">Optional - if the command was run from a dialog box (Ex. Edit Item), the dialog box object.</param>
        /// <param name="formWasInEditMode">Optional - if formCommandRunFrom is specified, whether the dialog was in edit mode or not.</param>
        public static void FinishUpdateOrPromote(ItemDataMgr itemDataMgr, ItemsAndFiles itemsAndFiles,
            AssignUpdateItemsDataModel assignUpdateItemsDataModel, List<ItemRevision> rootList, 
            ExplorerCommand command, ExplorerCommandContext context, EditCreateForm formCommandRunFrom, bool formWasInEditMode)
        {
            List<ItemRevision> haveItemNumbers = null;
            Dictionary<ItemRevision, ItemRevision> reassignedItems = null;
            List<ItemRevision> removedItems = null;

            if (UpdatePromoteUtil.AssignItemNumbers(itemDataMgr, itemsAndFiles, rootList, out haveItemNumbers,
                out reassignedItems, out removedItems))
            {

                // Remember that this is set on the EditCreateForm when finish is chosen to all child items of a single root to be added back
                assignUpdateItemsDataModel.AllItemList = haveItemNumbers;

                // handle possibility of "Edit Item After Assign/Update Dialog"
                bool editItemAfterDialog = false;
                if (command is PromoteCommand)
                {
                    editItemAfterDialog = ExplorerEditItemAfterAssignItemDialogOptions.Setting;
                }
                else if (command is UpdateItemCommand)
                {
                    editItemAfterDialog = ExplorerEditItemAfterUpdateItemDialogOptions.Setting;
                }
                // A single target opens directly in an edit or view form. This happens only when
                // the "edit after dialog" setting is off; otherwise the assign/update dialog is
                // completed below.
                if ((rootList.Count == 1 || assignUpdateItemsDataModel.AllItemList.Count == 1) && !editItemAfterDialog)
                {
                    ItemRevisionExplorerObject target = null;
                    if (rootList.Count == 1)
                    {
                        target = new ItemRevisionExplorerObject(rootList[0]);
                    }
                    else
                    {
                        target = new ItemRevisionExplorerObject(assignUpdateItemsDataModel.AllItemList[0]);
                    }
                    List<ItemRevision> itemsToUpdate = new List<ItemRevision>();
                    foreach (ItemRevision itemRev in assignUpdateItemsDataModel.AllItemList)
                    {
                        if (itemRev != target.ItemRevision)
                        {
                            // Unlocked items other than the target are handed to the edit form.
                            // Locked ones are updated and committed here.
                            if (!itemRev.Locked)
                            {
                                // added but not checked out
                                // Add to list of items to be handled by EditCreateForm
                                itemDataMgr.AddItemToEditableItemRevs(itemRev);
                            }
                            else
                            {
                                itemsToUpdate.Add(itemRev);
                            }
                        }
                    }
                    if (itemsToUpdate.Count > 0)
                    {
                        // UpdateAndCommitItems returns the revisions that are used from here on,
                        // and the tree refresh and file lookups below use these returned
                        // revisions.
                        itemsToUpdate = itemDataMgr.UpdateAndCommitItems(itemsToUpdate);

                        // need to manually update the tree
                        itemsToUpdate.ForEach(item => context.ChangeList.OnUpdate(new ItemRevisionExplorerObject(item), true));

                        // check for attached files
                        List<ItemFileLink> itemFileAssociations = itemDataMgr.BulkGetFileAssociationList(itemsToUpdate);
                        if (itemFileAssociations.Any())
                        {
                            // if so, need to call clear property cache on each File in order to reflect item number change
                            IEnumerable<Connectivity.Services.Document.File> filesInItems = DocServices.Instance.GetLatestFilesByIds(
                                ConnectionManager.Instance.Connection, itemFileAssociations.Select(
                                itemFileLink => itemFileLink.FileIterationID).ToArray());
                            // Files linked to the updated items keep cached properties. The cache
                            // is cleared so the new item numbers show on those files.
                            var clearPropertyCache = new Connectivity.Request.Foundation.Requests.ClearPropertyCache(
                                    ConnectionManager.Instance.Connection,
                                    filesInItems,
                                    Connectivity.Request.Foundation.Shared.PropertyUtils.EClearType.ENTITY);

                            RequestRuntimeManager.Instance.RequestExecutor.Execute(clearPropertyCache);
                            var filesInItemsExplorerObj = filesInItems.Select(fileVer => new FileExplorerObject(fileVer));
                            foreach (var fileExplObj in filesInItemsExplorerObj)
                            {
                                context.ChangeList.OnUpdate(fileExplObj, true);
                            }
                        }
                    }

                    EditCreateForm foundForm = null;
                    // find an EditCreateForm containing this item
                    FormCollection openForms = System.Windows.Forms.Application.OpenForms;
                    foreach (Form form in openForms)
                    {
                        EditCreateForm editCreateForm = form as EditCreateForm;
                        if (editCreateForm != null)
                        {
                            ItemDataMgr targetItemDataMgr = editCreateForm.ExplorerDataModel as ItemDataMgr;
                            // An open EditCreateForm is reused when its target has the same master
                            // id, meaning the same item, whatever the revision.
                            if (targetItemDataMgr.GetTargetItemRevision(true).MasterId == target.ItemRevision.MasterId)
                            {
                                foundForm = editCreateForm;
                                break;
                            }
                        }
                    }
                    if (foundForm == null)
                    {
                        // open PropertiesForm without commandRunFrom
                        if (!target.ItemRevision.Locked)
                        {
                            EditItemCommand cmd = new EditItemCommand(target);
                            cmd.Execute();
                        }
                        else
                        {
                            OpenItemCommand cmd = new OpenItemCommand(target);
                            cmd.Execute();
                        }
                    }
                    else
                    {
                        // Display target item revision in a EditCreateForm
                        foundForm.SetItemRevision(target, true);

                        // start editing
                        if (!target.ItemRevision.Locked && !foundForm.IsInEditMode())
                        {
                            EditFromDialogCommand cmd = new EditFromDialogCommand();
                            cmd.EnterEditMode(foundForm, false);
                        }

                        // bring editCreateForm to the foreground
                        Timer timer = new Timer();
                        timer.Interval = 10;
                        timer.Tick += new EventHandler(delegate(object timerSender, EventArgs timerEventArgs)
                        {
                            Timer normalTimer = timerSender as Timer;
                            if (normalTimer != null)
                            {
                                //restore if minimized
                                if (foundForm.WindowState == FormWindowState.Minimized)
                                {
                                    foundForm.WindowState = FormWindowState.Normal;
                                }

                                // bring to the top
                                foundForm.BringToFront();
                                foundForm.Focus();
                                // hide the timer from the user
                                normalTimer.Stop();
                            }
                        });
                        timer.Start(); // time starts now     
                    }

                    EditCreateForm editInstance = EditCreateForm.EditInstance;
                    if (editInstance != null)
                    {
                        bool fDirty = false;
                        foreach (ItemRevision item in assignUpdateItemsDataModel.AllItemList)
                        {
                            // Any item that is not Released marks the edit BOM as dirty so it gets
                            // redrawn.
                            if (item.Status != ItemRevision.RevisionStatus.Released)
                            {
                                fDirty = true;
                                break;
                            }
                        }
                        if (fDirty)
                        {
                            // force Edit BOM control to be redrawn
                            editInstance.TabControl.BomControl.IsDirty = true;
                        }
                    }
                    return;
                }

                // only call this code if it has not exited before here
                if (reassignedItems != null)
                {
                    // Distinct is applied because several old revisions can map to the same new
                    // revision.
                    assignUpdateItemsDataModel.ItemsReassignedTo = reassignedItems.Values.Distinct().ToList();
                }

                assignUpdateItemsDataModel.CompleteAssignItems();

                // Only an Update started from a form that was in edit mode puts that form back
                // into edit mode.
                if ((command is UpdateItemCommand) && formCommandRunFrom != null && formWasInEditMode)
                {                    
                    ItemDataMgr itemDataMgrFromForm = formCommandRunFrom.ExplorerDataModel as ItemDataMgr;
                    if (itemDataMgrFromForm != null)
                    {
                        ItemRevision itemRevFromForm = itemDataMgrFromForm.GetTargetItemRevision(true);
                        ItemRevision tipItemRevision = ItemServices.Instance.GetTipItemRevision(ConnectionManager.Instance.Connection, itemRevFromForm.MasterID, true);
                        // Display target item revision in a EditCreateForm
                        formCommandRunFrom.SetItemRevision(new ItemRevisionExplorerObject(tipItemRevision), true);
                        // start editing
                        EditFromDialogCommand cmd = new EditFromDialogCommand();
                        cmd.EnterEditMode(formCommandRunFrom, true);
                    }
                }
            }
            else
            {
                // If the user selects Cancel after selecting No on the "assign numbers" prompt, the item(s) was/were rolled-back at the database level. 
                // Therefore, the item(s) must be deleted in the item manager in order to reflect the db state.
                itemDataMgr.DeleteUncommittedItems();
            }
        }

        /// <summary>
        /// Calculates the size of the set to process. This is meant to take away the trial by error by end users.
        /// </summary>
        /// <param name="totalComponents">The total number of components.</param>
        /// <returns>Number to use for set size.</returns>
        private static int CalculateSetSize(int totalComponents)
        {
            // in theory this could be more dynamic based upon the information provided to the data model and
            // on the timing of the first chunk (if just a master list) or first item/file pair.
            if (totalComponents <= 2000)
            {
                return 100;
            }
            else
            {
                return 150;
            }
        }
    }
}
