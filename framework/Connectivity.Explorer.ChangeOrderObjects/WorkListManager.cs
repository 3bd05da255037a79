using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    /// <summary>
    /// The signed-in user's change-order worklist: the orders in which the user has an activity
    /// to do now, read again on Reload; empty while no one is signed in.
    /// </summary>
    public class WorkListManager
    {
        private static readonly WorkListManager s_instance = new WorkListManager();

        public static WorkListManager Instance
        {
            get { return s_instance; }
        }

        public WorkListManager()
        {
            ChangeOrders = new Dictionary<long, ChangeOrder>();
        }

        /// <summary>The worklist's orders by id.</summary>
        public Dictionary<long, ChangeOrder> ChangeOrders { get; private set; }

        /// <summary>Raised after each Reload.</summary>
        public event EventHandler Reloaded;

        public void Reload()
        {
            Connection connection = ChangeOrderMgr.Instance.Connection;
            ChangeOrders = connection == null ? new Dictionary<long, ChangeOrder>() : COServices.Instance.GetWorklist(connection).ToDictionary(c => c.Id);
            EventHandler reloaded = Reloaded;
            if (reloaded != null)
                reloaded(this, EventArgs.Empty);
        }
    }
}
