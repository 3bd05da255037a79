using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Vdf = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Services.Item
{
    /// <summary> An item iteration and the client framework's entity of it. </summary>
    public partial class ItemRevision
    {
        public ItemRevision(Vdf.ItemRevision vdfItemRevision)
            : this(vdfItemRevision.Item)
        {
        }

        /// <summary> The iteration as the client framework's entity. </summary>
        public Vdf.IEntity ConvertToVdfIEntity(Connection connection)
        {
            return new Vdf.ItemRevision(connection, ServerState);
        }
    }
}
