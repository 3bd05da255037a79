// Stand-in for the document server's access control lists (Autodesk.Connectivity.WebServices.SecurityService):
// the store keeps none, so every entity has no list of its own and no system list, and a change is refused.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class AccessPermis
    {
        public long Id { get; set; }
        public bool Val { get; set; }
    }

    public partial class ACE
    {
        public long UserGrpId { get; set; }
        public AccessPermis[] PermisArray { get; set; }
    }

    public partial class ACL
    {
        public long Id { get; set; }
        public ACE[] ACEArray { get; set; }
    }

    public partial class EntACL
    {
        public long EntId { get; set; }
        public long ACLId { get; set; }
        public long SysACLId { get; set; }
        public bool SysAclBeh { get; set; }
    }

    public partial class EntsAndACLs
    {
        public ACL[] ACLArray { get; set; }
        public EntACL[] EntACLArray { get; set; }
    }

    public partial class SecurityService
    {
        public EntsAndACLs GetEntACLsByEntityIds(long[] entityIds)
        {
            // Each entity gets an EntACL with only its id and no lists, unlike the Vault service,
            // which returns its lists.
            return Read((d, u) => new EntsAndACLs
            {
                ACLArray = new ACL[0],
                EntACLArray = entityIds.Select(id => new EntACL { EntId = id }).ToArray()
            });
        }

        public ACL UpdateACL(long entityId, ACE[] aces, bool propagate)
        {
            // Always refused here, unlike the Vault service.
            throw Fault(ErrorNotSupported, "The vault keeps no access control lists.");
        }

        public ACL UpdateSystemACL(long entityId, ACE[] aces, bool propagate)
        {
            throw Fault(ErrorNotSupported, "The vault keeps no access control lists.");
        }
    }
}
