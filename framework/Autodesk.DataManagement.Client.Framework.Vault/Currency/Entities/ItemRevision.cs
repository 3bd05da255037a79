/*
 * Wraps a server item record together with its connection as an IEntity, and reads the ids and the
 * number from that record on every call.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    /// <summary>One iteration of an item in the vault.</summary>
    public class ItemRevision : IEntity
    {
        public ItemRevision(Connection connection, Autodesk.Connectivity.WebServices.Item item)
        {
            Connection = connection;
            Item = item;
        }

        public Connection Connection { get; private set; }

        /// <summary>The server's record of the iteration.</summary>
        public Autodesk.Connectivity.WebServices.Item Item { get; private set; }

        /// <summary>
        /// Returns the same text as EntityName, because the item number names the entity.
        /// </summary>
        public string ItemNumber
        {
            get { return Item.ItemNum; }
        }

        public long EntityIterationId
        {
            get { return Item.Id; }
        }

        /// <summary>
        /// Unlike a change order, the iteration id and the master id differ here.
        /// </summary>
        public long EntityMasterId
        {
            get { return Item.MasterId; }
        }

        public string EntityName
        {
            get { return Item.ItemNum; }
        }
    }
}
