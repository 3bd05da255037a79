/*
 * Reads and writes access control lists through the security service and converts between the web
 * service ACL and ACE types and the request library's Acl and Ace. GetEntityAclSets reads the
 * lists for a set of entity ids. UpdateACL and UpdateSystemACL send aces for a folder and return
 * the list the server hands back. The static ToAcl and ToAces converters are shared by these
 * requests and by the custom object definition requests.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Request.Acls
{
    using Folder = global::Connectivity.Services.Document.Folder;

    /// <summary> An entity's access control lists: its own and the system one, and whether the system one overrides. </summary>
    public class EntAclSet
    {
        /// <summary>
        /// The id of the entity these lists belong to.
        /// </summary>
        public long EntityId { get; set; }
        public long AclId { get; set; }
        public long SystemAclId { get; set; }
        /// <summary>
        /// Copied from the server's SysAclBeh flag for the entity.
        /// </summary>
        public bool SysOverrideBeh { get; set; }
    }

    /// <summary> The lists the entities use and each entity's set. </summary>
    public class EntAclSets
    {
        /// <summary>
        /// Each list is kept once, with its id; the entity sets refer to the lists by id.
        /// </summary>
        public List<Acl> Acls { get; set; } = new List<Acl>();
        public List<EntAclSet> EntAcls { get; set; } = new List<EntAclSet>();
    }

    /// <summary> Reads the access control lists of entities (folders) by id. </summary>
    public class GetEntityAclSets : RequestBase
    {
        private readonly Connection m_connection;
        private readonly long[] m_entityIds;

        public GetEntityAclSets(Connection connection, long[] entityIds)
        {
            m_connection = connection;
            m_entityIds = entityIds;
        }

        public EntAclSets Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // One call covers all ids; the ACL and EntACL arrays may come back null and are then
            // read as empty.
            EntsAndACLs data = m_connection.WebServiceManager.SecurityService.GetEntACLsByEntityIds(m_entityIds);
            Result = new EntAclSets
            {
                Acls = (data.ACLArray ?? new ACL[0]).Select(ToAcl).ToList(),
                EntAcls = (data.EntACLArray ?? new EntACL[0]).Select(e => new EntAclSet { EntityId = e.EntId, AclId = e.ACLId, SystemAclId = e.SysACLId, SysOverrideBeh = e.SysAclBeh }).ToList()
            };
        }

        /// <summary>
        /// Null ACE arrays and null permission arrays become empty lists, so callers can enumerate
        /// without null checks.
        /// </summary>
        internal static Acl ToAcl(ACL acl)
        {
            return new Acl(acl.Id, (acl.ACEArray ?? new ACE[0]).Select(a => new Ace
            {
                GroupUserId = a.UserGrpId,
                AccessPermissions = (a.PermisArray ?? new AccessPermis[0]).Select(p => new AccessPermission(p.Id, p.Val)).ToList()
            }).ToList());
        }

        /// <summary>
        /// Each Ace and each of its permissions is copied field by field into the web service
        /// types.
        /// </summary>
        internal static ACE[] ToAces(IEnumerable<Ace> aces)
        {
            return aces.Select(a => new ACE
            {
                UserGrpId = a.GroupUserId,
                PermisArray = a.AccessPermissions.Select(p => new AccessPermis { Id = p.Id, Val = p.Value }).ToArray()
            }).ToArray();
        }
    }

    /// <summary> Gives a folder its own access control list. </summary>
    public class UpdateACL : RequestBase
    {
        private readonly Connection m_connection;
        private readonly Folder m_folder;
        private readonly List<Ace> m_aces;
        private readonly Connectivity.Common.Enum.PropagateType m_propagate;

        public UpdateACL(Connection connection, Folder folder, List<Ace> aces, Connectivity.Common.Enum.PropagateType propagate)
        {
            m_connection = connection;
            m_folder = folder;
            m_aces = aces;
            m_propagate = propagate;
        }

        public Acl Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // Propagation is sent as true only for PropagateType.Enabled; every other value sends
            // false. The result is built from the list the server returns.
            Result = GetEntityAclSets.ToAcl(m_connection.WebServiceManager.SecurityService.UpdateACL(m_folder.Id, GetEntityAclSets.ToAces(m_aces), m_propagate == Connectivity.Common.Enum.PropagateType.Enabled));
        }
    }

    /// <summary> Gives a folder its system access control list. </summary>
    public class UpdateSystemACL : RequestBase
    {
        private readonly Connection m_connection;
        private readonly Folder m_folder;
        private readonly List<Ace> m_aces;
        private readonly Connectivity.Common.Enum.PropagateType m_propagate;

        public UpdateSystemACL(Connection connection, Folder folder, List<Ace> aces, Connectivity.Common.Enum.PropagateType propagate)
        {
            m_connection = connection;
            m_folder = folder;
            m_aces = aces;
            m_propagate = propagate;
        }

        public Acl Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // Works like UpdateACL, but calls the system list operation.
            Result = GetEntityAclSets.ToAcl(m_connection.WebServiceManager.SecurityService.UpdateSystemACL(m_folder.Id, GetEntityAclSets.ToAces(m_aces), m_propagate == Connectivity.Common.Enum.PropagateType.Enabled));
        }
    }
}
