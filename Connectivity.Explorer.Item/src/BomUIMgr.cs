/*
 * Keeps the in-memory BOM of one or more root item revisions for an editor and applies BOM edits
 * to it. It builds either a hierarchical tree (m_TreeTable, keyed by occurrence path) or a flat
 * list (m_FlatListTable, keyed by BOM relationship) of ItemUIObject rows. It applies adds,
 * deletes, reordering, reassignment, quantity, position number and include changes through
 * ItemDataMgr and BOMHelper. Most edits find the row's current instance from the first root and
 * reserve the parent on demand; the reservation rebuilds the tree, so the row is then remapped to
 * its new instance. Changes are reported through DataChangedListener with a change type. A compare
 * mode marks rows with diff states and indexes against a second item revision.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Implements IBomEditor over a tree or flat list of ItemUIObject rows rebuilt from
    /// ItemDataMgr. The constructor builds no rows, so SetRootItemRevisionList, SetCompareToItemRev
    /// or BuildBase has to run first. Until one of them has run, any method that reads
    /// m_rootUIObjectList[0] throws ArgumentOutOfRangeException on the empty list.
    /// </summary>
    public class BomUIMgr : IBomEditor
    {
        /// <summary>
        /// Source of reservations, uncommitted order changes, promotions and iteration deletes;
        /// also exposed and replaceable through the ItemDataMgr property.
        /// </summary>
        private ItemDataMgr m_itemDataMgr;
        /// <summary>
        /// Controls how trees are generated: EDIT_MODE turns on the sub-item promotion check, and
        /// edit/new mode and ADD_FROM_CO_MODE pick between internal links and service queries.
        /// </summary>
        private ComponentMode m_mode;
        private ItemBomObjectType m_dataModel;

        /// <summary>
        /// The item revisions whose BOMs are shown. Only index 0 is used for compares and for the
        /// edit-mode child snapshot, although StaticGenerateTree builds a root row for each entry.
        /// </summary>
        private List<ItemRevision> m_rootItemRevisionList = new List<ItemRevision>();

        /// <summary>
        /// Occurrence path key to every UI object at that path. It is replaced wholesale by
        /// GenerateTree. The list allows several objects to share one path.
        /// </summary>
        private Dictionary<string, List<IExplorerObject>> m_TreeTable = new Dictionary<string, List<IExplorerObject>>();

        /// <summary>
        /// Root rows, one per root item revision, built by the last tree or flat-list generation.
        /// Element 0 is the starting point for every instance lookup in this class.
        /// </summary>
        private List<ItemUIObject> m_rootUIObjectList = new List<ItemUIObject>();
        /// <summary>
        /// Flat-list rows keyed by BOM relationship key. Each list holds one row, and repeated
        /// occurrences add their usage to that row's OriginalQuantity.
        /// </summary>
        private Dictionary<string, List<IExplorerObject>> m_FlatListTable = new Dictionary<string, List<IExplorerObject>>();
        /// <summary>
        /// Keys of the flat-list rows that have a diff, in the order of their diff indexes; filled
        /// by DoBOMListDiffIndexing.
        /// </summary>
        private List<string> m_diffItemNumList = new List<string>();
        /// <summary>
        /// Flat-list rows that have a diff, parallel to m_diffItemNumList, so entry n carries
        /// DiffIndex n from the same compare.
        /// </summary>
        private List<ItemUIObject> m_diffRowList = new List<ItemUIObject>();
        /// <summary>
        /// Next diff index to hand out. It is reset to 0 before each tree or list diff indexing
        /// pass.
        /// </summary>
        private int m_diffIndex;

        private ItemRevision m_CompareToItemRev; //null if NULL - no compare to item - a value is a compare to item rev.
        private List<ItemRevisionAndUsage> m_childItemRevsAndUsages; //null if no node has been expaned for original edit option. Empty list if root does not have children.

        private PropertyDefinitionDictionary m_loadedPropertyList = new PropertyDefinitionDictionary();

        /// <summary>
        /// Property definition ids passed to the tree and flat BOM compares. They are set by
        /// SetCompareToItemRev before the compare runs.
        /// </summary>
        private List<long> m_diffPropDefIDsList;

        /// <summary>
        /// Set to true only by the Links setter, and never set back to false in this class. From
        /// then on tree, flat-list and child-snapshot builds read m_internalLinks instead of
        /// querying the service.
        /// </summary>
        private bool m_usesInternalLinks = false;
        /// <summary>
        /// Cached item iteration dependencies used as the BOM source while m_usesInternalLinks is
        /// true. StaticGenerateTree throws ArgumentNullException if it is null in that case.
        /// </summary>
        private List<ItemIterationDependency> m_internalLinks;

        /// <summary>
        /// Passed into flat BOM generation and, through ShowRefDes, added as ShowRefDes to the
        /// list-compare options.
        /// </summary>
        private bool m_showRefDes = false;
        /// <summary>
        /// Single-level flat lists attach item-revision rows as children of the root, and the list
        /// compare switches to ShowOneLevel.
        /// </summary>
        private bool m_showSingleLevel = false;

        //Parent Object associated with this instance.
        private Object m_parent = null;

        /// <summary>
        /// Raised for every reported change, with a DataChangedType telling the view what to
        /// refresh. ReassignItems also attaches a temporary handler of its own to detect whether an
        /// insert succeeded.
        /// </summary>
        public event DataChangedEventHandler DataChangedListener;

        /// <summary>
        /// Stores the collaborators only. No BOM is loaded until a root list is set or BuildBase is
        /// called.
        /// </summary>
        public BomUIMgr(
            ItemDataMgr itemDataMgr,
            ItemBomObjectType dataModel,
            ComponentMode mode
            )
        {
            m_itemDataMgr = itemDataMgr;
            m_dataModel = dataModel;
            m_mode = mode;
        }

        /// <summary>
        /// Convenience overload that collects the added rows into a throwaway list, so the caller
        /// only gets them through the ADDITEM event.
        /// </summary>
        public void AddItems(ItemUIObject parentUIObj, List<Tuple<ItemRevision, double>> newRowsAndQuantities, bool bRegenerateTree)
        {
            AddItems(parentUIObj, newRowsAndQuantities, bRegenerateTree, new List<ItemUIObject>());
        }

        /// <summary>
        /// Adds BOM rows under parentUIObj and reports which child rows are new. Before the add, it
        /// records for every UI object at the parent's occurrence path the MasterKeys of its
        /// children. After the add, any child whose MasterKey was not recorded is reported as
        /// added. Example: children with keys 5 and 7 before, and 5, 7 and 9 after, report 9. The
        /// parent's occurrence path must be in m_TreeTable, or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public void AddItems(ItemUIObject parentUIObj, List<Tuple<ItemRevision, double>> newRowsAndQuantities, bool bRegenerateTree, List<ItemUIObject> addedChildUIObjects)
        {
            // A null parent returns before anything is added, and no event is raised.
            if (parentUIObj == null)
            {
                return;
            }

            //Get list of added child ui objects.
            //Each key represents a BOM link
            //Each value contains a HashSet of BOM link master Ids that existed before the updated
            var treeTable = m_TreeTable[parentUIObj.GenerateOccurrencePathKey()].Cast<ItemUIObject>();
            // A parent enters this map only if it had at least one child. A parent with no earlier
            // children therefore falls to the else branch below, and all of its children count as
            // added.
            var addedItemBomLinkMasterIds = new Dictionary<long, HashSet<long>>();
            foreach (var itemObj in treeTable)
            {
                var children = itemObj.GetChildren();
                foreach (var child in children)
                {
                    HashSet<long> addedItemBomLinks = null;
                    if (addedItemBomLinkMasterIds.ContainsKey(itemObj.MasterKey))
                    {
                        addedItemBomLinks = addedItemBomLinkMasterIds[itemObj.MasterKey];
                    }
                    else
                    {
                        addedItemBomLinks = new HashSet<long>();
                        addedItemBomLinkMasterIds.Add(itemObj.MasterKey, addedItemBomLinks);
                    }
                    addedItemBomLinks.Add(child.MasterKey);
                }
            }

            // Performs the actual add through ItemDataMgr. The returned links are not used by this
            // method.
            List<ItemIterationDependency> links = BOMHelper.BOMAddItems(m_itemDataMgr, parentUIObj, newRowsAndQuantities);

            // Without regeneration, the second pass reads the same UI objects as the first. The
            // added rows then show up only if BOMHelper attached them to those objects itself.
            if (bRegenerateTree)
            {
                GenerateTree();
            }

            //Loop over occurrence so the processing is the same for
            //regular adds as well as duplicate ones.
            var hierarchicalBomTreeTable = m_TreeTable[parentUIObj.GenerateOccurrencePathKey()].Cast<ItemUIObject>();
            // Looks the parent path up again, because GenerateTree replaced m_TreeTable and every
            // UI object in it.
            foreach (var itemObj in hierarchicalBomTreeTable)
            {
                var children = itemObj.GetChildren();
                foreach (var child in children)
                {
                    if (addedItemBomLinkMasterIds.ContainsKey(itemObj.MasterKey))
                    {
                        var addedComponents = addedItemBomLinkMasterIds[itemObj.MasterKey];
                        if (!addedComponents.Contains(child.MasterKey))
                        {
                            addedChildUIObjects.Add(child);
                        }
                    }
                    else
                    {
                        addedChildUIObjects.Add(child);
                    }
                }
            }

            // Only the parent is marked changed. The new rows go in the added list that the view
            // inserts.
            List<ItemUIObject> changedUIObjects = new List<ItemUIObject>();
            changedUIObjects.Add(parentUIObj);
            DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.ADDITEM, addedChildUIObjects, changedUIObjects, null));
        }

        /// <summary>
        /// Deletes the selected rows from their parents' BOMs. Only the first selection's parent is
        /// reserved, and that rebuilds the tree if it was not reserved before. Each selected row is
        /// then remapped to its instance in the current tree, so the delete and the removal act on
        /// live objects. A row with no instance left makes getNewReservedItemChildInstance raise
        /// SETITEMREV and throw before anything is deleted. An empty selection throws on the [0]
        /// index.
        /// </summary>
        public void DeleteItems(List<ItemUIObject> selectedObjects)
        {
            bool bReserved;

            ItemUIObject selectedItemRev = selectedObjects[0];
            bReserved = ReserveParentUIObj(ref selectedItemRev, false);

            List<ItemUIObject> reservedItems = new List<ItemUIObject>();
            // Remapping runs after the reservation because the rebuild replaces every UI object,
            // and the old references would no longer be in the tree.
            selectedObjects.ForEach(s => reservedItems.Add(getNewReservedItemChildInstance(s)));

            // Deletes through the data manager first; the UI rows are detached only after that
            // call returns.
            BOMHelper.BOMDeleteItems(m_itemDataMgr, reservedItems);

            // The rows are removed as the instances in reservedItems, each through its own
            // parent in the current tree.
            reservedItems.ForEach(i => i.Parent.RemoveChild(i));

            DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.DELETEITEM));
        }

        /// <summary>
        /// Assigns the selected component rows to sourceItem. Parents are reserved with
        /// tryProcessAllIfError, so one failing parent does not stop the rest. Failures from
        /// reservation and from the assignment are merged into one exception, which is thrown only
        /// after the event has fired and the tree has been rebuilt.
        /// </summary>
        public void AssignComponentsToItem(List<ItemUIObject> targetUIObjects, ItemRevisionExplorerObject sourceItem)
        {
            HashSet<ItemUIObject> reservedItems = null;
            ItemUIObjectToMultiSelectionOperationFailuresException multiSelectionException = null;
            try
            {
                // Because the parameter is out, reservedItems is assigned inside the callee before
                // any throw. It holds the rows that can be edited even when the aggregated
                // exception comes out of this call.
                ReserveParentUIObjs(ref targetUIObjects, out reservedItems, false, true);
            }
            catch (ItemUIObjectToMultiSelectionOperationFailuresException ex)
            {
                multiSelectionException = ex;
            }
            try
            {
                // Works only on rows whose parent reservation did not fail. Failed rows are
                // already in multiSelectionException.
                BOMHelper.AssignComponentsToItem(m_itemDataMgr, reservedItems.ToList(), sourceItem);
            }
            catch (ItemUIObjectToMultiSelectionOperationFailuresException ex)
            {
                if (multiSelectionException == null)
                {
                    multiSelectionException = new ItemUIObjectToMultiSelectionOperationFailuresException(new Dictionary<ItemUIObject, Exception>());
                }

                foreach (var kvp in ex.ExceptionsDictionary)
                {
                    multiSelectionException.ExceptionsDictionary.Add(kvp.Key, kvp.Value);
                }
            }

            // targetUIObjects was replaced by ReserveParentUIObjs with the remapped instances, so
            // the event names live rows before the final rebuild.
            DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.ASSIGNCOMPTOITEM, null, targetUIObjects, null));
            GenerateTree();
            if (multiSelectionException != null)
            {
                throw multiSelectionException;
            }
        }

        /// <summary>
        /// Replaces the item on the selected rows with replacementItem. Rows whose item revision
        /// has Managed or Substitute file associations go to the ReassignComponentsToItems service.
        /// Every other row has the replacement inserted under its parent, and the old iteration is
        /// then deleted. When a root row is selected (edit mode), only that one row is allowed, and
        /// the form is switched to the resulting revision instead of rebuilding the tree. Failures
        /// are collected per row and thrown at the end.
        /// </summary>
        public void ReassignItems(EditCreateForm form, List<ItemUIObject> originalItemUIObjects, ItemRevision replacementItem)
        {
            bool bReserved = false;
            // An empty selection or a null replacement returns before any reservation or event.
            if (originalItemUIObjects.Count < 1 || replacementItem == null)
            {
                return;
            }

            // Only root rows have IsRootObject set, so selecting the root means the whole form's
            // item is being replaced.
            bool formInEditMode = originalItemUIObjects.Any(itemObj => itemObj.IsRootObject);

            // A root row mixed with other rows is rejected silently, with no event raised.
            if (formInEditMode && originalItemUIObjects.Count != 1)
            {
                return;
            }


            ItemUIObjectToMultiSelectionOperationFailuresException multiSelectionException = null;

            HashSet<ItemUIObject> reservedItems = null;
            // In edit mode the root has no parent to reserve, so the selected rows are used as
            // they are.
            if (!formInEditMode)
            {
                try
                {
                    bReserved = ReserveParentUIObjs(ref originalItemUIObjects, out reservedItems, false, true);
                }
                catch (ItemUIObjectToMultiSelectionOperationFailuresException ex)
                {
                    multiSelectionException = ex;
                }
            }
            else
            {
                reservedItems = new HashSet<ItemUIObject>(originalItemUIObjects);
            }

            List<ItemUIObject> rowsWithExistingManuals = new List<ItemUIObject>();
            List<ItemRevision> translateItems = new List<ItemRevision>();
            List<long> origIterationIds = new List<long>();
            List<long> newIterationIds = new List<long>();
            List<ItemUIObject> manualRows = new List<ItemUIObject>();
            // Sorts each row into one of two groups. A row with at least one Managed or Substitute
            // file association goes to the service group, paired with the replacement's tip
            // committed iteration id. For example, two such rows give origIterationIds [a, b] and
            // newIterationIds [t, t].
            foreach (var itemObj in reservedItems)
            {
                //Only use files that have the Managed or Substitute relationship.
                List<FileAssociation> fileAssociations = itemObj.ItemRevision.ItemRevision.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Managed);
                fileAssociations.AddRange(itemObj.ItemRevision.ItemRevision.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Substitute));

                if (fileAssociations.Count > 0)
                {
                    rowsWithExistingManuals.Add(itemObj);
                    translateItems.Add(itemObj.ItemRevision.ItemRevision);
                    origIterationIds.Add(itemObj.ItemRevision.ItemRevision.IterationID);
                    newIterationIds.Add(replacementItem.TipCommittedIterationId);
                }
                else
                {
                    manualRows.Add(itemObj);
                }
            }

            //Has to be here so that it's available after the try. Used to determine if we should continue adding manuals.
            bool placementsSucceeded = false;

            // Everything in this block that throws is caught below, so a failed service
            // reassignment does not stop the manual rows that follow.
            if (rowsWithExistingManuals.Count > 0)
            {
                try
                {
                    // In edit mode a reserved iteration of the replacement's own master is deleted
                    // before the service call. It is also dropped from the list so the later bulk
                    // delete does not touch it again.
                    List<ItemRevision> reservedItemIterations = m_itemDataMgr.GetReservedItemRevisions();

                    ItemRevision recentlyReservedIteraion = reservedItemIterations.Find(item => (item.MasterId == replacementItem.MasterId));
                    if (formInEditMode && recentlyReservedIteraion != null)
                    {
                        m_itemDataMgr.DeleteItemIteration(recentlyReservedIteraion);
                        reservedItemIterations.Remove(recentlyReservedIteraion);
                    }

                    // The two id lists are paired by position: origIterationIds[i] is reassigned
                    // to newIterationIds[i].
                    List<ItemRevision> updateItems = ItemServices.Instance.ReassignComponentsToItems(ConnectionManager.Instance.Connection, origIterationIds, newIterationIds);

                    // An empty result leaves placementsSucceeded false. The manual branch then
                    // still handles parents shared with the service rows.
                    if (updateItems.Count > 0)
                    {
                        placementsSucceeded = true;

                        // In edit mode every reserved iteration is dropped and the caches are
                        // cleared, so updateItems[0] becomes the only editable revision shown in
                        // the form.
                        if (formInEditMode)
                        {
                            m_itemDataMgr.DeleteItemIterations(reservedItemIterations, true);
                            m_itemDataMgr.ClearEditModeCaches();
                            m_itemDataMgr.AddItemToEditableItemRevs(updateItems[0]);
                            form.SetItemRevision(new ItemRevisionExplorerObject(updateItems[0]), true);
                        }
                        else
                        {
                            // Outside edit mode only the replaced iterations are deleted, and each
                            // returned revision is registered as editable.
                            m_itemDataMgr.DeleteItemIterations(translateItems, true);
                            updateItems.ForEach(item => m_itemDataMgr.AddItemToEditableItemRevs(item));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The one exception is recorded for every row of the service group, because
                    // the call covered them all at once.
                    if (multiSelectionException == null)
                    {
                        multiSelectionException = new ItemUIObjectToMultiSelectionOperationFailuresException(new Dictionary<ItemUIObject, Exception>());
                    }
                    foreach (ItemUIObject itemObj in rowsWithExistingManuals)
                    {
                        multiSelectionException.ExceptionsDictionary.Add(itemObj, ex);
                    }
                }
            }

            // Manual rows are the selected rows without Managed or Substitute associations.
            if (manualRows.Count > 0)
            {
                // The edit-mode path discards all reserved iterations and tries to open the
                // replacement for editing. If that throws, the form shows the replacement
                // read-only instead of failing.
                if (formInEditMode)
                {
                    List<ItemRevision> reservedItems2 = m_itemDataMgr.GetReservedItemRevisions();
                    m_itemDataMgr.DeleteItemIterations(reservedItems2, true);
                    m_itemDataMgr.ClearEditModeCaches();

                    ItemRevision edittedItemRevision = replacementItem;
                    try
                    {
                        edittedItemRevision = m_itemDataMgr.EditItemRevision(replacementItem);
                        form.SetMode(ComponentMode.EDIT_MODE);
                    }
                    catch
                    {
                        form.SetMode(ComponentMode.OPEN_READONLY_MODE);
                    }
                    form.SetItemRevision(new ItemRevisionExplorerObject(edittedItemRevision), true);
                    form.ItemPreviewTabControl.GeneralControl.SetItemRevision(new ItemRevisionExplorerObject(edittedItemRevision), true);
                }
                else
                {
                    // Builds one insert target per distinct parent master id. A parent is skipped
                    // when the service already placed the replacement under it, or when it already
                    // has the replacement as a child. For example, two manual rows under the same
                    // parent P give a single insert into P.
                    List<ItemUIObject> parentsWithManuals = new List<ItemUIObject>();
                    foreach (ItemUIObject manualRow in manualRows)
                    {
                        if (!parentsWithManuals.Any(parent => parent.ItemRevision.ItemRevision.MasterId == manualRow.Parent.ItemRevision.ItemRevision.MasterId))
                        {
                            if (!placementsSucceeded || !rowsWithExistingManuals.Any(row => row.Parent.ItemRevision.ItemRevision.MasterId == manualRow.Parent.ItemRevision.ItemRevision.MasterId))
                            {
                                if (!manualRow.Parent.GetChildren().Any(child => (child.IsItemRevision && (child.ItemRevision.ItemRevision.MasterId == replacementItem.MasterId))))
                                {
                                    parentsWithManuals.Add(manualRow.Parent);
                                }
                            }
                        }
                    }

                    // Each insert runs with a temporary ADDITEM handler attached. m_bAddSuccessful
                    // tells whether InsertBOMCommand really added the row.
                    foreach (ItemUIObject parent in parentsWithManuals)
                    {
                        try
                        {
                            m_bAddSuccessful = false;

                            // Subscribed just for this insert and removed in finally. The removal
                            // works with a new delegate instance because delegates compare equal
                            // by target and method.
                            DataChangedListener += new DataChangedEventHandler(bomUIMgr_DataChangedListener);
                            List<IExplorerObject> itemRevs = new List<IExplorerObject>();
                            itemRevs.Add(new ItemRevisionExplorerObject(replacementItem));
                            InsertBOMCommand insertBomCommand = new InsertBOMCommand(parent, itemRevs, false);
                            insertBomCommand.Execute();
                        }
                        finally
                        {
                            DataChangedListener -= new DataChangedEventHandler(bomUIMgr_DataChangedListener);
                        }

                        // When nothing was added under this parent, its manual rows are dropped
                        // from the delete list, so their old iterations stay.
                        if (!m_bAddSuccessful)
                        {
                            manualRows.RemoveAll(row => row.Parent.ItemRevision.ItemRevision.MasterId == parent.ItemRevision.ItemRevision.MasterId);
                        }
                    }

                    // Deletes the old iterations of the manual rows that remain: those whose
                    // parent received the replacement, and those whose parent was skipped above.
                    if (manualRows.Count > 0)
                    {
                        List<ItemRevision> manualItems = new List<ItemRevision>();
                        manualRows.ForEach(row => manualItems.Add(row.ItemRevision.ItemRevision));
                        m_itemDataMgr.DeleteItemIterations(manualItems, true);
                    }

                }
            }

            // Fired before the rebuild. It carries the selection that reservation may have
            // replaced with remapped instances.
            DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.REASSIGNITEM, null, originalItemUIObjects, null));

            // Outside edit mode the rows changed structurally, so the tree is rebuilt. In edit
            // mode the form was already switched, and its preview is only marked clean.
            if (!formInEditMode)
            {
                GenerateTree();
            }
            else
            {
                form.ItemPreviewTabControl.SetAsClean();
            }

            if (multiSelectionException != null)
            {
                throw multiSelectionException;
            }
        }

        /// <summary>
        /// Set only by bomUIMgr_DataChangedListener while ReassignItems has it attached. It is
        /// reset to false before each insert.
        /// </summary>
        private bool m_bAddSuccessful;
        private void bomUIMgr_DataChangedListener(object sender, DataChangedEventArgs e)
        {
            if (e.ChangeType == DataChangedEventArgs.DataChangedType.ADDITEM)
            {
                m_bAddSuccessful = true;
            }
        }

        /// <summary>
        /// Changes the BOM order of one row. The first instance of the row in the current tree is
        /// used, and its parent is reserved. When sequential is true, every sibling is renumbered
        /// 1..n around the new position. Otherwise only this row gets an uncommitted order, which
        /// is cleared when newPosition equals its original order. SETITEMREV is raised in finally
        /// whenever a parent was reserved, even if a later step throws.
        /// </summary>
        public void SetBOMOrder(ItemUIObject selectedItemUIObj, bool sequential, int newPosition, bool refreshView)
        {
            bool refreshViewForExceptionHandling = refreshView;
            List<ItemUIObject> reservedParents = new List<ItemUIObject>();
            try
            {
                if (selectedItemUIObj == null)
                {
                    return;
                }

                ItemUIObject parent = selectedItemUIObj.Parent;
                if (parent == null)
                {
                    return;
                }

                // Instances are searched from the first root only.
                ItemUIObject uiObjRoot = m_rootUIObjectList[0];

                List<ItemUIObject> itemUIObjInstancesList = null;
                // Item-revision rows are matched by parent and child, and BOM-component rows by
                // the component alone. Any other kind of row leaves the list null and ends in the
                // exception below.
                if (selectedItemUIObj.IsItemRevision)
                {
                    itemUIObjInstancesList = uiObjRoot.GetAllInstancesOfParentChild(uiObjRoot, parent, selectedItemUIObj);
                }
                else if (selectedItemUIObj.IsBOMComponent)
                {
                    itemUIObjInstancesList = uiObjRoot.GetAllInstancesOfParentChild(uiObjRoot, selectedItemUIObj);
                }

                // No instance found means the reservation returned a different version than the
                // one displayed. The row cannot be mapped, so the operation stops.
                if (itemUIObjInstancesList == null || itemUIObjInstancesList.Count == 0)
                {
                    throw new ReserveReturnedNewItemVersionException(Resource.ReserveOnDemandNewVersionOfItemFound);
                }
                ItemUIObject instanceParent = itemUIObjInstancesList[0].Parent;
                selectedItemUIObj = itemUIObjInstancesList[0];

                // Reserving rebuilds the tree. selectedItemUIObj is then swapped for its new
                // instance, and the parent is re-read from it.
                bool parentReserved = ReserveParentUIObj(ref selectedItemUIObj, false);

                if (parentReserved)
                {
                    instanceParent = selectedItemUIObj.Parent;
                    reservedParents.Add(instanceParent);
                }

                // Sequential mode writes an order for every sibling through ReSortBOMOrder and
                // hands the resorted list back to the parent.
                if (sequential)
                {
                    List<ItemUIObject> children = instanceParent.GetChildren();
                    children = ReSortBOMOrder(children, selectedItemUIObj, newPosition);
                    instanceParent.SetChildren(children);
                }
                else
                {
                    // Non-sequential mode touches only this row. A value equal to OriginalBOMOrder
                    // removes its pending change instead of storing a no-op.
                    if (selectedItemUIObj.OriginalBOMOrder == newPosition)
                    {
                        m_itemDataMgr.ClearUncommittedOrderChange(selectedItemUIObj);
                    }
                    else
                    {
                        m_itemDataMgr.AddUncommittedOrderChange(selectedItemUIObj, newPosition);
                    }
                }

                // The parent is marked dirty, because order changes belong to the parent's BOM.
                List<ItemUIObject> toBeDirty = new List<ItemUIObject>();
                toBeDirty.Add(instanceParent);
                DataChangedEventArgs e = new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.CHANGEBOMORDER, null, toBeDirty, null);
                DataChangedListener(this, e);
            }
            catch
            {
                refreshViewForExceptionHandling = true;
                throw;
            }
            finally
            {
                // The early returns for a null selection or parent happen inside try, so this
                // block still runs then, but the list is empty and nothing fires.
                if (reservedParents.Count > 0)
                {
                    DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV));
                }
            }
        }

        /// <summary>
        /// Moves uiObj to newPosition (1-based) among its siblings and records each sibling's
        /// resulting order as an uncommitted change, or clears it when it equals the original.
        /// Example: A, B, C, D at 1 to 4, moving D to 2, gives A, D, B, C. A is cleared, and D, B
        /// and C get uncommitted orders 2, 3 and 4.
        /// </summary>
        private List<ItemUIObject> ReSortBOMOrder(List<ItemUIObject> children, ItemUIObject uiObj, int newPosition)
        {
            if (uiObj.GetBomOrder(m_itemDataMgr) == newPosition)
            {
                return children;
            }

            // Null or single-child lists are returned unchanged, with no order changes recorded.
            if (children == null || children.Count <= 1)
            {
                return children;
            }

            // Sorted by the current effective order, so positions refer to what the user sees,
            // including earlier uncommitted moves.
            List<ItemUIObject> sortedList = GetSortedChildren(children);

            // Positions are counted after removal. With three children and newPosition 5, the
            // remaining two are fewer than 5, so uiObj is appended last.
            sortedList.Remove(uiObj);
            // Values below 1 clamp to the front.
            if (newPosition < 1)
            {
                sortedList.Insert(0, uiObj);
            }
            else if (newPosition > sortedList.Count)
            {
                sortedList.Add(uiObj);
            }
            else
            {
                sortedList.Insert(newPosition - 1, uiObj);
            }

            // Renumbers every sibling, not just the moved one, because a move shifts all rows
            // between the old and new positions.
            for (int i = 0; i < sortedList.Count; i++)
            {
                int tempBOMOrder = i + 1;
                ItemUIObject itemRow = sortedList[i];
                if (itemRow.OriginalBOMOrder == tempBOMOrder)
                {
                    m_itemDataMgr.ClearUncommittedOrderChange(itemRow);
                }
                else
                {
                    m_itemDataMgr.AddUncommittedOrderChange(itemRow, tempBOMOrder);
                }
            }
            return sortedList;
        }

        /// <summary>
        /// Enumerable.OrderBy is a stable sort, so siblings with equal BOM order keep their current
        /// relative order.
        /// </summary>
        private List<ItemUIObject> GetSortedChildren(List<ItemUIObject> children)
        {
            var sortedList = children.OrderBy(x => x.GetBomOrder(m_itemDataMgr));

            return sortedList.ToList();
        }

        /// <summary>
        /// Reserves or returns item update.
        /// </summary>
        /// <param name="itemUIObject">The item UI object.</param>
        /// <param name="fireDataChangedListener">if set to <c>true</c> [fire data changed listener].</param>
        /// <param name="rebuildTree">if set to <c>true</c> [rebuild tree].</param>
        /// <returns><c>true</c> if item was reserved, or revision was updated, <c>false</c> otherwise.</returns>
        /// <exception cref="Connectivity.Explorer.Item.ReserveReturnedNewItemVersionException">item.ReserveOnDemandNewVersionOfItemFound</exception>
        public bool ReserveItemUIObj(ItemUIObject itemUIObject, bool fireDataChangedListener = true, bool rebuildTree = true)
        {
            // Returns false when the item is already reserved. In that case nothing is edited and
            // the tree is not rebuilt.
            bool modified = false;

            if (!m_itemDataMgr.IsReserved(itemUIObject.ItemRevision.ItemRevision))
            {
                bool setIRevOccurred = false;
                try
                {
                    // The reserved revision replaces the one wrapped by the UI object. The rebuild
                    // below then creates fresh UI objects from the data manager anyway.
                    ItemRevision itemRevInst = m_itemDataMgr.EditItemRevisionOnDemand(itemUIObject.ItemRevision.ItemRevision);
                    itemUIObject.ItemRevision.ItemRevision = itemRevInst;
                    modified = true;

                }
                catch
                {
                    // A failed reservation forces the rebuild to fire its event, so the view drops
                    // any half-updated rows before the exception reaches the caller.
                    setIRevOccurred = true;
                    throw;
                }
                finally
                {
                    // The rebuild also runs on failure. When rebuildTree is false, the caller must
                    // rebuild before relying on instances, as ReserveParentUIObjs does once for
                    // all rows.
                    if (rebuildTree)
                    {
                        BuildBase(true, fireDataChangedListener || setIRevOccurred); //We need to rebuild tree, so item instances within ui tree would be representing service objects.
                    }
                }
            }
            return modified;
        }

        /// <summary>
        /// Reserves the row's parent with a tree rebuild, then replaces the ref argument with the
        /// row's instance in the new tree. Callers must keep using the returned reference, since
        /// the one they passed in is no longer in the tree. The parent must not be null.
        /// </summary>
        public bool ReserveParentUIObj(ref ItemUIObject itemUIObject, bool fireDataChangedListener = true)
        {
            bool modified = ReserveItemUIObj(itemUIObject.Parent, fireDataChangedListener, true);

            // Remapping happens only when a reservation took place. An already-reserved parent
            // leaves the tree, and so the instance, unchanged.
            if (modified)
            {
                //Itemi instances after reservation differ from the ones before the reservation so this particular element need to be updated
                itemUIObject = getNewReservedItemChildInstance(itemUIObject);
            }
            return modified;
        }

        /// <summary>
        /// Reserves the parents of many rows, with one rebuild at the end instead of one per row.
        /// Rows under a newly reserved parent are remapped to their new instances after that
        /// rebuild. The ref list is replaced in finally: first the rows that needed no reservation,
        /// then the remapped ones. This also happens when an exception leaves.
        /// availableForEditUIObjs excludes rows whose parent failed. With tryProcessAllIfError,
        /// failures are gathered and thrown together after the loop.
        /// </summary>
        public bool ReserveParentUIObjs(ref List<ItemUIObject> itemUIObjects, out HashSet<ItemUIObject> availableForEditUIObjs, bool fireDataChangedListener, bool tryProcessAllIfError = false)
        {
            bool modified = false;

            List<ItemUIObject> newItemUIObjectsList = new List<ItemUIObject>();

            List<ItemUIObject> reservedItemUIObjects = new List<ItemUIObject>();

            Dictionary<ItemUIObject, Exception> parentReservationErrors = new Dictionary<ItemUIObject, Exception>();

            availableForEditUIObjs = new HashSet<ItemUIObject>();

            try
            {
                // Caches each parent master id's outcome. With rows A and B under P and C under Q,
                // P is reserved once, B reuses P's flag, and only C's parent Q is checked
                // separately.
                Dictionary<long, bool> parentMasterIdToReservedFlagMap = new Dictionary<long, bool>();

                foreach (ItemUIObject itemUIObject in itemUIObjects)
                {
                    bool parentReservedFlag = false;
                    bool errorOccured = false;
                    try
                    {
                        if (itemUIObject.Parent == null)
                        {
                            throw new Exception(string.Format("Item {0} parent is null", itemUIObject.Name));
                        }

                        // When the result is cached, modified is not OR'ed again. It already holds
                        // that parent's first result.
                        if (parentMasterIdToReservedFlagMap.Keys.Contains(itemUIObject.Parent.ItemRevision.ItemRevision.MasterId))
                        {
                            parentReservedFlag = parentMasterIdToReservedFlagMap[itemUIObject.Parent.ItemRevision.ItemRevision.MasterId];
                        }
                        else
                        {
                            // No rebuild here (rebuildTree false), so the other rows in
                            // itemUIObjects stay valid for the rest of the loop.
                            parentReservedFlag = ReserveItemUIObj(itemUIObject.Parent, false, false);
                            parentMasterIdToReservedFlagMap.Add(itemUIObject.Parent.ItemRevision.ItemRevision.MasterId, parentReservedFlag);
                            modified |= parentReservedFlag;
                        }
                    }
                    catch (Exception e)
                    {
                        if (!tryProcessAllIfError)
                        {
                            throw;
                        }
                        else
                        {
                            errorOccured = true;
                            // Keyed by parent. A failed parent is not cached and is retried, so
                            // a second failing row under the same parent replaces the entry.
                            parentReservationErrors[itemUIObject.Parent] = e;
                        }
                    }

                    // Rows under a newly reserved parent wait for remapping in finally. All other
                    // rows, including failed ones, keep their current instance in the output list.
                    if (parentReservedFlag)
                    {
                        reservedItemUIObjects.Add(itemUIObject);
                    }
                    else
                    {
                        // Failed rows stay in the returned list, but are not offered for editing.
                        if (!errorOccured)
                        {
                            availableForEditUIObjs.Add(itemUIObject);
                        }
                        newItemUIObjectsList.Add(itemUIObject);
                    }

                } //foreach (ItemUIObject itemUIObject in....

                // Thrown inside try, so the finally block still rebuilds and remaps before the
                // caller sees the aggregated exception.
                if (parentReservationErrors.Count > 0)
                {
                    ItemUIObjectToMultiSelectionOperationFailuresException multiSelexception = new ItemUIObjectToMultiSelectionOperationFailuresException(parentReservationErrors);
                    throw multiSelexception;
                }
            }
            finally
            {

                // The rebuild runs when a parent was newly reserved or failed, so the tree matches
                // the server state before the instances are remapped.
                if (reservedItemUIObjects.Any() || parentReservationErrors.Count > 0)
                {
                    BuildBase(true, fireDataChangedListener); //We need to rebuild tree, so item instances within ui tree would be representing service objects.
                }

                //Itemi instances after reservation differ from the ones before the reservation so this particular element need to be updated
                foreach (ItemUIObject oldUIObj in reservedItemUIObjects)
                {
                    // The new instance goes into both outputs. This throws if the row has no
                    // instance after the rebuild.
                    ItemUIObject newUIObj = getNewReservedItemChildInstance(oldUIObj);
                    newItemUIObjectsList.Add(newUIObj);
                    availableForEditUIObjs.Add(newUIObj);
                }

                // Assigned in finally, so the caller's list reflects the remapping even when
                // reservation failed part way.
                itemUIObjects = newItemUIObjectsList;
            }
            return modified;
        }

        /// <summary>
        /// Finds the first instance of a row in the current tree, starting from the first root. If
        /// none is left, it raises SETITEMREV so the view reloads, then throws
        /// ReserveReturnedNewItemVersionException.
        /// </summary>
        private ItemUIObject getNewReservedItemChildInstance(ItemUIObject oldChildItemUIObject)
        {
            ItemUIObject uiObjRoot = m_rootUIObjectList[0];
            List<ItemUIObject> itemUIObjInstancesList = uiObjRoot.GetAllInstancesOfParentChild(uiObjRoot, oldChildItemUIObject);
            // An empty result means the row no longer exists after the rebuild, typically because
            // reservation returned another version.
            if (itemUIObjInstancesList == null || itemUIObjInstancesList.Count == 0)
            {
                DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV));
                throw new ReserveReturnedNewItemVersionException(Resource.ReserveOnDemandNewVersionOfItemFound);
            }
            return itemUIObjInstancesList[0];
        }


        /// <summary>
        /// Pushes a property change to the view for every row that shows it. Association properties
        /// apply to the selected row only. The root applies only to itself. Any other row applies
        /// to every instance of its item revision in the tree, so duplicated items update together.
        /// When itemReserved is true, SETITEMREV follows in finally for those rows.
        /// </summary>
        public void SetPropertyValue(ItemUIObject selectedItemRev, PropertyValue propertyValue, bool itemReserved)
        {
            if (selectedItemRev == null)
            {
                return;
            }

            ItemUIObject uiObjRoot = m_rootUIObjectList[0];
            List<ItemUIObject> itemUIObjInstancesList = null;
            // A non-root row with a null ItemRevision leaves the list null. That leads to the
            // refresh-and-throw path below.
            if (PropertyUtils.IsAssociationPropertyDefinition(propertyValue.PropertyDefinition))
            {
                itemUIObjInstancesList = new List<ItemUIObject>(new ItemUIObject[1] { selectedItemRev });
            }
            else if (uiObjRoot == selectedItemRev)
            {
                itemUIObjInstancesList = new List<ItemUIObject>(new ItemUIObject[1] { selectedItemRev });
            }
            else if (selectedItemRev.ItemRevision != null)
            {
                itemUIObjInstancesList = uiObjRoot.GetAllInstancesOfItem(uiObjRoot, selectedItemRev.ItemRevision.ItemRevision);
            }

            if (itemUIObjInstancesList == null || itemUIObjInstancesList.Count == 0)
            {
                DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV));
                throw new ReserveReturnedNewItemVersionException(Resource.ReserveOnDemandNewVersionOfItemFound);
            }

            // The try/finally makes sure the reserved-row refresh still fires if the property
            // event handler throws.
            try
            {
                DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.CHANGEPROPERTYVALUE, itemUIObjInstancesList, propertyValue));
            }
            finally
            {
                if (itemReserved)
                {
                    DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV, itemUIObjInstancesList));
                }
            }
        }


        /// <summary>
        /// Sets the position number of one row, working on the row's first instance under its
        /// current parent. The parent is reserved if needed. Afterward every instance of the same
        /// parent and child gets the new OriginalPositionNumber, so duplicated occurrences show the
        /// same value. A null row or parent returns quietly.
        /// </summary>
        public void SetPositionNumber(ItemUIObject selectedItemRev, string positionNumber)
        {

            if (selectedItemRev == null)
            {
                return;
            }

            ItemUIObject parent = selectedItemRev.Parent;
            if (parent == null)
            {
                return;
            }

            ItemUIObject uiObjRoot = m_rootUIObjectList[0];
            // Matches on the parent and child pair, because a position number belongs to the link
            // under that parent.
            List<ItemUIObject> itemUIObjInstancesList = uiObjRoot.GetAllInstancesOfParentChild(uiObjRoot, parent, selectedItemRev);

            if (itemUIObjInstancesList == null || itemUIObjInstancesList.Count == 0)
            {
                DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV));
                throw new ReserveReturnedNewItemVersionException(Resource.ReserveOnDemandNewVersionOfItemFound);
            }

            ItemUIObject instanceParent = itemUIObjInstancesList[0].Parent;
            ItemUIObject instanceObj = itemUIObjInstancesList[0];

            List<ItemUIObject> toBeDirty = new List<ItemUIObject>();
            toBeDirty.Add(instanceObj);
            // After a reservation, instanceObj is the remapped object. toBeDirty is rebuilt so the
            // events name the live row.
            bool parentReserved = ReserveParentUIObj(ref instanceObj, false);

            if (parentReserved)
            {
                instanceParent = instanceObj.Parent;
                toBeDirty.Clear();
                toBeDirty.Add(instanceObj);
            }

            try
            {
                BOMHelper.BOMSetPositionNumber(m_itemDataMgr, instanceParent, instanceObj, positionNumber);

                // Copies the value back to the pre-reservation instance list, so each duplicate
                // shows the same value as the row that was edited.
                if (itemUIObjInstancesList != null)
                {
                    foreach (ItemUIObject uiObj in itemUIObjInstancesList)
                    {
                        uiObj.OriginalPositionNumber = instanceObj.OriginalPositionNumber;
                    }
                }

                DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.CHANGEPOSITIONNUMBER, toBeDirty));
            }
            finally
            {
                if (parentReserved)
                {
                    DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV, toBeDirty));
                }
            }
        }

        public void SetQuantity(List<ItemUIObject> selection, double qty)
        {
            _SetQuantityData(selection, qty, null);
        }

        public void SetQuantityIsStatic(List<ItemUIObject> selection, bool isStatic)
        {
            _SetQuantityData(selection, null, isStatic);
        }

        /// <summary>
        /// Shared body for quantity and IsStatic edits; a null argument means "leave unchanged".
        /// For each selected item-revision row it locates the first instance under the row's
        /// parent, reserves that parent, and applies the change. It raises CHANGEQTY once per row
        /// with all rows dirtied so far. BOM-component rows, null rows and parentless rows are
        /// skipped without error.
        /// </summary>
        private void _SetQuantityData(List<ItemUIObject> selections, double? qty, bool? isStatic)
        {

            if (selections == null || selections.Count == 0)
            {
                return;
            }

            // Both values null means there is nothing to apply, so no reservation is attempted.
            if (qty == null && isStatic == null)
            {
                return;
            }

            ItemUIObject upperMostParent = m_rootUIObjectList[0];
            List<ItemUIObject> toBeDirty = new List<ItemUIObject>();
            List<ItemUIObject> parentsReserved = new List<ItemUIObject>();
            try
            {

                foreach (ItemUIObject selectedItemUIObj in selections)
                {

                    if (selectedItemUIObj == null)
                    {
                        continue;
                    }

                    // Component rows are skipped, so quantities here apply only to item-revision
                    // rows.
                    if (selectedItemUIObj.IsBOMComponent)
                    {
                        continue;
                    }

                    ItemUIObject parent = selectedItemUIObj.Parent;
                    if (parent == null)
                    {
                        continue;
                    }

                    // A row with no instance aborts the whole loop. Rows already processed keep
                    // their changes, and their reserved parents are still reported in finally.
                    List<ItemUIObject> itemUIObjInstancesList = upperMostParent.GetAllInstancesOfParentChild(upperMostParent, parent, selectedItemUIObj);

                    if (itemUIObjInstancesList == null || itemUIObjInstancesList.Count == 0)
                    {
                        DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV));
                        throw new ReserveReturnedNewItemVersionException(Resource.ReserveOnDemandNewVersionOfItemFound);
                    }

                    ItemUIObject instanceParent = itemUIObjInstancesList[0].Parent;
                    ItemUIObject instanceObj = itemUIObjInstancesList[0];
                    toBeDirty.Add(instanceObj);

                    // Each row may reserve a different parent. Reserved parents are gathered so a
                    // single SETITEMREV in finally covers them all.
                    bool parentReserved = ReserveParentUIObj(ref instanceObj, false);

                    if (parentReserved)
                    {
                        instanceParent = instanceObj.Parent;
                        parentsReserved.Add(instanceParent);
                    }

                    // After the quantity update, the instance's OriginalIsStatic is copied to all
                    // instances of this parent and child, so duplicate rows agree.
                    if (qty != null)
                    {
                        BOMHelper.BOMUpdateQuantitiesOnItems(m_itemDataMgr, instanceParent, instanceObj, (double)qty);
                        if (itemUIObjInstancesList != null)
                        {
                            foreach (ItemUIObject uiObj in itemUIObjInstancesList)
                            {
                                uiObj.OriginalIsStatic = instanceObj.OriginalIsStatic;
                            }
                        }
                    }

                    if (isStatic != null)
                    {
                        BOMHelper.BOMSetIsStatic(m_itemDataMgr, instanceParent, instanceObj, (bool)isStatic);
                    }

                    // toBeDirty grows across iterations. The third row's event, for example, lists
                    // all three rows.
                    DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.CHANGEQTY, toBeDirty));
                }
            }
            finally
            {
                // Runs even when a later row threw, so parents reserved earlier are still
                // refreshed.
                if (parentsReserved.Count > 0)
                {
                    DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV, parentsReserved));
                }
            }
        }

        /// <summary>
        /// Deletes iterations created by a cancelled promotion, but keeps any that are root item
        /// revisions of this view. The caller's list is modified in place.
        /// </summary>
        private void DeleteIterationsExceptRoots(List<ItemRevision> itemRevisions)
        {
            // Only item-revision roots are removed from the list. Roots are matched by
            // ItemRevision instance through List.Remove.
            m_rootUIObjectList.ForEach(o => { if (o.IsItemRevision) { itemRevisions.Remove(o.ItemRevision.ItemRevision); } });
            m_itemDataMgr.DeleteItemIterations(itemRevisions);
        }

        /// <summary>
        /// Turns a branch back on: it makes the branch root an included item row, then includes
        /// every excluded row below it. A BOM-component branch root is first promoted to an item
        /// revision and linked in its place. An item branch root is included and update-promoted.
        /// If item numbering is not completed, the new iterations are deleted (roots excepted) and
        /// the method returns with no event. Unassignable components found in the branch are not
        /// changed; they are returned through unassignableItemUIObjs.
        /// </summary>
        public void TurnBOMBranchOn(ItemUIObject branchRootUIObj, out List<ItemUIObject> unassignableItemUIObjs)
        {
            unassignableItemUIObjs = new List<ItemUIObject>();

            // A top-level root has no parent to reserve. Any other branch root is remapped to its
            // instance in the rebuilt tree.
            if (branchRootUIObj.Parent != null)
            {
                ReserveParentUIObj(ref branchRootUIObj, false);
            }

            // Records a component row against its new item revision; the SETITEMREV event at the
            // end hands this map to the view.
            Dictionary<ItemUIObject, ItemRevisionExplorerObject> bomComponentsConvertedToItemRevs = new Dictionary<ItemUIObject, ItemRevisionExplorerObject>();

            //If this is a substitute BOM Component, the sub gets promoted and then the the IsIncluded property is set.
            ItemRevisionExplorerObject expObj;
            // The component path promotes the BOMComponent and numbers the new items relative to
            // the first root.
            if (branchRootUIObj.IsBOMComponent)
            {
                // Promotes with the flag set to true. SetIncluded passes false for the same call.
                ItemDataMgr.PromoteBOMComponentsResults bomComponentsResults = m_itemDataMgr.PromoteBOMComponents(new BOMComponent[] { branchRootUIObj.BOMComponent.BOMComponent }, true);
                List<ItemRevision> derivedItems;
                Dictionary<ItemRevision, ItemRevision> parentDict;
                List<ItemRevision> newItemRevsContainingOldPlaceholders;
                // A false result means the numbering was not finished, and the promoted iterations
                // are discarded.
                if (!UpdatePromoteUtil.AssignItemNumbers(ItemDataMgr, bomComponentsResults.ItemsAndFiles, new List<ItemRevision>() { m_rootUIObjectList[0].ItemRevision.ItemRevision }, out derivedItems, out parentDict, out newItemRevsContainingOldPlaceholders))
                {
                    DeleteIterationsExceptRoots(bomComponentsResults.ItemsAndFiles.GetItemRevisions().ToList());
                    return;
                }

                // The promoted revision for this exact component, used to swap the component row's
                // associations to the new item.
                ItemRevision itemRev = bomComponentsResults.BomComponentsToItemRevisions[branchRootUIObj.BOMComponent.BOMComponent];
                BOMHelper.UpdateBOMAssociationsWithNewItem(m_itemDataMgr, branchRootUIObj, itemRev);

                expObj = new ItemRevisionExplorerObject(itemRev);
                bomComponentsConvertedToItemRevs.Add(branchRootUIObj, expObj);
            }
            else
            {
                //If it is not a substitute, it has to be an Item. No need to send check for the placeholder condition since the itemRev has not been promoted.
                ItemRevision itemRev = branchRootUIObj.ItemRevision.ItemRevision;
                // The branch root itself is included first, so the update-promote below sees it in
                // the BOM.
                if (!branchRootUIObj.GetIsIncludedInBOM(m_itemDataMgr))
                {
                    BOMHelper.BOMSetIncluded(m_itemDataMgr, new ItemUIObject[] { branchRootUIObj }, true);
                }

                // because we were able to get the item link above, We know that item revision has been promoted so we 
                //must promote again to get the correct place holder info
                ItemsAndFiles promoteResults = m_itemDataMgr.UpdatePromoteComponents(new ItemRevision[] { itemRev }, true);
                // Same numbering step as the component path, applied to the update-promote result.
                List<ItemRevision> derivedItems;
                Dictionary<ItemRevision, ItemRevision> parentDict;
                List<ItemRevision> newItemRevsContainingOldPlaceholders;
                // A false result discards every promoted iteration except the roots, and leaves
                // the view unchanged.
                if (!UpdatePromoteUtil.AssignItemNumbers(ItemDataMgr, promoteResults, new List<ItemRevision>() { m_rootUIObjectList[0].ItemRevision.ItemRevision }, out derivedItems, out parentDict, out newItemRevsContainingOldPlaceholders))
                {
                    DeleteIterationsExceptRoots(promoteResults.GetItemRevisions().ToList());
                    return;
                }

                //make sure we use the right item revision based on old master id
                ItemRevision derivedItem = (ItemRevision)promoteResults.GetItemRevisions().FirstOrDefault(item => (item.MasterId == itemRev.MasterId));
                // The promote result can hold a new iteration of the same master. It is picked by
                // MasterId when present.
                if (derivedItem != null)
                {
                    itemRev = derivedItem;
                }
            }
            //Not all Occurrence IterationIds are populated so generate the tree to make sure the
            //UI Objects are populated with IterationId for the hierarchical view.
            var oldTreeTable = m_TreeTable;
            // The old table is kept in oldTreeTable for the comparisons below. The rebuild is
            // silent because the events at the end refresh the view.
            this.GenerateTree(false);

            // Depth-first traversal of the branch with an explicit stack. Children are pushed in
            // order, so the last child is visited first.
            Stack<ItemUIObject> bomTraversal = new Stack<ItemUIObject>();
            List<ItemUIObject> itemsToBeDirty = new List<ItemUIObject>();

            // The branch root is matched in the new table by occurrence path, and then by
            // ItemBOMLinkId among the objects sharing that path.
            string branchRootKey = branchRootUIObj.GenerateOccurrencePathKey();

            // If the path is gone from the new tree, the traversal stays empty, and the events
            // below fire with no included rows.
            if (m_TreeTable.ContainsKey(branchRootKey))
            {
                //From tree table extract the UIObj belonging on the requested path
                var treeTable = m_TreeTable[branchRootKey].Cast<ItemUIObject>();
                // If no object at the path has the same ItemBOMLinkId, the stale branchRootUIObj
                // is pushed, and the traversal walks its old children.
                foreach (ItemUIObject itemObj in treeTable)
                {
                    if (itemObj.ItemBOMLinkId == branchRootUIObj.ItemBOMLinkId)
                    {
                        branchRootUIObj = itemObj;
                        break;
                    }
                }
                bomTraversal.Push(branchRootUIObj);
            }
            // Each visited row is handled once. All children are pushed, whatever happened to
            // their parent, so rows below an unassignable component are still visited.
            while (bomTraversal.Any())
            {
                ItemUIObject currItem = bomTraversal.Pop();
                // Unassignable components are reported back and never turned on.
                if (currItem.BOMComponent != null && currItem.BOMComponent.BOMComponent.IsUnassignable)
                {
                    unassignableItemUIObjs.Add(currItem);
                }
                else if (!currItem.GetIsIncludedInBOM(m_itemDataMgr))
                {
                    // CAD rows that are excluded are always turned on. A non-CAD row is turned on
                    // only if it was present at the same occurrence path before the rebuild, and
                    // its parent's children with the same master are no more numerous than before.
                    if (!currItem.IsCad)
                    {
                        // Looks up the row at the same occurrence path in the tree as it was
                        // before the rebuild.
                        ItemUIObject oldItemUIObj = TreeTableExtensionMethods.GetExplorerObjectByKey(oldTreeTable, currItem.GenerateOccurrencePathKey());

                        if (oldItemUIObj != null)
                        {
                            IEnumerable<ItemUIObject> childrenOfParent = new List<ItemUIObject>();
                            if (oldItemUIObj.Parent != null)
                            {
                                childrenOfParent = oldItemUIObj.Parent.GetChildrenForMasterID(oldItemUIObj.ItemRevision.ItemRevision.MasterId);
                            }

                            IEnumerable<ItemUIObject> includedChildren = new List<ItemUIObject>();
                            if (currItem.Parent != null)
                            {
                                includedChildren = currItem.Parent.GetChildrenForMasterID(currItem.ItemRevision.ItemRevision.MasterId);
                            }

                            // Example: the old parent had 1 child with this master and the new one
                            // has 1, so the row is turned on. If promotion produced a second one
                            // (2 > 1), the row is left as is.
                            if (includedChildren.Count() <= childrenOfParent.Count())
                            {
                                itemsToBeDirty.Add(currItem);
                            }
                        }
                    }
                    else
                    {
                        itemsToBeDirty.Add(currItem);
                    }
                }
                // Children go on the stack whether or not the current row was changed, so the
                // whole branch is scanned.
                foreach (ItemUIObject child in currItem.GetChildren())
                {
                    bomTraversal.Push(child);
                }
            }

            // One bulk include call for all collected rows, followed by CHANGEINCLUDED, then
            // SETITEMREV with the component-to-item map for the view.
            BOMHelper.BOMSetIncluded(m_itemDataMgr, itemsToBeDirty, true);
            DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.CHANGEINCLUDED, itemsToBeDirty));
            DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV, null, null, bomComponentsConvertedToItemRevs));
        }

        /// <summary>
        /// Turns a selection container into ItemUIObject rows. A null container gives null. An
        /// OverrideSelection takes precedence over the normal selections. removeRoots drops root
        /// rows. Every element is cast, so a non-ItemUIObject selection throws
        /// InvalidCastException.
        /// </summary>
        public static List<ItemUIObject> GetItemUIObjectsFromSelectionSet(ExplorerSelectionContainer selectionSet, bool removeRoots)
        {
            if (selectionSet == null)
            {
                return null;
            }

            List<ItemUIObject> itemUIObjs;
            // OverrideSelection replaces the regular selection completely, and the result then has
            // exactly one row before root removal.
            if (selectionSet.OverrideSelection != null)
            {
                itemUIObjs = new List<ItemUIObject>(new ItemUIObject[1] { (ItemUIObject)selectionSet.OverrideSelection });
            }
            else
            {
                itemUIObjs = new List<ItemUIObject>(selectionSet.Selections.Cast<ItemUIObject>());
            }

            if (removeRoots)
            {
                itemUIObjs.RemoveAll(itemUIObj => (itemUIObj.IsRootObject));
            }
            return itemUIObjs;
        }

        /// <summary>
        /// Root rows are removed from the selection first, so the include flag is never set on the
        /// root itself.
        /// </summary>
        public void SetIncluded(ExplorerSelectionContainer selectionSet, bool included)
        {
            List<ItemUIObject> itemUIObjs = GetItemUIObjectsFromSelectionSet(selectionSet, true);
            SetIncluded(itemUIObjs, included);
        }

        /// <summary>
        /// Sets or clears IsIncluded on the selected rows. When including, unassignable components
        /// are filtered out after a confirmation dialog. The other components are promoted to item
        /// revisions and linked in their place, and the tree is regenerated. When excluding, new
        /// unsaved item rows with no other included occurrence have their iterations deleted.
        /// Failures are gathered per row and thrown after the CHANGEINCLUDED event. The finally
        /// block regenerates the tree or refreshes the view.
        /// </summary>
        public void SetIncluded(List<ItemUIObject> selectedItemUIObjs, bool included)
        {
            if (selectedItemUIObjs == null)
            {
                return;
            }

            if (!selectedItemUIObjs.Any())
            {
                return;
            }

            List<ItemUIObject> itemUIObjs = new List<ItemUIObject>();
            // Only inclusion needs filtering. Any row may be excluded, so the else branch uses the
            // selection unchanged.
            if (included)
            {
                ArrayList exceptionArray = new ArrayList();
                foreach (ItemUIObject itemUIObj in selectedItemUIObjs)
                {
                    // Null entries are dropped. Item rows pass straight through, and component
                    // rows pass only when assignable.
                    if (itemUIObj != null && itemUIObj.BOMComponent != null)
                    {
                        if (itemUIObj.BOMComponent.BOMComponent.IsUnassignable)
                        {
                            //Exception for the unassignable item
                            exceptionArray.Add(new RestrictionsDialog.RestrictionReasonPair(String.Format(Resource.unassignableComponentEntityDisplay, itemUIObj.Name, itemUIObj.Parent.Name), Resource.unassignableComponentReason));
                        }
                        else
                        {
                            itemUIObjs.Add(itemUIObj);
                        }
                    }
                    else if(itemUIObj != null)
                    {
                        itemUIObjs.Add(itemUIObj);
                    }
                }

                // This new dialog should appear even if all selected items are to be affected by this command.  This is because trying to set this flag on a new
                // un-promoted placeholder CAD will fail, even if the selection does not include an assignable non-CAD item.
                if (exceptionArray.Count > 0)
                {
                    // When every selected row is unassignable, the question argument is null. Any
                    // result other than Yes then aborts, so nothing is changed.
                    RestrictionsDialog dlg = RestrictionUtil.BuildRestrictionsFormExt(exceptionArray,
                                                 Resource.unassignableTurnRowsOnTitle,
                                                 Resource.unassignableTurnRowsOnInfoTextSingle,
                                                 String.Format(Resource.unassignableTurnRowsOnInfoTextPlural, exceptionArray.Count),
                                                 (exceptionArray.Count != selectedItemUIObjs.Count) ? Resource.unassignableTurnRowsOnQuestion : null,
                                                 Resource.unassignableTurnRowsOnListLabel,
                                                 String.Format(Resource.unassignableTurnRowsOnExtInfoTextPlural, exceptionArray.Count, selectedItemUIObjs.Count),
                                                 Resource.unassignableTurnRowsOnQuestion,
                                                 selectedItemUIObjs.Count,
                                                 exceptionArray.Count);

                    // Anything other than Yes, including closing the dialog, returns before any
                    // reservation.
                    DialogResult dResult = dlg.ShowDialog();
                    if (dResult != DialogResult.Yes)
                    {
                        return; //User opts to not reset the IsIncluded flags.
                    }
                }
            }
            else
            {
                // Excluding uses the caller's list object, which ReserveParentUIObjs then replaces
                // through its ref parameter.
                itemUIObjs = selectedItemUIObjs;
            }


            // Reached when all included rows were unassignable and the user confirmed. Nothing is
            // left to change.
            if (itemUIObjs.Count == 0)
            {
                return;
            }

            // These two flags drive the finally block: a deleted iteration regenerates the tree,
            // and a reservation alone only refreshes the view.
            bool bReservedOccured = false;
            bool rootCompletelyRemoved = false;

            try
            {
                //Potentially, each bom component needs to be converted into an item via UpdatePromote. However frequently
                //the Selected BOMComponents hail from the same Item(parent). So turn this bom component UI set into unique
                //Item UI set via reservation.
                Dictionary<ItemUIObject, ItemRevisionExplorerObject> bomComponentsConvertedToItemRevs = new Dictionary<ItemUIObject, ItemRevisionExplorerObject>();


                HashSet<ItemUIObject> reservedItems = null;

                ItemUIObjectToMultiSelectionOperationFailuresException multiSelectionException = null;

                // A partial reservation failure does not stop the method. reservedItems still
                // holds the rows that can be edited.
                try
                {
                    bReservedOccured = ReserveParentUIObjs(ref itemUIObjs, out reservedItems, false, true);
                }
                catch (ItemUIObjectToMultiSelectionOperationFailuresException ex)
                {
                    multiSelectionException = ex;
                }

                // Captured before promotion, so the CHANGEINCLUDED event also names the component
                // rows that get converted.
                List<ItemUIObject> changedUIObjects = new List<ItemUIObject>();
                changedUIObjects.AddRange(reservedItems);

                ItemUIObject rootItemUIObject = m_rootUIObjectList[0];


                // Separate out the BOM components.  UpdatePromote will be called on the remaining BOM Components
                List<ItemUIObject> bomComponents = new List<ItemUIObject>(reservedItems.Where(itemUIObj => itemUIObj.IsBOMComponent));
                // Only inclusion of component rows needs promotion. Excluding leaves components as
                // they are.
                if (included && bomComponents.Any())
                {
                    bool bomComponentPromotionSucceeded = true;
                    ItemDataMgr.PromoteBOMComponentsResults bomComponentsResults = null;
                    try
                    {
                        // All components are promoted in one call. If it throws, the same
                        // exception is recorded for each of them.
                        bomComponentsResults = m_itemDataMgr.PromoteBOMComponents(bomComponents.Select(uiObj => uiObj.BOMComponent.BOMComponent), false);
                    }
                    catch (Exception ex)
                    {
                        if (multiSelectionException == null)
                        {
                            multiSelectionException = new ItemUIObjectToMultiSelectionOperationFailuresException(new Dictionary<ItemUIObject, Exception>());
                        }
                        foreach (ItemUIObject itemObj in bomComponents)
                        {
                            multiSelectionException.ExceptionsDictionary.Add(itemObj, ex);
                        }
                        bomComponentPromotionSucceeded = false;
                    }

                    // A failed promotion skips numbering and linking, but the tree regeneration
                    // below still runs.
                    if (bomComponentPromotionSucceeded && bomComponentsResults != null)
                    {

                        // we need to assign item numbers if updatepromote returned place holders.
                        List<ItemRevision> derivedItems;
                        Dictionary<ItemRevision, ItemRevision> parentDict;
                        List<ItemRevision> newItemRevsContainingOldPlaceholders;
                        // A false result deletes the promoted iterations and returns from inside
                        // try. The finally block still refreshes, and no CHANGEINCLUDED event
                        // fires.
                        if (!UpdatePromoteUtil.AssignItemNumbers(ItemDataMgr, bomComponentsResults.ItemsAndFiles, new List<ItemRevision>() { rootItemUIObject.ItemRevision.ItemRevision }, out derivedItems, out parentDict, out newItemRevsContainingOldPlaceholders))
                        {
                            m_itemDataMgr.DeleteItemIterations(bomComponentsResults.ItemsAndFiles.GetItemRevisions().ToList());
                            return;
                        }

                        // Non-empty when numbering replaced placeholder revisions. Components
                        // mapped to those revisions must not be linked.
                        bool firedPersistedDeleteEvent = newItemRevsContainingOldPlaceholders != null && newItemRevsContainingOldPlaceholders.Any();

                        if (firedPersistedDeleteEvent)
                        {
                            //Go lookup the UIObject that contained these updated revisions.
                            Dictionary<ItemRevision, List<BOMComponent>> reassignedItemRevisionMap = new Dictionary<ItemRevision, List<BOMComponent>>();
                            // Inverts the promotion map so each new item revision lists every
                            // component that became it. Several components can map to one
                            // revision.
                            foreach (var kvp in bomComponentsResults.BomComponentsToItemRevisions)
                            {
                                List<BOMComponent> bomComponentList;
                                if (reassignedItemRevisionMap.TryGetValue(kvp.Value, out bomComponentList))
                                {
                                    bomComponentList.Add(kvp.Key);
                                }
                                else
                                {
                                    reassignedItemRevisionMap.Add(kvp.Value, new List<BOMComponent> { kvp.Key });
                                }
                            }

                            if (firedPersistedDeleteEvent)
                            {
                                foreach (ItemRevision itemRevision in newItemRevsContainingOldPlaceholders)
                                {
                                    List<BOMComponent> bomComponentsMappedToRemovedItemRev;
                                    // Drops every component row whose component became a replaced
                                    // placeholder revision; those rows get no association update.
                                    if (reassignedItemRevisionMap.TryGetValue(itemRevision, out bomComponentsMappedToRemovedItemRev))
                                    {
                                        bomComponents.RemoveAll(itemUIObj => bomComponentsMappedToRemovedItemRev.Contains(itemUIObj.BOMComponent.BOMComponent));
                                    }
                                }
                            }
                        }

                        // Each component is linked to its new item separately. One failure is
                        // recorded against its row, and the rest continue.
                        foreach (ItemUIObject bomComponentUIObject in bomComponents)
                        {
                            try
                            {
                                ItemRevision itemRevision = bomComponentsResults.BomComponentsToItemRevisions[bomComponentUIObject.BOMComponent.BOMComponent];
                                BOMHelper.UpdateBOMAssociationsWithNewItem(m_itemDataMgr, bomComponentUIObject, itemRevision);
                                bomComponentsConvertedToItemRevs.Add(bomComponentUIObject, new ItemRevisionExplorerObject(itemRevision));
                            }
                            catch (Exception ex)
                            {
                                if (multiSelectionException == null)
                                {
                                    multiSelectionException = new ItemUIObjectToMultiSelectionOperationFailuresException(new Dictionary<ItemUIObject, Exception>());
                                }
                                multiSelectionException.ExceptionsDictionary.Add(bomComponentUIObject, ex);
                            }
                        }
                    }

                    ItemUIObject uiObjRoot = m_rootUIObjectList[0];
                    //When manual assignment occurs, it changes/loses instances of uiObj - need to force a refresh within the view
                    try
                    {
                        // Linking replaces UI instances, so the tree is regenerated silently and
                        // SETITEMREV carries the conversion map. A failure here is added under the
                        // root row and thrown at once.
                        GenerateTree(false);
                        DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV, null, null, bomComponentsConvertedToItemRevs));
                    }
                    catch (Exception ex)
                    {
                        if (multiSelectionException == null)
                        {
                            multiSelectionException = new ItemUIObjectToMultiSelectionOperationFailuresException(new Dictionary<ItemUIObject, Exception>());
                        }
                        multiSelectionException.ExceptionsDictionary.Add(uiObjRoot, ex);
                        throw multiSelectionException;
                    }

                } //if (included && bomComponents.Count > 0)

                // Exclusion also handles new, never-saved item rows. If excluding them leaves no
                // included occurrence, their iterations are deleted.
                if (!included)
                {
                    //Possible when not including a child under a parent before any updatepromote, update, or save event has occurred
                    List<ItemUIObject> newManualItemRevs = new List<ItemUIObject>(reservedItems.Where(itemUIObj => (itemUIObj.IsItemRevision && itemUIObj.ItemRevision.ItemRevision.IsNew)));

                    // Only rows whose item revision IsNew are candidates. Existing items are just
                    // flagged as not included.
                    if (newManualItemRevs.Any())
                    {
                        //If there is unsaved manual not included row at or below this item.  Remove manual row.

                        HashSet<long> excludedItemBomLinkMasterIds = new HashSet<long>();
                        // Collects the link master ids being excluded, so their own occurrences
                        // are not counted as a remaining included use.
                        newManualItemRevs.ForEach(itemUIObj => excludedItemBomLinkMasterIds.Add(itemUIObj.ItemBOMLinkMasterId));

                        List<ItemRevision> translateItemRevisions = new List<ItemRevision>();
                        List<ItemUIObject> translateUIObjs = new List<ItemUIObject>();

                        // For each new row, searches the objects sharing its occurrence path for
                        // one that is still included and not among the excluded links. Finding one
                        // keeps the iteration.
                        foreach (ItemUIObject itemUIObj in newManualItemRevs)
                        {
                            string occurrencePath = itemUIObj.GenerateOccurrencePathKey();

                            List<IExplorerObject> entries = new List<IExplorerObject>();
                            // A path missing from the table is treated as having no other
                            // occurrences.
                            if (m_TreeTable.ContainsKey(occurrencePath))
                            {
                                entries = m_TreeTable[occurrencePath];
                            }

                            bool foundIncludedOccurrenceEntry = false;
                            foreach (IExplorerObject entry in entries)
                            {
                                if (entry is ItemUIObject)
                                {
                                    ItemUIObject occEntry = entry as ItemUIObject;

                                    //BomLink rows that are "not included" will have blank item rows, so don't bother to 
                                    //get the IsIncluded flag cached value.
                                    if (occEntry.GetIsIncludedInBOM(m_itemDataMgr))
                                    {
                                        // An included occurrence whose link is itself being
                                        // excluded does not count as remaining.
                                        if (!excludedItemBomLinkMasterIds.Contains(occEntry.ItemBOMLinkMasterId))
                                        {
                                            foundIncludedOccurrenceEntry = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            // No other included occurrence means the new row would be orphaned, so
                            // its iteration is queued for deletion.
                            if (!foundIncludedOccurrenceEntry)
                            {
                                translateItemRevisions.Add(itemUIObj.ItemRevision.ItemRevision);
                                translateUIObjs.Add(itemUIObj);
                            }
                        }

                        // The deleted rows are taken out of both working sets, so the include call
                        // and the event skip them. The finally block then regenerates the tree.
                        if (translateItemRevisions.Count > 0)
                        {
                            m_itemDataMgr.DeleteItemIterations(translateItemRevisions, true);

                            foreach (ItemUIObject itemUIObj in translateUIObjs)
                            {
                                if (reservedItems.Contains(itemUIObj))
                                {
                                    reservedItems.Remove(itemUIObj);
                                }
                                if (changedUIObjects.Contains(itemUIObj))
                                {
                                    changedUIObjects.Remove(itemUIObj);
                                }
                            }
                            rootCompletelyRemoved = true;
                        }
                    }
                }

                // The include flag is written only for item-revision rows. Component rows were
                // handled by promotion, or are left as they are when excluding.
                HashSet<ItemUIObject> itemRevisions = new HashSet<ItemUIObject>(reservedItems.Where(uiObj => uiObj.IsItemRevision));

                BOMHelper.BOMSetIncluded(m_itemDataMgr, itemRevisions, included);
                DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.CHANGEINCLUDED, changedUIObjects));

                // Thrown after the event, so rows that succeeded are already reported to the view.
                if (multiSelectionException != null)
                {
                    throw (multiSelectionException);
                }
            }
            finally
            {
                // Regeneration takes precedence because deleted iterations change the structure. A
                // reservation alone needs only the SETITEMREV refresh.
                if (rootCompletelyRemoved)
                {
                    GenerateTree();
                }
                else if (bReservedOccured)
                {
                    DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV));
                }
            }
        }

        /// <summary>
        /// Raises a full refresh of the view without changing any data.
        /// </summary>
        public void FireRefreshItemEvent()
        {
            DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV));
        }

        /// <summary>
        /// Reports an item number change. ChangeItemNumber below raises the same event.
        /// </summary>
        public void FireItemNumberChangeEvent()
        {
            DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.CHANGEITEMNUM));
        }

        /// <summary>
        /// Tells the view that BOM order changes were reset. This method does not clear any
        /// uncommitted orders itself.
        /// </summary>
        public void FireResetOrderChangeEvent()
        {
            DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.RESETBOMORDER));
        }

        /// <summary>
        /// Raises the same CHANGEITEMNUM event as FireItemNumberChangeEvent.
        /// </summary>
        public void ChangeItemNumber()
        {
            DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.CHANGEITEMNUM));
        }

        /// <summary>
        /// Reports that items are being added to a change order. The handler does the work.
        /// </summary>
        public void AddToChangeOrder()
        {
            DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.ADDTOCO));
        }

        /// <summary>
        /// Returns the item revisions among the root's direct children, taken from the child
        /// snapshot. The snapshot is refreshed first when the root is editable and no compare is
        /// active. Component entries are left out.
        /// </summary>
        public List<ItemRevision> GetChildItemRevisions()
        {
            List<ItemRevisionAndUsage> childItemRevisionsAndUsages = GetChildItemRevsAndUsages();
            List<ItemRevision> itemRevisions = new List<ItemRevision>();

            for (int i = 0; i < childItemRevisionsAndUsages.Count; i++)
            {
                ItemRevisionAndUsage childIru = childItemRevisionsAndUsages[i];
                // Entries backed by a BOMComponent have a null ItemRevision and are skipped.
                if (childIru.ItemRevision != null)
                {
                    itemRevisions.Add(childIru.ItemRevision);
                }
            }
            return itemRevisions;
        }

        /// <summary>
        /// Public entry point: rebuilds as a tree and raises SETITEMREV.
        /// </summary>
        public void BuildBase()
        {
            BuildBase(true, true);
        }

        public ItemBomObjectType DataModel
        {
            get { return m_dataModel; }
        }

        /// <summary>
        /// Replacing the data manager does not rebuild anything. Later builds and edits use the new
        /// instance.
        /// </summary>
        public ItemDataMgr ItemDataMgr
        {
            get
            {
                return m_itemDataMgr;
            }
            set
            {
                m_itemDataMgr = value;
            }
        }

        /// <summary>
        /// Changing the mode takes effect only at the next tree or flat-list generation.
        /// </summary>
        public ComponentMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        /// <summary>
        /// Setting this switches the class to building from these links from then on. GenerateTree
        /// also sets it when ADD_FROM_CO_MODE fetched links.
        /// </summary>
        public List<ItemIterationDependency> Links
        {
            get { return m_internalLinks; }
            set
            {
                m_usesInternalLinks = true;
                m_internalLinks = value;
            }
        }

        /// <summary>
        /// Searches the tree under the first root for the row of the given revision.
        /// </summary>
        public ItemUIObject GetItemUIObjectByItemRevision(ItemRevision itemRevision)
        {
            ItemUIObject uiObjRoot = m_rootUIObjectList[0];
            return ItemUIObject.GetItemUIObjectForItemRevision(uiObjRoot, itemRevision);
        }

        /// <summary>
        /// Matches the first root by Key, then only its direct children. Deeper rows are not
        /// searched, and First throws InvalidOperationException when no direct child has the key.
        /// </summary>
        public ItemUIObject GetItemUIObjectByKey(string key)
        {
            ItemUIObject obj = m_rootUIObjectList[0];
            if (obj != null && obj.Key == key)
            {
                return obj;
            }

            return obj.GetChildren().Where(child => child.Key == key).First();
        }

        /// <summary>
        /// Read by flat BOM generation and the list compare. Changing it does not rebuild.
        /// </summary>
        public bool ShowRefDes
        {
            get { return m_showRefDes; }
            set { m_showRefDes = value; }
        }


        /// <summary>
        /// The owning control. Date, BOM type and compare mode are read from it only when it is an
        /// ItemRevBomControl.
        /// </summary>
        public object Parent
        {
            get
            {
                return m_parent;
            }

            set
            {
                m_parent = value;
            }
        }

        /// <summary>
        /// Without an ItemRevBomControl parent this is the current time, which makes BOM generation
        /// show the BOM as of now.
        /// </summary>
        public DateTime CurrentlySelectedBomDate
        {
            get
            {
                if (Parent is ItemRevBomControl)
                {
                    return ((ItemRevBomControl)Parent).CurrentlySelectedBOMDate;
                }
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Defaults to ENGR without an ItemRevBomControl parent.
        /// </summary>
        public BOMLinkAndRevisions.BOMType CurrentlySelectedBomType
        {
            get
            {
                if (Parent is ItemRevBomControl)
                {
                    return (((ItemRevBomControl)Parent).CurrentlySelectedBOMType);
                }
                return BOMLinkAndRevisions.BOMType.ENGR;
            }
        }

        /// <summary>
        /// Date of the compare side of a BOM compare; current time when there is no
        /// ItemRevBomControl parent.
        /// </summary>
        public DateTime CurrentlySelectedCompareDate
        {
            get
            {
                if (Parent is ItemRevBomControl)
                {
                    return ((ItemRevBomControl)Parent).CurrentlySelectedCompareDate;
                }
                return DateTime.Now;
            }
        }

        public BOMLinkAndRevisions.BOMType CurrentlySelectedCompareType
        {
            get
            {
                if (Parent is ItemRevBomControl)
                {
                    return (((ItemRevBomControl)Parent).CurrentlySelectedCompareType);
                }
                return BOMLinkAndRevisions.BOMType.ENGR;
            }
        }

        /// <summary>
        /// In the flat list, single level attaches item rows under the root and limits the list
        /// compare to one level.
        /// </summary>
        public bool ShowSingleLevel
        {
            get { return m_showSingleLevel; }
            set { m_showSingleLevel = value; }
        }

        /// <summary>
        /// Sets the roots and rebuilds as needed. It rebuilds when asked to, when a compare is
        /// active, or when the first root is an editable version in edit/new mode. With a compare
        /// active it reruns the compare and raises SETITEMREV. Otherwise, for an editable root in
        /// edit/new mode, it snapshots the root's children and then reconciles the root against
        /// that snapshot.
        /// </summary>
        public void SetRootItemRevisionList(List<ItemRevision> itemRevList, bool isTree, bool bGenerateTreeOrList = true)
        {
            List<ItemRevision> oldRootList = m_rootItemRevisionList;
            m_rootItemRevisionList = itemRevList;
            // Even with bGenerateTreeOrList false, compare mode and editable roots force a
            // rebuild. Their later steps read m_rootUIObjectList[0].
            if (bGenerateTreeOrList || m_CompareToItemRev != null || (m_mode.IsEditOrNewMode() && m_rootItemRevisionList.Count > 0 && m_rootItemRevisionList[0].IsEditableVersion))
            {
                BuildBase(isTree);
            }

            // An empty root list stops here, after the rebuild cleared the rows. No event is
            // raised unless the rebuild raised one.
            if (m_rootItemRevisionList.Count <= 0)
            {
                return;
            }

            // Compare mode returns early. The child snapshot is left alone, because the compare
            // has added rows to the tree.
            if (m_CompareToItemRev != null)
            {
                if (isTree)
                {
                    DoBOMCompareTree();
                }
                else
                {
                    DoBOMCompareList();
                }
                DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV));
                return;
            }
            else if (m_mode.IsEditOrNewMode() && m_rootItemRevisionList[0].IsEditableVersion)
            {
                // Takes the snapshot from the tree just built. The load below then adds back any
                // snapshot entries that are missing from the root.
                SaveChildItemRevisionAndUsages();
            }

            if (m_mode.IsEditOrNewMode() && m_rootItemRevisionList[0].IsEditableVersion)
            {
                LoadChildItemRevisionAndUsages();
            }
        }

        /// <summary>
        /// Enters, changes or leaves compare mode. It clears occurrences and rebuilds first. A null
        /// itemRev leaves compare mode and, for an editable root in EDIT_MODE, restores the saved
        /// children. A non-null itemRev snapshots the children if compare was not already active,
        /// then runs the tree or list compare. SETCOMPARETO is raised unless the root list is
        /// empty.
        /// </summary>
        public void SetCompareToItemRev(ItemRevision itemRev, DateTime compareDate, BOMLinkAndRevisions.BOMType compareType, List<long> propDefsList, bool isTree)
        {
            m_diffPropDefIDsList = propDefsList;

            // Cached occurrences are dropped, so the tree compare's path lookups read fresh data.
            m_itemDataMgr.ClearOccurrences();

            BuildBase(isTree);
            if (m_rootItemRevisionList.Count <= 0)
            {
                return;
            }

            // Leaving compare mode relies on the rebuild above, which discarded the compare rows.
            if (itemRev == null)
            {
                m_CompareToItemRev = null;
                if (ComponentMode.EDIT_MODE == m_mode && m_rootItemRevisionList[0].IsEditableVersion)
                {
                    LoadChildItemRevisionAndUsages();
                }
            }
            else
            {
                // The snapshot is taken only on entering compare from normal mode. Switching from
                // one compare item to another keeps the original snapshot.
                if (m_CompareToItemRev == null && ComponentMode.EDIT_MODE == m_mode && m_rootItemRevisionList[0].IsEditableVersion)
                {
                    SaveChildItemRevisionAndUsages();
                }

                m_CompareToItemRev = itemRev;
                if (isTree)
                {
                    DoBOMCompareTree();
                }
                else
                {
                    DoBOMCompareList();
                }
            }
            DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETCOMPARETO));
        }

        /// <summary>
        /// Null when no compare is active.
        /// </summary>
        public ItemRevision GetCompareToItemRev()
        {
            return m_CompareToItemRev;
        }

        /// <summary>
        /// Returns the live table object. BuildBase clears it, and GenerateTree replaces
        /// m_TreeTable, so a caller holding the tree table sees it emptied by the next build.
        /// </summary>
        public Dictionary<string, List<IExplorerObject>> GetGridDataSource(bool isTree)
        {
            if (isTree)
            {
                return m_TreeTable;
            }
            else
            {
                return m_FlatListTable;
            }
        }

        /// <summary>
        /// For trees, builds a separate full table into a local variable with loadAll set. The tree
        /// fields stay as they are, and any links generated here are discarded.
        /// </summary>
        public Dictionary<string, List<IExplorerObject>> GetGridAllLevelsDataSource(bool isTree)
        {
            if (isTree)
            {
                Dictionary<string, List<IExplorerObject>> allLevels = null;

                List<ItemUIObject> rootUIObjectList;
                List<ItemIterationDependency> generatedInternalLinks;

                StaticGenerateTree(m_itemDataMgr, m_mode, m_rootItemRevisionList, out rootUIObjectList, out allLevels, m_usesInternalLinks, m_internalLinks, out generatedInternalLinks, CurrentlySelectedBomDate, CurrentlySelectedBomType, true);

                return allLevels;
            }
            else
            {
                return m_FlatListTable;
            }
        }

        /// <summary>
        /// Counts rows in the chosen table: allItemsCount is the number of keys, including the root
        /// key and component keys. New and updating counts look only at the first object under each
        /// key, and only if it is an item-revision row. Example: keys for root, one new item and
        /// one component give 3, 1 and 0.
        /// </summary>
        public void GetItemCounts(bool isTree, out int newItemsCount, out int updatedItemsCount, out int allItemsCount)
        {
            newItemsCount = 0;
            updatedItemsCount = 0;
            allItemsCount = 0;

            // In the tree table, duplicate occurrences at one path share a key, so allItemsCount
            // counts paths, not objects.
            Dictionary<string, List<IExplorerObject>> flatListOrTable = (isTree) ? m_TreeTable : m_FlatListTable;

            if (flatListOrTable == null)
            {
                return;
            }

            allItemsCount = flatListOrTable.Count;
            foreach (KeyValuePair<string, List<IExplorerObject>> kvp in flatListOrTable)
            {
                ItemUIObject obj = null;
                if (kvp.Value.Count >= 1)
                {
                    obj = kvp.Value[0] as ItemUIObject;
                }
                // Component rows and keys with an empty list add to allItemsCount but to neither
                // status count.
                if (obj == null || obj.BOMComponent == null)
                {
                    if (obj != null && obj.ItemRevision.ItemRevision.Status == ItemRevision.RevisionStatus.RS_NEW)
                    {
                        newItemsCount++;
                    }
                    if (obj != null && obj.ItemRevision.ItemRevision.Status == ItemRevision.RevisionStatus.RS_UPDATING)
                    {
                        updatedItemsCount++;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the live root list, which the next BuildBase clears.
        /// </summary>
        public List<ItemUIObject> GetTreeData()
        {
            return m_rootUIObjectList;
        }

        /// <summary>
        /// Refreshes the snapshot only when the first root is editable and no compare is active,
        /// because during compare the tree also holds rows from the other item. Otherwise it
        /// returns the last snapshot, which stays null if none was ever taken.
        /// </summary>
        public List<ItemRevisionAndUsage> GetChildItemRevsAndUsages()
        {
            // Indexing [0] is guarded by the count check, so an empty root list returns the
            // current field unchanged.
            if (m_rootItemRevisionList.Count > 0 && m_rootItemRevisionList[0].IsEditableVersion && m_CompareToItemRev == null)
            {
                SaveChildItemRevisionAndUsages();
            }
            return m_childItemRevsAndUsages;
        }

        /// <summary>
        /// Filled by list compares only. Each list compare replaces the list, so a reference taken
        /// earlier holds the previous compare's keys.
        /// </summary>
        public List<string> DiffItemNumList
        {
            get { return m_diffItemNumList; }
        }

        /// <summary>
        /// Replaced on each list compare. A value assigned from outside is kept only until then.
        /// </summary>
        public List<ItemUIObject> DiffRowList
        {
            get { return m_diffRowList; }
            set { m_diffRowList = value; }
        }

        /// <summary>
        /// Clears the rows and both tables, then builds one view. The flat list always raises
        /// SETITEMREV; the tree raises it only when fireDataChangedListener is true.
        /// </summary>
        private void BuildBase(bool isTree, bool fireDataChangedListener = false)
        {
            // Clearing empties the existing list objects, so any caller still holding them,
            // through GetTreeData or GetGridDataSource, sees them empty.
            m_rootUIObjectList.Clear();
            m_FlatListTable.Clear();
            m_TreeTable.Clear();

            if (isTree)
            {
                GenerateTree(fireDataChangedListener);
            }
            else
            {
                GenerateFlatlist();
            }
        }
        /// <summary>
        /// Builds into the current m_TreeTable with the current mode.
        /// </summary>
        private void RecursivelyBuildTreeHierarchy(ItemUIObject parent, List<ItemRevisionAndUsage> children, long rootIID)
        {
            RecursivelyBuildTreeHierarchy(parent, children, rootIID, m_TreeTable, m_mode);
        }

        /// <summary>
        /// Attaches UI rows for children under parent and recurses, registering each new row in
        /// treeTable. When the parent already has as many children as the list, nothing is created:
        /// existing children are matched by Key and only their subtrees are filled. Entries with
        /// neither an item revision nor a component are skipped.
        /// </summary>
        private static void RecursivelyBuildTreeHierarchy(ItemUIObject parent, List<ItemRevisionAndUsage> children, long rootIID, Dictionary<string, List<IExplorerObject>> treeTable, ComponentMode mode)
        {
            List<ItemUIObject> parentChildren = parent.GetChildren();
            // A null child list compares as unequal to the count, so a parent with no child list
            // falls through to creating rows.
            if ((parentChildren?.Count == children.Count))
            {
                // ToDictionary throws ArgumentException if two children share a Key.
                var childMap = children.ToDictionary(x => x.Key, x => x.Children);

                foreach (ItemUIObject child in parentChildren)
                {
                    if (childMap.ContainsKey(child.Key))
                    {
                        RecursivelyBuildTreeHierarchy(child, childMap[child.Key], rootIID, treeTable, mode);
                    }
                }
                return;
            }

            // Rows created here are appended after any existing children; counts that differ do
            // not remove anything.
            foreach (ItemRevisionAndUsage x in children)
            {
                ItemUIObject itemObj = null;
                if (x.ItemRevision != null)
                {
                    itemObj = new ItemUIObject(new ItemRevisionExplorerObject(x.ItemRevision), parent, x.BomRow, rootIID, mode);
                }
                else if (x.BOMComponent != null)
                {
                    itemObj = new ItemUIObject(new BOMComponentExplorerObject(x.BOMComponent), parent, x.BomRow, rootIID, mode);
                }

                // Each row is registered and then descended into, so the table holds every row at
                // every depth.
                if (itemObj != null)
                {
                    parent.AppendChild(itemObj);
                    AddToLookupTable(treeTable, itemObj);
                    RecursivelyBuildTreeHierarchy(itemObj, x.Children, rootIID, treeTable, mode);
                }
            }
        }
        /// <summary>
        /// Regenerates the tree fields from the root list with the parent control's date, type and
        /// compare mode. If ADD_FROM_CO_MODE fetched links, they are adopted through Links, so
        /// later builds use them. SETITEMREV is raised only when fireDataChangedListener is true.
        /// </summary>
        public void GenerateTree(bool fireDataChangedListener = true)
        {
            List<ItemIterationDependency> generatedInternalLinks = null;
            bool compareMode = false;
            // compareMode is passed as StaticGenerateTree's loadAll argument.
            if (Parent is ItemRevBomControl)
            {
                compareMode = ((ItemRevBomControl)Parent).CompareMode;
            }

            // The out arguments replace both fields with new objects. Rows from before the call
            // are no longer in the tree.
            StaticGenerateTree(m_itemDataMgr, m_mode, m_rootItemRevisionList, out m_rootUIObjectList, out m_TreeTable, m_usesInternalLinks, m_internalLinks, out generatedInternalLinks, CurrentlySelectedBomDate, CurrentlySelectedBomType, compareMode);

            // Non-null only after ADD_FROM_CO_MODE fetched links because none were cached.
            if (generatedInternalLinks != null)
            {
                //populatingInternalLinks indicates that an addfromco occurred and new link included within so
                //no longer use downloaded data.
                this.Links = generatedInternalLinks;
            }

            if (fireDataChangedListener)
            {
                DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV));
            }
        }

        /// <summary>
        /// Builds root rows and their trees for each root item revision into new out collections,
        /// so callers can build without touching instance state. The BOM source depends on mode:
        /// internal links when in use, otherwise GenerateTreeBOM. ADD_FROM_CO_MODE without links
        /// fetches the ENGR BOM as of now and returns the links in generatedInternalLinks.
        /// </summary>
        public static void
        StaticGenerateTree(ItemDataMgr itemDataMgr,
                           ComponentMode mode,
                           List<ItemRevision> rootItemRevisionList,
                           out List<ItemUIObject> rootUIObjectList,
                           out Dictionary<string, List<IExplorerObject>> treeTable,
                           bool usesInternalLinks,
                           List<ItemIterationDependency> internalLinks,
                           out List<ItemIterationDependency> generatedInternalLinks,
                           DateTime currentlySelectedBomDate,
                           BOMLinkAndRevisions.BOMType currentlySelectedBomType = BOMLinkAndRevisions.BOMType.ENGR,
                           bool loadAll = false)
        {
            // Argument checks come first, so a bad call throws before any out value is set.
            if (itemDataMgr == null)
            {
                throw new ArgumentNullException("itemDataMgr");
            }

            if (rootItemRevisionList == null)
            {
                throw new ArgumentNullException("rootItemRevisionList");
            }

            // Internal links are required only when usesInternalLinks is true.
            if (usesInternalLinks && internalLinks == null)
            {
                throw new ArgumentNullException("internalLinks");
            }

            generatedInternalLinks = null;
            rootUIObjectList = new List<ItemUIObject>();
            treeTable = new Dictionary<string, List<IExplorerObject>>();

            ItemRevisionAndUsage rootIru = null;



            // All roots share one treeTable. With several roots, generatedInternalLinks holds the
            // links of the last root that fetched them.
            for (int i = 0; i < rootItemRevisionList.Count; i++)
            {
                ItemRevision rootItem = rootItemRevisionList[i];

                // The sub-item promotion check is turned on only in EDIT_MODE, not in the other
                // edit/new modes.
                bool checkSubItemPromoted = false;
                if (ComponentMode.EDIT_MODE == mode)
                {
                    checkSubItemPromoted = true;
                }

                if (mode.IsEditOrNewMode())
                {
                    if (usesInternalLinks)
                    {
                        rootIru = BOMHelper.GetIRAUFromLinks(itemDataMgr, internalLinks, rootItem, -2, -1);
                    }
                    else
                    {
                        rootIru = BOMHelper.GenerateTreeBOM(itemDataMgr, rootItem, -2, -1, currentlySelectedBomDate, currentlySelectedBomType, checkSubItemPromoted, BOMLinkAndRevisions.BOMViewEditOptions.HierarchicalList);
                    }
                }
                else if (ComponentMode.ADD_FROM_CO_MODE == mode)
                {
                    // With links already cached, add-from-change-order builds from them the same
                    // way edit mode does.
                    if (usesInternalLinks)
                    {
                        rootIru = BOMHelper.GetIRAUFromLinks(itemDataMgr, internalLinks, rootItem, -2, -1);
                    }
                    else
                    {
                        // Fetches every level for ENGR as of now, whatever date or type is
                        // selected, and builds the tree from the returned dependencies.
                        BOMLinkAndRevisions linkAndRevs = itemDataMgr.GetAllBOMLinksAndRevisionsByDate(rootItem, DateTime.Now, BOMLinkAndRevisions.BOMType.ENGR, BOMLinkAndRevisions.BOMViewEditOptions.AllLevels | BOMLinkAndRevisions.BOMViewEditOptions.ShowOneLevel | BOMLinkAndRevisions.BOMViewEditOptions.HierarchicalList, false, true);
                        generatedInternalLinks = linkAndRevs.GetItemIterationDependencies();
                        rootIru = BOMHelper.GetIRAUFromLinks(itemDataMgr, generatedInternalLinks, rootItem, -2, -1);
                    }
                }
                else
                {
                    // Browse and other modes always query with the selected date and type.
                    rootIru = BOMHelper.GenerateTreeBOM(itemDataMgr, rootItem, -2, -1, currentlySelectedBomDate, currentlySelectedBomType, checkSubItemPromoted, BOMLinkAndRevisions.BOMViewEditOptions.HierarchicalList);
                }

                //update the rev props that are copied into the dup ui row.
                UpdateItemRevisionProperties(rootIru, rootItem);

                // The root's row is a clone normalized for display as a root: not CAD, usage 1,
                // order 1, not static, and ref-des iteration id 0.
                BomRow bomRow = rootIru.BomRow.Clone() as BomRow;
                bomRow.IsCad = false;
                bomRow.Usage = 1;
                bomRow.BomOrder = 1;
                bomRow.IsStatic = false;
                bomRow.RefDesIterationId = 0;

                // The root has no parent, and its own iteration id is the root iteration id for
                // the whole subtree.
                ItemUIObject rootUIObj = new ItemUIObject(new ItemRevisionExplorerObject(rootIru.ItemRevision), null, bomRow, rootIru.ItemRevision.IterationID, mode);
                rootUIObj.IsRootObject = true;
                rootUIObjectList.Add(rootUIObj);
                AddToLookupTable(treeTable, rootUIObj);

                // Children get the root's iteration id as rootIID, so every row in the tree refers
                // to the same root iteration.
                RecursivelyBuildTreeHierarchy(rootUIObj, rootIru.Children, rootUIObj.ItemRevision.ItemRevision.IterationID, treeTable, mode);

            } //for (....
        }


        /// <summary>
        /// Builds the children of an existing row with the given options and attaches them through
        /// the recursive builder into m_TreeTable. Because that builder reuses children when the
        /// counts match, an already expanded row only has its subtrees filled. Any generated links
        /// are returned through the out parameter.
        /// </summary>
        public void CreateChildrenTree(ItemDataMgr itemDataMgr, ComponentMode mode, ItemUIObject currItem, DateTime currentlySelectedBomDate, BOMLinkAndRevisions.BOMType currentlySelectedBomType, BOMLinkAndRevisions.BOMViewEditOptions options, out List<ItemIterationDependency> generatedInternalLinks)
        {
            bool checkSubItemPromoted = false;
            if (ComponentMode.EDIT_MODE == mode)
            {
                checkSubItemPromoted = true;
            }

            ItemRevision currentItemRevision = currItem.ItemRevision.ItemRevision;

            ItemRevisionAndUsage rootIru = null;

            // The sub-item promotion check follows the same EDIT_MODE rule as StaticGenerateTree.
            rootIru = BOMHelper.GenerateTreeBOM(itemDataMgr, currentItemRevision, -2, -1, currentlySelectedBomDate, currentlySelectedBomType, checkSubItemPromoted, options, out generatedInternalLinks);

            UpdateItemRevisionProperties(rootIru, currentItemRevision);
            // Uses the row's own iteration id as rootIID here, not the tree's root.
            RecursivelyBuildTreeHierarchy(currItem, rootIru.Children, currItem.ItemRevision.ItemRevision.IterationID, m_TreeTable, mode);
        }

        /// <summary>
        /// Copies category, title, description and unit from the given revision onto the revision
        /// in the generated result, so the row shows the caller's values. Each field is assigned
        /// only when it differs.
        /// </summary>
        private static void UpdateItemRevisionProperties(ItemRevisionAndUsage iru, ItemRevision rootItem)
        {
            if (iru.ItemRevision.CategoryId != rootItem.CategoryId)
            {
                iru.ItemRevision.CategoryId = rootItem.CategoryId;
            }

            if (iru.ItemRevision.Title != rootItem.Title)
            {
                iru.ItemRevision.Title = rootItem.Title;
            }

            if (iru.ItemRevision.Description != rootItem.Description)
            {
                iru.ItemRevision.Description = rootItem.Description;
            }

            if (iru.ItemRevision.Unit != rootItem.Unit)
            {
                iru.ItemRevision.Unit = rootItem.Unit;
            }

        }

        /// <summary>
        /// Rebuilds the flat list for each root from the flat BOM source, merging entries that
        /// share a relationship key. Root rows go into m_TreeTable through the instance
        /// AddToLookupTable, not into the flat table. It always raises SETITEMREV at the end.
        /// </summary>
        public void GenerateFlatlist()
        {
            m_FlatListTable.Clear();
            m_rootUIObjectList.Clear();

            Dictionary<string, ItemRevisionAndUsage> mappedIrus = null;
            // Flat keys are shared across roots, so a key seen under an earlier root collects
            // usage from later roots too.
            for (int i = 0; i < m_rootItemRevisionList.Count; i++)
            {
                ItemRevision tempItem = m_rootItemRevisionList[i];
                // Flat roots get a fresh root row, not a normalized clone like tree roots.
                BomRow bomRow = BomRow.CreateRootRow(ConnectionManager.Instance.Connection, tempItem.ServerState);
                ItemUIObject rootUIObj = new ItemUIObject(new ItemRevisionExplorerObject(tempItem), null, bomRow, tempItem.IterationID, m_mode);
                rootUIObj.IsTreeObject = false;
                m_rootUIObjectList.Add(rootUIObj);
                this.AddToLookupTable(rootUIObj);

                // ADD_FROM_CO_MODE queries the service with the last flag false. Edit and browse
                // use links when cached, otherwise the same query with true.
                if (ComponentMode.ADD_FROM_CO_MODE == m_mode)
                {
                    mappedIrus = BOMHelper.GenerateFlatBOM(m_itemDataMgr, rootUIObj.ItemRevision.ItemRevision, CurrentlySelectedBomDate, CurrentlySelectedBomType, ShowRefDes, ShowSingleLevel, false);
                }
                else //Either EditMode, or Browse tab.
                {
                    if (m_usesInternalLinks)
                    {
                        mappedIrus = BOMHelper.GenerateFlatBOM(m_itemDataMgr, m_internalLinks, rootUIObj.ItemRevision.ItemRevision);
                    }
                    else
                    {
                        mappedIrus = BOMHelper.GenerateFlatBOM(m_itemDataMgr, rootUIObj.ItemRevision.ItemRevision, CurrentlySelectedBomDate, CurrentlySelectedBomType, ShowRefDes, ShowSingleLevel, true);
                    }
                }

                // A null entry ends the loop for this root, and entries after it are not shown.
                foreach (var kvp in mappedIrus)
                {
                    ItemRevisionAndUsage iru = kvp.Value;

                    if (iru == null)
                    {
                        break;
                    }

                    string key = iru.Key;
                    // The first entry for a key creates the row. A later one adds its Usage to
                    // that row's OriginalQuantity, so entries with usage 2, 1 and 3 leave the
                    // first row's quantity plus 4.
                    if (!m_FlatListTable.ContainsKey(key))
                    {
                        ItemUIObject tempObj = null;
                        if (iru.ItemRevision != null)
                        {
                            tempObj = new ItemUIObject(new ItemRevisionExplorerObject(iru.ItemRevision), rootUIObj, iru.BomRow, tempItem.IterationID, m_mode);

                            // In single-level mode item rows also become children of the root.
                            // Component rows are never attached this way.
                            if (ShowSingleLevel == true)
                            {
                                tempObj.Parent = rootUIObj;
                                rootUIObj.AppendChild(tempObj);
                            }
                        }
                        else
                        {
                            tempObj = new ItemUIObject(new BOMComponentExplorerObject(iru.BOMComponent), rootUIObj, iru.BomRow, tempItem.IterationID, m_mode);
                        }

                        tempObj.IsTreeObject = false;

                        List<IExplorerObject> entryList = new List<IExplorerObject>();
                        entryList.Add(tempObj);
                        m_FlatListTable.Add(key, entryList);
                    }
                    else
                    {
                        // Only item and component rows are created, so the cast holds for rows
                        // from this method.
                        ItemUIObject tempObj = m_FlatListTable[key][0] as ItemUIObject;
                        tempObj.OriginalQuantity = tempObj.OriginalQuantity + iru.Usage;
                    }
                }
            }

            // Raised on every flat build, also when BuildBase was called with
            // fireDataChangedListener false.
            DataChangedListener(this, new DataChangedEventArgs(DataChangedEventArgs.DataChangedType.SETITEMREV));
        }

        /// <summary>
        /// Snapshots the first root's direct children as ItemRevisionAndUsage entries. Each clones
        /// its BomRow with the current quantity, original BOM order, included flag and position
        /// number, and IsStatic false. Only direct children are kept.
        /// LoadChildItemRevisionAndUsages rebuilds deeper levels from the service or from links.
        /// </summary>
        private void SaveChildItemRevisionAndUsages()
        {
            // The list object is created once and then reused, so callers holding the result of
            // GetChildItemRevsAndUsages see it refilled.
            if (m_childItemRevsAndUsages == null)
            {
                m_childItemRevsAndUsages = new List<ItemRevisionAndUsage>();
            }

            bool restoreBomPropValues = false;
            m_childItemRevsAndUsages.Clear();
            // An empty root list leaves an empty snapshot, not null.
            if (m_rootUIObjectList.Count <= 0)
            {
                return;
            }


            try
            {
                // Switched off while reading so the getters return effective values, and restored
                // in finally even if a row throws.
                restoreBomPropValues = m_itemDataMgr.OnlyReturnActualBomPropValues;
                m_itemDataMgr.OnlyReturnActualBomPropValues = false;

                ItemUIObject rootUIObj = m_rootUIObjectList[0];
                List<ItemUIObject> children = rootUIObj.GetChildren();
                // Children are saved in their current display order; the load uses this index to
                // reinsert missing rows.
                for (int i = 0; i < children.Count; i++)
                {
                    ItemUIObject child = children[i];
                    ItemRevisionAndUsage iru = null;
                    if (child.IsItemRevision)
                    {
                        // Only item rows carry the grouped flag.
                        BomRow bomRow = child.BomRow.Clone() as BomRow;
                        bomRow.IsGrouped = child.IsGroup;
                        bomRow.Usage = child.GetQuantity(m_itemDataMgr);
                        bomRow.BomOrder = child.OriginalBOMOrder;
                        bomRow.IsStatic = false;
                        bomRow.Included = child.GetIsIncludedInBOM(m_itemDataMgr);
                        bomRow.PositionNumber = child.GetPositionNumber(m_itemDataMgr);
                        iru = new ItemRevisionAndUsage(child.ItemRevision.ItemRevision, bomRow);
                    }
                    else if (child.IsBOMComponent)
                    {
                        BomRow bomRow = (child.BomRow.Clone() as BomRow);
                        bomRow.Usage = child.GetQuantity(m_itemDataMgr);
                        bomRow.BomOrder = child.OriginalBOMOrder;
                        bomRow.IsStatic = false;
                        bomRow.Included = child.GetIsIncludedInBOM(m_itemDataMgr);
                        bomRow.PositionNumber = child.GetPositionNumber(m_itemDataMgr);
                        iru = new ItemRevisionAndUsage(child.BOMComponent.BOMComponent, bomRow);
                    }
                    else
                    {
                        // A child that is neither item nor component stops the snapshot part way.
                        // Entries already added stay.
                        throw new Exception("ItemUIObject does not contain either ItemRevision or BomComponent");
                    }
                    m_childItemRevsAndUsages.Add(iru);
                }
            }
            finally
            {
                m_itemDataMgr.OnlyReturnActualBomPropValues = restoreBomPropValues;
            }
        }

        /// <summary>
        /// Makes the first root's direct children match the snapshot. Each entry is found among
        /// existing children, item revisions by Key and components by MasterKey, or created at its
        /// snapshot index with its subtree built. Children not in the snapshot are then removed.
        /// Example: snapshot [A, B], current [A, C]: B is inserted at 1, then C is removed, leaving
        /// [A, B].
        /// </summary>
        private void LoadChildItemRevisionAndUsages()
        {
            // A null or empty snapshot changes nothing, so a root with no saved children keeps the
            // tree as built.
            if (m_childItemRevsAndUsages == null || m_childItemRevsAndUsages.Count == 0)
            {
                return;
            }

            ItemUIObject rootUIObj = m_rootUIObjectList[0];
            List<ItemUIObject> tempChildrenList = new List<ItemUIObject>();
            List<ItemUIObject> currChildrenList = rootUIObj.GetChildren();
            // The index i is the snapshot position, used for AddChildAt when a child has to be
            // recreated.
            for (int i = 0; i < m_childItemRevsAndUsages.Count; i++)
            {
                ItemRevisionAndUsage iru = m_childItemRevsAndUsages[i];

                //Need to check for both items and bom components.
                ItemUIObject child = null;
                // Items match on Key, which includes the link. Components match on MasterKey.
                if (iru.ItemRevision != null)
                {
                    child = rootUIObj.GetChildForKey(iru.Key);
                }
                else
                {
                    child = rootUIObj.GetChildForMasterKey(iru.MasterKey);
                }

                //If an ItemRev or BomComponent is not already a child expansion node of rootUIObj, then build it,
                //insert it under the root, and then add its children to the expanded children.
                if (child == null)
                {
                    // Recreated rows use the root's iteration id and the saved BomRow, so they
                    // show the saved quantity, order and include state.
                    if (iru.ItemRevision != null)
                    {
                        child = new ItemUIObject(new ItemRevisionExplorerObject(iru.ItemRevision), rootUIObj, iru.BomRow, rootUIObj.ItemRevision.ItemRevision.IterationID, m_mode);
                    }
                    else
                    {
                        child = new ItemUIObject(new BOMComponentExplorerObject(iru.BOMComponent), rootUIObj, iru.BomRow, rootUIObj.ItemRevision.ItemRevision.IterationID, m_mode);
                    }

                    // Inserted at the snapshot index so the order matches the snapshot, then
                    // registered in the tree table.
                    rootUIObj.AddChildAt(child, i);
                    this.AddToLookupTable(child);

                    //Usually adding a bom component does not qualify for adding children beneath it.
                    //Bom Components are assumed to have no children.
                    if (iru.ItemRevision == null)
                    {
                        continue;
                    }

                    ItemRevisionAndUsage topIRU = null;
                    //If this object is not a hierarchy from the root, then there already exist links cached through the addfromco. Use that rather
                    //than going to the service again.
                    if (m_usesInternalLinks)
                    {
                        topIRU = BOMHelper.GetIRAUFromLinks(m_itemDataMgr, m_internalLinks, iru.ItemRevision, iru.ItemBOMLinkMasterId, iru.ItemBOMLinkId);
                    }
                    else
                    {
                        // Subtrees come from the service with the selected date and type, with the
                        // sub-item promotion check on.
                        BOMLinkAndRevisions.BOMViewEditOptions options = BOMLinkAndRevisions.BOMViewEditOptions.HierarchicalList;
                        topIRU = BOMHelper.GenerateTreeBOM(m_itemDataMgr, iru.ItemRevision, iru.ItemBOMLinkMasterId, iru.ItemBOMLinkId, CurrentlySelectedBomDate, CurrentlySelectedBomType, true, options);
                    }
                    // Attaches the fetched grandchildren below the recreated row.
                    this.RecursivelyBuildTreeHierarchy(child, topIRU.Children, rootUIObj.ItemRevision.ItemRevision.IterationID);
                }

                // Both found and created rows are kept, so only children missing from the snapshot
                // are removed below.
                tempChildrenList.Add(child);
            }

            // Iterates the list read before insertions. Rows created above are not in it and
            // cannot be removed by mistake.
            for (int j = 0; j < currChildrenList.Count; j++)
            {
                ItemUIObject child = currChildrenList[j];
                if (!tempChildrenList.Contains(child))
                {
                    rootUIObj.RemoveChild(child);
                }
            }
        }

        /// <summary>
        /// Registers in the current m_TreeTable. GenerateFlatlist also uses it, so flat root rows
        /// land in the tree table.
        /// </summary>
        private void AddToLookupTable(ItemUIObject itemObj)
        {
            AddToLookupTable(m_TreeTable, itemObj);
        }

        /// <summary>
        /// Groups objects by occurrence path key. A second object at the same path is appended to
        /// the existing list, not replacing it.
        /// </summary>
        private static void AddToLookupTable(Dictionary<string, List<IExplorerObject>> treeTable, ItemUIObject itemObj)
        {
            string key = itemObj.GenerateOccurrencePathKey();
            if (!treeTable.ContainsKey(key))
            {
                List<IExplorerObject> entryList = new List<IExplorerObject>();
                entryList.Add(itemObj);
                treeTable.Add(key, entryList);
            }
            else
            {
                List<IExplorerObject> entryList = treeTable[key];
                entryList.Add(itemObj);
            }
        }

        /// <summary>
        /// Marks diffs in the tree, then numbers them depth-first from the first root, starting at
        /// 0.
        /// </summary>
        private void DoBOMCompareTree()
        {
            DoBOMTreeCompare();
            ItemUIObject uiObjRoot = m_rootUIObjectList[0];
            m_diffIndex = 0;
            RecursivelyDoBOMTreeDiffIndexing(uiObjRoot);
        }

        /// <summary>
        /// New lists replace the previous ones before indexing, so the list compare starts from
        /// empty results.
        /// </summary>
        private void DoBOMCompareList()
        {
            DoBOMListCompare();
            m_diffIndex = 0;
            m_diffItemNumList = new List<string>();
            m_diffRowList = new List<ItemUIObject>();
            DoBOMListDiffIndexing();
        }

        /// <summary>
        /// Merges a tree compare into the current tree. Each diff group is matched to every UI row
        /// of the item with that master id. A REMOVED structure diff marks the matching child
        /// ADDED. An ADDED one builds the compare item's row under the parent and marks it DELETED.
        /// A data diff marks PROPCHANGED with the changed properties. Occurrence diffs under the
        /// detail key are then applied by walking their id paths from the first root.
        /// </summary>
        private void DoBOMTreeCompare()
        {
            Dictionary<BOMCompareResults.BomCompareResultsKey, List<BOMDifference>> hashTable = new Dictionary<BOMCompareResults.BomCompareResultsKey, List<BOMDifference>>();
            ItemRevision currRootItemRev = m_rootItemRevisionList[0];
            BOMLinkAndRevisions.BOMViewEditOptions options = (BOMLinkAndRevisions.BOMViewEditOptions.AllLevels | BOMLinkAndRevisions.BOMViewEditOptions.HierarchicalList);
            // Compares the first root against the compare item, each with its own date and type,
            // over all levels.
            hashTable = BOMHelper.CompareTreeBOMs(m_itemDataMgr, currRootItemRev, m_CompareToItemRev, CurrentlySelectedBomDate, CurrentlySelectedCompareDate, CurrentlySelectedBomType, CurrentlySelectedCompareType, m_diffPropDefIDsList, options);

            // Indexes every item-revision row by master id, with no duplicates, so each diff can
            // reach all occurrences of its parent item.
            Dictionary<long, List<IExplorerObject>> treeMap = new Dictionary<long, List<IExplorerObject>>();
            //Loop over all tree table UIObjs
            foreach (KeyValuePair<string, List<IExplorerObject>> kvp in m_TreeTable)
            {
                // Every entry is cast to ItemUIObject; only item-revision rows are added to
                // treeMap.
                foreach (IExplorerObject expObj in kvp.Value)
                {
                    ItemUIObject itemUIObj = expObj as ItemUIObject;
                    List<IExplorerObject> itemList = null;
                    if (itemUIObj.IsItemRevision)
                    {
                        long key = itemUIObj.ItemRevision.ItemRevision.MasterId;
                        if (!treeMap.TryGetValue(key, out itemList))
                        {
                            itemList = new List<IExplorerObject>();
                            treeMap.Add(key, itemList);
                        }
                        if (!itemList.Contains(itemUIObj))
                        {
                            itemList.Add(itemUIObj);
                        }
                    }
                }
            }

            //Loop over each Diff item 
            foreach (KeyValuePair<BOMCompareResults.BomCompareResultsKey, List<BOMDifference>> kvp in hashTable)
            {
                // IdKey is the master id of the parent whose children differ.
                BOMCompareResults.BomCompareResultsKey detailIdKey = kvp.Key;
                List<BOMDifference> currList = kvp.Value;

                //Using the diff table obtained from compare, find ItemIDs occurrences located 
                //within the browse mode tree table which was populated earlier.
                List<IExplorerObject> diffItemExpObjList = null;
                // A parent master not shown in the tree gives an empty list, and its diffs change
                // nothing.
                if (!treeMap.TryGetValue(detailIdKey.IdKey, out diffItemExpObjList))
                {
                    diffItemExpObjList = new List<IExplorerObject>();
                }

                //Find the child occurrence of the root also matching
                foreach (BOMDifference diff in currList)
                {
                    // Structure diffs describe added or removed children; any other difference is
                    // treated as a data difference.
                    Connectivity.Services.Item.BOMStructureDifference strucDiff = diff as Connectivity.Services.Item.BOMStructureDifference;
                    if (strucDiff != null)
                    {
                        BOMStructureDifference.StructureDifferenceType structDiffType = strucDiff.Type;
                        // The compare's REMOVED state is shown as the UI's ADDED state, and the
                        // whole subtree takes it.
                        if (structDiffType == BOMStructureDifference.StructureDifferenceType.REMOVED)
                        {
                            //Loop over the table items, find the child nodes and update. This includes adding the children to the child. 
                            foreach (ItemUIObject rootItemUIObj2 in diffItemExpObjList)
                            {
                                ItemUIObject itemObj = rootItemUIObj2.GetChildForKey(KeyGenerator.MakeBomRelationshipKey(diff.ItemAssocId, diff.RefDesID));
                                if (itemObj != null)
                                {
                                    itemObj.DiffState = ItemUIObject.ItemUIDiffStates.ADDED;
                                    RecursivelyUpdateChildState(itemObj);
                                }
                            }
                        }
                        else if (BOMStructureDifference.StructureDifferenceType.ADDED == structDiffType)
                        {
                            // The compare's ADDED child is not in the current tree, so it is built
                            // from the compare item's BOM at the compare date and type.
                            ItemRevision diffItem = diff.Item;
                            // One generated tree is reused for every occurrence of the parent in
                            // the loop below.
                            ItemRevisionAndUsage iru = BOMHelper.GenerateTreeBOM(m_itemDataMgr, diffItem, -2, -1, CurrentlySelectedCompareDate, CurrentlySelectedCompareType, true);

                            //Loop over each item expobj in the tree
                            //Since this is a reserved item currItem is only a single object.
                            foreach (ItemUIObject rootItemUIObj2 in diffItemExpObjList)
                            {
                                //An added item will not exist within the tree table yet - it is the one being currently traversed within the remove list.
                                //For items with assoc ids one can just lookup the ui Obj but for the items with pure placeholder, need to try and match on something else.
                                ItemUIObject itemObj = rootItemUIObj2.GetChildForMasterKey(diff.ItemAssocMasterId);

                                //Remove whatever already exists.
                                if (itemObj != null)
                                {
                                    // Removes an existing child with the same link master key, so
                                    // the compare row replaces it instead of sitting next to it.
                                    rootItemUIObj2.RemoveChild(itemObj);
                                }

                                // The row is built from the diff's link values, so it shows the
                                // compare side's quantity, units, order and position.
                                BomRow bomRowClone = iru.BomRow.Clone() as BomRow;
                                bomRowClone.Usage = strucDiff.Quantity;
                                bomRowClone.Units = strucDiff.Units;
                                bomRowClone.UnitSize = strucDiff.UnitSize;
                                bomRowClone.UnitSizeSpecified = strucDiff.UnitSizeSpecified;
                                bomRowClone.InstCnt = strucDiff.InstanceCount;
                                bomRowClone.InstCntSpecified = strucDiff.InstanceCountSpecified;
                                bomRowClone.BomOrder = strucDiff.BomOrder;
                                bomRowClone.PositionNumber = strucDiff.PositionNumber;
                                bomRowClone.IsStatic = false;
                                bomRowClone.ItemBomLinkMasterId = diff.ItemAssocMasterId;
                                bomRowClone.ItemBomLinkId = diff.ItemAssocId;
                                bomRowClone.IsCad = strucDiff.IsCad;
                                bomRowClone.IsGrouped = strucDiff.IsGroup;

                                //Create new ui obj and populate its children to complete the rebuilding process of this node within the tree table compare union.
                                ItemUIObject newItemObj = new ItemUIObject(new ItemRevisionExplorerObject(iru.ItemRevision), rootItemUIObj2, bomRowClone, currRootItemRev.IterationID, m_mode);
                                // Appended and registered, so the tree table and the diff indexing
                                // both include the new row.
                                rootItemUIObj2.AppendChild(newItemObj);
                                this.AddToLookupTable(newItemObj);
                                this.RecursivelyBuildTreeHierarchy(newItemObj, iru.Children, currRootItemRev.IterationID);

                                // Marked DELETED after its subtree is built, so
                                // RecursivelyUpdateChildState reaches every new descendant.
                                newItemObj.DiffState = ItemUIObject.ItemUIDiffStates.DELETED;
                                RecursivelyUpdateChildState(newItemObj);
                            }
                        }
                    }
                    else
                    {
                        // The child under each occurrence of the parent is marked PROPCHANGED, and
                        // its table is replaced by the converted differences.
                        Connectivity.Services.Item.BOMDataDifference bomDataDiff = diff as Connectivity.Services.Item.BOMDataDifference;
                        //Loop over the tree items, find the child nodes and update. This includes adding the children to the child. 
                        //There is one child structure diff id and one or more BOMDataDifference id.
                        //For each child structure id, find the occurrences that match in the tree table
                        foreach (ItemUIObject rootItemUIObj in diffItemExpObjList)
                        {
                            // Matched by relationship key from association id and ref-des id, the
                            // same key the REMOVED case uses.
                            ItemUIObject itemObj = rootItemUIObj.GetChildForKey(KeyGenerator.MakeBomRelationshipKey(diff.ItemAssocId, diff.RefDesID));
                            if (itemObj != null)
                            {
                                itemObj.DiffState = ItemUIObject.ItemUIDiffStates.PROPCHANGED;
                                itemObj.CompareToTable = ConvertIdsToKeys(bomDataDiff.GetDifferences());
                            }
                        }
                    }
                }
            }

            //Loop over addRows List when adding items to non-root nodes in the comparetogrid.
            List<BOMDifference> addRowsList = null;
            // Occurrence differences are stored under a key with a null id and BOMCompareDetailId.
            hashTable.TryGetValue(new BOMCompareResults.BomCompareResultsKey(null, BOMCompareResults.BOMCompareDetailId), out addRowsList);

            if (addRowsList != null)
            {
                foreach (BOMDifference diff in addRowsList)
                {
                    // Each occurrence difference is resolved to an occurrence whose path locates
                    // the row.
                    Connectivity.Services.Item.BOMOccuranceDifference occDiff = diff as Connectivity.Services.Item.BOMOccuranceDifference;
                    Connectivity.Services.Item.BOMOccurrence addOcc = m_itemDataMgr.GetOcurrence(occDiff.OccId);
                    // Unknown occurrences and occurrences without a path are skipped.
                    if (addOcc != null)
                    {
                        string occPath = addOcc.Path;
                        if (occPath != null)
                        {
                            //This splits the path by '/' but uses String version
                            string[] arrayIds = occPath.Split(new char[] { '/' });
                            // The walk starts from the first root, because treeMap holds only item
                            // rows by master id and cannot follow a path.
                            ItemUIObject uiObj = m_rootUIObjectList[0]; //Do not use treeMap, occurrences are lost.

                            //Loop over ids
                            int idCounter = 0;
                            // Each '/'-separated segment is parsed and matched by master key among
                            // the current row's children. For path "10/20" the walk goes root to
                            // child 10, then to its child 20. A missing segment ends the walk with
                            // null, and Convert.ToInt64 throws FormatException on a non-numeric
                            // segment.
                            while (uiObj != null && idCounter < arrayIds.Length)
                            {
                                long tempIdKey = Convert.ToInt64(arrayIds[idCounter++]);
                                uiObj = uiObj.GetChildForMasterKey(tempIdKey);
                            }

                            // A row already marked ADDED or DELETED keeps its state. Only rows
                            // that are normal or PROPCHANGED take the occurrence diff.
                            if (uiObj != null)
                            {
                                if (!uiObj.DiffState.Equals(ItemUIObject.ItemUIDiffStates.ADDED))
                                {
                                    if (!uiObj.DiffState.Equals(ItemUIObject.ItemUIDiffStates.DELETED))
                                    {
                                        //Going to be overriding a prop change diff if thats there to indicate that there is an addrows diff.
                                        uiObj.DiffState = ItemUIObject.ItemUIDiffStates.PROPCHANGED;
                                        //Create or add to the existing property prop table for this ui obj with the props added under the bomrow

                                        Dictionary<string, object> tempDict = uiObj.CompareToTable;
                                        if (tempDict == null)
                                        {
                                            tempDict = new Dictionary<string, object>();
                                        }

                                        object val1 = occDiff.Val1;
                                        object val2 = occDiff.Val2;

                                        // DiffType 1 replaces the second value with the
                                        // occurrence's DetailId, and DiffType 2 replaces the first
                                        // value. Other types keep both values from the diff.
                                        if (occDiff.DiffType == 1)
                                        {
                                            val2 = addOcc.DetailId;
                                        }
                                        else if (occDiff.DiffType == 2)
                                        {
                                            val1 = addOcc.DetailId;
                                        }

                                        // Stored under a fixed key in the row's compare table.
                                        // Existing entries are kept; any earlier entry with this
                                        // key is overwritten.
                                        DataDifference dataDiff = new DataDifference(-199991L, val1, val2);
                                        tempDict["ItemDetailId_BomRow"] = dataDiff;
                                        uiObj.CompareToTable = tempDict;
                                    }
                                }
                            }
                        }
                    }
                }//foreach
            }
        }

        /// <summary>
        /// Copies the parent's diff state to every descendant, depth-first.
        /// </summary>
        private void RecursivelyUpdateChildState(ItemUIObject parent)
        {
            List<ItemUIObject> children = parent.GetChildren();
            for (int i = 0; i < children.Count; i++)
            {
                ItemUIObject child = children[i];
                child.DiffState = parent.DiffState;
                RecursivelyUpdateChildState(child);
            }
        }

        /// <summary>
        /// Numbers diff rows in pre-order. NORMAL rows get no index and are descended into.
        /// PROPCHANGED rows get the next index, and their children are checked separately. ADDED or
        /// DELETED rows get the next index, which their whole subtree shares. Example: A
        /// PROPCHANGED gets 0, its child B DELETED gets 1 (and so do B's children), and A's next
        /// sibling, if ADDED, gets 2.
        /// </summary>
        private void RecursivelyDoBOMTreeDiffIndexing(ItemUIObject currObj)
        {
            if (currObj.DiffState == ItemUIObject.ItemUIDiffStates.NORMAL)
            {
                List<ItemUIObject> children = currObj.GetChildren();
                for (int i = 0; i < children.Count; i++)
                {
                    ItemUIObject child = children[i];
                    RecursivelyDoBOMTreeDiffIndexing(child);
                }
            }
            else
            {
                // Assigned before the children are visited, so a parent always has a lower index
                // than any changed descendant.
                currObj.DiffIndex = m_diffIndex;
                m_diffIndex++;

                List<ItemUIObject> children = currObj.GetChildren();
                if (currObj.DiffState == ItemUIObject.ItemUIDiffStates.PROPCHANGED)
                {
                    for (int i = 0; i < children.Count; i++)
                    {
                        ItemUIObject child = children[i];
                        RecursivelyDoBOMTreeDiffIndexing(child);
                    }
                }
                else
                {
                    // An added or deleted subtree is one diff, so navigation moves over it with a
                    // single index.
                    for (int i = 0; i < children.Count; i++)
                    {
                        ItemUIObject child = children[i];
                        RecursivelyApplyBOMTreeDiffIndex(child, currObj.DiffIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Stamps the same index on a row and all its descendants.
        /// </summary>
        private void RecursivelyApplyBOMTreeDiffIndex(ItemUIObject currObj, int index)
        {
            currObj.DiffIndex = index;

            List<ItemUIObject> children = currObj.GetChildren();
            for (int i = 0; i < children.Count; i++)
            {
                ItemUIObject child = children[i];
                RecursivelyApplyBOMTreeDiffIndex(child, index);
            }
        }

        /// <summary>
        /// Runs a flat-list compare and applies it to m_FlatListTable. Only the first difference of
        /// each group is read. A structure diff creates a missing row from the diff's values, then
        /// marks it ADDED for REMOVED and DELETED otherwise. A data diff marks an existing row
        /// PROPCHANGED and stores its converted differences.
        /// </summary>
        private void DoBOMListCompare()
        {
            BOMLinkAndRevisions.BOMViewEditOptions options = BOMLinkAndRevisions.BOMViewEditOptions.IncludeNotIncludedBomRows;

            // Single level replaces the default options instead of adding to them, so
            // IncludeNotIncludedBomRows is then not requested.
            if (ShowSingleLevel)
            {
                // Note source view BOM is showing 1 level only, so compare BOM should
                // also in compare 1 level only.
                options = BOMLinkAndRevisions.BOMViewEditOptions.ShowOneLevel;
            }
            if (ShowRefDes)
            {
                options |= BOMLinkAndRevisions.BOMViewEditOptions.ShowRefDes;
            }
            // AllLevels is always added. With ShowRefDes and single level, for example, the
            // options are ShowOneLevel, ShowRefDes and AllLevels.
            options |= BOMLinkAndRevisions.BOMViewEditOptions.AllLevels;

            ItemRevision currRootItemRev = m_rootItemRevisionList[0];
            Dictionary<BOMCompareResults.BomCompareResultsKey, List<BOMDifference>> hashTable = BOMHelper.CompareFlatBOMs(m_itemDataMgr, currRootItemRev, m_CompareToItemRev, CurrentlySelectedBomDate, CurrentlySelectedCompareDate, CurrentlySelectedBomType, CurrentlySelectedCompareType, m_diffPropDefIDsList, options);
            foreach (KeyValuePair<BOMCompareResults.BomCompareResultsKey, List<BOMDifference>> kvp in hashTable)
            {
                // Empty groups are skipped; for others only element 0 decides how the row is
                // marked.
                if (kvp.Value.Count != 0)
                {
                    Connectivity.Services.Item.BOMStructureDifference bomStructureDiff = kvp.Value[0] as Connectivity.Services.Item.BOMStructureDifference;
                    if (bomStructureDiff != null)
                    {
                        // Rows are found by relationship key from association id and ref-des id,
                        // the same key GenerateFlatlist stores.
                        string key = KeyGenerator.MakeBomRelationshipKey(bomStructureDiff.ItemAssocId, bomStructureDiff.RefDesID);
                        ItemUIObject itemUIObj = null;
                        // Rows present only on the compare side are created from the diff, without
                        // a parent, and stored under the overridden key.
                        if (!m_FlatListTable.ContainsKey(key))
                        {
                            BomRow bomRow = BomRow.CreateRootRow(ConnectionManager.Instance.Connection, bomStructureDiff.Item.ServerState);
                            bomRow.Usage = bomStructureDiff.Quantity;
                            bomRow.Units = bomStructureDiff.Units;
                            bomRow.UnitSize = bomStructureDiff.UnitSize;
                            bomRow.UnitSizeSpecified = bomStructureDiff.UnitSizeSpecified;
                            bomRow.InstCnt = bomStructureDiff.InstanceCount;
                            bomRow.InstCntSpecified = bomStructureDiff.InstanceCountSpecified;
                            bomRow.BomOrder = bomStructureDiff.BomOrder;
                            bomRow.PositionNumber = bomStructureDiff.PositionNumber;
                            bomRow.IsStatic = false;
                            bomRow.RefDesIterationId = bomStructureDiff.RefDesID;
                            bomRow.ItemBomLinkMasterId = bomStructureDiff.ItemAssocMasterId;
                            bomRow.ItemBomLinkId = bomStructureDiff.ItemAssocId;
                            bomRow.IsCad = bomStructureDiff.IsCad;
                            bomRow.IsGrouped = bomStructureDiff.IsGroup;

                            itemUIObj = new ItemUIObject(new ItemRevisionExplorerObject(bomStructureDiff.Item), null, bomRow, currRootItemRev.IterationID, m_mode);
                            itemUIObj.IsTreeObject = false;
                            itemUIObj.KeyOverride = key;
                            string k = itemUIObj.Key;

                            List<IExplorerObject> temp = new List<IExplorerObject>();
                            temp.Add(itemUIObj);
                            m_FlatListTable.Add(k, temp);
                        }
                        else
                        {
                            itemUIObj = m_FlatListTable[key][0] as ItemUIObject;
                        }

                        // The mapping matches the tree compare: REMOVED becomes ADDED, and every
                        // other structure type becomes DELETED.
                        BOMStructureDifference.StructureDifferenceType type = bomStructureDiff.Type;
                        if (type == BOMStructureDifference.StructureDifferenceType.REMOVED)
                        {
                            itemUIObj.DiffState = ItemUIObject.ItemUIDiffStates.ADDED;
                        }
                        else
                        {
                            itemUIObj.DiffState = ItemUIObject.ItemUIDiffStates.DELETED;
                        }
                    }
                    else
                    {
                        // A data diff for a key with no row in the flat list is ignored.
                        Connectivity.Services.Item.BOMDataDifference bomDataDiff = kvp.Value[0] as Connectivity.Services.Item.BOMDataDifference;
                        ItemUIObject itemUIObj = null;
                        string k = KeyGenerator.MakeBomRelationshipKey(bomDataDiff.ItemAssocId, bomDataDiff.RefDesID);
                        if ((m_FlatListTable.ContainsKey(k)) && m_FlatListTable[k].Count > 0)
                        {
                            itemUIObj = m_FlatListTable[k][0] as ItemUIObject;
                        }

                        if (itemUIObj != null)
                        {
                            itemUIObj.DiffState = ItemUIObject.ItemUIDiffStates.PROPCHANGED;
                            itemUIObj.CompareToTable = ConvertIdsToKeys(bomDataDiff.GetDifferences());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives each non-normal flat row the next diff index, in the dictionary's enumeration
        /// order. It also records the row and its key in the two diff lists at that same position.
        /// </summary>
        private void DoBOMListDiffIndexing()
        {
            foreach (KeyValuePair<string, List<IExplorerObject>> kvp in m_FlatListTable)
            {
                ItemUIObject itemObj = kvp.Value[0] as ItemUIObject;
                // Reads only the first row of each key, which is the only row the flat table
                // holds.
                if (itemObj.DiffState != ItemUIObject.ItemUIDiffStates.NORMAL)
                {
                    itemObj.DiffIndex = m_diffIndex;
                    m_diffIndex++;
                    m_diffRowList.Add(itemObj);
                    string tempKey = itemObj.Key;
                    m_diffItemNumList.Add(tempKey);
                }
            }
        }

        //Convert table of java longs to strings for .net Key comparison
        private Dictionary<string, object> ConvertIdsToKeys(Dictionary<long, DataDifference> diffTable)
        {
            Dictionary<string, object> convertedTable = new Dictionary<string, object>();
            // Ids that ItemBomObjectType cannot map to a key are dropped, so the table holds only
            // properties the grid knows.
            foreach (KeyValuePair<long, DataDifference> kvp in diffTable)
            {
                string key = ItemBomObjectType.GetKeyForID(kvp.Key);
                if (key != null)
                {
                    convertedTable.Add(key, kvp.Value);
                }
            }

            return convertedTable;
        }
    }

}
