using System;

namespace Connectivity.Request.Document.Currency
{
    public partial class FileStatus
    {
        /// <summary> The status that ToString wrote; parts missing from the text stay Unknown. </summary>
        public static FileStatus FromString(string text)
        {
            FileStatus status = new FileStatus();
            string[] parts = (text ?? string.Empty).Split(',');
            if (parts.Length == 7)
            {
                status.ErrorState = (ErrorStateEnum)Enum.Parse(typeof(ErrorStateEnum), parts[0]);
                status.CheckoutState = (CheckoutStateEnum)Enum.Parse(typeof(CheckoutStateEnum), parts[1]);
                status.VersionState = (VersionStateEnum)Enum.Parse(typeof(VersionStateEnum), parts[2]);
                status.RevisionState = (RevisionStateEnum)Enum.Parse(typeof(RevisionStateEnum), parts[3]);
                status.ConsumableState = (ConsumableStateEnum)Enum.Parse(typeof(ConsumableStateEnum), parts[4]);
                status.LockState = (LockStateEnum)Enum.Parse(typeof(LockStateEnum), parts[5]);
                status.LocalEditsState = (LocalEditsStateEnum)Enum.Parse(typeof(LocalEditsStateEnum), parts[6]);
            }
            return status;
        }

        /// <summary> The status as the vault status utilities read it (the same parts). </summary>
        public FileStatus ToEntityStatus()
        {
            return this;
        }
    }

    /// <summary> What a file's vault status adds to its status icon. </summary>
    public static class VaultFileStatusUtils
    {
        /// <summary> True when the local copy holds edits: the status icon gets the edited-file modifier. </summary>
        public static bool CalculateVaultStatusModifier(FileStatus status)
        {
            return status.LocalEditsState == FileStatus.LocalEditsStateEnum.Edited;
        }
    }

    /// <summary> The text look of files of one status (null parts leave the look as it is). </summary>
    public class FileStatusTextStyle
    {
        public System.Drawing.Color? TextColor { get; set; }
        public bool? BoldText { get; set; }
        public bool? ItalicText { get; set; }
        public bool? UnderlineText { get; set; }
        public bool? StrikeoutText { get; set; }
    }

    /// <summary> Orders file versions by their number, lowest first. </summary>
    public class FileVersionNumberComparer : System.Collections.Generic.IComparer<int>
    {
        public int Compare(int x, int y)
        {
            return x.CompareTo(y);
        }
    }
}
