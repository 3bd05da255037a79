// Stand-in for the document server's item service (Autodesk.Connectivity.WebServices.ItemService):
// item and BOM-row property values, delete checks and unconditional deletes, purge of old
// iterations, item numbers, revisions, the replacement of items by others, and the file links
// and attachments of an item in edit.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    /// <summary>A property value of a BOM row (AssocId is the row's id).</summary>
    public class ItemAssocProp
    {
        public long AssocId { get; set; }
        public long PropDefId { get; set; }
        public object Val { get; set; }
        public DataType ValTyp { get; set; }
    }

    public class ItemAssocPropArray
    {
        public ItemAssocProp[] Items { get; set; }
    }

    /// <summary>Why an item may not be deleted as asked: its code, the item and the values its message takes.</summary>
    public class ItemDelRestric
    {
        public long Code { get; set; }
        public long ItemId { get; set; }
        public string[] Params { get; set; }
    }

    public partial class ItemService
    {
        /// <summary>The restriction code of an item that another item's BOM uses.</summary>
        public const long RestricItemLinkPreventsDeletion = 8;

        #region properties

        /// <summary>The values of the given properties of the item iterations (or BOM rows), system ones included; unset values are left out.</summary>
        public PropInst[] GetItemProperties(long[] entityIds, long[] propDefIds)
        {
            return Read((d, u) => d.ItemPropValues
                .Where(v => entityIds.Contains(v.EntityId) && (propDefIds == null || propDefIds.Contains(v.PropDefId)))
                .Select(v => new PropInst { EntityId = v.EntityId, PropDefId = v.PropDefId, Val = v.Val })
                .Concat(ItemSystemProperties.Values(d, entityIds, propDefIds)).ToArray());
        }

        /// <summary>Sets property values of item iterations in edit (one array of values an item); returns the items.</summary>
        public Item[] UpdateItemProperties(long[] itemIds, PropInstParamArray[] props)
        {
            return Write((d, u) =>
            {
                List<Item> items = new List<Item>();
                for (int i = 0; i < itemIds.Length; i++)
                {
                    Item item = d.Items.FirstOrDefault(x => x.Id == itemIds[i]);
                    if (item == null)
                        throw Fault(ErrorNotFound, "No item " + itemIds[i] + ".");
                    if (item.Committed)
                        throw Fault(ErrorNotCheckedOut, "Item " + item.ItemNum + " is not in edit.");
                    foreach (PropInstParam param in props[i].Items ?? new PropInstParam[0])
                        SetValue(d, item.Id, param.PropDefId, param.Val);
                    item.LastModDate = DateTime.Now;
                    items.Add(item);
                }
                return items.ToArray();
            });
        }

        /// <summary>Sets property values of BOM rows of a parent item in edit.</summary>
        public void UpdateItemBOMAssociationProperties(long parentItemId, long[] assocIds, ItemAssocPropArray[] props)
        {
            Write((d, u) =>
            {
                Item parent = d.Items.FirstOrDefault(i => i.Id == parentItemId);
                if (parent == null)
                    throw Fault(ErrorNotFound, "No item " + parentItemId + ".");
                if (parent.Committed)
                    throw Fault(ErrorNotCheckedOut, "Item " + parent.ItemNum + " is not in edit.");
                for (int i = 0; i < assocIds.Length; i++)
                {
                    if (!d.ItemAssocs.Any(a => a.Id == assocIds[i] && a.ParItemID == parentItemId))
                        throw Fault(ErrorNotFound, "No BOM row " + assocIds[i] + " in item " + parent.ItemNum + ".");
                    foreach (ItemAssocProp prop in props[i].Items.Where(p => p != null))
                        SetValue(d, assocIds[i], prop.PropDefId, prop.Val);
                }
            });
        }

        /// <summary>The BOM rows of the items; with recurse, also those of the items below them (latest iterations).</summary>
        public ItemAssoc[] GetItemBOMAssociationsByItemIds(long[] itemIds, bool recurse)
        {
            if (!recurse)
                return GetItemBOMAssociationsByItemIds(itemIds);
            return Read((d, u) =>
            {
                List<ItemAssoc> rows = new List<ItemAssoc>();
                HashSet<long> seen = new HashSet<long>();
                Queue<long> parents = new Queue<long>(itemIds);
                while (parents.Count > 0)
                {
                    long parentId = parents.Dequeue();
                    if (!seen.Add(parentId))
                        continue;
                    foreach (ItemAssoc row in d.ItemAssocs.Where(a => a.ParItemID == parentId).OrderBy(a => a.BOMOrder))
                    {
                        rows.Add(row);
                        Item child = Latest(d, row.CldItemMasterID);
                        if (child != null)
                            parents.Enqueue(child.Id);
                    }
                }
                return rows.ToArray();
            });
        }

        private static void SetValue(StoreData d, long entityId, long propDefId, object value)
        {
            d.ItemPropValues.RemoveAll(v => v.EntityId == entityId && v.PropDefId == propDefId);
            if (value != null)
                d.ItemPropValues.Add(new ItemPropValue { EntityId = entityId, PropDefId = propDefId, Val = value });
        }

        #endregion

        #region delete and purge

        /// <summary>What keeps the items (by iteration) from being deleted: another item's BOM that uses one.</summary>
        public ItemDelRestric[] GetDeleteItemRestrictionsByIds(long[] itemIds)
        {
            return Read((d, u) =>
            {
                List<Item> items = d.Items.Where(i => itemIds.Contains(i.Id)).ToList();
                HashSet<long> masters = new HashSet<long>(items.Select(i => i.MasterId));
                List<ItemDelRestric> result = new List<ItemDelRestric>();
                foreach (Item item in items)
                {
                    foreach (ItemAssoc row in d.ItemAssocs.Where(a => a.CldItemMasterID == item.MasterId))
                    {
                        Item parent = d.Items.FirstOrDefault(i => i.Id == row.ParItemID);
                        if (parent == null || masters.Contains(parent.MasterId) || Latest(d, parent.MasterId) != parent)
                            continue;
                        result.Add(new ItemDelRestric { Code = RestricItemLinkPreventsDeletion, ItemId = item.Id, Params = new[] { item.ItemNum, parent.ItemNum } });
                    }
                }
                return result.ToArray();
            });
        }

        /// <summary>Deletes the items with all their iterations, and the BOM rows of other items that use them.</summary>
        public void DeleteItemsUnconditional(long[] masterIds)
        {
            Write((d, u) =>
            {
                d.ItemAssocs.RemoveAll(a => masterIds.Contains(a.CldItemMasterID));
                foreach (Item item in d.Items.Where(i => masterIds.Contains(i.MasterId)).ToList())
                    RemoveIteration(d, item);
            });
        }

        /// <summary>Deletes the committed iterations of the item before its latest one; returns how many went.</summary>
        public ItemDelStatus DeleteItemVersionsByMasterItemId(long masterId)
        {
            return Write((d, u) =>
            {
                Item latest = Latest(d, masterId);
                if (latest == null)
                    throw Fault(ErrorNotFound, "No item " + masterId + ".");
                List<Item> old = d.Items.Where(i => i.MasterId == masterId && i.Committed && i.VerNum < latest.VerNum
                    && !d.ItemAssocs.Any(a => a.CldItemID == i.Id)).ToList();
                foreach (Item item in old)
                    RemoveIteration(d, item);
                return new ItemDelStatus { DelCount = old.Count };
            });
        }

        #endregion

        #region numbers and revisions

        /// <summary>The next free numbers of the sequential scheme, one a request; they are taken from the scheme at once.</summary>
        public string[] GenerateItemNumbers(long schemeId, int count)
        {
            if (schemeId != SequentialSchemeId)
                throw Fault(ErrorNotFound, "No numbering scheme " + schemeId + ".");
            return Write((d, u) =>
            {
                List<string> numbers = new List<string>();
                while (numbers.Count < count)
                {
                    string number = (d.NextItemNumber++).ToString();
                    if (!d.Items.Any(i => i.ItemNum == number))
                        numbers.Add(number);
                }
                return numbers.ToArray();
            });
        }

        /// <summary>Gives the items (by master) their new numbers; an item in edit takes it at once, a committed one in a new iteration.</summary>
        public Item[] CommitItemNumbers(long[] masterIds, string[] numbers)
        {
            return Write((d, u) =>
            {
                List<Item> items = new List<Item>();
                for (int i = 0; i < masterIds.Length; i++)
                {
                    CheckNumber(d, masterIds[i], numbers[i]);
                    Item item = d.Items.FirstOrDefault(x => x.MasterId == masterIds[i] && !x.Committed);
                    if (item == null)
                    {
                        item = Edit(d, u, masterIds[i]);
                        item.Committed = true;
                        item.Locked = false;
                    }
                    item.ItemNum = numbers[i];
                    item.LastModDate = DateTime.Now;
                    item.LastModUserName = u.Name;
                    items.Add(item);
                }
                return items.ToArray();
            });
        }

        /// <summary>Gives the item in edit a new revision label, in a revision of its own.</summary>
        public Item UpdateItemRevisionNumber(long itemId, string revNum)
        {
            return Write((d, u) =>
            {
                Item item = d.Items.FirstOrDefault(i => i.Id == itemId);
                if (item == null)
                    throw Fault(ErrorNotFound, "No item " + itemId + ".");
                if (item.Committed)
                    throw Fault(ErrorNotCheckedOut, "Item " + item.ItemNum + " is not in edit.");
                if (d.Items.Any(i => i.MasterId == item.MasterId && i.Id != item.Id && i.RevNum == revNum && i.RevId != item.RevId))
                    throw Fault(ErrorAlreadyExists, "Revision " + revNum + " of item " + item.ItemNum + " exists.");
                if (item.RevNum != revNum)
                {
                    item.RevNum = revNum;
                    item.RevId = item.Id;
                }
                return item;
            });
        }

        #endregion

        #region replace items

        /// <summary>
        /// Moves the file links of each original item (by iteration) to the item that replaces it,
        /// opening that one for edit; an original in edit is thrown away. Returns the replacing iterations.
        /// </summary>
        public Item[] ReassignComponentsToItems(long[] originalItemIds, long[] replacementItemIds)
        {
            return Write((d, u) =>
            {
                List<Item> result = new List<Item>();
                for (int i = 0; i < originalItemIds.Length && i < replacementItemIds.Length; i++)
                {
                    Item original = d.Items.FirstOrDefault(x => x.Id == originalItemIds[i]);
                    Item target = d.Items.FirstOrDefault(x => x.Id == replacementItemIds[i]);
                    if (original == null || target == null)
                        throw Fault(ErrorNotFound, "No item " + (original == null ? originalItemIds[i] : replacementItemIds[i]) + ".");
                    if (target.Committed)
                        target = d.Items.FirstOrDefault(x => x.MasterId == target.MasterId && !x.Committed) ?? Edit(d, u, target.MasterId);
                    foreach (ItemFileAssoc link in d.ItemFileAssocs.Where(a => a.ParItemId == original.Id).ToList())
                    {
                        d.ItemFileAssocs.RemoveAll(a => a.ParItemId == target.Id && (a.CldFileMasterId == link.CldFileMasterId || (link.Typ == ItemFileLnkTyp.Primary && a.Typ == ItemFileLnkTyp.Primary)));
                        d.ItemFileAssocs.Add(new ItemFileAssoc { Id = d.NewId(), ParItemId = target.Id, CldFileMasterId = link.CldFileMasterId, CldFileId = link.CldFileId, FileName = link.FileName, Typ = link.Typ });
                    }
                    if (!original.Committed)
                        RemoveIteration(d, original);
                    if (!result.Contains(target))
                        result.Add(target);
                }
                return result.ToArray();
            });
        }

        #endregion

        #region file links of an item in edit

        /// <summary>
        /// Sets the links of the given kinds of the item in edit to the given files (by version),
        /// one kind a file; links of other kinds stay.
        /// </summary>
        public Item UpdateItemFileAssociations(long itemId, ItemFileLnkTyp[] replacedTypes, long[] fileIds, ItemFileLnkTyp[] fileTypes)
        {
            return Write((d, u) =>
            {
                Item item = d.Items.FirstOrDefault(i => i.Id == itemId);
                if (item == null)
                    throw Fault(ErrorNotFound, "No item " + itemId + ".");
                if (item.Committed)
                    throw Fault(ErrorNotCheckedOut, "Item " + item.ItemNum + " is not in edit.");
                d.ItemFileAssocs.RemoveAll(a => a.ParItemId == itemId && replacedTypes.Contains(a.Typ));
                for (int i = 0; i < fileIds.Length; i++)
                {
                    File file = d.Files.FirstOrDefault(f => f.Id == fileIds[i]);
                    if (file == null)
                        throw Fault(ErrorNotFound, "No file " + fileIds[i] + ".");
                    d.ItemFileAssocs.RemoveAll(a => a.ParItemId == itemId && a.CldFileMasterId == file.MasterId);
                    d.ItemFileAssocs.Add(new ItemFileAssoc { Id = d.NewId(), ParItemId = itemId, CldFileMasterId = file.MasterId, CldFileId = file.Id, FileName = file.Name, Typ = fileTypes[i] });
                }
                item.LastModDate = DateTime.Now;
                return item;
            });
        }

        #endregion
    }
}
