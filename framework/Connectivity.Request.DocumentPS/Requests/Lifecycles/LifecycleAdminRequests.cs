/*
 * Administers lifecycles on the server through LifeCycleService, and through CategoryService for
 * the delete check. Each request keeps the connection and its inputs from construction; Execute
 * makes the server calls and maps the replies into the Foundation types LifecycleDefinition,
 * LifecycleState, LifecycleTransition, LifecycleACE and Ace. Requests with a bool result set true
 * only after every call has returned. LifecycleAdminUtils converts between Ace lists and server
 * ACE arrays, counts ACL entries and builds a LifecycleState from a server state. Transition
 * security is written as two id lists, allowed and denied, and read back as "Allow" and "Deny"
 * entries.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.DocumentPS.Requests.Lifecycles
{
    // The lifecycle administration requests: definitions, states and transitions of the server.

    /// <summary> Adds a lifecycle definition (without states); the result is the new definition. </summary>
    public class AddFileLifecycleDefinition : CommonRequest<LifecycleDefinition>
    {
        private readonly Connection m_connection;
        private readonly string m_displayName;
        private readonly string m_description;
        /// <summary>
        /// This value is not sent to the server; it is only copied into the resulting definition.
        /// </summary>
        private readonly SysAclBeh m_systemAclBehavior;

        public AddFileLifecycleDefinition(Connection connection, string displayName, string description, SysAclBeh systemAclBehavior)
        {
            m_connection = connection;
            m_displayName = displayName;
            m_description = description;
            m_systemAclBehavior = systemAclBehavior;
        }

        public override void Execute(RequestContext context)
        {
            // The display name is sent both as the system name and as the display name.
            LfCycDef def = m_connection.WebServiceManager.LifeCycleService.AddLifeCycleDefinition(m_displayName, m_displayName, m_description);
            // The result is built from the returned definition, with null for two constructor
            // arguments and with the ACL behavior given to the request.
            Result = new LifecycleDefinition(def.Id, def.Name, def.DispName, def.Descr, null, null, m_systemAclBehavior);
        }
    }

    /// <summary> Saves a definition's name and description. </summary>
    public class UpdateFileLifecycleDefinition : CommonRequest<bool>
    {
        private readonly Connection m_connection;
        private readonly LifecycleDefinition m_definition;

        public UpdateFileLifecycleDefinition(Connection connection, LifecycleDefinition definition)
        {
            m_connection = connection;
            m_definition = definition;
        }

        public override void Execute(RequestContext context)
        {
            // Only the id, display name and description are sent; no other member of the
            // definition is saved by this request.
            m_connection.WebServiceManager.LifeCycleService.UpdateLifeCycleDefinition(m_definition.Id, m_definition.DisplayName, m_definition.Description);
            Result = true;
        }
    }

    /// <summary> Deletes a definition (refused while a category or a file uses it). </summary>
    public class DeleteFileLifecycleDefinition : CommonRequest<bool>
    {
        private readonly Connection m_connection;
        private readonly LifecycleDefinition m_definition;

        public DeleteFileLifecycleDefinition(Connection connection, LifecycleDefinition definition)
        {
            m_connection = connection;
            m_definition = definition;
        }

        public override void Execute(RequestContext context)
        {
            m_connection.WebServiceManager.LifeCycleService.DeleteLifeCycleDefinition(m_definition.Id);
            Result = true;
        }
    }

    /// <summary> What stops a definition's deletion: its assignment to categories. </summary>
    public class GetFileLifecycleDefinitionDeleteRestrictions : CommonRequest<List<BehaviorDeleteRestriction>>
    {
        private readonly Connection m_connection;
        private readonly LifecycleDefinition m_definition;

        public GetFileLifecycleDefinitionDeleteRestrictions(Connection connection, LifecycleDefinition definition)
        {
            m_connection = connection;
            m_definition = definition;
        }

        public override void Execute(RequestContext context)
        {
            // Reads the lifecycle behaviors assigned to categories and checks whether any of them
            // has this definition's id.
            bool assigned = m_connection.WebServiceManager.CategoryService.GetCategoryBehaviors(LifeCycleService.LifecycleBehavior)
                .Any(b => b.BhvId == m_definition.Id);
            // The list holds at most one entry, ASSIGNED_TO_CATEGORY; an empty list means that no
            // category assignment was found.
            Result = assigned
                ? new List<BehaviorDeleteRestriction> { new BehaviorDeleteRestriction(BehaviorDeleteRestriction.CODE.ASSIGNED_TO_CATEGORY) }
                : new List<BehaviorDeleteRestriction>();
        }
    }

    /// <summary> Adds a state to a definition, with its state-based ACL; the other ACLs must be empty (the server keeps none). </summary>
    public class AddFileLifecycleState : CommonRequest<LifecycleState>
    {
        private readonly Connection m_connection;
        private readonly LifecycleDefinition m_definition;
        private readonly LifecycleState m_state;
        /// <summary>
        /// The state-based ACL is converted to server ACEs once, at construction; a null list gives
        /// an empty array.
        /// </summary>
        private readonly ACE[] m_stateAces;
        /// <summary>
        /// The total number of entries in the item-file and folder-file ACLs, with null lists
        /// counting as zero; this count is passed to the security update.
        /// </summary>
        private readonly int m_aclEntries;

        public AddFileLifecycleState(Connection connection, LifecycleDefinition definition, LifecycleState state,
            List<Ace> stateBasedAcl, List<Ace> itemFileSecurityAcl, List<Ace> folderFileSecurityAcl)
        {
            m_connection = connection;
            m_definition = definition;
            m_state = state;
            m_stateAces = LifecycleAdminUtils.ToAces(stateBasedAcl);
            // Example: an item-file ACL of 2 entries and a null folder-file ACL give 2.
            m_aclEntries = LifecycleAdminUtils.Count(itemFileSecurityAcl, folderFileSecurityAcl);
        }

        public override void Execute(RequestContext context)
        {
            LifeCycleService service = m_connection.WebServiceManager.LifeCycleService;
            // The display name is sent as both the name and the display name; the flags and
            // display order come from the given state.
            LfCycState added = service.AddLifeCycleState(m_definition.Id, m_state.DisplayName, m_state.DisplayName, m_state.Description,
                m_state.IsDefault, m_state.ReleasedState, m_state.ObsoleteState, m_state.DisplayOrder);
            // Security is set after the add because it needs the id the server gave the new state;
            // it is sent even when the ACE array is empty.
            service.UpdateLifeCycleStateSecurity(added.Id, m_stateAces, m_aclEntries);
            // The color is carried over from the given state, because ToState takes it as an
            // argument rather than reading it from the server state.
            Result = LifecycleAdminUtils.ToState(added, m_state.Color);
            // True only when at least one state-based entry was given; a null or empty ACL gives
            // false.
            Result.UseStateBasedSecurity = m_stateAces.Length > 0;
        }
    }

    /// <summary> Saves a state, with its purge restriction and state-based ACL; the other ACLs must be empty (the server keeps none). </summary>
    public class UpdateFileLifecycleState : CommonRequest<bool>
    {
        private readonly Connection m_connection;
        private readonly LifecycleState m_state;
        private readonly ACE[] m_stateAces;
        private readonly int m_aclEntries;

        public UpdateFileLifecycleState(Connection connection, LifecycleState state,
            List<Ace> stateBasedAcl, List<Ace> itemFileSecurityAcl, List<Ace> folderFileSecurityAcl)
        {
            m_connection = connection;
            m_state = state;
            m_stateAces = LifecycleAdminUtils.ToAces(stateBasedAcl);
            m_aclEntries = LifecycleAdminUtils.Count(itemFileSecurityAcl, folderFileSecurityAcl);
        }

        public override void Execute(RequestContext context)
        {
            LifeCycleService service = m_connection.WebServiceManager.LifeCycleService;
            // The purge restriction is sent as the ToString text of RestrictPurgeOption.
            service.UpdateLifeCycleState(m_state.Id, m_state.DisplayName, m_state.Description, m_state.IsDefault,
                m_state.ReleasedState, m_state.ObsoleteState, m_state.DisplayOrder, m_state.RestrictPurgeOption.ToString());
            // State fields are saved first and security second, through two separate calls.
            service.UpdateLifeCycleStateSecurity(m_state.Id, m_stateAces, m_aclEntries);
            Result = true;
        }
    }

    /// <summary> Deletes states (refused while a file is in one). </summary>
    public class DeleteFileLifecycleStates : CommonRequest<bool>
    {
        private readonly Connection m_connection;
        private readonly List<LifecycleState> m_states;

        public DeleteFileLifecycleStates(Connection connection, List<LifecycleState> states)
        {
            m_connection = connection;
            m_states = states;
        }

        public override void Execute(RequestContext context)
        {
            // Every given state is deleted by id in a single call.
            m_connection.WebServiceManager.LifeCycleService.DeleteLifeCycleStates(m_states.Select(s => s.Id).ToArray());
            Result = true;
        }
    }

    /// <summary> The states of a definition that tip revisions of files are in. </summary>
    public class GetTipRevisionLifecycleStatesByLifecycleDefinition : CommonRequest<List<LifecycleState>>
    {
        private readonly Connection m_connection;
        private readonly LifecycleDefinition m_definition;

        public GetTipRevisionLifecycleStatesByLifecycleDefinition(Connection connection, LifecycleDefinition definition)
        {
            m_connection = connection;
            m_definition = definition;
        }

        public override void Execute(RequestContext context)
        {
            // Ids of the states that the latest files under this definition are in, put into a set
            // for quick lookup.
            HashSet<long> used = new HashSet<long>(m_connection.WebServiceManager.LifeCycleService.GetLifeCycleStateIdsOfLatestFiles(m_definition.Id));
            // Keeps only states that the given definition object already lists, in that object's
            // order.
            Result = m_definition.States.Where(s => used.Contains(s.Id)).ToList();
        }
    }

    /// <summary> Adds a transition between two states; the result is the transition with its id. </summary>
    public class AddFileLifecycleStateTransition : CommonRequest<LifecycleTransition>
    {
        private readonly Connection m_connection;
        private readonly LifecycleState m_fromState;
        private readonly LifecycleState m_toState;
        private readonly LifecycleTransition m_transition;

        public AddFileLifecycleStateTransition(Connection connection, LifecycleState fromState, LifecycleState toState, LifecycleTransition transition)
        {
            m_connection = connection;
            m_fromState = fromState;
            m_toState = toState;
            m_transition = transition;
        }

        public override void Execute(RequestContext context)
        {
            LfCycTrans added = m_connection.WebServiceManager.LifeCycleService.AddLifeCycleStateTransition(m_fromState.Id, m_toState.Id);
            // The id and end states the server returned are written onto the caller's transition
            // object, which is then also the result.
            m_transition.Id = added.Id;
            m_transition.FromStateId = added.FromId;
            m_transition.ToStateId = added.ToId;
            // The add call takes only the two states, so the remaining settings are saved with a
            // second call on the new id.
            m_connection.WebServiceManager.LifeCycleService.UpdateLifeCycleStateTransition(LifecycleServices.ToServer(m_transition));
            Result = m_transition;
        }
    }

    /// <summary> Saves a transition's settings and its security (entries other than Deny allow). </summary>
    public class UpdateFileLifecycleStateTransition : CommonRequest<bool>
    {
        private readonly Connection m_connection;
        private readonly LifecycleTransition m_transition;
        private readonly List<LifecycleACE> m_acl;

        public UpdateFileLifecycleStateTransition(Connection connection, LifecycleTransition transition, List<LifecycleACE> acl)
        {
            m_connection = connection;
            m_transition = transition;
            // A null ACL becomes empty, so both id arrays sent to the server are empty.
            m_acl = acl ?? new List<LifecycleACE>();
        }

        public override void Execute(RequestContext context)
        {
            m_connection.WebServiceManager.LifeCycleService.UpdateLifeCycleStateTransition(LifecycleServices.ToServer(m_transition));
            // Entries that are not Deny go into the first (allowed) array and Deny entries into
            // the second.
            m_connection.WebServiceManager.LifeCycleService.UpdateLifeCycleStateTransitionSecurity(m_transition.Id,
                m_acl.Where(a => !IsDeny(a)).Select(a => a.GroupUserId).ToArray(), m_acl.Where(IsDeny).Select(a => a.GroupUserId).ToArray());
            Result = true;
        }

        /// <summary> Whether an entry denies: its permission names Deny (as stored, or as the transition editor shows it). </summary>
        private static bool IsDeny(LifecycleACE ace)
        {
            // Case-insensitive substring test: "Allow" gives false, "DENY" gives true, and a null
            // permission is treated as empty, giving false.
            return (ace.Permission ?? string.Empty).IndexOf("Deny", System.StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }

    /// <summary> The transitions the signed-in user may make. </summary>
    public class GetValidTransitionsForCurrentUser : CommonRequest<List<LifecycleTransition>>
    {
        private readonly Connection m_connection;

        public GetValidTransitionsForCurrentUser(Connection connection)
        {
            m_connection = connection;
        }

        public override void Execute(RequestContext context)
        {
            // Each transition the server allows is mapped with LifecycleServices.ToTransition.
            Result = m_connection.WebServiceManager.LifeCycleService.GetAllowedFileLifeCycleStateTransitions()
                .Select(LifecycleServices.ToTransition).ToList();
        }
    }

    /// <summary> The security entries of a transition, "Allow" or "Deny" as stored. </summary>
    public class GetFileLifecycleStateTransitionACEs : CommonRequest<List<LifecycleACE>>
    {
        private readonly Connection m_connection;
        private readonly LifecycleTransition m_transition;

        public GetFileLifecycleStateTransitionACEs(Connection connection, LifecycleTransition transition)
        {
            m_connection = connection;
            m_transition = transition;
        }

        public override void Execute(RequestContext context)
        {
            // Single throws unless the server returns exactly one transition for the id.
            LfCycTrans t = m_connection.WebServiceManager.LifeCycleService.GetLifeCycleStateTransitionsByIds(new[] { m_transition.Id }).Single();
            // Allowed entries come first, then denied ones; null id arrays count as empty, and the
            // permission text matches what IsDeny reads back.
            Result = (t.AllowedUserIds ?? new long[0]).Select(id => new LifecycleACE(id, "Allow"))
                .Concat((t.DeniedUserIds ?? new long[0]).Select(id => new LifecycleACE(id, "Deny"))).ToList();
        }
    }

    /// <summary> The state-based ACL of each state of a definition. </summary>
    public class GetFileLifecycleStateACEsByStates : CommonRequest<Dictionary<LifecycleState, List<Ace>>>
    {
        private readonly Connection m_connection;
        private readonly LifecycleDefinition m_definition;

        public GetFileLifecycleStateACEsByStates(Connection connection, LifecycleDefinition definition)
        {
            m_connection = connection;
            m_definition = definition;
        }

        public override void Execute(RequestContext context)
        {
            // Single throws unless exactly one definition is returned for the id.
            LfCycDef def = m_connection.WebServiceManager.LifeCycleService.GetLifeCycleDefinitionsByIds(new[] { m_definition.Id }).Single();
            // Each listed state is matched to the server state with the same id (First throws if
            // none matches); a null ACE array gives an empty list, and each permission is copied
            // as id and value.
            Result = m_definition.States.ToDictionary(s => s, s => (def.StateArray.First(st => st.Id == s.Id).ACEArray ?? new ACE[0])
                .Select(a => new Ace { GroupUserId = a.UserGrpId, AccessPermissions = a.PermisArray.Select(p => new AccessPermission(p.Id, p.Val)).ToList() }).ToList());
        }
    }

    /// <summary> The item-file security ACL of each state of a definition: empty, as the server keeps none. </summary>
    public class GetLifecycleStateItemFileSecurityACLsFromDef : CommonRequest<Dictionary<LifecycleState, List<Ace>>>
    {
        /// <summary>
        /// Only the definition is kept, and Execute makes no server call.
        /// </summary>
        private readonly LifecycleDefinition m_definition;

        public GetLifecycleStateItemFileSecurityACLsFromDef(Connection connection, LifecycleDefinition definition)
        {
            m_definition = definition;
        }

        public override void Execute(RequestContext context)
        {
            // Each state maps to its own new empty list, so no list is shared between states.
            Result = m_definition.States.ToDictionary(s => s, s => new List<Ace>());
        }
    }

    /// <summary> The folder-file security ACL of each state of a definition: empty, as the server keeps none. </summary>
    public class GetLifecycleStateFolderFileSecurityACLsFromDef : GetLifecycleStateItemFileSecurityACLsFromDef
    {
        /// <summary>
        /// Inherits Execute from the item-file request, so it gives the same empty list for each
        /// state.
        /// </summary>
        public GetLifecycleStateFolderFileSecurityACLsFromDef(Connection connection, LifecycleDefinition definition)
            : base(connection, definition)
        {
        }
    }

    /// <summary>
    /// Conversions and counts shared by the state requests above.
    /// </summary>
    internal static class LifecycleAdminUtils
    {
        public static int Count(params List<Ace>[] acls)
        {
            // Null lists are skipped, so passing no lists or only null lists gives 0.
            return acls.Where(a => a != null).Sum(a => a.Count);
        }

        public static ACE[] ToAces(List<Ace> acl)
        {
            // A null ACL gives an empty array; each Ace becomes an ACE carrying its group or user
            // id and its permissions as id and value pairs.
            return (acl ?? new List<Ace>()).Select(a => new ACE
            {
                UserGrpId = a.GroupUserId,
                PermisArray = a.AccessPermissions.Select(p => new AccessPermis { Id = p.Id, Val = p.Value }).ToArray()
            }).ToArray();
        }

        public static LifecycleState ToState(LfCycState s, Color color)
        {
            // Copies the server state field by field; the color is taken from the caller because
            // it is not read from the server state.
            return new LifecycleState
            {
                Id = s.Id, Name = s.Name, DisplayName = s.DispName, Description = s.Descr, Color = color, IsDefault = s.IsDflt,
                DefinitionId = s.LfCycDefId, ReleasedState = s.IsReleasedState, ObsoleteState = s.IsObsoleteState, DisplayOrder = s.DispOrder
            };
        }
    }
}
