/*
 * Wraps the server's change-order record together with the connection it came from, and exposes it
 * as an IEntity whose id and name are read from that record on every call.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    /// <summary>A change order in the vault.</summary>
    public class ChangeOrder : IEntity
    {
        public ChangeOrder(Connection connection, Autodesk.Connectivity.WebServices.ChgOrder changeOrder)
        {
            Connection = connection;
            ChgOrder = changeOrder;
        }

        public Connection Connection { get; private set; }

        /// <summary>The server's record of the change order.</summary>
        public Autodesk.Connectivity.WebServices.ChgOrder ChgOrder { get; private set; }

        /// <summary>
        /// A change order has no separate versions here, so the iteration id and the master id
        /// below are the same server id.
        /// </summary>
        public long EntityIterationId
        {
            get { return ChgOrder.Id; }
        }

        public long EntityMasterId
        {
            get { return ChgOrder.Id; }
        }

        public string EntityName
        {
            get { return ChgOrder.Num; }
        }
    }
}
