using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.Item
{
    public partial class ItemServices
    {
        /// <summary> The latest revisions of the items (the server gives their latest committed iterations). </summary>
        public List<ItemRevision> GetTipItemRevisions(Connection connection, List<long> masterIds, bool committedOnly)
        {
            return GetTipItemRevisionsByMasterIds(connection, masterIds);
        }
    }
}
