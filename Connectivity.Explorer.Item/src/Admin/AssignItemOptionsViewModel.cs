/*
 * Loads the server's item-assignment settings into "original" fields when the view model is
 * constructed, lets the caller edit a matching set of "new" values, and writes back only the
 * settings that differ. GetOptionsFromServer reads the BOM-row paste behavior, the assignment
 * restriction flags and the COUI enablement, after refreshing that cache. It also clears the
 * grouping and update-link caches. SetOptionsOnServer compares each new value with its baseline
 * and sends only the changed ones. Failures in the behavior, restriction and enablement writes are
 * shown with Library.ShowError instead of being thrown; grouping and update-link values are
 * assigned through their cache singletons.
 */
using System;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Services.Item;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Item.Services;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.Item.Admin
{
    public class AssignItemOptionsViewModel
    {
        /// <summary>
        /// Set in GetOptionsFromServer by mapping the server's ItemAssignBhv to AssignItemOptions,
        /// and exposed read-only through OriginalOptions.
        /// </summary>
        private AssignItemOptions m_originalBomRowsOption;
        public  AssignItemOptions OriginalOptions { get { return m_originalBomRowsOption; } }

        /// <summary>
        /// GetOptionsFromServer does not fill this field, so it holds eNone (the enum's first
        /// member) until NewOptions is assigned; SetOptionsOnServer writes it whenever it differs
        /// from the loaded option.
        /// </summary>
        private AssignItemOptions m_newBomRowsOption;
        public AssignItemOptions NewOptions 
        {
            get 
            { 
                return m_newBomRowsOption; 
            }
            set 
            { 
                m_newBomRowsOption = value; 
            }
        }

        /// <summary>
        /// Both fields are bit flags starting at eBaseState; GetOptionsFromServer gives them the
        /// same server value, so they differ only after a New* setter changes a bit.
        /// </summary>
        private ItemAssignRestric m_originalAssignRestrictions = ItemAssignRestric.eBaseState;
        private ItemAssignRestric m_newAssignRestrictions = ItemAssignRestric.eBaseState;

        public bool OriginalRestrictAssignDesignFiles
        {
            get 
            { 
                // A nonzero result after masking means the eLatestVersion bit is set, whatever
                // other bits are set.
                return (m_originalAssignRestrictions & ItemAssignRestric.eLatestVersion) > 0;
            }
        }

        public bool NewRestrictAssignDesignFiles
        {
            get
            {
                return (m_newAssignRestrictions & ItemAssignRestric.eLatestVersion) > 0;
            }
            set
            {
                // Setting ORs the bit in and clearing ANDs with its complement, so the other bits
                // are kept; with eLatestVersion and eNonBomsOnly both set, clearing this one
                // leaves eNonBomsOnly set.
                if (value)
                {
                    m_newAssignRestrictions |= ItemAssignRestric.eLatestVersion;
                }
                else
                {
                    m_newAssignRestrictions &= ~ItemAssignRestric.eLatestVersion;
                }
            }
        }

        public bool OriginalRestrictAssignMissingBom
        {
            get 
            { 
                // Same test as above, but on the eNonBomsOnly bit.
                return (m_originalAssignRestrictions & ItemAssignRestric.eNonBomsOnly) > 0; 

            }
        }

        public bool NewRestrictAssignMissingBom
        {
            get
            {
                return (m_newAssignRestrictions & ItemAssignRestric.eNonBomsOnly) > 0;
            }
            set
            {
                if (value)
                {
                    m_newAssignRestrictions |= ItemAssignRestric.eNonBomsOnly;
                }
                else
                {
                    m_newAssignRestrictions &= ~ItemAssignRestric.eNonBomsOnly;
                }
            }
        }
        
        /// <summary>
        /// Both enablement objects are assigned in GetOptionsFromServer, so these properties need
        /// the constructor to have run.
        /// </summary>
        private ItemCOUIEnablement m_originalItemCOUIEnablement;
        public bool OriginalAssignDuplicatesEnabled
        {
            get
            {
                return m_originalItemCOUIEnablement.ItemAssignDuplicatesEnabled;
            }
        }

        /// <summary>
        /// Built by passing the original to the ItemCOUIEnablement constructor; the New* properties
        /// read and write this object's fields, and SetOptionsOnServer sends it only when Equals
        /// reports a difference from the original.
        /// </summary>
        private ItemCOUIEnablement m_newItemCOUIEnablement;
        public bool NewAssignDuplicatesEnabled
        {
            get
            {
                return m_newItemCOUIEnablement.ItemAssignDuplicatesEnabled;
            }
            set
            {
                m_newItemCOUIEnablement.ItemAssignDuplicatesEnabled = value;
            }
        }

        public bool OriginalAllowAssignDuplicatesOverride
        {
            get
            {
                return m_originalItemCOUIEnablement.AllowItemAssignDuplicatesOverride;
            }
        }

        public bool NewAllowAssignDuplicatesOverride
        {
            get
            {
                return m_newItemCOUIEnablement.AllowItemAssignDuplicatesOverride;
            }
            set
            {
                m_newItemCOUIEnablement.AllowItemAssignDuplicatesOverride = value;
            }
        }
        
        /// <summary>
        /// Determines if explorer GROUP behavior is set to group bom rows like design Bom
        /// </summary>
        public bool OriginalGroupBomRowsLikeDesignBom
        {
            // Read live from the grouping cache on every get instead of being stored at load time.
            get
            {
                return ItemGroupingBehaviorCache.Instance.GroupBomRowsLikeDesignBom;
            }
        }

        /// <summary>
        /// Not loaded from the server, so it starts false; SetOptionsOnServer compares it against
        /// the live cache value, not a stored original.
        /// </summary>
        private bool m_newGroupBomRowsLikeDesignBom;
        public bool NewGroupBomRowsLikeDesignBom
        {
            get
            {
                return m_newGroupBomRowsLikeDesignBom;
            }
            set
            {
                m_newGroupBomRowsLikeDesignBom = value;
            }
        }

        /// <summary>
      /// Determines if explorer GROUP behavior is set to allow users to edit
      /// </summary>
        public bool OriginalAllowUserGroupEditing
        {
            get
            {
                return ItemGroupingBehaviorCache.Instance.AllowUserGroupEditing;
            }
        }

        /// <summary>
        /// Starts false and is compared against the live cache in SetOptionsOnServer, like the
        /// grouping flag above.
        /// </summary>
        private bool m_newAllowUserGroupEditing;
        /// <summary>
      /// Determines if explorer GROUP behavior is set to allow users to edit
      /// </summary>
        public bool NewAllowUserGroupEditing
        {
            get
            {
                return m_newAllowUserGroupEditing;
            }
            set
            {
                m_newAllowUserGroupEditing = value;
            }
        }

        public ItemSubComponentLinkType OriginalAssignUpdateLinks
        {
            get
            {
                // Reads the live cache, while SetOptionsOnServer compares against the snapshot in
                // m_originalAssignUpdateLinks taken at load time.
                return ItemAssignUpdateLinksCache.Instance.ItemAssignUpdateLinks;
            }
        }

        private ItemSubComponentLinkType m_originalAssignUpdateLinks;
        /// <summary>
        /// Holds the enum default until NewAssignUpdateLinks is set.
        /// </summary>
        private ItemSubComponentLinkType m_newAssignUpdateLinks;
        public ItemSubComponentLinkType NewAssignUpdateLinks
        {
            get
            {
                return m_newAssignUpdateLinks;
            }
            set
            {
                m_newAssignUpdateLinks = value;
            }
        }

        public AssignItemOptionsViewModel()
        {
            // Server reads happen synchronously here, and exceptions from them are not caught, so
            // construction fails if a read fails.
            GetOptionsFromServer();
        }

        private void GetOptionsFromServer()
        {
            //ASSIGN BOM ROW PASTE
            ItemAssignBhv bi = ItemServices.Instance.GetItemAssignmentBehavior(ConnectionManager.Instance.Connection);
            // Any value other than the two detail behaviors, including the default, maps to eNone.
            switch (bi)
            {
                default:
                    m_originalBomRowsOption = AssignItemOptions.eNone;
                    break;
                case ItemAssignBhv.ExistingBomRowDetails:
                    m_originalBomRowsOption = AssignItemOptions.eExisting;
                    break;
                case ItemAssignBhv.AllBomRowDetails:
                    m_originalBomRowsOption = AssignItemOptions.eAll;
                    break;
            }

            //ASSIGN RESTRICTIONS
            m_originalAssignRestrictions = m_newAssignRestrictions = ItemServices.Instance.GetItemAssignmentRestrictions(ConnectionManager.Instance.Connection);

            // When a RefreshCache delegate is set it refreshes the enablement cache; otherwise
            // ItemCOUIEnablementUtils.GetServerState is called instead. Either way this runs
            // before the cache is read on the next lines.
            if (ItemCOUIEnablementCache.Instance.RefreshCache != null)
            {
                ItemCOUIEnablementCache.Instance.RefreshCache(false);
            }
            else
            {
                ItemCOUIEnablementUtils.GetServerState(false);
            }
            m_originalItemCOUIEnablement = ItemCOUIEnablementCache.Instance.ItemCOUIEnablement;
            m_newItemCOUIEnablement = new ItemCOUIEnablement(m_originalItemCOUIEnablement);

            //GROUPING BEHAVIOR
            ItemGroupingBehaviorCache.ClearCache();
            ItemGroupingBehaviorCache behaviorCache = ItemGroupingBehaviorCache.Instance;

            //ASSIGN UPDATE LINKS
            ItemAssignUpdateLinksCache.ClearCache();
            // Snapshot taken right after the cache is cleared; SetOptionsOnServer compares the new
            // value with this snapshot.
            m_originalAssignUpdateLinks = ItemAssignUpdateLinksCache.Instance.ItemAssignUpdateLinks;
        }

        /// <summary>
        /// Each setting is checked and written on its own, in this order: behavior, restrictions,
        /// enablement, grouping flags, update links. A failure in one of the first three is shown
        /// and the rest still run; the cache assignments at the end are not wrapped, so their
        /// exceptions propagate.
        /// </summary>
        public void SetOptionsOnServer()
        {
            if (m_newBomRowsOption != m_originalBomRowsOption)
            {
                // Reverses the mapping in GetOptionsFromServer: eNone becomes
                // default(ItemAssignBhv), which the default branch there maps back to eNone.
                switch (m_newBomRowsOption)
                {
                    case AssignItemOptions.eNone:
                        SetItemAssignmentBehavior(default(ItemAssignBhv));
                        break;
                    case AssignItemOptions.eExisting:
                        SetItemAssignmentBehavior(ItemAssignBhv.ExistingBomRowDetails);
                        break;
                    case AssignItemOptions.eAll:
                        SetItemAssignmentBehavior(ItemAssignBhv.AllBomRowDetails);
                        break;
                }
            }

            if (m_originalAssignRestrictions != m_newAssignRestrictions)
            {
                SetItemAssignmentRestrictions(m_newAssignRestrictions);
            }

            if (!m_newItemCOUIEnablement.Equals(m_originalItemCOUIEnablement))
            {
                SetItemCOUIEnablementBehavior(m_newItemCOUIEnablement);
            }

            // Compared with the current cache value, so a write happens only when the cache
            // disagrees with the edited value at save time.
            if (m_newGroupBomRowsLikeDesignBom != ItemGroupingBehaviorCache.Instance.GroupBomRowsLikeDesignBom )
            {
                ItemGroupingBehaviorCache.Instance.GroupBomRowsLikeDesignBom = m_newGroupBomRowsLikeDesignBom;
            }

            if (m_newAllowUserGroupEditing != ItemGroupingBehaviorCache.Instance.AllowUserGroupEditing)
            {
                ItemGroupingBehaviorCache.Instance.AllowUserGroupEditing = m_newAllowUserGroupEditing;
            }

            // Compared with the load-time snapshot rather than the live cache.
            if (m_newAssignUpdateLinks != m_originalAssignUpdateLinks)
            {
                ItemAssignUpdateLinksCache.Instance.ItemAssignUpdateLinks = m_newAssignUpdateLinks;
            }
        }

        /// <summary>
        /// Any exception from the service call is shown to the user and swallowed, so
        /// SetOptionsOnServer cannot tell that the write failed.
        /// </summary>
        private void SetItemAssignmentBehavior(ItemAssignBhv behavior)
        {
            try
            {
                ItemServices.Instance.SetItemAssignmentBehavior(ConnectionManager.Instance.Connection, behavior);
           }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);               
            }
        }

        /// <summary>
        /// Same show-and-swallow handling as SetItemAssignmentBehavior, for the restriction flags.
        /// </summary>
        private void SetItemAssignmentRestrictions(ItemAssignRestric restrictions)
        {
            try
            {
                ItemServices.Instance.SetItemAssignmentRestrictions(ConnectionManager.Instance.Connection, restrictions);                    
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);                
            }
        }

        /// <summary>
        /// Sends the whole enablement object through ItemCOUIEnablementUtils.Update; errors are
        /// shown and swallowed.
        /// </summary>
        private void SetItemCOUIEnablementBehavior(ItemCOUIEnablement enableSettings)
        {
            try
            {
                ItemCOUIEnablementUtils.Update(enableSettings);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }

        /// <summary>
        /// eNone, eExisting and eAll pair with default(ItemAssignBhv), ExistingBomRowDetails and
        /// AllBomRowDetails in the two switches above.
        /// </summary>
        public enum AssignItemOptions{eNone, eExisting, eAll};

    }
}
