using Connectivity.Request.Document.Currency;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// General helpers and the status strings used for the vault status icons.
    /// </summary>
    public class GeneralUtils
    {
        /// <summary>
        /// Status string for the gold lock icon
        /// </summary>
        public static string VAULT_STATUS_GOLD_LOCK = new FileStatus(
            FileStatus.ErrorStateEnum.None,
            FileStatus.CheckoutStateEnum.NotCheckedOut,
            FileStatus.VersionStateEnum.Latest,
            FileStatus.RevisionStateEnum.Latest,
            FileStatus.ConsumableStateEnum.Consumable,
            FileStatus.LockStateEnum.Locked,
            FileStatus.LocalEditsStateEnum.Unknown).ToString();

        /// <summary>
        /// Status string for the silver lock icon
        /// </summary>
        public static string VAULT_STATUS_SILVER_LOCK = new FileStatus(
            FileStatus.ErrorStateEnum.None,
            FileStatus.CheckoutStateEnum.NotCheckedOut,
            FileStatus.VersionStateEnum.Ignore,
            FileStatus.RevisionStateEnum.Unknown,
            FileStatus.ConsumableStateEnum.Unknown,
            FileStatus.LockStateEnum.Locked,
            FileStatus.LocalEditsStateEnum.Unknown).ToString();

        /// <summary>
        /// Status string for a blank cell
        /// </summary>
        public static string VAULT_STATUS_BLANK_CELL = new FileStatus(
            FileStatus.ErrorStateEnum.None,
            FileStatus.CheckoutStateEnum.NotCheckedOut,
            FileStatus.VersionStateEnum.Ignore,
            FileStatus.RevisionStateEnum.Unknown,
            FileStatus.ConsumableStateEnum.Unknown,
            FileStatus.LockStateEnum.Unlocked,
            FileStatus.LocalEditsStateEnum.Unknown).ToString();

        /// <summary>
        /// Status string for the editable icon
        /// </summary>
        public static string VAULT_STATUS_EDITABLE_ICON = new FileStatus(
            FileStatus.ErrorStateEnum.Ignore,
            FileStatus.CheckoutStateEnum.CheckedOutToCurrentUser,
            FileStatus.VersionStateEnum.Ignore,
            FileStatus.RevisionStateEnum.Unknown,
            FileStatus.ConsumableStateEnum.Unknown,
            FileStatus.LockStateEnum.Unlocked,
            FileStatus.LocalEditsStateEnum.Unknown).ToString();

        /// <summary>
        /// Status string for the cannot-edit icon
        /// </summary>
        public static string VAULT_STATUS_CANTEDIT_ICON = new FileStatus(
            FileStatus.ErrorStateEnum.Ignore,
            FileStatus.CheckoutStateEnum.NotCheckedOut,
            FileStatus.VersionStateEnum.Ignore,
            FileStatus.RevisionStateEnum.Unknown,
            FileStatus.ConsumableStateEnum.Unknown,
            FileStatus.LockStateEnum.Unknown,
            FileStatus.LocalEditsStateEnum.Unknown).ToString();

        /// <summary>
        /// Status string for the uncommitted tip icon
        /// </summary>
        public static string VAULT_STATUS_UNCOMMITTEDTIP_ICON = new FileStatus(
            FileStatus.ErrorStateEnum.None,
            FileStatus.CheckoutStateEnum.Unknown,
            FileStatus.VersionStateEnum.Unknown,
            FileStatus.RevisionStateEnum.Unknown,
            FileStatus.ConsumableStateEnum.Unknown,
            FileStatus.LockStateEnum.Unknown,
            FileStatus.LocalEditsStateEnum.Unknown).ToString();
    }
}
