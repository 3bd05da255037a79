using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Services.Item;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Command to allow the user to purge one or more versions of the selected item.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ItemRevisionExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class PurgeItemCommand : ItemRevCommandBase
    {
        #region Constructor

        //-------------------------------------------------------------------
        // Constructor for PurgeItemCommand
        //-------------------------------------------------------------------
        public PurgeItemCommand() : base() 
        {
            
        }

        #endregion constructor

        #region Methods

        #region ExplorerCommand

        //-------------------------------------------------------------------
        // Method       Execute 
        // Parm-In      ExplorerCommandContext
        //
        // Execute the command for Purge Item
        //-------------------------------------------------------------------
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                // Get the items selected.
                ItemDataMgr itemDataMgr = new ItemDataMgr();
                List<ItemRevisionExplorerObject> itemExplorerObjects = GetItemRevsFromMultiSel(context, itemDataMgr, true,
                    true, Resource.cmdPSPurgeItem);
                List<ItemRevision> itemRevisions = new List<ItemRevision>();
                foreach (ItemRevisionExplorerObject itemExplorerObject in itemExplorerObjects)
                {
                    itemRevisions.Add(itemExplorerObject.ItemRevision);
                }
                // Execute core purge function
                PurgeItems(context, itemRevisions, itemDataMgr);
            }
            catch (Exception exceptionError)
            {
                Library.ShowError(exceptionError, null);
            }
        }

        //-------------------------------------------------------------------
        // Method       CommonValidate 
        //
        // Validate common args for this command.
        // Note: Also see GetItemRevsFromMultiSel.
        //-------------------------------------------------------------------
        private bool CommonValidate(ExplorerCommandContext context)
        {
            if (EditCreateForm.EditModeDialogExists || !EditAllowedFromCurrentContext(context))
            {
                return false;
            }

            // At least one item revision must be selected.
            List<ItemRevisionExplorerObject> itemRevs = GetItemRevsFromMultiSel(context, null, false,
                false, string.Empty);
            if ((itemRevs == null) ||
                    (itemRevs.Count < 1))
            {
                return false;
            }

            if (IsEditCreateMode(context) || IsAdvanceFindDuringEdit(context))
            {
                return false;
            }
            return true;
        }

        //-------------------------------------------------------------------
        // Method       OnUpdate 
        // Parm-In      ExplorerCommandContext, ExplorerCommand.CommandState
        //
        // On Update it will verify whether the menu item is to be Enable
        //-------------------------------------------------------------------
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;
            commandState.Enabled = CommonValidate(context);
        }

        #endregion ExplorerCommand

        #region Purge the item version(s) of an item.

        //-------------------------------------------------------------------
        /// <summary>
        /// Purge the item version(s) of the given item.
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="itemRevisions">The item revisions to purge.</param>
        /// <param name="itemDataMgr">The item data mgr to use.</param>
        //-------------------------------------------------------------------
        public void PurgeItems(ExplorerCommandContext context, List<ItemRevision> itemRevisions,
                ItemDataMgr itemDataMgr)
        {
            if ((itemRevisions == null) || (itemRevisions.Count == 0))
            {
                return;
            }

            // master id to item rev
            Dictionary<long, ItemRevision> masterIdToItemRev =
                new Dictionary<long, ItemRevision>();
            // Dictionary.Add throws on a duplicate master id. Two revisions of the same item in
            // the selection would fail here, before the confirmation dialog.
            itemRevisions.ForEach(i => masterIdToItemRev.Add(i.MasterId, i));

            // Confirm delete of the item versions
            PurgeItemsForm purgeItemsForm =
                    new PurgeItemsForm(null);
            if (purgeItemsForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            PurgeItemsData purgeItemsData = new PurgeItemsData();
            purgeItemsData.ItemDataManager = itemDataMgr;
            purgeItemsData.Items = itemRevisions;
            purgeItemsData.Exception = null;
            // ShowDialog blocks until the DoWork handler ends, so the results are complete once
            // this using block exits.
            using (CommonProgressDlg m_progressBar =
                new CommonProgressDlg())
            {
                // Initializing the BackgroundWorker
                purgeItemsData.ProgressBarReporter = m_progressBar;
                m_progressBar.Text = string.Format(Resource.purgeItemsProgressTitle,
                    0,  // percent
                    1,  // index
                    itemRevisions.Count);
                m_progressBar.Text3 = Resource.purgeItemsProgressLabel3;
                m_progressBar.DoWork +=
                  new DoWorkEventHandler(m_progressBar_DoWork);
                // This is the argument we pass from the view to the worker thread
                m_progressBar.Argument = purgeItemsData;

                // We need to call ShowDialog to show it as a dialog, Show()
                // just shows the dialog and continues on the current worker thread
                m_progressBar.ShowDialog();
            }
            if (purgeItemsData.Exception != null)
            {
                // A service error is caught on the worker and rethrown here on the UI thread,
                // where OnExecute shows it.
                throw purgeItemsData.Exception;
            }

            // make a list of items that changed
            List<ItemRevision> originalChangedItems = new List<ItemRevision>();
            purgeItemsData.Results.ForEach(r =>
                {
                    // Only items that really lost versions are refreshed in the UI.
                    if (r.DelCount > 0)
                    {
                        // The result's item is looked up by master id to get back the originally
                        // selected revision.
                        originalChangedItems.Add(masterIdToItemRev[r.Item.MasterId]);
                    }
                });
            if (originalChangedItems.Count > 0)
            {
                // notify the UI of changed items
                List<ItemRevision> updatedItems = itemDataMgr.BulkGetLatestItemRevisions(
                    originalChangedItems);
                if ((updatedItems != null) && (updatedItems.Count > 0))
                {
                    EntityToExplorerObjectService exObjService =
                        CommonApp.Instance.Services.Get<EntityToExplorerObjectService>();
                    foreach (IEntity updatedEntity in updatedItems)
                    {
                        IExplorerObject updatedExObj = exObjService.GetExplorerObject(updatedEntity);
                        IEntity origEntity = originalChangedItems.Find(
                            e => e.EntityMasterId == updatedEntity.EntityMasterId);
                        IExplorerObject origExObj = exObjService.GetExplorerObject(origEntity);

                        context.ChangeList.OnUpdate(updatedExObj, origExObj, false);
                    }
                }
            }

            // Show the result
            using (PurgeItemResultForm resultForm =
                new PurgeItemResultForm())
            {
                resultForm.PurgeResults = purgeItemsData.Results;
                resultForm.ShowDialog();
            }
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// Performs the purge.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        //-------------------------------------------------------------------
        void m_progressBar_DoWork(object sender, DoWorkEventArgs e)
        {
            // get args passed from the callee
            PurgeItemsData purgeItemsData = e.Argument as PurgeItemsData;
            if ((purgeItemsData == null) ||
                (purgeItemsData.ProgressBarReporter == null))
            {
                e.Cancel = true;
                return;
            }

            int iteration = 0;
            int maxIterations = purgeItemsData.Items.Count;
            int percentage = 0;
            foreach (ItemRevision itemRevision in purgeItemsData.Items)
            {
                if (purgeItemsData.ProgressBarReporter.CancellationPending)
                {
                    return;
                }
                
                // The percentage is computed before the increment, so it counts items already
                // done. With 4 items, the third item reports 50.
                percentage = (iteration * 100) / maxIterations;
                iteration++;

                // update main text and current
                string progressTitle = string.Format(Resource.purgeItemsProgressTitle,
                    percentage,
                    iteration,
                    maxIterations);
                string progressLabel = string.Format(Resource.purgeItemsProgressLabel,
                    itemRevision.Name);
                purgeItemsData.ProgressBarReporter.ReportProgress(
                    percentage,
                    progressTitle,
                    progressLabel,
                    purgeItemsData.ProgressBarReporter.Text2,
                    purgeItemsData.ProgressBarReporter.Text3); // hide 'no cancel check while purging'

                // Purge the item iterations.
                try
                {
                    ItemDelStatus purgeResult = purgeItemsData.ItemDataManager.PurgeItemVersionsByMasterItemId(itemRevision.MasterId);
                    // A null status from the server counts as zero deleted versions.
                    long delCount = (purgeResult == null ? 0 : purgeResult.DelCount);
                    ItemPurgeResult result = new ItemPurgeResult(itemRevision, delCount);
                    result.Detail = delCount == 0 ? ItemPurgeResult.DetailType.NoPurgeableVersions : ItemPurgeResult.DetailType.PurgedVersions;
                    purgeItemsData.Results.Add(result);
                }
                catch (VaultServiceErrorException vse)
                {
                    // Error 322 is recorded per item as not owned, and the purge moves on to the
                    // next item. Any other service error stops the loop and is saved for the UI
                    // thread.
                    if (vse.ErrorCode == 322)
                    {
                        // You're not the owner of this item, so you can't purge it.
                        ItemPurgeResult result = new ItemPurgeResult(itemRevision, 0);
                        result.Detail = ItemPurgeResult.DetailType.NotOwned;
                        purgeItemsData.Results.Add(result);
                    }
                    else
                    {
                        purgeItemsData.Exception = vse;
                        break;
                    }
                }
            }
            // A cancel skips the final 100% report. The results gathered so far are still shown
            // afterwards.
            if (purgeItemsData.ProgressBarReporter.CancellationPending)
            {
                return;
            }

            // Completing, update our view
            purgeItemsData.ProgressBarReporter.ReportProgress(100, Resource.purgeItemsFinalProgressLabel);
        }

        #endregion Purge the item version(s) of an item.

        #endregion Methods
    }

    /// <summary>
    /// Class that represents the result of purging an item.
    /// </summary>
    public class ItemPurgeResult
    {
        public enum DetailType
        {
            None,
            PurgedVersions,
            NoPurgeableVersions,
            NotOwned
        };

        public ItemPurgeResult(ItemRevision item, long delCount)
        {
            Item = item;
            DelCount = delCount;
            Detail = DetailType.None;
        }

        /// <summary>
        /// Gets or sets the item.
        /// </summary>
        public ItemRevision Item
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the name of the item.
        /// </summary>
        public string Name
        {
            get { return Item.Name; }
        }

        /// <summary>
        /// Gets or sets the number of deleted versions.
        /// </summary>
        public long DelCount
        {
            get;
            set;
        }

        public DetailType Detail
        {
            get;
            set;
        }

        /// <summary>
        /// Returns an empty string for DetailType.None.
        /// </summary>
        public string DetailMessage
        {
            get
            {
                if (Detail == DetailType.PurgedVersions)
                {
                    return String.Format(Resource.PurgeItemVersionsMessage, DelCount);
                }
                else if (Detail == DetailType.NotOwned)
                {
                    return Resource.PurgeItemNotOwnedMessage;
                }
                else if (Detail == DetailType.NoPurgeableVersions)
                {
                    return Resource.PurgeItemNoPurgeableVersionsMessage;
                }
                return string.Empty;
            }
        }
    }

    //-------------------------------------------------------------------
    // Class PurgeItemsData 
    // Purpose: Used to communicate with BackgroundWorker method
    //-------------------------------------------------------------------
    class PurgeItemsData
    {
        public ItemDataMgr ItemDataManager;
        public List<ItemRevision> Items;
        public List<ItemPurgeResult> Results = new List<ItemPurgeResult>();
        public VaultServiceErrorException Exception;
        public ICommonProgressReporter ProgressBarReporter;
    }
}
