/*
 * Supplies item-specific security behaviour to EntitySecurityProperties for one item revision.
 * Items support override and security mode but not copy or security status, and their ACL can be
 * edited only in override mode. ACL sets are read, and the system ACL is written, through
 * RequestWrapper for the stored revision.
 */
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Request.Document;
using Connectivity.Request.Document.Request.Acls;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item.ViewModel
{
    public class ItemSecurityProperties : EntitySecurityProperties
    {
        private ItemRevision m_itemRevision;


        public ItemSecurityProperties(ItemRevision itemRevision)
        {
            m_itemRevision = itemRevision;
            InitACLs();
        }


        public override bool SupportsCopy
        {
            get { return false; }
        }

        public override bool SupportsOverride
        {
            get { return true; }
        }

        public override bool SupportsSecurityMode
        {
            get { return true; }
        }

        public override bool GetCanEditAcl(bool bIsOverride)
        {
            return bIsOverride;
        }

        public override bool SupportsSecurityStatus
        {
            get { return false; }
        }
        
        public override string EntityTypeName
        {
            get { return "ITEM"; }
        }

        public override void CommitChanges()
        {
            // In override mode, a cached ACL is applied and then cleared. Outside override mode
            // with SysOverrideBeh, the override list is emptied.
            if( OverrideMode )
            {
                if( CachedOverrideACL != null )
                {
                    SetOverrideACL(CachedOverrideACL);
                    SetCachedOverrideACL(null);
                }
            }
            else if (SysOverrideBeh)
            {
                m_overrideACL.Clear();
            }

            // Outside override mode with SysOverrideBeh, the list was just cleared, so an empty
            // ACL is written.
            if (OverrideAclModified || (OverrideMode == false && SysOverrideBeh))
            {
                Ace[] aceArray = m_overrideACL.ToArray();
                Acl acl = RequestWrapper.CreateSystemAclRequestWrapper(aceArray);
                RequestWrapper.SetSystemAclRequestWrapper(m_itemRevision, acl);

                // Set only when an ACL was actually sent.
                m_bHasBeenUpdated = true;
            }
        }

        protected override EntAclSets EntityAclSets
        {
            get { return RequestWrapper.GetEntityAclSetsRequestWrapper(m_itemRevision); }
        }

        /// <summary>
        /// Does nothing for items.
        /// </summary>
        protected override void InitParentACL()
        {
        }
    }
}
