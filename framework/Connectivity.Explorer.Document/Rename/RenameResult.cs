using System.IO;

namespace Connectivity.Explorer.Document
{
    /// <summary> The outcome of renaming (or repairing) one local file, with the line the rename report shows. </summary>
    public class RenameResult
    {
        public RenameResult(string oldFileName, string newFileName, bool success)
        {
            OldFileName = oldFileName;
            NewFileName = newFileName;
            Success = success;
        }

        public string OldFileName { get; private set; }

        public string NewFileName { get; private set; }

        public bool Success { get; private set; }

        public virtual string Message
        {
            get
            {
                return string.Format(Success ? Resource.renameRenamed : Resource.renameRenameError, StripOffPath(OldFileName), StripOffPath(NewFileName));
            }
        }

        /// <summary> "C:\w\a.dwg" gives "a.dwg". </summary>
        public static string StripOffPath(string fileName)
        {
            return string.IsNullOrEmpty(fileName) ? string.Empty : Path.GetFileName(fileName);
        }
    }
}
