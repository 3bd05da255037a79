using System.Collections.Generic;

namespace Connectivity.Services.Item
{
    /// <summary> How one property's value differs between two BOMs: the value in each. </summary>
    public class DataDifference
    {
        public DataDifference(long propertyDefinitionId, object val1, object val2)
        {
            PropertyDefinitionId = propertyDefinitionId;
            Val1 = val1;
            Val2 = val2;
        }

        public long PropertyDefinitionId { get; private set; }

        public object Val1 { get; private set; }

        public object Val2 { get; private set; }
    }

    /// <summary> One difference between two BOMs, at one BOM row (and reference designator). </summary>
    public class BOMDifference
    {
        public ItemRevision Item { get; set; }

        public long ItemAssocId { get; set; }

        public long ItemAssocMasterId { get; set; }

        public long RefDesID { get; set; }
    }

    /// <summary> A row that only one of the two BOMs has, with the row's values. </summary>
    public class BOMStructureDifference : BOMDifference
    {
        public enum StructureDifferenceType
        {
            ADDED,
            REMOVED,
        }

        public StructureDifferenceType Type { get; set; }

        public double Quantity { get; set; }

        public string Units { get; set; }

        public int BomOrder { get; set; }

        public string PositionNumber { get; set; }

        public bool IsCad { get; set; }

        public bool IsGroup { get; set; }

        public double UnitSize { get; set; }

        public bool UnitSizeSpecified { get; set; }

        public int InstanceCount { get; set; }

        public bool InstanceCountSpecified { get; set; }
    }

    /// <summary> A row both BOMs have whose property values differ, by property definition id. </summary>
    public class BOMDataDifference : BOMDifference
    {
        private readonly Dictionary<long, DataDifference> m_differences = new Dictionary<long, DataDifference>();

        public void Add(DataDifference difference)
        {
            m_differences[difference.PropertyDefinitionId] = difference;
        }

        public Dictionary<long, DataDifference> GetDifferences()
        {
            return m_differences;
        }
    }

    /// <summary>
    /// An occurrence (reference designator) that differs: DiffType 1 when only the first BOM has
    /// it, 2 when only the second has it; Val1 and Val2 are its values in each.
    /// </summary>
    public class BOMOccuranceDifference : BOMDifference
    {
        public long OccId { get; set; }

        public int DiffType { get; set; }

        public object Val1 { get; set; }

        public object Val2 { get; set; }
    }

    /// <summary>
    /// The differences between two BOMs, grouped by where they stand: the path of the parent
    /// rows (tree compare) or none (flat compare), and the kind of detail. Occurrence differences
    /// are grouped under the detail id BOMCompareDetailId.
    /// </summary>
    public class BOMCompareResults
    {
        public const long BOMCompareDetailId = -1;

        /// <summary> Where a group of differences stands: the parent path and the detail id. </summary>
        public class BomCompareResultsKey
        {
            public BomCompareResultsKey(string pathKey, long idKey)
            {
                PathKey = pathKey;
                IdKey = idKey;
            }

            public string PathKey { get; private set; }

            public long IdKey { get; private set; }

            public override bool Equals(object obj)
            {
                BomCompareResultsKey other = obj as BomCompareResultsKey;
                return other != null && other.IdKey == IdKey && other.PathKey == PathKey;
            }

            public override int GetHashCode()
            {
                return IdKey.GetHashCode() ^ (PathKey == null ? 0 : PathKey.GetHashCode());
            }
        }

        private readonly Dictionary<BomCompareResultsKey, List<BOMDifference>> m_tree = new Dictionary<BomCompareResultsKey, List<BOMDifference>>();

        public BOMCompareResults(BOMLinkAndRevisions bomLinkAndRevisions)
        {
            BOMLinkAndRevisions = bomLinkAndRevisions;
        }

        /// <summary> The rows and iterations of the first BOM. </summary>
        public BOMLinkAndRevisions BOMLinkAndRevisions { get; private set; }

        public void Add(BomCompareResultsKey key, BOMDifference difference)
        {
            List<BOMDifference> differences;
            if (!m_tree.TryGetValue(key, out differences))
                m_tree[key] = differences = new List<BOMDifference>();
            differences.Add(difference);
        }

        /// <summary> The differences by parent path and detail id. </summary>
        public Dictionary<BomCompareResultsKey, List<BOMDifference>> GetResultTree()
        {
            return m_tree;
        }

        /// <summary> The differences by detail id alone, whatever parent they stand under. </summary>
        public Dictionary<BomCompareResultsKey, List<BOMDifference>> GetResultFlat()
        {
            Dictionary<BomCompareResultsKey, List<BOMDifference>> flat = new Dictionary<BomCompareResultsKey, List<BOMDifference>>();
            foreach (KeyValuePair<BomCompareResultsKey, List<BOMDifference>> entry in m_tree)
            {
                BomCompareResultsKey key = new BomCompareResultsKey(null, entry.Key.IdKey);
                List<BOMDifference> differences;
                if (!flat.TryGetValue(key, out differences))
                    flat[key] = differences = new List<BOMDifference>();
                differences.AddRange(entry.Value);
            }
            return flat;
        }
    }
}
