// Stand-in for the document server's item service (Autodesk.Connectivity.WebServices.ItemService):
// lifecycle state, category and revision changes of items, each made as a new committed iteration.
using System;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class ItemService
    {
        /// <summary>Moves each item to the state at the same position.</summary>
        public Item[] UpdateItemLifeCycleStates(long[] itemMasterIds, long[] toStateIds, string comment)
        {
            return Change(itemMasterIds, toStateIds.Length, (item, i) => item.LfCycStateId = toStateIds[i]);
        }

        /// <summary>Puts each item into the lifecycle definition at the same position, in the state given with it.</summary>
        public Item[] UpdateItemLifeCycleDefinitions(long[] itemMasterIds, long[] toLfCycDefIds, long[] toStateIds, string comment)
        {
            return Change(itemMasterIds, toLfCycDefIds.Length, (item, i) => item.LfCycStateId = toStateIds[i]);
        }

        /// <summary>Gives each item the category at the same position.</summary>
        public Item[] UpdateItemCategories(long[] itemMasterIds, long[] categoryIds, string comment)
        {
            return Change(itemMasterIds, categoryIds.Length, (item, i) => item.CatId = categoryIds[i]);
        }

        /// <summary>Starts for each item the revision labelled at the same position.</summary>
        public Item[] UpdateItemRevisionNumbers(long[] itemMasterIds, string[] revNums, string comment)
        {
            return Write((d, u) =>
            {
                if (revNums.Length != itemMasterIds.Length)
                    throw Fault(ErrorNotSupported, "One revision is needed for each item.");
                for (int i = 0; i < itemMasterIds.Length; i++)
                {
                    long masterId = itemMasterIds[i];
                    string revNum = revNums[i];
                    if (d.Items.Any(it => it.MasterId == masterId && it.RevNum == revNum))
                        throw Fault(ErrorAlreadyExists, "Revision " + revNum + " of the item exists.");
                }
                return itemMasterIds.Select((m, i) =>
                {
                    Item item = Edit(d, u, m);
                    item.RevNum = revNums[i];
                    item.RevId = item.Id;
                    return Commit(item);
                }).ToArray();
            });
        }

        /// <summary>
        /// The iteration whose lifecycle state a rollback of the item returns to: the latest one of
        /// the item's current revision in a state other than the current one.
        /// </summary>
        public Item GetItemLifeCycleRollbackTarget(long itemMasterId)
        {
            return Read((d, u) =>
            {
                Item tip = Latest(d, itemMasterId);
                if (tip == null)
                    throw Fault(ErrorNotFound, "No item " + itemMasterId + ".");
                Item target = d.Items.Where(i => i.MasterId == itemMasterId && i.RevId == tip.RevId && i.Committed && i.LfCycStateId != tip.LfCycStateId)
                    .OrderByDescending(i => i.VerNum).FirstOrDefault();
                if (target == null)
                    throw Fault(ErrorNotSupported, "Item " + tip.ItemNum + " has no earlier lifecycle state in its revision.");
                return target;
            });
        }

        /// <summary>Returns the item to the lifecycle state of the given iteration, as a new committed iteration.</summary>
        public Item RollbackItemLifeCycleState(long targetItemId)
        {
            return Write((d, u) =>
            {
                Item target = d.Items.FirstOrDefault(i => i.Id == targetItemId);
                if (target == null)
                    throw Fault(ErrorNotFound, "No item " + targetItemId + ".");
                Item item = Edit(d, u, target.MasterId);
                item.LfCycStateId = target.LfCycStateId;
                return Commit(item);
            });
        }

        private Item[] Change(long[] itemMasterIds, int valueCount, Action<Item, int> change)
        {
            return Write((d, u) =>
            {
                if (valueCount != itemMasterIds.Length)
                    throw Fault(ErrorNotSupported, "One value is needed for each item.");
                return itemMasterIds.Select((m, i) =>
                {
                    Item item = Edit(d, u, m);
                    change(item, i);
                    return Commit(item);
                }).ToArray();
            });
        }

        private static Item Commit(Item item)
        {
            item.Committed = true;
            item.Locked = false;
            return item;
        }
    }
}
