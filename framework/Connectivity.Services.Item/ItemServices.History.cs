using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using WS = Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// The item service's history and lookups by file, and the vault's item switches (kept as
    /// vault options: category prompt on create, DWF watermarking).
    /// </summary>
    public partial class ItemServices
    {
        private const string AllowAssignCategoryOption = "ItemAllowAssignCategory";
        private const string EnableWatermarkingOption = "ItemEnableWatermarking";

        /// <summary> Every iteration the user may see of the item, oldest first. </summary>
        public List<ItemRevision> GetAllItemsByItemMasterId(Connection connection, long masterId)
        {
            return Wrap(connection, Service(connection).GetItemHistoryByItemMasterId(masterId));
        }

        public List<ItemRevision> GetItemRevisionHistory(Connection connection, ItemRevision itemRevision)
        {
            return GetAllItemsByItemMasterId(connection, itemRevision.MasterID);
        }

        /// <summary> The latest items that link the file with one of the given link types. </summary>
        public List<ItemRevision> GetItemRevisionsByFileIdAndLinkTypeOption(Connection connection, long fileId, WS.ItemFileLnkTypOpt options)
        {
            return Wrap(connection, Service(connection).GetItemsByFileIdAndLinkTypeOptions(fileId, options));
        }

        /// <summary> Whether creating an item asks for its category (off until an administrator turns it on). </summary>
        public bool GetAllowAssignCategory(Connection connection)
        {
            return GetSwitch(connection, AllowAssignCategoryOption, false);
        }

        public void SetAllowAssignCategory(Connection connection, bool allow)
        {
            SetSwitch(connection, AllowAssignCategoryOption, allow);
        }

        /// <summary> Whether DWF views of item files carry the lifecycle watermarks (off until turned on). </summary>
        public bool GetEnableWatermarking(Connection connection)
        {
            return GetSwitch(connection, EnableWatermarkingOption, false);
        }

        public void SetEnableWatermarking(Connection connection, bool enable)
        {
            SetSwitch(connection, EnableWatermarkingOption, enable);
        }
    }
}
