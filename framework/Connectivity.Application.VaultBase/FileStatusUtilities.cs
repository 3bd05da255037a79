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

        /// <summary> Adds an image for each status, keyed by the status's description. </summary>
        public static void FillImageList(Connectivity.Explorer.Framework.ExplorerImageList images)
        {
            if (s_checkedIn == null)
                Initialize();
            images.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Blank), UnknownFileStatusImageStyle.Description);
            images.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.CheckmarkSmall), s_checkedIn.Description);
            images.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.MarkerGreenDot), s_checkedOutToUser.Description);
            images.AddImage(() => Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.MarkerRedDot), s_checkedOutToOther.Description);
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
