/*
 * Adapts the shared entity security editor to the access list of a custom entity definition.
 * Editing the list and choosing a security mode are allowed, while copy, override and security
 * status are turned off. The commit and parent-list steps do nothing here.
 */
using System.Collections.Generic;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Request.Document;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using EntAclSets = Connectivity.Request.Document.Request.Acls.EntAclSets;

namespace Connectivity.Explorer.DocumentPS.Admin.ViewModel
{
    public class CustomEntityDefinitionSecurity : EntitySecurityProperties
    {
        public CustomEntityDefinitionSecurity(List<Ace> acl)
            : base()
        {
            // A null list is replaced by an empty one before SetACL.
            if (acl == null)
                acl = new List<Ace>();

            SetACL(acl);
        }
        public override bool SupportsCopy
        {
            get { return false; }
        }

        public override bool SupportsOverride
        {
            get { return false; }
        }

        public override bool SupportsSecurityMode
        {
            get { return true; }
        }

        public override bool GetCanEditAcl(bool bIsOverride)
        {
            return true;
        }

        public override bool SupportsSecurityStatus
        {
            get { return false; }
        }

        public override string EntityTypeName
        {
            get { return "CODEF"; }
        }

        public override void CommitChanges()
        {
            // do nothing
        }

        protected override EntAclSets EntityAclSets
        {
            // Returns a new, empty set on every access.
            get { return new EntAclSets(); }
        }

        protected override void InitParentACL()
        {
            // do nothing
        }
    }
}
