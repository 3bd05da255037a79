using System.Windows.Forms;

namespace Connectivity.Inventor.Forms
{
    /// <summary>The help file and topics of the option dialogs.</summary>
    public static class OptionHelpProvider
    {
        /// <summary>The help file; none ships, so the dialogs' help opens nothing.</summary>
        public static string HelpNamespace
        {
            get { return string.Empty; }
        }

        public static HelpNavigator HelpType
        {
            get { return HelpNavigator.KeywordIndex; }
        }

        public const string OptionDlgHelpKeyword = "Options";
        public const string CheckInSettingsDlgHelpKeyword = "CheckInSettings";
        public const string CheckInCloseSettingsDlgHelpKeyword = "CheckInOnCloseSettings";
        public const string CheckOutSettingsDlgHelpKeyword = "CheckOutSettings";
        public const string CheckOutOpenSettingsDlgHelpKeyword = "CheckOutOnOpenSettings";
        public const string UndoCheckOutSettingsDlgHelpKeyword = "UndoCheckOutSettings";
    }
}
