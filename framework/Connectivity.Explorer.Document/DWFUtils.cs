using Connectivity.Services.Document;
using DWFMerger;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The DWF views' watermark hook: the screen that shows a file's DWF view sets the delegate
    /// that gives the watermark of a file version (the item screens give the item's lifecycle
    /// watermark) and puts the one it found back when it closes.
    /// </summary>
    public static class DWFUtils
    {
        public delegate WMParameters WatermarkDelegate(FileVersion fileVersion);

        public static WatermarkDelegate WatermarkInfoDelegate { get; set; }

        /// <summary>
        /// Why a file version's view can't be shown (no version, a cloaked file, a file not on
        /// this site), or null. bIsMessage: shown as a message in the view rather than as a tool tip.
        /// </summary>
        public static string CheckFileForWarnings(FileVersion fileVersion, out bool bIsMessage)
        {
            bIsMessage = true;
            if (fileVersion == null || fileVersion.File == null)
                return "The file is missing.";
            if (fileVersion.File.Cloaked)
                return "You do not have access to this file.";
            bIsMessage = false;
            if (!fileVersion.OnSite)
                return "The file is not available on this site.";
            return null;
        }
    }
}
