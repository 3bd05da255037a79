using System;
using System.Collections.Generic;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// An item iteration as the BOM of a given date shows it: the iteration, its revision label
    /// and version, and the date from which it is the effective one.
    /// </summary>
    public class BOMEffectiveRevision
    {
        public BOMEffectiveRevision()
        {
        }

        /// <summary> The iteration, effective from its last change. </summary>
        public BOMEffectiveRevision(ItemRevision itemRevision)
            : this(itemRevision.LastModDate, itemRevision)
        {
        }

        public BOMEffectiveRevision(DateTime effectiveDate, ItemRevision itemRevision)
        {
            EffectiveDate = effectiveDate;
            ItemIterationId = itemRevision.IterationID;
            RevisionDisplay = itemRevision.Revision;
            VersionNumber = itemRevision.VersionNumber;
        }

        public long ItemIterationId { get; set; }

        public string RevisionDisplay { get; set; }

        public long VersionNumber { get; set; }

        public DateTime EffectiveDate { get; set; }
    }

    /// <summary> The effective iterations of an item's revision history, one a revision. </summary>
    public class EffectiveRevisionCollection
    {
        public EffectiveRevisionCollection(IEnumerable<ItemRevision> historyRevisions)
        {
            EffectiveRevisions = new List<BOMEffectiveRevision>();
            foreach (ItemRevision itemRevision in historyRevisions)
                EffectiveRevisions.Add(new BOMEffectiveRevision(itemRevision));
        }

        public List<BOMEffectiveRevision> EffectiveRevisions { get; private set; }

        public int Count
        {
            get { return EffectiveRevisions.Count; }
        }
    }

    /// <summary>
    /// One occurrence of a component in the BOM of a root iteration: its parent occurrence, the
    /// BOM row (link master) it stands for, its position among its siblings, its detail id
    /// (reference designator) and its path of occurrences from the root.
    /// </summary>
    public class BOMOccurrence
    {
        public long OccurrenceId { get; set; }

        public long ParentOccurrenceId { get; set; }

        public long RootIID { get; set; }

        public long AssocMasterId { get; set; }

        public int Position { get; set; }

        public string DetailId { get; set; }

        public string Path { get; set; }
    }
}
