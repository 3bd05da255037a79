/*
 * Edits and reads bills of materials for item revisions through the item web service, and keeps
 * the explorer's ItemDataMgr cache in step. Row edits to quantity, static flag, position number
 * and inclusion are only recorded as uncommitted changes on ItemDataMgr. BOMUpdateLinks later
 * gathers those changes per child row into one UPDATE request against the parent's working BOM,
 * while adding, deleting and rebinding rows go to the server at once. Most server-writing methods
 * save ItemDataMgr.OnlyReturnActualBomPropValues, clear it for the request and write the saved
 * value back in a finally block. On the read side, links and revisions are fetched, then
 * GetIRAUFromLinks or GetParentIRAUFromLinks turns the flat link list into a tree of
 * ItemRevisionAndUsage nodes, guarding against cycles by master id.
 */
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Has only static members and no fields. All state lives in the passed ItemDataMgr, the UI
    /// objects, and the shared ItemServices.Instance and ConnectionManager.Instance.Connection.
    /// </summary>
    public class BOMHelper
    {
        /// <summary>
        /// Adds given ItemRevision to the passed in ItemRevision's BOM (via creating BOM links).
        /// </summary>
        /// <param name="itemDataMgr"></param>
        /// <param name="parentUIObj"></param>
        /// <param name="newRowsAndQuantities">List of ItemRevision and Quantity pairs. ItemRevision itself is Item1, Quantity is Item2 in the pair.</param>
        /// <returns>A list of newly created ItemIterationDependencies between a parent ItemRevision and its children, or null if the request failed.</returns>
        public static List<ItemIterationDependency> BOMAddItems(ItemDataMgr itemDataMgr, ItemUIObject parentUIObj,
            List<Tuple<ItemRevision, double>> newRowsAndQuantities)
        {
            // Holds the caller's value of the flag so the finally block can write it back after
            // the request.
            var _OnlyReturnActualBomPropValues = false;
            try
            {
                // Prevent circular references to add multiple instances of the same item to the parent.
                var parentItemMasterIdChain = new HashSet<long>();
                // Walks from the target parent up through every ancestor row and collects each
                // master id. The parent itself is in the set, so adding an item to its own BOM is
                // rejected as well.
                for (var parent = parentUIObj; parent != null; parent = parent.Parent)
                {
                    parentItemMasterIdChain.Add(parent.ItemRevision.ItemRevision.MasterId);
                }
                // Any new row whose master is already in the chain aborts the whole add before
                // anything is sent. For example, with chain {A, B} and rows [C, A], the call
                // throws on A and C is not added either.
                newRowsAndQuantities.ForEach(x =>
                {
                    if (parentItemMasterIdChain.Contains(x.Item1.MasterId))
                    {
                        throw new Exception(Resource.ErrorCircularReferenceDetected);
                    }
                });
                _OnlyReturnActualBomPropValues = itemDataMgr.OnlyReturnActualBomPropValues;
                itemDataMgr.OnlyReturnActualBomPropValues = false;
                var parentIterationId = parentUIObj.ItemRevision.ItemRevision.IterationID;

                var multiItemsBOMAssoc = new List<Autodesk.Connectivity.WebServices.ItemAssocParam>();
                int order = 0;
                // New rows go after the highest BOM order among the current children. For existing
                // orders 1, 3 and 2 the maximum is 3, so two new rows get 4 and 5. With no
                // children, order stays 0 and the first new row gets 1.
                foreach (ItemUIObject child in parentUIObj.GetChildren())
                {
                    if (child.GetBomOrder(itemDataMgr) > order)
                    {
                        order = child.GetBomOrder(itemDataMgr);
                    }
                }
                foreach(var rowAndQuantity in newRowsAndQuantities)
                {
                    // Each row is sent as an ADD with static and included forced to true, the
                    // quantity from the pair, and the revision's own unit of measure. The
                    // pre-increment keeps the new orders consecutive.
                    multiItemsBOMAssoc.Add(new Autodesk.Connectivity.WebServices.ItemAssocParam()
                    {
                        CldItemID = rowAndQuantity.Item1.EntityIterationId,
                        Quant = rowAndQuantity.Item2,
                        IsStatic = true,
                        IsIncluded = true,
                        BOMOrder = ++order,
                        EditAct = Autodesk.Connectivity.WebServices.BOMEditAction.ADD,
                        UnitID = rowAndQuantity.Item1.UnitOfMeasureId
                    });
                };

                // All rows go in a single request against the parent iteration's WORKING BOM view.
                var bomLinkList = ItemServices.Instance.UpdateItemBOMAssociations(ConnectionManager.Instance.Connection,
                parentIterationId, multiItemsBOMAssoc, BOMLinkAndRevisions.BOMViewEditOptions.WORKING);

                if (bomLinkList == null)
                {
                    return null;
                }

                // Revisions returned with the links are added to ItemDataMgr's cache. Only the
                // links whose parent is this iteration are then gathered into the returned list.
                itemDataMgr.AddItemRevisionsToCache(bomLinkList.GetItemRevisions(), false);

                var itemIterationDependencyList = new List<ItemIterationDependency>();
                bomLinkList.GetAllChildLinks(parentIterationId, itemIterationDependencyList);

                return itemIterationDependencyList;
            }
            finally
            {
                itemDataMgr.OnlyReturnActualBomPropValues = _OnlyReturnActualBomPropValues;
            }
        }

        /// <summary>
        /// Adds given ItemRevision to the passed in ItemRevision's BOM (via creating BOM links).
        /// </summary>
        /// <param name="itemDataMgr"></param>
        /// <param name="parentUIObj"></param>
        /// <param name="updatedBomAssociations">List of BomAssociations representing rows to be created/updated. Takes in additional info like IsIncluded and IsStatic.</param>
        /// <returns>A list of newly created ItemIterationDependencies between a parent ItemRevision and its children, or null if the request failed.</returns>
        public static List<ItemIterationDependency> BOMAddItems(ItemDataMgr itemDataMgr, ItemUIObject parentUIObj,
           List<UpdatedBomAssociationData> updatedBomAssociations)
        {
            var _OnlyReturnActualBomPropValues = false;
            try
            {
                _OnlyReturnActualBomPropValues = itemDataMgr.OnlyReturnActualBomPropValues;
                itemDataMgr.OnlyReturnActualBomPropValues = false;
                // Unlike the pair-based overload, this one makes no circular-reference check and
                // takes no max-order step.
                var parentIterationId = parentUIObj.ItemRevision.ItemRevision.IterationID;

                var multiItemsBOMAssoc = new List<Autodesk.Connectivity.WebServices.ItemAssocParam>();
                // Static, included, BOM order and position number come straight from each entry,
                // and no unit id is sent. Entries with equal or clashing BomOrder values are
                // passed on as given.
                foreach (var bomAssociationChange in updatedBomAssociations)
                {
                    multiItemsBOMAssoc.Add(new Autodesk.Connectivity.WebServices.ItemAssocParam()
                    {
                        CldItemID = bomAssociationChange.ItemRevision.EntityIterationId,
                        Quant = bomAssociationChange.Quantity,
                        IsStatic = bomAssociationChange.IsStatic,
                        IsIncluded = bomAssociationChange.IsIncluded,
                        BOMOrder = bomAssociationChange.BomOrder,
                        PositionNum = bomAssociationChange.PositionNumber,
                        EditAct = Autodesk.Connectivity.WebServices.BOMEditAction.ADD,
                    });
                }

                var bomLinkList = ItemServices.Instance.UpdateItemBOMAssociations(ConnectionManager.Instance.Connection,
                parentIterationId, multiItemsBOMAssoc, BOMLinkAndRevisions.BOMViewEditOptions.WORKING);

                // A null link set returns null before the cache is touched. The flag is still
                // written back by the finally block.
                if (bomLinkList == null)
                {
                    return null;
                }

                itemDataMgr.AddItemRevisionsToCache(bomLinkList.GetItemRevisions(), false);

                var itemIterationDependencyList = new List<ItemIterationDependency>();
                bomLinkList.GetAllChildLinks(parentIterationId, itemIterationDependencyList);

                return itemIterationDependencyList;
            }
            finally
            {
                itemDataMgr.OnlyReturnActualBomPropValues = _OnlyReturnActualBomPropValues;
            }
        }

        public static void BOMDeleteItems(ItemDataMgr itemDataMgr, List<ItemUIObject> children)
        {
            // Null or empty input returns before the flag or the server is touched.
            if (children == null || children.Count == 0)
                return;

            var _OnlyReturnActualBomPropValues = false;

            try
            {
                _OnlyReturnActualBomPropValues = itemDataMgr.OnlyReturnActualBomPropValues;
                itemDataMgr.OnlyReturnActualBomPropValues = false;

                // The parent iteration is read from the first child only, so every child in the
                // list must hang under that same parent.
                var parentIterationId = children[0].Parent.ItemRevision.ItemRevision.IterationID;

                var multiItemsBOMAssoc = new List<Autodesk.Connectivity.WebServices.ItemAssocParam>();

                // Rows are identified by their BOM link id rather than by item, so a deletion
                // removes that exact row even when the same item appears in the BOM more than
                // once.
                foreach (var child in children)
                {
                    multiItemsBOMAssoc.Add(new Autodesk.Connectivity.WebServices.ItemAssocParam()
                    {
                        Id = child.ItemBOMLinkId,
                        EditAct = Autodesk.Connectivity.WebServices.BOMEditAction.DELETE,
                    });
                }

                var bomLinkList = ItemServices.Instance.UpdateItemBOMAssociations(ConnectionManager.Instance.Connection,
                parentIterationId, multiItemsBOMAssoc, BOMLinkAndRevisions.BOMViewEditOptions.WORKING);
                // Revisions in the returned link set are added to the cache. Nothing is returned
                // to the caller.
                itemDataMgr.AddItemRevisionsToCache(bomLinkList.GetItemRevisions(), false);
            }
            finally
            {
                itemDataMgr.OnlyReturnActualBomPropValues = _OnlyReturnActualBomPropValues;
            }
        }

        /// <summary>
        /// Assigns a list of component(s) to an item. If an item does not have a component record, a new component is created.
        /// </summary>
        /// <param name="itemDataMgr"></param>
        /// <param name="targetUIObjects">Items whose components will be modified.</param>
        /// <param name="sourceItem">The item that will provide the component.</param>
        public static void AssignComponentsToItem(ItemDataMgr itemDataMgr, List<ItemUIObject> targetUIObjects, ItemRevisionExplorerObject sourceItem)
        {
            // Despite its name, this variable is used here as a failure marker. It turns true on
            // any per-target or per-parent failure, and it gates the recovery pass and the final
            // throw.
            var _OnlyReturnActualBomPropValues = false;
            // Created on the first failure and then filled with each failing UI object and its
            // exception, so a single throw reports every failed target together.
            ItemUIObjectToMultiSelectionOperationFailuresException exception = null;
            // Holds distinct parent rows, by master id, whose assignment failed with the message
            // checked below. They are revisited in the recovery pass.
            var exceptionsList = new List<ItemUIObject>();
            // Dictionary (Parent MasterId -> Dictionary (Child Item -> New ItemIterationId))
            // Generate List<BomAssociation> for each parent ItemRevision if parent is a plain Item rev
            // Just call vault service to update association
            var itemsWithNewValueByParent = new Dictionary<long, Dictionary<ItemUIObject, long>>();
            // Each target gets its component assigned to sourceItem in a separate service call, so
            // one failure does not stop the remaining targets.
            foreach (var componentObj in targetUIObjects)
            {
                ItemRevision newRevision = null;
                try
                {
                    newRevision = ItemServices.Instance.AssignComponentToItem(ConnectionManager.Instance.Connection, sourceItem.ItemRevision, componentObj.BOMComponent.BOMComponent);
                }
                catch (Exception ex)
                {
                    _OnlyReturnActualBomPropValues = true;
                    if (exception == null)
                    {
                        exception = new ItemUIObjectToMultiSelectionOperationFailuresException(new Dictionary<ItemUIObject, Exception>());
                    }
                    exception.ExceptionsDictionary.Add(componentObj, ex);
                    // Only a failure whose message is exactly "1465" queues the parent. A parent
                    // already queued under the same master id is not added twice.
                    if (ex.Message == "1465" && !exceptionsList.Any(item => componentObj.Parent.ItemRevision.ItemRevision.MasterId == item.ItemRevision.ItemRevision.MasterId))
                    {
                        // this indicates that a component has been reassigned that has a plain
                        // file association to the item revision
                        // FYI: There can be only one FILE that is marked as "Primary" association to the ITEM. For the given ITEM, if there is a FILE with "Primary" association then there cannot be any other association to any file.
                        // So if we have a primary file and a standard file linked to an item, if we are creating a component for this item and a component already exists with a standard link; when we attempt to close the check out, we will get errors.
                        // However, its ok to have more than one STANDARD association between a FILE and an ITEM. 	
                        exceptionsList.Add(componentObj.Parent);
                    }
                }

                // A successful call yields a new revision. It is made editable in ItemDataMgr and
                // grouped under its parent's master id, so each parent's rows can be rebound in
                // one request.
                if (newRevision != null)
                {
                    itemDataMgr.AddItemToEditableItemRevs(newRevision);
                    Dictionary<ItemUIObject, long> itemsWithNewValue = null;
                    if (!itemsWithNewValueByParent.TryGetValue(componentObj.Parent.ItemRevision.ItemRevision.MasterId, out itemsWithNewValue))
                    {
                        itemsWithNewValue = new Dictionary<ItemUIObject, long>();
                        itemsWithNewValueByParent.Add(componentObj.Parent.ItemRevision.ItemRevision.MasterId, itemsWithNewValue);
                    }
                    itemsWithNewValue.Add(componentObj, newRevision.IterationID);
                }
            }

            // Sends one rebind request per parent. If a request throws, every target of that
            // parent is reported with the same exception.
            foreach (var associations in itemsWithNewValueByParent.Values)
            {
                try
                {
                    UpdateBOMAssociationsWithNewItems(itemDataMgr, associations);
                }
                catch (Exception ex)
                {
                    _OnlyReturnActualBomPropValues = true;
                    if (exception == null)
                    {
                        exception = new ItemUIObjectToMultiSelectionOperationFailuresException(new Dictionary<ItemUIObject, Exception>());
                    }
                    foreach (var association in associations.Keys)
                    {
                        exception.ExceptionsDictionary.Add(association, ex);
                    }
                }
            }
            // The recovery pass and the throw happen only if some step above failed.
            if (_OnlyReturnActualBomPropValues)
            {
                try
                {
                    // For each queued parent, its component rows are rebound to the latest item
                    // revision the server finds for each component id.
                    foreach (var parentItem in exceptionsList)
                    {
                        var children = new List<ItemUIObject>();
                        var bomComponentIds = new List<long>();
                        foreach (var childItem in parentItem.GetChildren())
                        {
                            // Only component rows are collected. children and bomComponentIds are
                            // filled in the same order because the service result is read back by
                            // position.
                            if (childItem.IsBOMComponent)
                            {
                                children.Add(childItem);
                                bomComponentIds.Add(childItem.BOMComponent.Id);
                            }
                        }
                        var latestItemRevisionIds = ItemServices.Instance.FindLatestItemRevisionIdsByBomComponentIds(ConnectionManager.Instance.Connection,
                            bomComponentIds.ToArray());
                        // Entries of -1 are left out of the revision fetch but still advance count
                        // below, which keeps the index aligned. For ids [10, -1, 12], children[0]
                        // and children[2] are rebound and children[1] is skipped.
                        var foundRevisionIds = latestItemRevisionIds.Where(revId => revId != -1);
                        var itemRevisions = ItemServices.Instance.GetItemRevisionsByItemRevisionIds(ConnectionManager.Instance.Connection, foundRevisionIds.ToArray(), false);
                        var newRevisions = new Dictionary<ItemUIObject, long>();
                        var count = 0;
                        foreach(var itemRevisionId in latestItemRevisionIds)
                        {
                            if (itemRevisionId != -1)
                            {
                                // A revision id with no matching fetched revision is also skipped.
                                // Its position still counts.
                                var found = itemRevisions.Find(itemIter => itemIter.RevisionID == itemRevisionId);
                                if (found != null)
                                {
                                    newRevisions.Add(children[count], found.IterationID);
                                }
                            }
                            count++;
                        }
                        UpdateBOMAssociationsWithNewItems(itemDataMgr, newRevisions);
                    }
                }
                catch (Exception)
                {
                }
                // Errors inside the recovery pass are discarded. The failures collected earlier
                // are thrown only after the recovery has run.
                if (exception != null)
                    throw exception;
            }
        }

        /// <summary>
        /// Single-row wrapper that builds a one-entry map from the target row to the new iteration
        /// id.
        /// </summary>
        public static void UpdateBOMAssociationsWithNewItem(ItemDataMgr itemDataMgr, ItemUIObject targetUIObj,
            ItemRevision newItemRevision)
        {
            var associations = new Dictionary<ItemUIObject, long>();
            associations.Add(targetUIObj, newItemRevision.IterationID);
            UpdateBOMAssociationsWithNewItems(itemDataMgr, associations);
        }
        /// <summary>
        /// Sends one UPDATE per entry that points the existing BOM link at the new child iteration
        /// and marks it included. The parent iteration comes from the first key, so all keys must
        /// share one parent and the map must not be empty, because First() throws on an empty map.
        /// </summary>
        public static void UpdateBOMAssociationsWithNewItems(ItemDataMgr itemDataMgr, Dictionary<ItemUIObject, long> associations)
        {
            var _OnlyReturnActualBomPropValues = false;
            try
            {
                _OnlyReturnActualBomPropValues = itemDataMgr.OnlyReturnActualBomPropValues;
                itemDataMgr.OnlyReturnActualBomPropValues = false;

                var multiItemsBOMAssoc = new List<Autodesk.Connectivity.WebServices.ItemAssocParam>();
                foreach (var targetAndITerationIdTuple in associations)
                {
                    //Just do a single update on a single association
                    ItemUIObject target = targetAndITerationIdTuple.Key;
                    var newRevision = targetAndITerationIdTuple.Value;
                    multiItemsBOMAssoc.Add(new Autodesk.Connectivity.WebServices.ItemAssocParam()
                    {
                        CldItemID = newRevision,
                        Id = target.ItemBOMLinkId,
                        IsIncluded = true,
                        EditAct = Autodesk.Connectivity.WebServices.BOMEditAction.UPDATE,
                    });
                }

                ItemServices.Instance.UpdateItemBOMAssociations(ConnectionManager.Instance.Connection,
                    associations.First().Key.Parent.ItemRevision.ItemRevision.IterationID, multiItemsBOMAssoc, BOMLinkAndRevisions.BOMViewEditOptions.WORKING);
            }
            finally
            {
                itemDataMgr.OnlyReturnActualBomPropValues = _OnlyReturnActualBomPropValues;
            }
        }

        public static void BOMUpdateQuantitiesOnItems(ItemDataMgr itemDataMgr, ItemUIObject parent,
            ItemUIObject child, double qty)
        {
            // Records the new quantity only as an uncommitted change; nothing reaches the server
            // until BOMUpdateLinks. Rows under a non-item parent, rows missing from the parent's
            // child list, and non-item rows are ignored.
            if (!parent.IsItemRevision)
            {
                return;
            }

            var children = parent.GetChildren();
            // IndexOf followed by indexing picks the instance stored in the parent's child list
            // that equals child.
            var childIdx = children.IndexOf(child);

            if (childIdx < 0)
            {
                return;
            }

            var targetUIObj = children[childIdx];

            if (!targetUIObj.IsItemRevision)
            {
                return;
            }

            // Setting the exact original value again clears the pending quantity. Any other value
            // is recorded and also marks the row static. For example, with an original of 2, qty 3
            // records quantity 3 plus static true, and a later qty 2 clears the quantity change.
            // The comparison is exact on doubles.
            if (targetUIObj.OriginalQuantity == qty)
            {
                itemDataMgr.ClearUncommittedQuantityChange(targetUIObj);
            }
            else
            {
                itemDataMgr.AddUncommittedQuantityChange(targetUIObj, qty);
                itemDataMgr.AddUncommittedStaticQuantityChange(targetUIObj, true);
            }
        }

        public static void BOMSetIsStatic(ItemDataMgr itemDataMgr, ItemUIObject parent, ItemUIObject child, bool isStatic)
        {
            if (parent.IsItemRevision == false)
            {
                return;
            }

            var children = parent.GetChildren();
            var childIdx = children.IndexOf(child);

            if (childIdx < 0)
            {
                return;
            }

            var targetUIObj = children[childIdx];

            if (targetUIObj.IsItemRevision == false)
            {
                return;
            }

            // Matching the original static flag removes the pending static change. A differing
            // value records it for BOMUpdateLinks to send.
            if (child.OriginalIsStatic == isStatic)
            {
                itemDataMgr.ClearUncommittedStaticQuantityChange(targetUIObj);
            }
            else
            {
                itemDataMgr.AddUncommittedStaticQuantityChange(targetUIObj, isStatic);
            }
        }

        public static void BOMSetPositionNumber(ItemDataMgr itemDataMgr, ItemUIObject parent, ItemUIObject child, string positionNumber)
        {
            // Uses the same guard chain as the other setters.
            if (parent.IsItemRevision == false)
            {
                return;
            }

            var children = parent.GetChildren();
            var childIdx = children.IndexOf(child);

            if (childIdx < 0)
            {
                return;
            }

            var targetUIObj = children[childIdx];

            if (targetUIObj.IsItemRevision == false)
            {
                return;
            }

            // Position numbers compare as strings with ordinal equality, so "01" and "1" count as
            // different values.
            if (child.OriginalPositionNumber == positionNumber)
            {
                itemDataMgr.ClearUncommittedPositionNumberChange(targetUIObj);
            }
            else
            {
                itemDataMgr.AddUncommittedPositionNumberChange(targetUIObj, positionNumber);
            }
        }

        public static List<ItemIterationDependency> BOMUpdateLinks(ItemDataMgr itemDataMgr, ItemUIObject updateItem)
        {
            // Null input or a non-item row returns null without any request.
            if (updateItem == null || updateItem.IsItemRevision == false) return null;
            var parent = updateItem;
            var parentIterationId = updateItem.ItemRevision.ItemRevision.IterationID;
            var bomLinkUpdates = new List<Autodesk.Connectivity.WebServices.ItemAssocParam>();

            var _OnlyReturnActualBomPropValues = false;
            try
            {
                _OnlyReturnActualBomPropValues = itemDataMgr.OnlyReturnActualBomPropValues;
                itemDataMgr.OnlyReturnActualBomPropValues = false;

                // Each child contributes one UPDATE only if at least one uncommitted change exists
                // for it. Any field without a pending change is sent as null.
                var children = parent.GetChildren();
                foreach (var child in children)
                {
                    var bomLinkId = child.ItemBOMLinkId;

                    bool updateNeeded = false;

                    bool quantityUpdated = false;
                    double quantity = -1;
                    // Each Try call sets its own Updated flag and also raises updateNeeded through
                    // the chained assignment. The initial -1 and empty defaults are overwritten by
                    // the out parameters.
                    if (itemDataMgr.TryGetUncommittedQuantityChange(child, out quantity))
                    {
                        quantityUpdated = updateNeeded = true;
                    }

                    bool staticUpdated = false;
                    bool isStatic = false;
                    if (itemDataMgr.TryGetUncommittedStaticQuantityChange(child, out isStatic))
                    {
                        staticUpdated = updateNeeded = true;
                    }

                    bool isIncludedUpdated = false;
                    bool isIncluded = false;
                    if (itemDataMgr.TryGetUncommittedIncludedChange(child, out isIncluded))
                    {
                        isIncludedUpdated = updateNeeded = true;
                    }

                    bool positionNumberUpdated = false;
                    string positionNumber = string.Empty;
                    if (itemDataMgr.TryGetUncommittedPositionNumberChange(child, out positionNumber))
                    {
                        positionNumberUpdated = updateNeeded = true;
                    }

                    bool orderUpdated = false;
                    int order = -1;
                    if (itemDataMgr.TryGetUncommittedOrderChange(child, out order))
                    {
                        orderUpdated = updateNeeded = true;
                    }

                    bool instCountUpdated = false;
                    int instCount = -1;
                    object value = null;
                    var propDefItemQty = FoundationRequestWrapper.GetPropertyDefinition("ItemQty");
                    // The pending ItemQty value may be held as an int or a double. A double is
                    // truncated toward zero, so 2.7 is sent as 2. A value of any other type leaves
                    // the instance count unsent.
                    if (itemDataMgr.TryGetUncommittedPropValueChange(child, propDefItemQty, out value))
                    {
                        if (value is int)
                        {
                            instCount = (int)value;
                            instCountUpdated = updateNeeded = true;
                        }
                        else if (value is double)
                        {
                            instCount = (int)((double)value);
                            instCountUpdated = updateNeeded = true;
                        }
                    }

                    bool unitSizeUpdated = false;
                    var unitSize = -1.0;
                    value = null;
                    var propDefUnitQty = FoundationRequestWrapper.GetPropertyDefinition("UnitQty");
                    if (itemDataMgr.TryGetUncommittedPropValueChange(child, propDefUnitQty, out value))
                    {
                        unitSize = Convert.ToDouble((string)value);
                        unitSizeUpdated = updateNeeded = true;
                    }

                    if (updateNeeded)
                    {
                        bomLinkUpdates.Add(new Autodesk.Connectivity.WebServices.ItemAssocParam()
                        {
                            Id = bomLinkId,
                            Quant = quantityUpdated ? quantity : (double?)null,
                            IsStatic = staticUpdated ? isStatic : (bool?)null,
                            IsIncluded = isIncludedUpdated ? isIncluded : (bool?)null,
                            BOMOrder = orderUpdated ? order : (int?)null,
                            PositionNum = positionNumberUpdated ? positionNumber : null,
                            EditAct = Autodesk.Connectivity.WebServices.BOMEditAction.UPDATE,
                            InstCount = instCountUpdated ? instCount : (int?)null,
                            UnitSize = unitSizeUpdated ? unitSize : (double?)null
                        });
                    }
                }
            }
            finally
            {
                // Here the flag is written back before the request is sent, so it stays cleared
                // only while the pending changes are read.
                itemDataMgr.OnlyReturnActualBomPropValues = _OnlyReturnActualBomPropValues;
            }

            List<ItemIterationDependency> returnLinks = null;
                
            // With no pending changes, no request is made and null is returned. A null service
            // result also leaves returnLinks null.
            if (bomLinkUpdates.Count > 0)
            {
                var multiItemsBOMAssoc = bomLinkUpdates;

                var bomLinkList = ItemServices.Instance.UpdateItemBOMAssociations(ConnectionManager.Instance.Connection,
                parentIterationId, multiItemsBOMAssoc, BOMLinkAndRevisions.BOMViewEditOptions.WORKING);

                if (bomLinkList != null)
                {
                    // After the returned revisions are cached, only the links whose parent is this
                    // iteration are returned.
                    itemDataMgr.AddItemRevisionsToCache(bomLinkList.GetItemRevisions(), false);

                    returnLinks = new List<ItemIterationDependency>();
                    bomLinkList.GetAllChildLinks(parentIterationId, returnLinks);
                }
            }
            return returnLinks;
        }

        /// <summary>
        /// Method is responsible to update the working version to include or exclude base line item bom items.
        /// </summary>
        /// <param name="itemDataMgr"></param>
        /// <param name="itemUIObjs"></param>
        /// <param name="included"></param>
        public static void BOMSetIncluded(ItemDataMgr itemDataMgr, IEnumerable<ItemUIObject> itemUIObjs, bool included)
        {
            foreach(var itemUIObj in itemUIObjs)
            {
                // Only rows that are item revisions and have a parent are touched.
                if (itemUIObj.IsItemRevision && itemUIObj.Parent != null)
                {
                    // Follows the same pending-change pattern as the other setters: going back to
                    // the original value clears the change, and any other value records it for
                    // BOMUpdateLinks.
                    if (itemUIObj.OriginalIsIncludedInBOM == included)
                    {
                        itemDataMgr.ClearUncommittedIncludedChange(itemUIObj);
                    }
                    else
                    {
                        itemDataMgr.AddUncommittedIncludedChange(itemUIObj, included);
                    }
                }
            }
        }

        public static Dictionary<BOMCompareResults.BomCompareResultsKey, List<BOMDifference>> CompareTreeBOMs(ItemDataMgr itemDataMgr,
            ItemRevision baseRev, ItemRevision compareRev, DateTime primaryDate, DateTime secondaryDate, BOMLinkAndRevisions.BOMType primaryType,
            BOMLinkAndRevisions.BOMType secondaryType, List<long> propDefIDs, BOMLinkAndRevisions.BOMViewEditOptions options)
        {
            // A null list means the comparison uses every item property definition that
            // PropertyManager knows.
            if (propDefIDs == null)
            {
                var propDefs = itemDataMgr.PropertyManager.GetItemPropertyDefinitions();
                propDefIDs = new List<long>(propDefs.Count);
                foreach (PropertyDefinition ipd in propDefs)
                {
                    propDefIDs.Add(ipd.Id);
                }
            }

            // The ids are copied into a new list, so the caller's list itself is not handed to the
            // service.
            var propDefIDArray = new List<long>(propDefIDs.Count);
            for (var i = 0; i < propDefIDs.Count; i++)
            {
                propDefIDArray.Add(propDefIDs[i]);
            }

            var bomCompares = ItemServices.Instance.BOMCompare(ConnectionManager.Instance.Connection,
                baseRev.IterationID, compareRev.IterationID, primaryDate, secondaryDate,
                primaryType, secondaryType, propDefIDArray, options);
            // Earlier occurrences are cleared and replaced by the ones from this comparison,
            // registered under baseRev.
            itemDataMgr.ClearOccurrences();
            itemDataMgr.AddOccurrencesForGivenRoot(baseRev, bomCompares.BOMLinkAndRevisions.GetOccurrences());
            return bomCompares.GetResultTree();
        }

        public static Dictionary<BOMCompareResults.BomCompareResultsKey, List<BOMDifference>> CompareFlatBOMs(ItemDataMgr itemDataMgr,
            ItemRevision baseRev, ItemRevision compareRev, DateTime primaryDate, DateTime secondaryDate, BOMLinkAndRevisions.BOMType primaryType,
            BOMLinkAndRevisions.BOMType secondaryType, List<long> propDefIDs, BOMLinkAndRevisions.BOMViewEditOptions options)
        {
            // Removes the first entry equal to -199993 from the caller's own list. Unlike
            // CompareTreeBOMs, this method needs a non-null propDefIDs.
            foreach(var defID in propDefIDs)
            {
                if(defID == -199993L)
                {
                    propDefIDs.Remove(defID);
                    // Leaving the loop right after Remove is required, because continuing a
                    // foreach over a List that it just changed would throw
                    // InvalidOperationException.
                    break;
                }
            }
            var bomCompares = ItemServices.Instance.BOMCompare(ConnectionManager.Instance.Connection,
                baseRev.IterationID, compareRev.IterationID, primaryDate, secondaryDate,
                primaryType, secondaryType, propDefIDs, options);
            // Occurrences are reset and rebuilt under baseRev, as in the tree comparison, but the
            // result comes back in flat form.
            itemDataMgr.ClearOccurrences();
            itemDataMgr.AddOccurrencesForGivenRoot(baseRev, bomCompares.BOMLinkAndRevisions.GetOccurrences());
            return bomCompares.GetResultFlat();
        }

        public static Dictionary<string,ItemRevisionAndUsage> GenerateFlatBOM(ItemDataMgr itemDataMgr,
            ItemRevision itemRev, DateTime dateOfInterest, Connectivity.Services.Item.BOMLinkAndRevisions.BOMType bomType, bool includeRefDes, bool showSingleLevel, bool replaceInCache)
        {
            //Get flat bom
            BOMLinkAndRevisions bomLinkAndRevisions = null;
            // SINGLE_LEVEL replaces FETCH_CHILDREN instead of being combined with it. The
            // reference designator flag is added only when includeRefDes is set.
            var viewOption = BOMLinkAndRevisions.BOMViewEditOptions.FETCH_CHILDREN;
            if (showSingleLevel)
                viewOption = BOMLinkAndRevisions.BOMViewEditOptions.SINGLE_LEVEL;
            if (includeRefDes)
                viewOption |= BOMLinkAndRevisions.BOMViewEditOptions.INCLUDE_CHILD_REF_DES;

            //Always include item qty and unit qty for total quantity calculation
            viewOption |= BOMLinkAndRevisions.BOMViewEditOptions.INCLUDE_ITEM_INST_COUNT;
            viewOption |= BOMLinkAndRevisions.BOMViewEditOptions.INCLUDE_ITEM_UNIT_SIZE;
            viewOption |= BOMLinkAndRevisions.BOMViewEditOptions.FILL_RESULT_WITH_ACTUAL_QUANT_VALUE;
            //Include virtual components to flatten too.
            viewOption |= BOMLinkAndRevisions.BOMViewEditOptions.INCLUDE_VIRTUAL_COMPONENTS;

            // The fetch uses bomType and replaceInCache exactly as passed.
            bomLinkAndRevisions = itemDataMgr.GetAllBOMLinksAndRevisionsByDate(itemRev, dateOfInterest, bomType, viewOption, replaceInCache, true);

            //Generate Flat BOM
            foreach(var rev in bomLinkAndRevisions.GetItemRevisions())
            {
                // The root is swapped for the revision with the same master in the fetched set, so
                // child links are looked up under the iteration id that the server returned.
                if(rev.MasterID == itemRev.MasterID)
                {
                    // Although the working version of the item revision is in the BOM link, it's still not in edit mode yet,
                    // so we must set the as-assigned on the revision requesting the BOM
                    rev.AddToCO = itemRev.AddToCO;
                    itemRev = rev;
                    break;
                }
            }

            var links = new List<ItemIterationDependency>();
            bomLinkAndRevisions.GetAllChildLinks(itemRev.IterationID, links);

            // The root row gets link master id -2 and link id -1, the same pair that the other
            // GenerateFlatBOM overload uses.
            var flatBom = GetIRAUFromLinks(itemDataMgr, links, itemRev, -2L, -1L);
            var flatBOMdict = new Dictionary<string, ItemRevisionAndUsage>();
            var flatBOMchildren = flatBom.Children;
            // Only the direct child nodes of the invisible root go into the dictionary, keyed by
            // each node's Key. Deeper nodes stay reachable through Children. Add throws if two
            // children share a key.
            foreach (var child in flatBOMchildren)
            {
                string key = child.Key;
                flatBOMdict.Add(key, child);
            }
            return flatBOMdict;
        }

        public static Dictionary<string, ItemRevisionAndUsage> GenerateFlatBOM(ItemDataMgr itemDataMgr,
            List<ItemIterationDependency> bomChildren, ItemRevision itemRev)
        {
            //Generate Flat BOM
            var flatBom = GetIRAUFromLinks(itemDataMgr, bomChildren, itemRev, -2L, -1L);
            var flatBOMdict = new Dictionary<string, ItemRevisionAndUsage>();
            var flatBOMchildren = flatBom.Children;
            foreach (var child in flatBOMchildren)
            {
                string key = child.Key;
                flatBOMdict.Add(key, child);
            }
            return flatBOMdict;
        }

        public static ItemRevisionAndUsage GenerateTreeBOM(ItemDataMgr itemDataMgr,
            ItemRevision itemRev, long itemBOMLinkMasterId, long itemBOMLinkId, DateTime dateOfInterest, Connectivity.Services.Item.BOMLinkAndRevisions.BOMType bomType, bool sort, BOMLinkAndRevisions.BOMViewEditOptions options)
        {
            List<Connectivity.Services.Item.ItemIterationDependency> links;
            // This public overload funnels into the private one with addToList false and discards
            // the generated links.
            return GenerateTreeBOM(itemDataMgr, itemRev, itemBOMLinkMasterId, itemBOMLinkId, dateOfInterest, bomType, sort, false, options, out links);
        }

        public static ItemRevisionAndUsage GenerateTreeBOM(ItemDataMgr itemDataMgr,
            ItemRevision itemRev, long itemBOMLinkMasterId, long itemBOMLinkId, DateTime dateOfInterest, Connectivity.Services.Item.BOMLinkAndRevisions.BOMType bomType, bool sort, BOMLinkAndRevisions.BOMViewEditOptions options, out List<ItemIterationDependency> generatedInternalLinks)
        {
            // Same as the previous overload, but it hands the fetched dependencies back to the
            // caller through the out parameter.
            return GenerateTreeBOM(itemDataMgr, itemRev, itemBOMLinkMasterId, itemBOMLinkId, dateOfInterest, bomType, sort, false, options, out generatedInternalLinks);
        }

        private static ItemRevisionAndUsage GenerateTreeBOM(ItemDataMgr itemDataMgr,
           ItemRevision itemRev, long itemBOMLinkMasterId, long itemBOMLinkId, DateTime dateOfInterest, Connectivity.Services.Item.BOMLinkAndRevisions.BOMType bomType, bool sort, bool addToList,
           BOMLinkAndRevisions.BOMViewEditOptions options, out List<ItemIterationDependency> generatedInternalLinks)
        {
            // Whatever options the caller passes, item quantity, unit size, actual quantity values
            // and virtual components are always added.
            options = options | BOMLinkAndRevisions.BOMViewEditOptions.INCLUDE_ITEM_INST_COUNT; //always fetch the item quantity
            options = options | BOMLinkAndRevisions.BOMViewEditOptions.INCLUDE_ITEM_UNIT_SIZE; //always fetch the unit quantity
            options = options | BOMLinkAndRevisions.BOMViewEditOptions.FILL_RESULT_WITH_ACTUAL_QUANT_VALUE;
            options = options | BOMLinkAndRevisions.BOMViewEditOptions.INCLUDE_VIRTUAL_COMPONENTS;
            // replaceInCache is always false on this path.
            BOMLinkAndRevisions bomLinkAndRevisions = itemDataMgr.GetAllBOMLinksAndRevisionsByDate(itemRev, dateOfInterest, bomType, options, false, true);
            // The out list receives every dependency in the fetched set, not only the root's
            // direct children.
            generatedInternalLinks = bomLinkAndRevisions.GetItemIterationDependencies();

            foreach (var rev in bomLinkAndRevisions.GetItemRevisions())
            {
                // The root is swapped for the fetched revision with the same master. Unlike
                // GenerateFlatBOM, AddToCO is not copied over.
                if (rev.MasterID == itemRev.MasterID)
                {
                    itemRev = rev;
                    break;
                }
            }

            var links = new List<ItemIterationDependency>();
            bomLinkAndRevisions.GetAllChildLinks(itemRev.IterationID, links);

            return GetIRAUFromLinks(itemDataMgr, links, itemRev, itemBOMLinkMasterId, itemBOMLinkId);
        }

        public static ItemRevisionAndUsage GenerateTreeBOM(ItemDataMgr itemDataMgr,
            ItemRevision itemRev, long itemBOMLinkMasterId, long itemBOMLinkId, DateTime dateOfInterest, Connectivity.Services.Item.BOMLinkAndRevisions.BOMType bomType, bool sort)
        {
            bool addToList = false;
            List<ItemIterationDependency> links;
            // Uses FETCH_IMMEDIATE_CHILDREN as the only base option before the four forced flags
            // are added.
            return GenerateTreeBOM(itemDataMgr, itemRev, itemBOMLinkMasterId, itemBOMLinkId, dateOfInterest, bomType, sort, addToList, Connectivity.Services.Item.BOMLinkAndRevisions.BOMViewEditOptions.FETCH_IMMEDIATE_CHILDREN, out links);
        }

        public static ItemRevisionAndUsage GenerateParentBOM(ItemDataMgr itemDataMgr,
            ItemRevision itemRev, DateTime date, Connectivity.Services.Item.BOMLinkAndRevisions.BOMType type, BOMLinkAndRevisions.BOMViewEditOptions options, bool replaceInCache, bool removeDuplicateParentItems)
        {
            // Forces a parent-only fetch on top of the caller's options.
            options |= BOMLinkAndRevisions.BOMViewEditOptions.FETCH_PARENT_ONLY;
            BOMLinkAndRevisions bomLinkAndRevisions = itemDataMgr.GetAllBOMLinksAndRevisionsByDate(itemRev, date, type, options, replaceInCache, true);

            var links = new List<ItemIterationDependency>();
            bomLinkAndRevisions.GetAllParentLinks(itemRev.IterationID, links);

            // The resulting tree is inverted: each node's Children are the items whose BOM uses
            // it, starting from itemRev.
            var parentBOM = GetParentIRAUFromLinks(itemDataMgr, links, itemRev);


            // Depth-first pass that keeps one child per EntityIterationId at each node, with the
            // last one seen winning. Children without an ItemRevision are dropped. For example,
            // children A (iteration 5), B (7) and A' (5) become A' and B.
            if (removeDuplicateParentItems)
            {
                var parentBoms = new Stack<ItemRevisionAndUsage>();
                parentBoms.Push(parentBOM);
                while (parentBoms.Count > 0)
                {
                    var parentBom = parentBoms.Pop();
                    var parents = new Dictionary<long, ItemRevisionAndUsage>();
                    foreach(var child in parentBom.Children)
                    {
                        // Every child is pushed, including duplicates that end up dropped, so
                        // their subtrees are also visited.
                        parentBoms.Push(child);
                        if (child.ItemRevision != null)
                        {
                            parents[child.ItemRevision.EntityIterationId] = child;
                        }
                    }
                    parentBom.Children = parents.Values.ToList();
                }
            }

            return parentBOM;
        }

        public static ItemRevisionAndUsage GetIRAUFromLinks(ItemDataMgr itemDataMgr,
            List<ItemIterationDependency> links, ItemRevision root, long rootItemBOMLinkMasterId, long rootItemBOMLinkId)
        {
            // Groups child nodes by their parent iteration id, so the recursion can find any
            // node's children in one lookup.
            var childrenHash = new Dictionary<long, List<ItemRevisionAndUsage>>();

            foreach (ItemIterationDependency ipd in links)
            {
                List<ItemRevisionAndUsage> childItems = null;

                var parentIterationId = ipd.ParentItemIterationID;

                if (childrenHash.ContainsKey(parentIterationId))
                {
                    childItems = childrenHash[parentIterationId];
                }
                else
                {
                    childItems = new List<ItemRevisionAndUsage>();
                }

                ItemRevisionAndUsage childRevisionAndUsage = null;

                // A link with a nonzero BOMCompId becomes a component node with no item revision.
                // Otherwise the child revision is resolved by its iteration id through
                // ItemDataMgr.
                if (ipd.Proxy.BOMCompId != 0)
                {
                    var component = new BOMComponent(ConnectionManager.Instance.Connection, ipd);
                    var bomRow = new BomRow(ConnectionManager.Instance.Connection, ipd.Proxy, ipd.BOMComponent);

                    childRevisionAndUsage = new ItemRevisionAndUsage(component, bomRow);
                }
                else
                {
                    var item = itemDataMgr.GetItemRevisionByIterationID(ipd.ChildItemIterationID);
                    var bomRow = new BomRow(ConnectionManager.Instance.Connection, ipd.Proxy, item.ServerState);

                    childRevisionAndUsage = new ItemRevisionAndUsage(item, bomRow);
                }
                childItems.Add(childRevisionAndUsage);
                childrenHash[parentIterationId] = childItems;
            }

            // Create revision and usage for the "invisible" root... It will inevitably create the entire flat, unordered BOM
            BomRow bomRowRoot = BomRow.CreateRootRow(ConnectionManager.Instance.Connection, root.ServerState);
            bomRowRoot.ItemBomLinkId = rootItemBOMLinkId;
            bomRowRoot.ItemBomLinkMasterId = rootItemBOMLinkMasterId;
            // Set to true when any link exists at all, even if none of the links hangs directly
            // under the root.
            bomRowRoot.CldHasCldren = childrenHash.Count > 0;
            var parentRevisionAndUsages = new ItemRevisionAndUsage(root, bomRowRoot);

            // Start recursing...
            var encounteredIterationIds = new Stack<long>();
            parentRevisionAndUsages = RecursivlyCreateIRAU(childrenHash, parentRevisionAndUsages, encounteredIterationIds);
            return parentRevisionAndUsages;
        }

        private static ItemRevisionAndUsage RecursivlyCreateIRAU(Dictionary<long, List<ItemRevisionAndUsage>> childrenHash, ItemRevisionAndUsage currentIRAU, Stack<long> masterIdStack)
        {
            // Leaves and component nodes end up with an empty list, because only nodes that have
            // an item revision are looked up.
            currentIRAU.Children = new List<ItemRevisionAndUsage>();

            if (currentIRAU.ItemRevision != null)
            {
                // Records this node's master on the path. The matching Pop below removes it, so
                // sibling branches never see each other's masters.
                masterIdStack.Push(currentIRAU.ItemRevision.EntityMasterId);

                List<ItemRevisionAndUsage> children = new List<ItemRevisionAndUsage>();
                if (childrenHash.TryGetValue(currentIRAU.ItemRevision.IterationID, out children))
                {
                    // The list stored in childrenHash is attached directly. If the same parent
                    // iteration occurs at two places in the tree, both places share the same child
                    // nodes, which are re-expanded each time.
                    currentIRAU.Children = children;
                    foreach (var child in children)
                    {
                        // A child whose master is already on the path is not expanded, so it keeps
                        // its Children unchanged. This stops cycles: for A→B→A, the inner A is not
                        // expanded.
                        if (child.ItemRevision == null || !masterIdStack.Contains(child.ItemRevision.EntityMasterId))
                        {
                            RecursivlyCreateIRAU(childrenHash, child, masterIdStack);
                        }
                    }
                }

                masterIdStack.Pop();
            }
            return currentIRAU;
        }

        public static ItemRevisionAndUsage GetParentIRAUFromLinks(ItemDataMgr itemDataMgr,
            List<ItemIterationDependency> links, ItemRevision root)
        {
            // Groups parent nodes by the child iteration id they use, which is the reverse of
            // GetIRAUFromLinks.
            var parentHash = new Dictionary<long, List<ItemRevisionAndUsage>>();

            foreach (var ipd in links)
            {
                List<ItemRevisionAndUsage> parentRevisions = null;

                var childIterationId = ipd.ChildItemIterationID;

                if (parentHash.ContainsKey(childIterationId))
                {
                    parentRevisions = parentHash[childIterationId];
                }
                else
                {
                    parentRevisions = new List<ItemRevisionAndUsage>();
                }

                // Each parent revision is resolved by its iteration id through ItemDataMgr. A
                // parent that uses the item in several rows therefore appears once per link.
                ItemRevision parentRev = itemDataMgr.GetItemRevisionByIterationID(ipd.ParentItemIterationID);
                BomRow row = new BomRow(ConnectionManager.Instance.Connection, ipd.Proxy, parentRev.ServerState);

                ItemRevisionAndUsage parentRevisionAndUsage = new ItemRevisionAndUsage(parentRev, row);

                parentRevisions.Add(parentRevisionAndUsage);

                parentHash[childIterationId] = parentRevisions;
            }

            var rootRow = BomRow.CreateRootRow(ConnectionManager.Instance.Connection, root.ServerState);
            // Set to true when any link exists, matching the child-side builder.
            rootRow.CldHasCldren = parentHash.Count > 0;
            var childRootRevisionAndUsage = new ItemRevisionAndUsage(root, rootRow);

            childRootRevisionAndUsage = RecursivlyCreateParentIRAU(parentHash, childRootRevisionAndUsage);
            return childRootRevisionAndUsage;
        }

        private static ItemRevisionAndUsage RecursivlyCreateParentIRAU(Dictionary<long, List<ItemRevisionAndUsage>> parentHash, ItemRevisionAndUsage currentIRAU)
        {
            // A node without an item revision returns unchanged, with its Children left as they
            // were.
            if (currentIRAU.ItemRevision == null)
            {
                return currentIRAU;
            }

            List<ItemRevisionAndUsage> parentRevAndUsages = null;
            parentHash.TryGetValue(currentIRAU.ItemRevision.IterationID, out parentRevAndUsages);
            if (parentRevAndUsages != null)
            {
                currentIRAU.Children = parentRevAndUsages;
                // One stack is shared by all parent branches. Because RecursivlyCreateIRAU is
                // handed parentHash, its lookups by IterationID follow links upward. The starting
                // item is not on the stack.
                var masterIdStack = new Stack<long>();
                foreach (var parent in parentRevAndUsages)
                {
                    RecursivlyCreateIRAU(parentHash, parent, masterIdStack);
                }
            }
            else
            {
                // An item that no one uses gets an empty list rather than null.
                currentIRAU.Children = new List<ItemRevisionAndUsage>();
            }
            return currentIRAU;
        }

        /// <summary>
        /// Plain carrier for one row's settings, used by the list-based BOMAddItems overload. Its
        /// values are copied into the ADD request unchanged.
        /// </summary>
        public class UpdatedBomAssociationData
        {
            public UpdatedBomAssociationData(ItemRevision itemRev, double quantity, bool isStatic, bool isIncluded, int bomOrder, string positionNumber)
            {
                ItemRevision = itemRev;
                Quantity = quantity;
                IsStatic = isStatic;
                IsIncluded = isIncluded;
                BomOrder = bomOrder;
                PositionNumber = positionNumber;
            }
            public ItemRevision ItemRevision { get; set; }
            public double Quantity { get; set; }
            public bool IsStatic { get; set; }
            public bool IsIncluded { get; set; }
            public int BomOrder { get; set; }
            public string PositionNumber { get; set; }
        }
    }
}
