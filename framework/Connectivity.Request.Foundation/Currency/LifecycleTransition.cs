/*
 * Holds one transition of a lifecycle definition: the ids of its from and to states, the revision
 * bump, the release checks run before it, whether it uses its own security, and its rule sets.
 * Values are stored as given, except PeerReviewRules, which is never null after construction.
 * LifecycleDefinition copies only the list of transitions, so a transition object is shared by
 * every definition built from the same list, and edits to it show in all of them.
 */
using System.Collections.Generic;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> A transition between two states of a lifecycle definition, with its checks and actions. </summary>
    public class LifecycleTransition
    {
        public LifecycleTransition(long id, long fromStateId, long toStateId, BumpRevisionEnum bumpRevision, int syncPropJobOption,
            bool checkDepChildFilesReleased, bool checkDepChildFoldersReleased, bool checkContainedFilesReleased,
            bool checkLinkedFilesReleased, bool checkLinkedFoldersReleased, bool checkLinkedCustomEntitiesReleased,
            bool checkChildrenNotObsolete, bool checkLinkedItemsReleased, int itemFileLinksAreUpToDate,
            bool checkChildItemsAreReleased, bool checkChildItemsHaveBeenReleased, int itemFileLinksAreReleased,
            bool useTransitionBasedSecurity, RuleSet ruleSet, List<RuleSet> peerReviewRules)
        {
            Id = id;
            FromStateId = fromStateId;
            ToStateId = toStateId;
            BumpRevision = bumpRevision;
            SyncPropJobOption = syncPropJobOption;
            CheckDepChildFilesReleased = checkDepChildFilesReleased;
            CheckDepChildFoldersReleased = checkDepChildFoldersReleased;
            CheckContainedFilesReleased = checkContainedFilesReleased;
            CheckLinkedFilesReleased = checkLinkedFilesReleased;
            CheckLinkedFoldersReleased = checkLinkedFoldersReleased;
            CheckLinkedCustomEntitiesReleased = checkLinkedCustomEntitiesReleased;
            CheckChildrenNotObsolete = checkChildrenNotObsolete;
            CheckLinkedItemsReleased = checkLinkedItemsReleased;
            ItemFileLinksAreUpToDate = itemFileLinksAreUpToDate;
            CheckChildItemsAreReleased = checkChildItemsAreReleased;
            CheckChildItemsHaveBeenReleased = checkChildItemsHaveBeenReleased;
            ItemFileLinksAreReleased = itemFileLinksAreReleased;
            UseTransitionBasedSecurity = useTransitionBasedSecurity;
            RuleSet = ruleSet;
            // RuleSet may stay null; only the peer-review list is replaced by an empty one, so it
            // can be enumerated without a null check.
            PeerReviewRules = peerReviewRules ?? new List<RuleSet>();
        }

        public long Id { get; set; }
        /// <summary>
        /// These are ids, not states; LifecycleDefinition.GetState resolves them and returns null
        /// when the definition has no state with that id.
        /// </summary>
        public long FromStateId { get; set; }
        public long ToStateId { get; set; }
        /// <summary>
        /// NONE and NoChange are the same value, 0, so either name means no bump.
        /// </summary>
        public BumpRevisionEnum BumpRevision { get; set; }
        /// <summary>
        /// Kept as an int, so values with no member in SyncPropJobEnum can still be stored.
        /// </summary>
        public int SyncPropJobOption { get; set; }
        public bool CheckDepChildFilesReleased { get; set; }
        public bool CheckDepChildFoldersReleased { get; set; }
        public bool CheckContainedFilesReleased { get; set; }
        public bool CheckLinkedFilesReleased { get; set; }
        public bool CheckLinkedFoldersReleased { get; set; }
        public bool CheckLinkedCustomEntitiesReleased { get; set; }
        public bool CheckChildrenNotObsolete { get; set; }
        public bool CheckLinkedItemsReleased { get; set; }
        /// <summary>
        /// An int, not ItemFileLinkStatus, so combined flag values above Ignore (1), which have no
        /// named member, fit; the same holds for ItemFileLinksAreReleased.
        /// </summary>
        public int ItemFileLinksAreUpToDate { get; set; }
        public bool CheckChildItemsAreReleased { get; set; }
        public bool CheckChildItemsHaveBeenReleased { get; set; }
        public int ItemFileLinksAreReleased { get; set; }
        public bool UseTransitionBasedSecurity { get; set; }
        public RuleSet RuleSet { get; set; }
        public List<RuleSet> PeerReviewRules { get; set; }
    }
}
