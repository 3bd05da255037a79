/*
 * Wraps the server's item web service, taken from the connection on each call, behind one shared
 * instance. Server items pass through Wrap, which adds the unit name and the vault's lifecycle
 * states to each ItemRevision. BOM rows pass through Links, which wraps the items at both ends of
 * every row. Units of measure and lifecycle states are fetched again on every wrapping call and
 * are not cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// The client's item service: creates, edits, commits, finds and deletes items, their BOM
    /// rows, file links and units of measure through the server's item service.
    /// </summary>
    public partial class ItemServices
    {
        /// <summary>
        /// A single shared instance; every method takes its Connection as an argument, so one
        /// instance serves any connection.
        /// </summary>
        private static readonly ItemServices s_instance = new ItemServices();

        public static ItemServices Instance
        {
            get { return s_instance; }
        }

        private static WS.ItemService Service(Connection connection)
        {
            return connection.WebServiceManager.ItemService;
        }

        /// <summary>
        /// Fetches units and lifecycle states once for the whole batch rather than once per item; a
        /// null sequence gives an empty list.
        /// </summary>
        private static List<ItemRevision> Wrap(Connection connection, IEnumerable<WS.Item> items)
        {
            if (items == null)
                return new List<ItemRevision>();
            WS.UnitOfMeasure[] units = Service(connection).GetAllUnitsOfMeasure();
            WS.LfCycState[] states = LifecycleStates(connection);
            return items.Select(i => Wrap(units, states, i)).ToList();
        }

        /// <summary>
        /// Fetches units and lifecycle states for this one item, so a loop of single calls repeats
        /// both fetches each time.
        /// </summary>
        private static ItemRevision Wrap(Connection connection, WS.Item item)
        {
            return Wrap(Service(connection).GetAllUnitsOfMeasure(), LifecycleStates(connection), item);
        }

        private static ItemRevision Wrap(WS.UnitOfMeasure[] units, WS.LfCycState[] states, WS.Item item)
        {
            // The unit is looked up by UnitId; when no unit matches, Unit is left null.
            WS.UnitOfMeasure unit = units.FirstOrDefault(u => u.Id == item.UnitId);
            return new ItemRevision(item) { Unit = unit == null ? null : unit.UnitName, LifecycleStates = states };
        }

        /// <summary> The vault's lifecycle states, in which the items' states are looked up. </summary>
        private static WS.LfCycState[] LifecycleStates(Connection connection)
        {
            // Flattens the states of all lifecycle definitions into one array; a definition with a
            // null StateArray adds nothing.
            return connection.WebServiceManager.LifeCycleService.GetAllLifeCycleDefinitions().SelectMany(d => d.StateArray ?? new WS.LfCycState[0]).ToArray();
        }

        /// <summary>Points each item at the unit its Unit names, when it names one.</summary>
        private static void ResolveUnits(Connection connection, IEnumerable<ItemRevision> itemRevisions)
        {
            // The reverse of Wrap: each unit name is matched case-insensitively (ordinal) to find
            // its id. A name with no match leaves UnitOfMeasureId as it was.
            WS.UnitOfMeasure[] units = Service(connection).GetAllUnitsOfMeasure();
            foreach (ItemRevision itemRevision in itemRevisions)
            {
                WS.UnitOfMeasure unit = units.FirstOrDefault(u => string.Equals(u.UnitName, itemRevision.Unit, StringComparison.OrdinalIgnoreCase));
                if (unit != null)
                    itemRevision.UnitOfMeasureId = unit.Id;
            }
        }

        #region items

        /// <summary>A new item in edit, in the given category.</summary>
        public ItemRevision CreateItemRevision(Connection connection, long categoryId)
        {
            return Wrap(connection, Service(connection).AddItemRevision(categoryId));
        }

        /// <summary>Opens the item for edit and returns the iteration to change.</summary>
        public ItemRevision EditItemRevision(Connection connection, ItemRevision itemRevision)
        {
            // Only the master id is sent, so values set on the passed revision are not carried
            // over; the returned iteration is the one to change.
            return Wrap(connection, Service(connection).EditItem(itemRevision.MasterID));
        }

        public List<ItemRevision> EditItemRevisions(Connection connection, List<ItemRevision> itemRevisions)
        {
            // Makes one server call, plus the unit and state fetches, for each item.
            return itemRevisions.Select(i => EditItemRevision(connection, i)).ToList();
        }

        /// <summary>Sends the values of the edited iterations and commits them.</summary>
        public List<ItemRevision> UpdateAndCommitItems(Connection connection, List<ItemRevision> itemRevisions)
        {
            // Unit ids are set from the unit names before the items' server state is sent.
            ResolveUnits(connection, itemRevisions);
            return Wrap(connection, Service(connection).UpdateAndCommitItems(itemRevisions.Select(i => i.ServerState).ToArray()));
        }

        /// <summary>Throws away uncommitted edits: the user's own, or with allUsers every user's (releases the locks).</summary>
        public void DeleteUncommittedItems(Connection connection, bool allUsers)
        {
            Service(connection).DeleteUncommittedItems(allUsers);
        }

        public void DeleteItems(Connection connection, List<ItemRevision> itemRevisions)
        {
            // Several iterations of the same item collapse to one master id, so each item is
            // deleted once.
            Service(connection).DeleteItems(itemRevisions.Select(i => i.MasterID).Distinct().ToArray());
        }

        public ItemRevision GetTipItemRevision(Connection connection, long masterId, bool committedOnly)
        {
            // Null when the server returns no item for the master id.
            return Wrap(connection, Service(connection).GetLatestItemsByItemMasterIds(new[] { masterId })).FirstOrDefault();
        }

        public List<ItemRevision> GetTipItemRevisions(Connection connection)
        {
            return Wrap(connection, Service(connection).GetAllLatestItems());
        }

        public List<ItemRevision> GetTipItemRevisionsByMasterIds(Connection connection, List<long> masterIds)
        {
            return Wrap(connection, Service(connection).GetLatestItemsByItemMasterIds(masterIds.ToArray()));
        }

        public ItemRevision GetLatestItemRevisionByItemNumber(Connection connection, string itemNumber)
        {
            return Wrap(connection, Service(connection).GetLatestItemByItemNumber(itemNumber));
        }

        public ItemRevision GetItemRevisionByItemIterationId(Connection connection, long iterationId)
        {
            // Null when the id matches no iteration.
            return GetItemRevisionsByItemIterationIds(connection, new List<long> { iterationId }).FirstOrDefault();
        }

        public List<ItemRevision> GetItemRevisionsByItemIterationIds(Connection connection, List<long> iterationIds)
        {
            return Wrap(connection, Service(connection).GetItemsByIds(iterationIds.ToArray()));
        }

        /// <summary>Throws away the given uncommitted iterations (an edit that is not saved).</summary>
        public void DeleteItemIterations(Connection connection, List<ItemRevision> itemRevisions)
        {
            // Works on iteration ids, unlike DeleteItems, which works on master ids.
            Service(connection).UndoEditItems(itemRevisions.Select(i => i.IterationID).ToArray());
        }

        #endregion

        #region file links

        /// <summary>Makes the file the primary file of the item; returns the item's edited iteration.</summary>
        public ItemRevision AssignFileToItem(Connection connection, ItemRevision itemRevision, Connectivity.Services.Document.File file)
        {
            // The link is always made as Primary.
            return Wrap(connection, Service(connection).AddItemFileAssociation(itemRevision.MasterID, file.ServerState.Id, WS.ItemFileLnkTyp.Primary));
        }

        public List<ItemFileLink> GetItemFileLinks(Connection connection, long[] itemIterationIds)
        {
            // Returns the links as they are, without fetching or wrapping any items.
            return Service(connection).GetItemFileAssociationsByItemIds(itemIterationIds).Select(a => new ItemFileLink(a)).ToList();
        }

        /// <summary>The latest items linked to the file.</summary>
        public List<ItemRevision> GetItemRevisionsByFileId(Connection connection, long fileId)
        {
            return Wrap(connection, Service(connection).GetItemsByFileId(fileId));
        }

        #endregion

        #region BOM

        /// <summary>Applies the row changes to the BOM of the parent iteration (in edit); null when the server refuses.</summary>
        public BOMLinkAndRevisions UpdateItemBOMAssociations(Connection connection, long parentIterationId,
            List<WS.ItemAssocParam> changes, BOMLinkAndRevisions.BOMViewEditOptions options)
        {
            WS.ItemAssoc[] rows;
            try
            {
                // A SoapException, such as a refused change, gives null; any other exception
                // reaches the caller.
                rows = Service(connection).UpdateItemBOMAssociations(parentIterationId, changes.ToArray());
            }
            catch (System.Web.Services.Protocols.SoapException)
            {
                return null;
            }
            return Links(connection, rows);
        }

        /// <summary>The BOM of the iteration and of its children, all the way down.</summary>
        public BOMLinkAndRevisions GetAllBOMLinksAndRevisionsByDate(Connection connection, long iterationId, DateTime date,
            BOMLinkAndRevisions.BOMType bomType, BOMLinkAndRevisions.BOMViewEditOptions options)
        {
            // Walks the BOM breadth first, one server call per level, collecting every row on the
            // way.
            List<WS.ItemAssoc> rows = new List<WS.ItemAssoc>();
            List<long> parents = new List<long> { iterationId };
            // The seen set stops an iteration's rows from being fetched twice. With rows A-B, A-C
            // and B-C: level one gives A-B and A-C; level two, under B and C, gives B-C; C is
            // already seen, so the walk ends. Row B-C is still kept.
            HashSet<long> seen = new HashSet<long>(parents);
            while (parents.Count > 0)
            {
                WS.ItemAssoc[] level = Service(connection).GetItemBOMAssociationsByItemIds(parents.ToArray());
                rows.AddRange(level);
                // Add returns false for an id already seen, so a child reached again, or a cycle,
                // is not queued again.
                parents = level.Select(r => r.CldItemID).Where(seen.Add).ToList();
            }
            return Links(connection, rows.ToArray());
        }

        private static BOMLinkAndRevisions Links(Connection connection, WS.ItemAssoc[] rows)
        {
            // The ids at both ends of every row are fetched and wrapped in one call; Distinct
            // drops the repeats.
            long[] ids = rows.Select(r => r.CldItemID).Concat(rows.Select(r => r.ParItemID)).Distinct().ToArray();
            return new BOMLinkAndRevisions(rows.Select(r => new ItemIterationDependency(r)), Wrap(connection, Service(connection).GetItemsByIds(ids)));
        }

        #endregion

        #region units

        public Dictionary<long, UnitOfMeasure> GetAllUnitsOfMeasure(Connection connection)
        {
            // Keyed by unit id; ToDictionary throws if the server returns the same id twice.
            return Service(connection).GetAllUnitsOfMeasure().ToDictionary(u => u.Id, Unit);
        }

        public UnitOfMeasure AddUnitOfMeasure(Connection connection, UnitOfMeasure unit)
        {
            // Returns the unit as the server stored it, with its assigned id.
            return Unit(Service(connection).AddUnitOfMeasure(unit.Name, unit.Abbreviation, unit.BaseUnitOfMeasureId, unit.ConversionFactor));
        }

        public void DeleteUnitOfMeasure(Connection connection, long unitId)
        {
            Service(connection).DeleteUnitOfMeasure(unitId);
        }

        private static UnitOfMeasure Unit(WS.UnitOfMeasure u)
        {
            // The server's SysName flag becomes SystemName, which IsDefault reads.
            return new UnitOfMeasure { Id = u.Id, Name = u.UnitName, Abbreviation = u.Abbr, BaseUnitOfMeasureId = u.BaseUOMID, ConversionFactor = u.ConversionFactor, SystemName = u.SysName };
        }

        #endregion
    }
}
