using Autodesk.Connectivity.WebServices;

namespace Connectivity.Application.VaultBase
{
    /// <summary> The status shown for a file: checked in, checked out to the user or to someone else. </summary>
    public static class FileStatusUtilities
    {
        public class FileStatusImageStyle
        {
            public FileStatusImageStyle(string description)
            {
                Description = description;
            }

            public string Description { get; private set; }
        }

        public static FileStatusImageStyle UnknownFileStatusImageStyle { get; private set; }

        private static FileStatusImageStyle s_checkedIn;
        private static FileStatusImageStyle s_checkedOutToUser;
        private static FileStatusImageStyle s_checkedOutToOther;

        /// <summary> Creates the status styles; the application calls it once at start. </summary>
        public static void Initialize()
        {
            UnknownFileStatusImageStyle = new FileStatusImageStyle("Unknown");
            s_checkedIn = new FileStatusImageStyle("Checked in");
            s_checkedOutToUser = new FileStatusImageStyle("Checked out to you");
            s_checkedOutToOther = new FileStatusImageStyle("Checked out by someone else");
        }

        /// <summary> The style of the file's status for the signed-in user. </summary>
        public static FileStatusImageStyle GetStatus(File file, long userId)
        {
            if (file == null || s_checkedIn == null)
                return UnknownFileStatusImageStyle;
            if (!file.CheckedOut)
                return s_checkedIn;
            return file.CkOutUserId == userId ? s_checkedOutToUser : s_checkedOutToOther;
        }
    }
}
