using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;
using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document.Objects;

namespace Connectivity.Explorer.DocumentPS.Admin.ViewModel
{
	/// <summary>
	/// Class that holds the display properties for Document/ItemLifeCycleTransition
	/// </summary>
    public class EditTransition
    {
        #region Constructor
        public EditTransition()
        {
            m_isTransitionChanged = false;
            m_isToStateReleased = false;
            m_fromStateName = string.Empty;
            m_toStateName = string.Empty;
            m_isCustomJobTypeListChanged = false;
        }
        #endregion Constructor

        #region Properties
        public LifecycleTransition ChangedTransition
        {
            get { return m_changedTransition; }
            set { m_changedTransition = value; }
        }

        public List<LifecycleACE> ChangedTransitionACL
        {
            get { return m_changedTransitionACL; }
            set { m_changedTransitionACL = value; }
        }

        public bool IsTransitionChanged
        {
            get { return m_isTransitionChanged; }
            private set { m_isTransitionChanged = value; }
        }

        public bool IsTransitionCustomJobTypeListChanged
        {
            get { return m_isCustomJobTypeListChanged; }
            set { m_isCustomJobTypeListChanged = value; }
        }

        public string FromStateName
        {
            get { return m_fromStateName; }
            private set { m_fromStateName = value; }
        }

        public string ToStateName
        {
            get { return m_toStateName; }
            private set { m_toStateName = value; }
        }

        public bool IsToStateReleased
        {
            get { return m_isToStateReleased; }
            private set { m_isToStateReleased = value; }
        }

        public List<string> ChangedCustomJobTypeList
        {
            get
            {
                return m_changedCustomJobTypeList;
            }
            set
            {
                m_changedCustomJobTypeList = value;
            }
        }

        #endregion Properties

        #region Public
        /// <summary>
        /// Determines if the specified New Transition first.
        /// </summary>
        /// <param name="newTransitionACL">The New Transition ACL.</param>
        /// <returns></returns>
        public bool IsTransitionACLChanged(List<LifecycleACE> newTransitionACL)
        {
            // Reset for each new ACE below; it is true only while a match for the current ACE has
            // been found.
            bool bResult = false;

            // A null list on either side always counts as changed, even when both are null, so a
            // missing ACL forces the update path.
            if ((newTransitionACL == null) ||
                (m_changedTransitionACL == null))
            {
                return true;
            }

            // A count mismatch is decisive without any element comparison. Equal counts alone
            // prove nothing, because duplicates are not paired off: new {A, A} against old {A, B}
            // reads as unchanged.
            if (newTransitionACL.Count != m_changedTransitionACL.Count)
            {
                return true;
            }

            foreach (LifecycleACE newACE in newTransitionACL)
            {
                bResult = false;

                //compare this ace with every ace in oldAcl and see if any match the
                //current ace perfectly.
                foreach (LifecycleACE oldValueACE in m_changedTransitionACL)
                {
                    if (newACE.Equals(oldValueACE))
                    {   // comparison will be fine for eqaulity
                        bResult = true;
                        break;
                    }
                }

                // if there were no matches for the new ace, then lists are different
                if (!bResult)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines if the specified New RuleSet first.
        /// </summary>
        /// <param name="newConditionList">The New RuleSet list of current state.</param>
        /// <returns></returns>
        public bool IsRuleSetListChanged(List<RuleSet> newConditionList)
        {
            // A null transition, a null peer review list or a null incoming list always reads as
            // changed, so the caller replaces the rules.
            if (this.m_changedTransition == null
                || this.m_changedTransition.PeerReviewRules == null
                || newConditionList == null)
            {
                return true;
            }

            if (newConditionList.Count != m_changedTransition.PeerReviewRules.Count)
            {
                return true;
            }

            // Rule sets are matched by Equals, and a match then also needs identical conditions. A
            // rule set whose conditions differ makes the whole list count as changed.
            foreach (RuleSet newRule in newConditionList)
            {
                bool result = false;

                //compare this rule set with every rule set of the transition and see if any match the
                //current rule set perfectly.
                foreach (RuleSet item in this.m_changedTransition.PeerReviewRules)
                {
                    if (newRule.Equals(item))
                    {   // comparison will be fine for eqaulity
                        // Only the first Equals match is checked. A later old rule set with
                        // matching conditions is never tried, because of the break.
                        result = !IsConditionListChanged(newRule.Conditions, item.Conditions);
                        break;
                    }
                }

                // if there were no matches for the newRule, then lists are different
                if (!result)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines if the specified New Condition first.
        /// </summary>
        /// <param name="newConditionList">The New Condition list of current state.</param>
        /// <returns></returns>
        public bool IsConditionListChanged(List<Condition> newConditionList)
        {
            // Null checks cover the transition, its RuleSet and the incoming list, but not
            // RuleSet.Conditions, which the count check below reads directly.
            if (this.m_changedTransition == null
                || this.m_changedTransition.RuleSet == null
                || newConditionList == null)
            {
                return true;
            }

            // The count is compared first, so the membership loop only runs for lists of equal
            // length. Membership is one-way (new in old), and duplicates are not counted.
            if (newConditionList.Count != m_changedTransition.RuleSet.Conditions.Count)
            {
                return true;
            }

            foreach (Condition newCondition in newConditionList)
            {
                bool result = false;

                //compare this condition with every condition of the transition and see if any match the
                //current condition perfectly.
                foreach (Condition item in this.m_changedTransition.RuleSet.Conditions)
                {
                    if (newCondition.Equals(item))
                    {   // comparison will be fine for eqaulity
                        result = true;
                        break;
                    }
                }

                // if there were no matches for the newCondition, then lists are different
                if (!result)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same one-way membership test as the public overload, but it compares two given lists and
        /// has no null checks. Both lists must be non-null.
        /// </summary>
        private bool IsConditionListChanged(List<Condition> newConditionList, List<Condition> oldConditionList)
        {
            if (newConditionList.Count != oldConditionList.Count)
            {
                return true;
            }

            foreach (Condition newCondition in newConditionList)
            {
                bool result = false;
                foreach (Condition item in oldConditionList)
                {
                    if (newCondition.Equals(item))
                    {   // comparison will be fine for eqaulity
                        result = true;
                        break;
                    }
                }

                // if there were no matches for the newCondition, then lists are different
                if (!result)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines weather the custom job type list has changed.
        /// </summary>
        /// <param name="newCustomJobTypeList">The collection of custom job types</param>
        /// <returns></returns>
        public bool IsCustomJobTypeListChanged(List<string> newCustomJobTypeList)
        {
            // Both null counts as unchanged here, unlike the ACL and condition checks. Only one
            // null counts as changed.
            if(m_changedCustomJobTypeList == null && newCustomJobTypeList == null) return false;
            if(m_changedCustomJobTypeList == null || newCustomJobTypeList == null) return true;

            if (newCustomJobTypeList.Count != m_changedCustomJobTypeList.Count)
            {
                return true;
            }
            // This checks old-in-new only, which is enough once the counts match, except with
            // duplicates: old {a, a} against new {a, b} reads as unchanged.
            return m_changedCustomJobTypeList.Any(x => !newCustomJobTypeList.Contains(x));
        }

        /// <summary>
        /// Globalize LifecycleStateTransition ACL
        /// </summary>
        public void GlobalizePermission()
        {
            if (m_changedTransitionACL != null && m_changedTransitionACL.Count > 0)
            {
                foreach (LifecycleACE ace in m_changedTransitionACL)
                {
                    // This runs once after loading. The stored value becomes display text, and
                    // after that it no longer equals ALLOW.
                    ace.Permission = ace.Permission.Equals(ALLOW) ? Explorer.DocumentPS.Resource.Transition_ACE_Allow : Explorer.DocumentPS.Resource.Transition_ACE_Deny;
                }
            }
        }

        /// <summary>
        /// Initializes the specified current transition.
        /// </summary>
        /// <param name="currentTransition">The current transition.</param>
        /// <param name="fromState">From state.</param>
        /// <param name="toState">To state.</param>
        public void Initialize(LifecycleTransition currentTransition, string fromState, string toState,bool isToStateReleased)
        {
            // Loads the transition, its ACL, its custom job types and the state names into this
            // editor. Change flags are not reset here.
            this.ChangedTransition = currentTransition;
            
			//If Transition based security not used, we don't need to get all ACE 
            if (currentTransition.UseTransitionBasedSecurity)
            {
                ChangedTransitionACL = DocumentPSRequestWrappers.GetFileLifecycleStateTransitionACEs(currentTransition);
            }

            if (ChangedTransitionACL == null)
            {
                this.ChangedTransitionACL = new List<LifecycleACE>();
            }

            // One transition id is passed, and First() takes its job type list. An empty result
            // would throw here, and a null entry is replaced with an empty list just below.
            ChangedCustomJobTypeList = LifecycleServices.Instance.GetJobTypesByLifeCycleStateTransitionIds(ConnectionManager.Instance.Connection, new List<long> { ChangedTransition.Id }).First();

            if (ChangedCustomJobTypeList == null)
            {
                ChangedCustomJobTypeList = new List<string>();
            }

            // Must run after the ACL is loaded, so that the fetched permissions are turned into
            // display text.
            GlobalizePermission();

            FromStateName = fromState;
            ToStateName = toState;
            IsToStateReleased = isToStateReleased;
        }

        /// <summary>
        /// Updates if any of the values have been changed.
        /// </summary>
        /// <param name="bumpRevision">is the Bump revision set</param>
        /// <param name="syncPropJobOption">What the state of the sync: Option</param>
        /// <param name="bCheckDepChildFilesReleased">is the DepChildFilesReleased checkbox set</param>
        /// <param name="bCheckDepChildFoldersReleased">is the DepChildFoldersReleased checkbox set</param>
        /// <param name="bCheckContainedFilesReleased">is the CheckContainedFilesReleased checkbox set</param>
        /// <param name="bCheckLinkedFilesReleased">is the LinkedFilesReleased checkbox set</param>
        /// <param name="bCheckLinkedFoldersReleased">is the LinkedFoldersReleased checkbox set</param>
        /// <param name="bCheckLinkedCustomEntitiesReleased">is the bCheckLinkedCustomEntitiesReleased checkbox set</param>
        /// <param name="bCheckChildrenNotObsolete">is the ChildrenNotObsolete checkbox set</param>
        /// <param name="bCheckLinkedItemsReleased">is the LinkedItemsReleased checkbox set</param>
        /// <param name="itemFileLinksAreUpToDate">Check that item-file links of type up-to-date</param>
        /// <param name="bCheckChildItemsAreReleased">Check that all child items are published</param>
        /// <param name="bCheckChildItemsHaveBeenReleased">Check that all child items have been published</param>
        /// <param name="itemFileLinksAreReleased">Check that item-file links of type released</param>
        /// <param name="useTransitionBasedSecurity">Transition Based Security</param>
        /// <param name="transitionACL">Transition ACE List</param>
        /// <param name="conditionList">What the Condition list</param>
        /// <param name="peerReviewRules">What are the peerReviewRules</param>
        /// <param name="customJobTypeList">What are the customJobTypes</param>
        public void UpdateWithChangedTransition(
            BumpRevisionEnum bumpRevision,
            int syncPropJobOption,
            bool bCheckDepChildFilesReleased,
            bool bCheckDepChildFoldersReleased,
            bool bCheckContainedFilesReleased,
            bool bCheckLinkedFilesReleased,
            bool bCheckLinkedFoldersReleased,
            bool bCheckLinkedCustomEntitiesReleased,
            bool bCheckChildrenNotObsolete,
            bool bCheckLinkedItemsReleased,
            int itemFileLinksAreUpToDate,
            bool bCheckChildItemsAreReleased,
            bool bCheckChildItemsHaveBeenReleased,
            int itemFileLinksAreReleased,
            bool useTransitionBasedSecurity,
            List<LifecycleACE> transitionACL,
            List<Condition> conditionList,
            List<RuleSet> peerReviewRules,
            List<string> customJobTypeList)
        {
            // followings are the display values for the bump bumpRevision check box in this dialog.
            // we need to compare it with the value of the current transition definitions to see if the current three
            // user specified options have been changed for the current transition.
            if (bumpRevision != ChangedTransition.BumpRevision)
            {
                IsTransitionChanged = true;
                ChangedTransition.BumpRevision = bumpRevision;
            }

            // Process job
            if (syncPropJobOption != ChangedTransition.SyncPropJobOption)
            {
                IsTransitionChanged = true;
                ChangedTransition.SyncPropJobOption = syncPropJobOption;
            }

            if (useTransitionBasedSecurity != ChangedTransition.UseTransitionBasedSecurity)
            {
                IsTransitionChanged = true;
                ChangedTransition.UseTransitionBasedSecurity = useTransitionBasedSecurity;
            }

            if (bCheckDepChildFilesReleased != ChangedTransition.CheckDepChildFilesReleased)
            {
                IsTransitionChanged = true;
                ChangedTransition.CheckDepChildFilesReleased = bCheckDepChildFilesReleased;
            }

            if (bCheckDepChildFoldersReleased != ChangedTransition.CheckDepChildFoldersReleased)
            {
                IsTransitionChanged = true;
                ChangedTransition.CheckDepChildFoldersReleased = bCheckDepChildFoldersReleased;
            }

            if (bCheckContainedFilesReleased != ChangedTransition.CheckContainedFilesReleased)
            {
                IsTransitionChanged = true;
                ChangedTransition.CheckContainedFilesReleased = bCheckContainedFilesReleased;
            }

            if (bCheckLinkedFilesReleased != ChangedTransition.CheckLinkedFilesReleased)
            {
                IsTransitionChanged = true;
                ChangedTransition.CheckLinkedFilesReleased = bCheckLinkedFilesReleased;
            }

            if (bCheckLinkedFoldersReleased != ChangedTransition.CheckLinkedFoldersReleased)
            {
                IsTransitionChanged = true;
                ChangedTransition.CheckLinkedFoldersReleased = bCheckLinkedFoldersReleased;
            }

            if (bCheckLinkedCustomEntitiesReleased != ChangedTransition.CheckLinkedCustomEntitiesReleased)
            {
                IsTransitionChanged = true;
                ChangedTransition.CheckLinkedCustomEntitiesReleased = bCheckLinkedCustomEntitiesReleased;
            }

            if (bCheckLinkedItemsReleased != ChangedTransition.CheckLinkedItemsReleased)
            {
                IsTransitionChanged = true;
                ChangedTransition.CheckLinkedItemsReleased = bCheckLinkedItemsReleased;
            }

            if (itemFileLinksAreUpToDate != ChangedTransition.ItemFileLinksAreUpToDate)
            {
                IsTransitionChanged = true;
                ChangedTransition.ItemFileLinksAreUpToDate = itemFileLinksAreUpToDate;
            }

            if (bCheckChildrenNotObsolete != ChangedTransition.CheckChildrenNotObsolete)
            {
                IsTransitionChanged = true;
                ChangedTransition.CheckChildrenNotObsolete = bCheckChildrenNotObsolete;
            }

            if (bCheckChildItemsAreReleased != ChangedTransition.CheckChildItemsAreReleased)
            {
                IsTransitionChanged = true;
                ChangedTransition.CheckChildItemsAreReleased = bCheckChildItemsAreReleased;
            }

            if (bCheckChildItemsHaveBeenReleased != ChangedTransition.CheckChildItemsHaveBeenReleased)
            {
                IsTransitionChanged = true;
                ChangedTransition.CheckChildItemsHaveBeenReleased = bCheckChildItemsHaveBeenReleased;
            }

            if (itemFileLinksAreReleased != ChangedTransition.ItemFileLinksAreReleased)
            {
                IsTransitionChanged = true;
                ChangedTransition.ItemFileLinksAreReleased = itemFileLinksAreReleased;
            }

            // the file lifecycle state transition has been changed.
            if (IsTransitionACLChanged(transitionACL))
            {
                IsTransitionChanged = true;
                ChangedTransitionACL.Clear();
                foreach (LifecycleACE lifecycleACE in transitionACL)
                {
                    ChangedTransitionACL.Add(lifecycleACE);
                }
            }

            // the file lifecycle state transition condition has been changed.
            if (ChangedTransition.RuleSet != null && IsConditionListChanged(conditionList))
            {
                IsTransitionChanged = true;
                ChangedTransition.RuleSet.Conditions.Clear();
                foreach (Condition condition in conditionList)
                {
                    ChangedTransition.RuleSet.Conditions.Add(condition);
                }
            }

            // the file lifecycle state transition custom job types have been changed.
            if (IsCustomJobTypeListChanged(customJobTypeList))
            {
                IsTransitionCustomJobTypeListChanged = true;
                // ChangedCustomJobTypeList must be non-null here, which holds after Initialize. If
                // customJobTypeList is null while the old list is non-null, the foreach throws.
                ChangedCustomJobTypeList.Clear();
                foreach (string jobType in customJobTypeList)
                {
                    ChangedCustomJobTypeList.Add(jobType);
                }
            }

            // the file lifecycle state transition peer review rules have been changed.
            if (IsRuleSetListChanged(peerReviewRules))
            {
                IsTransitionChanged = true;
                // ToList makes a copy, so later edits to the caller's list do not reach the
                // transition.
                ChangedTransition.PeerReviewRules = peerReviewRules.ToList();
            }
        }

        /// <summary>
        /// Updates the lifecycle state transition.
        /// </summary>
        public void UpdateLifecycleStateTransition()
        {
            // Sends only what changed: transition settings and ACL together in one call, and job
            // types in a separate call. Neither flag is cleared afterwards.
            if (IsTransitionChanged)
            {
                DocumentPSRequestWrappers.UpdateLifecycleStateTransition(ChangedTransition, ChangedTransitionACL);
            }

            if(IsTransitionCustomJobTypeListChanged)
            {
                LifecycleServices.Instance.UpdateLifeCycleStateTransitionJobTypes(ConnectionManager.Instance.Connection, 
                                    ChangedTransition.Id,
                                    ChangedCustomJobTypeList);
            }
        }
        #endregion Public
        #region Fields

        private LifecycleTransition m_changedTransition = null;
        private List<LifecycleACE> m_changedTransitionACL = null;
        private bool m_isTransitionChanged = false;
        private string m_fromStateName = string.Empty;
        private string m_toStateName = string.Empty;
        private bool m_isToStateReleased = false;
        private bool m_isCustomJobTypeListChanged = false;
        private List<string> m_changedCustomJobTypeList = null;
        private const string ALLOW = "Allow";

        #endregion Fields

    }
}
