// Stand-in for the document server's item service (Autodesk.Connectivity.WebServices.ItemService):
// items and their iterations, editing and committing, item numbers, BOM rows between items, links
// from items to files and units of measure, kept in the store.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class ItemService : WebServiceBase
    {
        public const string DefaultUnitName = "Each";

        #region items

        /// <summary>A new item in edit for the caller, with the next free number.</summary>
        public Item AddItemRevision(long catId)
        {
            return Write((d, u) =>
            {
                long id = d.NewId();
                string number;
                do number = (d.NextItemNumber++).ToString();
                while (d.Items.Any(i => i.ItemNum == number));
                Item item = new Item
                {
                    Id = id, MasterId = id, RevId = id, ItemNum = number, RevNum = "", Title = "", Detail = "",
                    CatId = catId, UnitId = DefaultUnit(d).Id, VerNum = 1, Locked = false, Committed = false,
                    EditUserId = u.Id, CreateDate = DateTime.Now, LastModDate = DateTime.Now, LastModUserName = u.Name,
                };
                d.Items.Add(item);
                return item;
            });
        }

        /// <summary>Opens an item for edit: a new iteration of its latest one, with its BOM rows and file links.</summary>
        public Item EditItem(long masterId)
        {
            return Write((d, u) => Edit(d, u, masterId));
        }

        /// <summary>Writes the values of edited iterations and commits them.</summary>
        public Item[] UpdateAndCommitItems(Item[] items)
        {
            return Write((d, u) => items.Select(item =>
            {
                Item stored = d.Items.FirstOrDefault(i => i.Id == item.Id && !i.Committed);
                if (stored == null)
                    throw Fault(ErrorNotCheckedOut, "Item " + item.ItemNum + " is not in edit.");
                CheckNumber(d, stored.MasterId, item.ItemNum);
                stored.ItemNum = item.ItemNum;
                stored.RevNum = item.RevNum;
                stored.Title = item.Title;
                stored.Detail = item.Detail;
                stored.UnitId = item.UnitId;
                stored.CatId = item.CatId;
                stored.LfCycStateId = item.LfCycStateId;
                stored.Committed = true;
                stored.Locked = false;
                stored.LastModDate = DateTime.Now;
                stored.LastModUserName = u.Name;
                return stored;
            }).ToArray());
        }

        /// <summary>Throws away the uncommitted iterations: the caller's, or everyone's.</summary>
        public void DeleteUncommittedItems(bool allUsers)
        {
            Write((d, u) =>
            {
                List<Item> open = d.Items.Where(i => !i.Committed && (allUsers || i.EditUserId == u.Id)).ToList();
                foreach (Item item in open)
                    RemoveIteration(d, item);
            });
        }

        /// <summary>Deletes the items with all their iterations.</summary>
        public void DeleteItems(long[] masterIds)
        {
            Write((d, u) =>
            {
                if (d.ItemAssocs.Any(a => masterIds.Contains(a.CldItemMasterID) && !masterIds.Contains(MasterOf(d, a.ParItemID))))
                    throw Fault(ErrorNotSupported, "An item to delete is used in the BOM of another item.");
                foreach (Item item in d.Items.Where(i => masterIds.Contains(i.MasterId)).ToList())
                    RemoveIteration(d, item);
            });
        }

        public Item[] GetItemsByIds(long[] itemIds)
        {
            return Read((d, u) => itemIds.Select(id => d.Items.FirstOrDefault(i => i.Id == id)).Where(i => i != null).ToArray());
        }

        /// <summary>The latest committed iterations of the given items.</summary>
        public Item[] GetLatestItemsByItemMasterIds(long[] masterIds)
        {
            return Read((d, u) => masterIds.Select(m => Latest(d, m)).Where(i => i != null).ToArray());
        }

        public Item[] GetAllLatestItems()
        {
            return Read((d, u) => d.Items.Select(i => i.MasterId).Distinct().Select(m => Latest(d, m)).Where(i => i != null).ToArray());
        }

        public Item GetLatestItemByItemNumber(string itemNumber)
        {
            return Read((d, u) =>
            {
                Item item = d.Items.Where(i => i.Committed && string.Equals(i.ItemNum, itemNumber, StringComparison.OrdinalIgnoreCase))
                    .Select(i => Latest(d, i.MasterId)).FirstOrDefault(i => i != null && string.Equals(i.ItemNum, itemNumber, StringComparison.OrdinalIgnoreCase));
                if (item == null)
                    throw Fault(ErrorNotFound, "No item " + itemNumber + ".");
                return item;
            });
        }

        /// <summary>Throws away the given uncommitted iterations, with the BOM rows that use them.</summary>
        public void UndoEditItems(long[] itemIds)
        {
            Write((d, u) =>
            {
                foreach (Item item in d.Items.Where(i => itemIds.Contains(i.Id) && !i.Committed).ToList())
                {
                    RemoveIteration(d, item);
                    d.ItemAssocs.RemoveAll(a => a.CldItemID == item.Id);
                }
            });
        }

        #endregion

        #region file links

        /// <summary>Links a file to an item, opening the item for edit when it is not; returns the edited iteration.</summary>
        public Item AddItemFileAssociation(long itemMasterId, long fileId, ItemFileLnkTyp typ)
        {
            return Write((d, u) =>
            {
                File file = d.Files.FirstOrDefault(f => f.Id == fileId);
                if (file == null)
                    throw Fault(ErrorNotFound, "No file " + fileId + ".");
                Item item = d.Items.FirstOrDefault(i => i.MasterId == itemMasterId && !i.Committed) ?? Edit(d, u, itemMasterId);
                if (typ == ItemFileLnkTyp.Primary)
                    d.ItemFileAssocs.RemoveAll(a => a.ParItemId == item.Id && a.Typ == ItemFileLnkTyp.Primary);
                d.ItemFileAssocs.RemoveAll(a => a.ParItemId == item.Id && a.CldFileMasterId == file.MasterId);
                d.ItemFileAssocs.Add(new ItemFileAssoc { Id = d.NewId(), ParItemId = item.Id, CldFileMasterId = file.MasterId, CldFileId = file.Id, FileName = file.Name, Typ = typ });
                return item;
            });
        }

        public ItemFileAssoc[] GetItemFileAssociationsByItemIds(long[] itemIds)
        {
            return Read((d, u) => d.ItemFileAssocs.Where(a => itemIds.Contains(a.ParItemId)).ToArray());
        }

        /// <summary>The latest items that link to the file's master.</summary>
        public Item[] GetItemsByFileId(long fileId)
        {
            return Read((d, u) =>
            {
                File file = d.Files.FirstOrDefault(f => f.Id == fileId);
                if (file == null)
                    throw Fault(ErrorNotFound, "No file " + fileId + ".");
                return d.Items.Select(i => i.MasterId).Distinct().Select(m => Latest(d, m))
                    .Where(i => i != null && d.ItemFileAssocs.Any(a => a.ParItemId == i.Id && a.CldFileMasterId == file.MasterId)).ToArray();
            });
        }

        #endregion

        #region BOM

        public ItemAssoc[] GetItemBOMAssociationsByItemIds(long[] itemIds)
        {
            return Read((d, u) => d.ItemAssocs.Where(a => itemIds.Contains(a.ParItemID)).OrderBy(a => a.BOMOrder).ToArray());
        }

        /// <summary>Adds, changes and removes BOM rows of an item in edit; returns its rows.</summary>
        public ItemAssoc[] UpdateItemBOMAssociations(long parentItemId, ItemAssocParam[] edits)
        {
            return Write((d, u) =>
            {
                Item parent = d.Items.FirstOrDefault(i => i.Id == parentItemId);
                if (parent == null)
                    throw Fault(ErrorNotFound, "No item " + parentItemId + ".");
                if (parent.Committed)
                    throw Fault(ErrorNotCheckedOut, "Item " + parent.ItemNum + " is not in edit.");
                foreach (ItemAssocParam edit in edits)
                {
                    if (edit.EditAct == BOMEditAction.DELETE)
                    {
                        d.ItemAssocs.RemoveAll(a => a.ParItemID == parentItemId && (a.Id == edit.Id || a.CldItemID == edit.CldItemID));
                        continue;
                    }
                    long childId = edit.CldItemID;
                    if (childId == 0 && edit.EditAct == BOMEditAction.UPDATE)
                    {
                        // An update may name the row alone; its child stays.
                        ItemAssoc existing = d.ItemAssocs.FirstOrDefault(a => a.ParItemID == parentItemId && a.Id == edit.Id);
                        childId = existing != null ? existing.CldItemID : 0;
                    }
                    Item child = d.Items.FirstOrDefault(i => i.Id == childId);
                    if (child == null)
                        throw Fault(ErrorNotFound, "No item " + childId + ".");
                    if (Uses(d, child.MasterId, parent.MasterId))
                        throw Fault(ErrorNotSupported, "Item " + child.ItemNum + " would contain itself.");
                    ItemAssoc row = edit.EditAct == BOMEditAction.UPDATE
                        ? d.ItemAssocs.FirstOrDefault(a => a.ParItemID == parentItemId && (a.Id == edit.Id || a.CldItemMasterID == child.MasterId))
                        : null;
                    if (row == null)
                    {
                        row = new ItemAssoc { Id = d.NewId(), ParItemID = parentItemId, Quant = 1, IsIncluded = true, InstCount = 1, UnitSize = 1,
                            BOMOrder = d.ItemAssocs.Where(a => a.ParItemID == parentItemId).Select(a => a.BOMOrder).DefaultIfEmpty(0).Max() + 1 };
                        d.ItemAssocs.Add(row);
                    }
                    row.CldItemID = child.Id;
                    row.CldItemMasterID = child.MasterId;
                    row.Quant = edit.Quant ?? row.Quant;
                    row.IsStatic = edit.IsStatic ?? row.IsStatic;
                    row.IsIncluded = edit.IsIncluded ?? row.IsIncluded;
                    row.BOMOrder = edit.BOMOrder ?? row.BOMOrder;
                    row.PositionNum = edit.PositionNum ?? row.PositionNum;
                    row.InstCount = edit.InstCount ?? row.InstCount;
                    row.UnitSize = edit.UnitSize ?? row.UnitSize;
                    if (edit.UnitID != 0 || edit.EditAct == BOMEditAction.ADD)
                        row.UnitID = edit.UnitID;
                }
                return d.ItemAssocs.Where(a => a.ParItemID == parentItemId).OrderBy(a => a.BOMOrder).ToArray();
            });
        }

        #endregion

        #region units

        public UnitOfMeasure[] GetAllUnitsOfMeasure()
        {
            return Write((d, u) => { DefaultUnit(d); return d.Units.ToArray(); });
        }

        public UnitOfMeasure AddUnitOfMeasure(string unitName, string abbr, long baseUnitId, double conversionFactor)
        {
            return Write((d, u) =>
            {
                if (d.Units.Any(x => string.Equals(x.UnitName, unitName, StringComparison.OrdinalIgnoreCase)))
                    throw Fault(ErrorAlreadyExists, "Unit " + unitName + " exists.");
                long id = d.NewId();
                UnitOfMeasure unit = new UnitOfMeasure { Id = id, UnitName = unitName, Abbr = abbr, BaseUOMID = baseUnitId <= 0 ? id : baseUnitId, ConversionFactor = conversionFactor };
                d.Units.Add(unit);
                return unit;
            });
        }

        public void DeleteUnitOfMeasure(long unitId)
        {
            Write((d, u) =>
            {
                if (d.Items.Any(i => i.UnitId == unitId) || d.Units.Any(x => x.BaseUOMID == unitId && x.Id != unitId))
                    throw Fault(ErrorNotSupported, "The unit is in use.");
                d.Units.RemoveAll(x => x.Id == unitId && !x.SysName);
            });
        }

        #endregion

        private static UnitOfMeasure DefaultUnit(StoreData d)
        {
            UnitOfMeasure unit = d.Units.FirstOrDefault(x => x.SysName);
            if (unit == null)
            {
                long id = d.NewId();
                unit = new UnitOfMeasure { Id = id, UnitName = DefaultUnitName, Abbr = "ea", BaseUOMID = id, ConversionFactor = 1, SysName = true };
                d.Units.Add(unit);
            }
            return unit;
        }

        private static Item Latest(StoreData d, long masterId)
        {
            return d.Items.Where(i => i.MasterId == masterId && i.Committed).OrderByDescending(i => i.VerNum).FirstOrDefault();
        }

        private static long MasterOf(StoreData d, long itemId)
        {
            Item item = d.Items.FirstOrDefault(i => i.Id == itemId);
            return item == null ? 0 : item.MasterId;
        }

        /// <summary>Whether the latest BOM of the item, followed down, holds the other item.</summary>
        private static bool Uses(StoreData d, long masterId, long usedMasterId)
        {
            if (masterId == usedMasterId)
                return true;
            Item item = Latest(d, masterId);
            return item != null && d.ItemAssocs.Where(a => a.ParItemID == item.Id).Any(a => Uses(d, a.CldItemMasterID, usedMasterId));
        }

        private static void CheckNumber(StoreData d, long masterId, string number)
        {
            if (string.IsNullOrEmpty(number))
                throw Fault(ErrorNotSupported, "An item needs a number.");
            if (d.Items.Any(i => i.MasterId != masterId && string.Equals(i.ItemNum, number, StringComparison.OrdinalIgnoreCase)))
                throw Fault(ErrorAlreadyExists, "Item number " + number + " is in use.");
        }

        private static Item Edit(StoreData d, StoreUser u, long masterId)
        {
            Item open = d.Items.FirstOrDefault(i => i.MasterId == masterId && !i.Committed);
            if (open != null && open.EditUserId == u.Id && CheckOutPromoted(open.Id))
                return open;
            if (open != null)
                throw Fault(ErrorCheckedOut, "The item is in edit.");
            Item latest = Latest(d, masterId);
            if (latest == null)
                throw Fault(ErrorNotFound, "No item " + masterId + ".");
            Item edit = new Item
            {
                Id = d.NewId(), MasterId = masterId, RevId = latest.RevId, ItemNum = latest.ItemNum, RevNum = latest.RevNum,
                Title = latest.Title, Detail = latest.Detail, UnitId = latest.UnitId, CatId = latest.CatId, LfCycStateId = latest.LfCycStateId,
                VerNum = latest.VerNum + 1, Locked = false, Committed = false, MaxCommittedId = latest.Id, EditUserId = u.Id,
                CreateDate = latest.CreateDate, LastModDate = DateTime.Now, LastModUserName = u.Name,
            };
            d.Items.Add(edit);
            foreach (ItemAssoc row in d.ItemAssocs.Where(a => a.ParItemID == latest.Id).ToList())
                d.ItemAssocs.Add(new ItemAssoc { Id = d.NewId(), ParItemID = edit.Id, CldItemID = row.CldItemID, CldItemMasterID = row.CldItemMasterID, Quant = row.Quant, IsStatic = row.IsStatic, IsIncluded = row.IsIncluded, BOMOrder = row.BOMOrder, UnitID = row.UnitID,
                    PositionNum = row.PositionNum, InstCount = row.InstCount, UnitSize = row.UnitSize, BOMCompId = row.BOMCompId });
            foreach (ItemFileAssoc link in d.ItemFileAssocs.Where(a => a.ParItemId == latest.Id).ToList())
                d.ItemFileAssocs.Add(new ItemFileAssoc { Id = d.NewId(), ParItemId = edit.Id, CldFileMasterId = link.CldFileMasterId, CldFileId = link.CldFileId, FileName = link.FileName, Typ = link.Typ });
            return edit;
        }

        private static void RemoveIteration(StoreData d, Item item)
        {
            d.Items.Remove(item);
            d.ItemAssocs.RemoveAll(a => a.ParItemID == item.Id);
            d.ItemFileAssocs.RemoveAll(a => a.ParItemId == item.Id);
        }
    }
}
