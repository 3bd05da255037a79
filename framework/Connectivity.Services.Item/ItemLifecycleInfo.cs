using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// The lifecycle state an item iteration is in. The server keeps only the state of an item (no
    /// definition id or state name beside it), so those stay empty.
    /// </summary>
    public class ItemLifecycleInfo : ILifecycleInfo
    {
        public ItemLifecycleInfo(long stateId)
        {
            StateId = stateId;
        }

        public long DefinitionId { get { return 0; } }

        public long StateId { get; private set; }

        public string StateName { get { return null; } }

        public bool IsConsumable { get { return false; } }

        /// <summary> The server keeps no state flags beside the item's state id, so never obsolete. </summary>
        public bool IsObsolete { get { return false; } }
    }
}
