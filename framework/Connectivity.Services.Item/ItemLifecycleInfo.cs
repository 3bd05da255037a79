using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// The lifecycle state an item iteration is in: the server keeps the item's state id; its
    /// definition, name and obsolete flag come from the vault's state of that id, when known.
    /// </summary>
    public class ItemLifecycleInfo : ILifecycleInfo
    {
        public ItemLifecycleInfo(long stateId)
        {
            StateId = stateId;
        }

        public ItemLifecycleInfo(Autodesk.Connectivity.WebServices.LfCycState state)
            : this(state.Id)
        {
            DefinitionId = state.LfCycDefId;
            StateName = state.Name;
            IsObsolete = state.IsObsoleteState;
        }

        public long DefinitionId { get; private set; }

        public long StateId { get; private set; }

        public string StateName { get; private set; }

        public bool IsConsumable { get { return false; } }

        public bool IsObsolete { get; private set; }
    }
}
