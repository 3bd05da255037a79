// Stand-in for the document server's lifecycle administration (Autodesk.Connectivity.WebServices.LifeCycleService):
// lifecycle definitions, their states (with their purge restriction and state-based security) and the
// transitions between states, kept in the store. The item-file and folder-file security of states is
// not kept by this server: setting any entry answers with fault 199.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    /// <summary> A transition from one lifecycle state to another. </summary>
    public partial class LfCycTrans
    {
        public long Id { get; set; }
        public long FromId { get; set; }
        public long ToId { get; set; }
        /// <summary> Whether taking the transition queues a property-sync job of the file: 1 never, 2 always. </summary>
        public int SyncPropOption { get; set; } = 1;
    }

    public partial class LifeCycleService
    {
        /// <summary> The category behavior kind that assigns lifecycle definitions to categories. </summary>
        public const string LifecycleBehavior = "LifeCycle";

        public LfCycDef AddLifeCycleDefinition(string name, string displayName, string description)
        {
            return Write((d, u) =>
            {
                if (d.LfCycDefs.Any(l => l.DispName == displayName))
                    throw Fault(ErrorAlreadyExists, "A lifecycle definition '" + displayName + "' exists.");
                LfCycDef def = new LfCycDef { Id = d.NewId(), Name = name, DispName = displayName, Descr = description, StateArray = new LfCycState[0] };
                d.LfCycDefs.Add(def);
                return def;
            });
        }

        public void UpdateLifeCycleDefinition(long id, string displayName, string description)
        {
            Write((d, u) =>
            {
                LfCycDef def = Definition(d, id);
                def.DispName = displayName;
                def.Descr = description;
            });
        }

        /// <summary> Deletes a definition that no category is assigned and no file is in. </summary>
        public void DeleteLifeCycleDefinition(long id)
        {
            Write((d, u) =>
            {
                LfCycDef def = Definition(d, id);
                if (d.CatBhvs.Any(b => b.Kind == LifecycleBehavior && b.BhvId == id) || d.Files.Any(f => f.FileLfCyc != null && f.FileLfCyc.LfCycDefId == id))
                    throw Fault(ErrorNotSupported, "The lifecycle definition '" + def.DispName + "' is in use.");
                long[] stateIds = (def.StateArray ?? new LfCycState[0]).Select(s => s.Id).ToArray();
                d.LfCycTranss.RemoveAll(t => stateIds.Contains(t.FromId) || stateIds.Contains(t.ToId));
                d.LfCycDefs.Remove(def);
            });
        }

        public LfCycState AddLifeCycleState(long definitionId, string name, string displayName, string description,
            bool isDefault, bool isReleased, bool isObsolete, int displayOrder)
        {
            return Write((d, u) =>
            {
                LfCycDef def = Definition(d, definitionId);
                LfCycState state = new LfCycState
                {
                    Id = d.NewId(), LfCycDefId = definitionId, Name = name, DispName = displayName, Descr = description,
                    IsDflt = isDefault, IsReleasedState = isReleased, IsObsoleteState = isObsolete, DispOrder = displayOrder
                };
                List<LfCycState> states = (def.StateArray ?? new LfCycState[0]).ToList();
                if (isDefault)
                    states.ForEach(s => s.IsDflt = false);
                states.Add(state);
                def.StateArray = states.ToArray();
                return state;
            });
        }

        public void UpdateLifeCycleState(long stateId, string displayName, string description, bool isDefault, bool isReleased, bool isObsolete, int displayOrder,
            string restrictPurgeOption)
        {
            Write((d, u) =>
            {
                LfCycDef def = d.LfCycDefs.FirstOrDefault(l => (l.StateArray ?? new LfCycState[0]).Any(s => s.Id == stateId));
                if (def == null)
                    throw Fault(ErrorNotFound, "No such lifecycle state.");
                if (isDefault)
                    foreach (LfCycState other in def.StateArray)
                        other.IsDflt = false;
                LfCycState state = def.StateArray.First(s => s.Id == stateId);
                state.DispName = displayName;
                state.Descr = description;
                state.IsDflt = isDefault;
                state.IsReleasedState = isReleased;
                state.IsObsoleteState = isObsolete;
                state.DispOrder = displayOrder;
                state.RestrictPurgeOption = restrictPurgeOption;
            });
        }

        /// <summary> Deletes states that no file is in, with their transitions. </summary>
        public void DeleteLifeCycleStates(long[] stateIds)
        {
            Write((d, u) =>
            {
                if (d.Files.Any(f => f.FileLfCyc != null && stateIds.Contains(f.FileLfCyc.LfCycStateId)))
                    throw Fault(ErrorNotSupported, "A lifecycle state to delete is in use.");
                foreach (LfCycDef def in d.LfCycDefs)
                    def.StateArray = (def.StateArray ?? new LfCycState[0]).Where(s => !stateIds.Contains(s.Id)).ToArray();
                d.LfCycTranss.RemoveAll(t => stateIds.Contains(t.FromId) || stateIds.Contains(t.ToId));
            });
        }

        public LfCycTrans AddLifeCycleStateTransition(long fromStateId, long toStateId)
        {
            return Write((d, u) =>
            {
                LfCycTrans existing = d.LfCycTranss.FirstOrDefault(t => t.FromId == fromStateId && t.ToId == toStateId);
                if (existing != null)
                    return existing;
                LfCycTrans transition = new LfCycTrans { Id = d.NewId(), FromId = fromStateId, ToId = toStateId };
                d.LfCycTranss.Add(transition);
                return transition;
            });
        }

        /// <summary> The states of the definition that the latest versions of files are in. </summary>
        public long[] GetLifeCycleStateIdsOfLatestFiles(long definitionId)
        {
            return Read((d, u) => d.Files.GroupBy(f => f.MasterId).Select(g => g.OrderByDescending(f => f.VerNum).First())
                .Where(f => f.FileLfCyc != null && f.FileLfCyc.LfCycDefId == definitionId)
                .Select(f => f.FileLfCyc.LfCycStateId).Distinct().ToArray());
        }

        /// <summary> The transitions the signed-in user may make (every user may make every transition here). </summary>
        public LfCycTrans[] GetAllowedFileLifeCycleStateTransitions()
        {
            return Read((d, u) => d.LfCycTranss.ToArray());
        }

        /// <summary> Sets the security of a transition: the users and groups allowed and those denied. </summary>
        public void UpdateLifeCycleStateTransitionSecurity(long transitionId, long[] allowedUserIds, long[] deniedUserIds)
        {
            Write((d, u) =>
            {
                LfCycTrans t = Transition(d, transitionId);
                t.AllowedUserIds = allowedUserIds ?? new long[0];
                t.DeniedUserIds = deniedUserIds ?? new long[0];
            });
        }

        /// <summary> Sets the state-based security of a state; its item-file and folder-file security must be empty, as none is kept. </summary>
        public void UpdateLifeCycleStateSecurity(long stateId, ACE[] stateAces, int fileSecurityEntryCount)
        {
            if (fileSecurityEntryCount > 0)
                throw Fault(ErrorNotSupported, "Item-file and folder-file security of states is not held by this server.");
            Write((d, u) =>
            {
                LfCycState state = d.LfCycDefs.SelectMany(l => l.StateArray ?? new LfCycState[0]).FirstOrDefault(s => s.Id == stateId);
                if (state == null)
                    throw Fault(ErrorNotFound, "No such lifecycle state.");
                state.ACEArray = stateAces ?? new ACE[0];
            });
        }

        private LfCycDef Definition(Store.StoreData d, long id)
        {
            LfCycDef def = d.LfCycDefs.FirstOrDefault(l => l.Id == id);
            if (def == null)
                throw Fault(ErrorNotFound, "No such lifecycle definition.");
            return def;
        }
    }
}

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<LfCycTrans> LfCycTranss = new List<LfCycTrans>();
    }
}
