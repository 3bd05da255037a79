/*
 * Reads and writes the seven item and change-order switches as text vault options through the
 * knowledge vault service. GetEnablementConfiguration reads one option for each field of an
 * ItemAndCOEnable, and SetEnablementConfiguration writes each field back under the same name, so a
 * name changed in one method must change in the other. GetSwitch and SetSwitch also back the
 * category-prompt and watermarking switches.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// The vault's item and change-order switches, kept as vault options: items, assigning and
    /// change orders are on until an administrator turns them off; the overrides and duplicate
    /// assigns are off until turned on.
    /// </summary>
    public partial class ItemServices
    {
        public ItemAndCOEnable GetEnablementConfiguration(Connection connection)
        {
            return new ItemAndCOEnable
            {
                ItemEnable = GetSwitch(connection, "ItemEnable", true),
                ItemOverride = GetSwitch(connection, "ItemOverride", false),
                AssignItemEnable = GetSwitch(connection, "AssignItemEnable", true),
                ChangeOrderEnable = GetSwitch(connection, "ChangeOrderEnable", true),
                ChangeOrderOverride = GetSwitch(connection, "ChangeOrderOverride", false),
                ItemAssignDuplicatesEnabled = GetSwitch(connection, "ItemAssignDuplicatesEnabled", false),
                ItemAssignDuplicatesOverride = GetSwitch(connection, "ItemAssignDuplicatesOverride", false),
            };
        }

        /// <summary>
        /// Writes every field, even unchanged ones, with one service call per switch in this order.
        /// </summary>
        public void SetEnablementConfiguration(Connection connection, ItemAndCOEnable enablement)
        {
            SetSwitch(connection, "ItemEnable", enablement.ItemEnable);
            SetSwitch(connection, "ItemOverride", enablement.ItemOverride);
            SetSwitch(connection, "AssignItemEnable", enablement.AssignItemEnable);
            SetSwitch(connection, "ChangeOrderEnable", enablement.ChangeOrderEnable);
            SetSwitch(connection, "ChangeOrderOverride", enablement.ChangeOrderOverride);
            SetSwitch(connection, "ItemAssignDuplicatesEnabled", enablement.ItemAssignDuplicatesEnabled);
            SetSwitch(connection, "ItemAssignDuplicatesOverride", enablement.ItemAssignDuplicatesOverride);
        }

        /// <summary>
        /// A missing, empty or non-boolean value fails bool.TryParse and gives defaultValue;
        /// parsing ignores case, so True and true both read as set.
        /// </summary>
        private static bool GetSwitch(Connection connection, string option, bool defaultValue)
        {
            bool value;
            return bool.TryParse(connection.WebServiceManager.KnowledgeVaultService.GetVaultOption(option), out value) ? value : defaultValue;
        }

        private static void SetSwitch(Connection connection, string option, bool value)
        {
            // bool.ToString writes True or False, which GetSwitch parses back to the same value.
            connection.WebServiceManager.KnowledgeVaultService.SetVaultOption(option, value.ToString());
        }
    }
}
