namespace Connectivity.Request.Document.Shared.Utils
{
    /// <summary>
    /// Where the installed Inventor host and its viewer are. The hosts are not rebuilt here and no
    /// installation of them is recorded on this machine, so there are none to name (null).
    /// </summary>
    public static class InventorApplicationLocations
    {
        public static string GetLastRunInventorOrInventorViewPath()
        {
            return null;
        }

        public static string GetInventorViewerPath()
        {
            return null;
        }
    }
}
