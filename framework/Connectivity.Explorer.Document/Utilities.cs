using System.Linq;
using System.Runtime.CompilerServices;
using Connectivity.Explorer.Framework;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

// Internal so that parts importing this namespace beside another one holding a Utilities class
// (the batch plot's) do not find two; the document features reach it through this grant.
[assembly: InternalsVisibleTo("Connectivity.Explorer.DocumentPS")]
[assembly: InternalsVisibleTo("Connectivity.Explorer.ChangeOrderFW")]
[assembly: InternalsVisibleTo("Connectivity.Explorer.SharePoint")]

namespace Connectivity.Explorer.Document
{
    /// <summary> Selection helpers of the document commands. </summary>
    internal static class Utilities
    {
        /// <summary>
        /// The single selected file (as the server holds it now when asked) and the folder it
        /// lies in; false when the selection is not one file.
        /// </summary>
        public static bool GetSingleSelectedFileAndParentFolder(ExplorerCommandContext context, bool refresh, out File file, out Folder parentFolder)
        {
            file = CommandUtils.GetSingleSelectedFile(context, refresh);
            parentFolder = file == null || file.ParentFolders == null ? null : file.ParentFolders.FirstOrDefault();
            return file != null;
        }

        /// <summary> The files with their pins as the one set "default" of File to pinned, as the attachment grids take them. </summary>
        public static System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<File, bool>> TransformArrayListFVPtoHashFVP(System.Collections.Generic.IEnumerable<FileVersionAndPin> filesAndPins)
        {
            System.Collections.Generic.Dictionary<File, bool> pins = new System.Collections.Generic.Dictionary<File, bool>();
            foreach (FileVersionAndPin fileAndPin in filesAndPins)
                pins[fileAndPin.File.File] = fileAndPin.IsPinned;
            return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<File, bool>> { { "default", pins } };
        }

        /// <summary> A byte count as the progress dialogs show it: bytes, KB or MB. </summary>
        public static string GenerateProgressBarTotalSizeString(long totalSize)
        {
            if (totalSize < 1024)
                return totalSize + " bytes";
            return totalSize < 1024 * 1024 ? (totalSize / 1024.0).ToString("0.#") + " KB" : (totalSize / (1024.0 * 1024)).ToString("0.#") + " MB";
        }
    }
}
