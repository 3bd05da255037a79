/*
 * Inserts item revisions, or existing BOM rows, as children of a target row in the BOM editor of
 * an open item form. The constructor filters the objects it is given into m_expAddObjs, dropping
 * duplicates and rows nested inside other chosen rows. If nothing was given, OnExecute opens a
 * search dialog instead. OnExecute then checks each candidate against the target and its
 * ancestors, shows any restrictions, and passes the accepted candidates with their quantities to
 * the BOM manager. It also copies user-defined properties from source rows onto the new rows, and
 * the finally block resets every per-run field so the next execution starts from defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using Connectivity.Explorer.Framework;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using static Connectivity.Explorer.Framework.PropertyProvider;
using Connectivity.Common.Utils;
using Connectivity.Request.Foundation.Currency;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Explorer.Item
{
    public class InsertBOMCommand : ItemRevCommandBase
    {
        /// <summary>
        /// Assigned a fresh empty list on each execution and set back to null in the finally block;
        /// IsItemParent reads it.
        /// </summary>
        private List<ItemRevision> m_targetItemRevParents;
        /// <summary>
        /// Candidates to insert, in the order they were accepted: item revisions keyed by master id
        /// and BOM rows keyed by row key.
        /// </summary>
        private List<IExplorerObject> m_expAddObjs = new List<IExplorerObject>();
        /// <summary>
        /// BOM rows accepted by the constructor. RemoveChild scans and prunes this list while later
        /// rows are added.
        /// </summary>
        private List<ItemUIObject> m_sourceBomRows = new List<ItemUIObject>();
        /// <summary>
        /// Row that receives the new children. If the constructor was given null, OnExecute uses
        /// the first selected row instead.
        /// </summary>
        private ItemUIObject m_targetItemUIObj;
        /// <summary>
        /// Passed through to AddItems. It is restored to true after each run, so only the
        /// constructor can change it for one execution.
        /// </summary>
        private bool m_bRegenerateTree = true;

        //required by smart tag to be able to create command object
        public InsertBOMCommand()
        {
        }

        /// <summary>
        /// Deduplicates the incoming objects. Revisions with master id 0 are skipped, and so are
        /// BOM component rows and rows with an empty key.
        /// </summary>
        public InsertBOMCommand(ItemUIObject targetItemUIObj, List<IExplorerObject> expObjs, bool bRegenerateTree = true)
        {
            m_targetItemUIObj = targetItemUIObj;
            m_bRegenerateTree = bRegenerateTree;
            //Let's differentiate the item master id so there are no duplicates.
            var addedItemUIObjKeys = new HashSet<long>();
            var addedBomItemUIObjKeys = new HashSet<string>();
            // A row is skipped if it lies under a row that is already accepted. If it is an
            // ancestor of accepted rows, RemoveChild drops those rows first.
            foreach (var item in expObjs)
            {
                if (item is ItemRevisionExplorerObject)
                {
                    var masterId = (item as ItemRevisionExplorerObject).ItemRevision.MasterId;
                    if (masterId != 0 && !addedItemUIObjKeys.Contains(masterId))
                    {
                        m_expAddObjs.Add(item);
                        addedItemUIObjKeys.Add(masterId);
                    }
                }
                var uiObj = item as ItemUIObject;
                // For example, selecting parent row A and then its child B keeps only A. Selecting
                // B first and then A also keeps only A, because B is removed when A arrives.
                if( uiObj != null && !RemoveChild(uiObj, addedBomItemUIObjKeys))
                {
                    var key = uiObj.Key;
                    if (uiObj.IsBOMComponent == false && !String.IsNullOrEmpty(key) && !addedBomItemUIObjKeys.Contains(key))
                    {
                        m_expAddObjs.Add(item);
                        addedBomItemUIObjKeys.Add(key);
                        m_sourceBomRows.Add(uiObj);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when newItem equals or descends from an accepted row. It removes accepted
        /// rows that descend from newItem and returns false.
        /// </summary>
        private bool RemoveChild(ItemUIObject newItem, HashSet<string> itemUIObjKeys)
        {
            // Scans backwards so that RemoveAt does not shift the rows that are still to be
            // visited.
            for (int j = m_sourceBomRows.Count - 1; j >= 0; j--)
            {
                ItemUIObject child = m_sourceBomRows[j];
                ItemUIObject parent = newItem;
                bool bChange = false;
                // First pass walks up from newItem looking for the accepted row. At the root it
                // swaps roles and walks up from the accepted row looking for newItem.
                while (parent != null)
                {
                    if (parent == child)
                    {
                        // Match found in the first pass: newItem is already covered by an accepted
                        // row.
                        if (!bChange) return true;

                        // Match found in the second pass: the accepted row sits under newItem. It
                        // is removed from m_sourceBomRows, from m_expAddObjs at the same position,
                        // and from the key set.
                        int i = m_sourceBomRows.IndexOf(m_sourceBomRows[j]);
                        
                        m_expAddObjs.RemoveAt(i);
                        itemUIObjKeys.Remove(m_sourceBomRows[j].Key);
                        m_sourceBomRows.RemoveAt(i);
                        break;
                    }
                    else if (parent.IsRootObject)
                    {
                        // Root reached in both passes, so the two rows are unrelated.
                        if (bChange) break;

                        parent = m_sourceBomRows[j];
                        child = newItem;
                        bChange = true;
                        continue;
                    }
                    parent = parent.Parent;
                }

            }
            return false;
        }

        /// <summary>
        /// Returns null when nothing is selected or when the first selected object is not an
        /// ItemUIObject; any other selected objects are ignored.
        /// </summary>
        private static ItemUIObject GetSelectedItemUIObject(ExplorerCommandContext context)
        {
            ExplorerSelectionSet selectedObj = context.CurrentSelectionSet;
            if (selectedObj == null || selectedObj.Objects == null || selectedObj.Objects.Count <= 0)
            {
                return null;
            }

            return context.CurrentSelectionSet.Objects[0] as ItemUIObject;
        }

        /// <summary>
        /// execute 0override function. inserting a part to the BOM tree
        /// </summary>
        /// <param name="context"></param>
        public override void OnExecute(ExplorerCommandContext context)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("InsertBOMCommand_OnExecute_Start");

            var processedList = new HashSet<ItemRevision>();
            try
            {
                var form = GetForm(context);
                if (form == null)
                    return;
                
                // When no candidates were queued, the selection must pass the same checks that
                // enable the command. Queued candidates skip these checks.
                if ((m_expAddObjs != null) && (m_expAddObjs.Count == 0) && !CommonValidate(context))
                        return;

                var edit = form.TabControl.BomControl.BomEditor;
                BomUIMgr BOMUIMgr = edit as BomUIMgr;
                if (BOMUIMgr == null)
                    return;

                List<ItemUIObject> BOMTree = BOMUIMgr.GetTreeData();
                if (BOMTree == null || BOMTree.Count() < 1)
                    return;

                //After save, ReserveItemUIObject is not able to refresh correctly for isNewlyAdded flag,
                //so use BOMTree[0] (root of BOMTable) as parent instead.
                ItemUIObject parent = BOMTree[0];

                if (m_targetItemUIObj == null)
                    m_targetItemUIObj = GetSelectedItemUIObject(context);

                // The tree root is not passed to ReserveItemUIObj; the comment above explains why
                // the root is used as the parent.
                if (m_targetItemUIObj != parent)
                    BOMUIMgr.ReserveItemUIObj(m_targetItemUIObj);

                var itemDataMgr = ItemDataMgr.EditModeInstance;
                // This exception is caught below and passed to HandleException like any other
                // failure.
                if (itemDataMgr == null)
                    throw new Exception();

                m_targetItemRevParents = new List<ItemRevision>();
                // Collects the target and every ancestor up to the root. A candidate whose BOM
                // contains any of these would make an item its own descendant. For example, with
                // target C under B under A, a candidate whose BOM holds A is rejected.
                for (ItemUIObject parentUIOjb = m_targetItemUIObj; parentUIOjb != null; parentUIOjb = parentUIOjb.Parent)
                {
                    processedList.Add(parentUIOjb.ItemRevision.ItemRevision);
                }

                DialogResult result = DialogResult.OK;

                // if there are currently no objects ready to add (unlikely if command invoked via smart tag) then 
                // display the search form and apply the command to whatever item revision is selected.
                if (m_expAddObjs.Count == 0)
                {
                    using (var searchForm = new AdvancedSearchForm(true))
                    {
                        searchForm.SetInitialSearchProvider(ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject)));
                        // A double-click sets the dialog result to OK and closes the form, so it
                        // is handled the same way as the OK button.
                        searchForm.SearchResultDblClicked += OnSearchResultDoubleClicked;
                        result = searchForm.ShowDialog();

                        if (result == DialogResult.OK) // user selected a row
                        {
                            m_expAddObjs = searchForm.SelectionSet.Objects.Cast<IExplorerObject>().ToList();
                        }
                    }
                }

                if (result == DialogResult.OK) // search was successful or command was smart tag'ed
                {
                    using (new CurrentCursorChanger(Cursors.WaitCursor))
                    {
                        IList<ExceptionRestriction> exceptionRestrictionsList = new List<ExceptionRestriction>();
                        ExceptionRestriction exceptionRestriction = null;
                        //Make sure the selected rev has not already been included in the BOM tree, and there isn't
                        //threat of an item being a child of its own.
                        List<ItemRevision> validatedList = new List<ItemRevision>();
                        List<ItemUIObject> validatedRows = new List<ItemUIObject>();
                        foreach (var expObj in m_expAddObjs)
                        {
                            ItemRevisionExplorerObject itemRevObj = null;
                            if (expObj is ItemRevisionExplorerObject)
                                itemRevObj = expObj as ItemRevisionExplorerObject;
                            else if (expObj is ItemUIObject)
                                itemRevObj = (expObj as ItemUIObject).ItemRevision;

                            // Candidates are compared by their latest revision. Objects that are
                            // neither revisions nor rows, or that have no latest revision, are
                            // dropped without a message.
                            ItemRevision latestRev = itemRevObj != null ? itemDataMgr.GetLatestRev(itemRevObj.ItemRevision) : null;
                            if (latestRev == null)
                                continue;

                            var isValid = true;
                            //Check if the selected item is the target item itself
                            if (latestRev.MasterID == m_targetItemUIObj.ItemRevision.ItemRevision.MasterID)
                            {
                                // Inserting the target into its own BOM is rejected, and the check
                                // below is still run.
                                exceptionRestriction = new ExceptionRestriction(10000L, new List<string>() { latestRev.ItemNumber });
                                exceptionRestrictionsList.Add(exceptionRestriction);
                                isValid = false;
                            }

                            //Check each selected item for associative relationships. Make sure its BOM does not include
                            //items currently active in the assembly being created.
                            var bomQueryResult = itemDataMgr.GetAllBOMLinksAndRevisionsByDate(
                                latestRev, DateTime.Now,
                                BOMLinkAndRevisions.BOMType.BOMTYPE_ENG,
                                BOMLinkAndRevisions.BOMViewEditOptions.VIEWEDIT_PSEUDO_PART_REV_BOMSUB_ITEM_PURCH_AVPAIR, false, true);
                            List<ItemRevision> itemRevisionList = bomQueryResult.GetItemRevisions();
                            // The loop stops at the first BOM member that is the target or one of
                            // its ancestors.
                            for (int i = 0; i < itemRevisionList.Count && isValid; i++)
                            {
                                isValid = !processedList.Contains(itemRevisionList[i]);
                            }

                            // This is also reached after the self check fails, so a self-insert
                            // gets both restriction entries.
                            if (!isValid)
                            {
                                exceptionRestriction = new ExceptionRestriction(10001L, new List<string>() { latestRev.ItemNumber });
                                exceptionRestrictionsList.Add(exceptionRestriction);
                            }

                            // Rows keep their quantity and properties through validatedRows; plain
                            // revisions go to validatedList.
                            if (isValid && expObj is ItemUIObject)
                                validatedRows.Add(expObj as ItemUIObject);
                            else if (isValid)
                                validatedList.Add(itemRevObj.ItemRevision);
                        }

                        //Display restriction message
                        if (exceptionRestrictionsList.Count > 0)
                        {
                            // Only informs the user; accepted candidates are still inserted after
                            // the dialog closes.
                            RestrictionsDialog restrictionDialog = ItemRestrictionUtility.GenerateRestrictionForm(exceptionRestrictionsList, 15L, true, true);
                            restrictionDialog.ShowDialog();
                        }

                        //Allow the validated items list to continue with BOM insert process
                        if (validatedList.Count > 0 || validatedRows.Count > 0)
                        {
                            {
                                List<Tuple<ItemRevision, double>> itemAndQty = new List<Tuple<ItemRevision, double>>();
                                List<PropertyDefinition> propDef = null;
                                PropertyProvider.PropertyRetrievalValues values = null;
                                if (validatedRows.Count > 0)
                                {
                                    // Row entries are added before the revision entries, and each
                                    // row keeps its source OriginalQuantity.
                                    foreach (var uiObj in validatedRows)
                                        itemAndQty.Add(new Tuple<ItemRevision, double>(uiObj.ItemRevision.ItemRevision, uiObj.OriginalQuantity));

                                    var mgr = (ItemBomObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)];
                                    mgr.SetDataMgr(itemDataMgr);
                                    propDef = mgr.GetUserDefinedPropertyDefinitions();
                                    // Reads the source rows' user-defined property values so they
                                    // can be applied to the copies after insertion.
                                    values = mgr.GetPropertyValues(new PropertyProvider.PropertyRetrievalArguments(validatedRows.ToArray(), propDef));
                                }
                                {
                                    foreach (var itemRev in validatedList)
                                        itemAndQty.Add(new Tuple<ItemRevision, double>(itemRev, 1));
                                }

                                List<ItemUIObject> addedObjs = new List<ItemUIObject>();
                                GetBomUIMgr(context).AddItems(m_targetItemUIObj, itemAndQty, m_bRegenerateTree, addedObjs);
                                // Copies user-defined row properties onto the new rows. This
                                // assumes AddItems fills addedObjs in the same order as
                                // validatedRows, one entry per row, ahead of any item revisions.
                                if (propDef != null && propDef.Any())
                                {
                                    for (int j = 0; j < validatedRows.Count; j++)
                                    {
                                        var uiObj = validatedRows[j];
                                        // Looks up the new row by the key of the matching added
                                        // object, so that property changes attach to the row held
                                        // in the BOM manager.
                                        var bomObj = GetBomUIMgr(context).GetItemUIObjectByKey(addedObjs[j].Key);
                                        foreach (var key in values.GetValueKeys(uiObj))
                                        {
                                            var value = values.GetValue(uiObj, key);
                                            // First throws if no definition matches the key; that
                                            // exception is handled by the catch block below.
                                            var propertyDef = propDef.First(definition => definition.SystemName == key);
                                            itemDataMgr.AddUncommittedPropValueChange(bomObj, propertyDef, value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The finally block still runs after this return.
                return;
            }
            catch (Exception ex)
            {
                ItemRestrictionUtility.HandleException(ex, 15L);
            }
            finally
            {
                // Clears the per-run state so the same command instance can be executed again, for
                // example from the menu after a smart tag.
                this.m_targetItemRevParents = null;
                this.m_targetItemUIObj = null;
                m_expAddObjs = new List<IExplorerObject>();
                m_sourceBomRows = new List<ItemUIObject>();
                m_bRegenerateTree = true;
            }
        }

        /// <summary>
        /// Fails when the selection holds BOM components, when BOM editing is not allowed, or when
        /// the row flags include neither eItem nor eIncluded.
        /// </summary>
        private bool CommonValidate(ExplorerCommandContext context)
        {
            RowFlags flags;
            if (SelectionContainsBOMComponents(context))
                return false;

            if (!EnableBomEdit(context, false))
                return false;

            flags = GetRowFlags(context);
            if ((flags & RowFlags.eItem) != RowFlags.eItem && (flags & RowFlags.eIncluded) != RowFlags.eIncluded) 
                return false;
            return true;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Always visible; enabled only when CommonValidate passes.
            commandState.Visible = true;
            commandState.Enabled = false;

            if (!CommonValidate(context))
                return;

            commandState.Enabled = true;
        }

        /// <summary>
        /// close dialog on double click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="explorerObject"></param>
        private void OnSearchResultDoubleClicked(object sender, IExplorerObject explorerObject)
        {
            // Only ExplorerDialog senders are closed; any other sender is ignored.
            ExplorerDialog dialog = sender as ExplorerDialog;
            if (dialog != null)
            {
                dialog.DialogResult = DialogResult.OK;
                dialog.Close();
            }
        }

        //private function
        private bool IsItemParent(ItemRevision itemRevision)
        {
            bool bReturn = false;
            foreach (ItemRevision itemRev in m_targetItemRevParents)
            {
                // Matches on item number only, so any revision of a parent counts.
                if (itemRevision.ItemNumber == itemRev.ItemNumber)
                {
                    bReturn = true;
                    break;
                }
            }
            return bReturn;
        }
    }
}
