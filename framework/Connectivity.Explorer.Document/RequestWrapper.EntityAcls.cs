using System.Linq;
using Connectivity.Request.Document.Request.Acls;
using Connectivity.Request.Foundation.Currency;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> The access control lists of an entity (by its master id). </summary>
        public static EntAclSets GetEntityAclSetsRequestWrapper(IEntity entity)
        {
            return Run(new GetEntityAclSets(VaultUtils.Connection, new[] { entity.EntityMasterId })).Result;
        }

        /// <summary> A new system access control list of the entries, not yet given to an entity. </summary>
        public static Acl CreateSystemAclRequestWrapper(Ace[] aces)
        {
            return new Acl(0, aces.ToList());
        }

        /// <summary> Makes the list the entity's system access control list (the one that overrides its own). </summary>
        public static void SetSystemAclRequestWrapper(IEntity entity, Acl acl)
        {
            WS.ACE[] aces = acl.Aces.Select(a => new WS.ACE
            {
                UserGrpId = a.GroupUserId,
                PermisArray = a.AccessPermissions.Select(p => new WS.AccessPermis { Id = p.Id, Val = p.Value }).ToArray()
            }).ToArray();
            VaultUtils.Connection.WebServiceManager.SecurityService.UpdateSystemACL(entity.EntityMasterId, aces, false);
        }
    }
}
