using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    /// <summary> The BOM views' server calls: iterations by id, design components, and the compare of two BOMs. </summary>
    public partial class ItemServices
    {
        public List<ItemRevision> GetItemRevisionsByItemRevisionIds(Connection connection, long[] iterationIds, bool committedOnly)
        {
            List<ItemRevision> revisions = GetItemRevisionsByItemIterationIds(connection, iterationIds.ToList());
            return committedOnly ? revisions.Where(r => r.ServerState.Committed).ToList() : revisions;
        }

        /// <summary> The latest iteration of the item each design component is assigned to, -1 for none (one id a component, in order); the store keeps no components. </summary>
        public long[] FindLatestItemRevisionIdsByBomComponentIds(Connection connection, long[] componentIds)
        {
            return componentIds.Select(id => -1L).ToArray();
        }

        /// <summary> Assigns a design component to an item; the store keeps no components, so there is none to assign. </summary>
        public ItemRevision AssignComponentToItem(Connection connection, ItemRevision itemRevision, BOMComponent component)
        {
            throw new InvalidOperationException("The component " + (component == null ? string.Empty : component.Name) + " is not in the vault's BOMs.");
        }

        /// <summary>
        /// Compares the BOM of the first iteration with that of the second, level by level (parents
        /// matched by item master): a row only the first has is REMOVED, a row only the second has
        /// is ADDED, and a row both have whose values of the properties given differ is a data
        /// difference, keyed by the parent's master id.
        /// </summary>
        public BOMCompareResults BOMCompare(Connection connection, long baseIterationId, long compareIterationId, DateTime baseDate, DateTime compareDate,
            BOMLinkAndRevisions.BOMType baseType, BOMLinkAndRevisions.BOMType compareType, List<long> propDefIds, BOMLinkAndRevisions.BOMViewEditOptions options)
        {
            BOMLinkAndRevisions baseBom = GetAllBOMLinksAndRevisionsByDate(connection, baseIterationId, baseDate, baseType, options);
            BOMLinkAndRevisions compareBom = GetAllBOMLinksAndRevisionsByDate(connection, compareIterationId, compareDate, compareType, options);
            Dictionary<long, ItemRevision> baseRevisions = baseBom.GetItemRevisions().GroupBy(r => r.IterationID).ToDictionary(g => g.Key, g => g.First());
            Dictionary<long, ItemRevision> compareRevisions = compareBom.GetItemRevisions().GroupBy(r => r.IterationID).ToDictionary(g => g.Key, g => g.First());

            BOMCompareResults results = new BOMCompareResults(baseBom);
            // Parents by master id: the iteration of each BOM that holds the master's rows.
            Dictionary<long, long> baseParents = baseBom.GetItemIterationDependencies().Select(l => l.ParentItemIterationID).Distinct()
                .Where(baseRevisions.ContainsKey).ToDictionary(id => baseRevisions[id].MasterID, id => id);
            Dictionary<long, long> compareParents = compareBom.GetItemIterationDependencies().Select(l => l.ParentItemIterationID).Distinct()
                .Where(compareRevisions.ContainsKey).ToDictionary(id => compareRevisions[id].MasterID, id => id);
            // The two roots stand for each other even when they are different items, and with or without rows.
            long rootMasterId = GetItemRevisionsByItemIterationIds(connection, new List<long> { baseIterationId }).Single().MasterID;
            baseParents[rootMasterId] = baseIterationId;
            compareParents[rootMasterId] = compareIterationId;

            foreach (long parentMasterId in baseParents.Keys.Union(compareParents.Keys))
            {
                List<ItemIterationDependency> baseRows = new List<ItemIterationDependency>();
                List<ItemIterationDependency> compareRows = new List<ItemIterationDependency>();
                long parentIteration;
                if (baseParents.TryGetValue(parentMasterId, out parentIteration))
                    baseBom.GetAllChildLinks(parentIteration, baseRows);
                if (compareParents.TryGetValue(parentMasterId, out parentIteration))
                    compareBom.GetAllChildLinks(parentIteration, compareRows);
                if (!baseParents.ContainsKey(parentMasterId))
                    continue;
                BOMCompareResults.BomCompareResultsKey key = new BOMCompareResults.BomCompareResultsKey(parentMasterId.ToString(), parentMasterId);
                foreach (ItemIterationDependency row in baseRows.Where(b => !compareRows.Any(c => c.ChildItemMasterID == b.ChildItemMasterID)))
                    results.Add(key, StructureDifference(row, baseRevisions, BOMStructureDifference.StructureDifferenceType.REMOVED));
                foreach (ItemIterationDependency row in compareRows.Where(c => !baseRows.Any(b => b.ChildItemMasterID == c.ChildItemMasterID)))
                    results.Add(key, StructureDifference(row, compareRevisions, BOMStructureDifference.StructureDifferenceType.ADDED));
                foreach (ItemIterationDependency row in baseRows)
                {
                    ItemIterationDependency other = compareRows.FirstOrDefault(c => c.ChildItemMasterID == row.ChildItemMasterID);
                    BOMDataDifference difference = other == null ? null : DataDifference(connection, row, other, baseRevisions, propDefIds);
                    if (difference != null)
                        results.Add(key, difference);
                }
            }
            return results;
        }

        /// <summary> The BOM row's own values, by the ids the BOM views give them: quantity, included, BOM order, position number. </summary>
        private static readonly Dictionary<long, Func<WS.ItemAssoc, object>> s_rowValues = new Dictionary<long, Func<WS.ItemAssoc, object>>
        {
            { -199998, r => r.Quant },
            { -199988, r => r.IsIncluded },
            { -199993, r => r.BOMOrder },
            { -199987, r => r.PositionNum },
        };

        /// <summary> The values of the properties given that differ between a row of each BOM (the item's own ones when the rows name different iterations of it); null for none. </summary>
        private BOMDataDifference DataDifference(Connection connection, ItemIterationDependency baseRow, ItemIterationDependency compareRow,
            Dictionary<long, ItemRevision> baseRevisions, List<long> propDefIds)
        {
            ItemRevision child;
            baseRevisions.TryGetValue(baseRow.ChildItemIterationID, out child);
            BOMDataDifference difference = new BOMDataDifference { Item = child, ItemAssocId = baseRow.ServerState.Id, ItemAssocMasterId = baseRow.ServerState.Id };
            foreach (long id in propDefIds.Where(s_rowValues.ContainsKey))
            {
                object val1 = s_rowValues[id](baseRow.ServerState), val2 = s_rowValues[id](compareRow.ServerState);
                if (!Equals(val1, val2))
                    difference.Add(new DataDifference(id, val1, val2));
            }
            long[] itemPropDefIds = propDefIds.Where(id => id > 0).ToArray();
            if (baseRow.ChildItemIterationID != compareRow.ChildItemIterationID && itemPropDefIds.Length > 0)
            {
                WS.PropInst[] values = Service(connection).GetItemProperties(new[] { baseRow.ChildItemIterationID, compareRow.ChildItemIterationID }, itemPropDefIds);
                foreach (long id in itemPropDefIds)
                {
                    object val1 = values.Where(v => v.EntityId == baseRow.ChildItemIterationID && v.PropDefId == id).Select(v => v.Val).FirstOrDefault();
                    object val2 = values.Where(v => v.EntityId == compareRow.ChildItemIterationID && v.PropDefId == id).Select(v => v.Val).FirstOrDefault();
                    if (!Equals(val1, val2))
                        difference.Add(new DataDifference(id, val1, val2));
                }
            }
            return difference.GetDifferences().Count > 0 ? difference : null;
        }

        private static BOMStructureDifference StructureDifference(ItemIterationDependency row, Dictionary<long, ItemRevision> revisions,
            BOMStructureDifference.StructureDifferenceType type)
        {
            ItemRevision child;
            revisions.TryGetValue(row.ChildItemIterationID, out child);
            return new BOMStructureDifference
            {
                Type = type,
                Item = child,
                ItemAssocId = row.ServerState.Id,
                ItemAssocMasterId = row.ServerState.Id,
                Quantity = row.Quantity,
                BomOrder = row.BOMOrder,
                PositionNumber = row.ServerState.PositionNum,
            };
        }
    }
}
