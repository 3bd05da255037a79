/*
 * Holds a file's vault status as seven enum parts. ToString joins them with commas in a fixed
 * order, FromString parses that text back, and Equals and GetHashCode both work from the same
 * text. Two statuses are therefore equal exactly when every part matches.
 */
namespace Connectivity.Request.Document.Currency
{
    /// <summary>
    /// A file's vault status as its parts: error, checkout, version, revision, consumable, lock and
    /// local-edit state. Its text (ToString) names every part, so equal statuses give the same text;
    /// the status columns key their icons by that text.
    /// </summary>
    public partial class FileStatus
    {
        /// <summary>
        /// Unknown comes first in each enum, so it is the zero value. A new status starts with it,
        /// and FromString keeps it when the text lacks seven parts.
        /// </summary>
        public enum ErrorStateEnum { Unknown, None, Ok, Ignore, NoFileChecksum, NoWorkingFolderMapping, WorkingFolderFilenameTooLong }

        public enum CheckoutStateEnum { Unknown, NotCheckedOut, CheckedOutToCurrentUser, CheckedOut_User, CheckedOut_OtherUser }

        public enum VersionStateEnum { Unknown, Ignore, Latest, Same, Older, Different, MissingFromWorkingFolder, NotInVault }

        public enum RevisionStateEnum { Unknown, Latest, TipRevision, NotTipRevision }

        public enum ConsumableStateEnum { Unknown, Consumable, NotConsumable }

        public enum LockStateEnum { Unknown, Unlocked, Locked, NotLocked, ExclusiveLockHeld }

        public enum LocalEditsStateEnum { Unknown, Unedited, Edited }

        /// <summary>
        /// Leaves every part Unknown.
        /// </summary>
        public FileStatus()
        {
        }

        public FileStatus(ErrorStateEnum errorState, CheckoutStateEnum checkoutState, VersionStateEnum versionState,
            RevisionStateEnum revisionState, ConsumableStateEnum consumableState, LockStateEnum lockState,
            LocalEditsStateEnum localEditsState)
        {
            ErrorState = errorState;
            CheckoutState = checkoutState;
            VersionState = versionState;
            RevisionState = revisionState;
            ConsumableState = consumableState;
            LockState = lockState;
            LocalEditsState = localEditsState;
        }

        public ErrorStateEnum ErrorState { get; set; }
        public CheckoutStateEnum CheckoutState { get; set; }
        public VersionStateEnum VersionState { get; set; }
        public RevisionStateEnum RevisionState { get; set; }
        public ConsumableStateEnum ConsumableState { get; set; }
        public LockStateEnum LockState { get; set; }
        public LocalEditsStateEnum LocalEditsState { get; set; }

        public override string ToString()
        {
            // FromString reads the parts back by position, so this order must match it. A fresh
            // status gives "Unknown,Unknown,Unknown,Unknown,Unknown,Unknown,Unknown".
            return string.Join(",", ErrorState, CheckoutState, VersionState, RevisionState, ConsumableState, LockState, LocalEditsState);
        }

        public override bool Equals(object obj)
        {
            FileStatus other = obj as FileStatus;
            // Comparing the texts means every one of the seven parts must match.
            return other != null && other.ToString() == ToString();
        }

        public override int GetHashCode()
        {
            // The hash comes from the same text as Equals, so equal statuses hash alike, for
            // example as dictionary keys.
            return ToString().GetHashCode();
        }
    }
}
