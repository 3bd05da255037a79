using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    public partial class ItemServices
    {
        /// <summary> The latest items that have the file (any of its versions, by a version's id) attached. </summary>
        public List<ItemRevision> GetItemRevisionsByAttachmentId(Connection connection, long fileId)
        {
            return GetItemRevisionsByFileIdAndLinkTypeOption(connection, fileId, WS.ItemFileLnkTypOpt.Tertiary);
        }
    }
}
