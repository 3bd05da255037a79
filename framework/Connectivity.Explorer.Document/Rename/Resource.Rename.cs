/*
 * Holds the rename report's format strings, each taking the old file name as {0} and the new one
 * as {1}.
 */
namespace Connectivity.Explorer.Document
{
    /// <summary> The rename command's report strings. </summary>
    public partial class Resource
    {
        public static string renameRenamingFile { get { return "Renaming {0} to {1}"; } }

        public static string renameRenamed { get { return "Renamed {0} to {1}"; } }

        public static string renameRenameError { get { return "Could not rename {0} to {1}"; } }
    }
}
