using Connectivity.Explorer.Item;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary> Operation codes that the change-order commands hand to the item restriction dialogs. </summary>
    public static class CommandType
    {
        /// <summary> Adding items to a change order: the dialog gets the add-item title and the change-order restriction text. </summary>
        public const long AddToCO = (long)ProductOperations.CreateChangeOrder;
    }
}
