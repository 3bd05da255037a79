using System.IO;
using Autodesk.DataManagement.Client.Framework.Currency;

namespace Autodesk.DataManagement.Client.Framework.Internal
{
    /// <summary> Local file helpers. </summary>
    public static class FileSystemUtils
    {
        /// <summary> Sets or clears the read-only attribute of the file. </summary>
        public static void SetFileReadOnlyStatus(FilePathAbsolute file, bool readOnly)
        {
            FileAttributes attributes = System.IO.File.GetAttributes(file.FullPath);
            System.IO.File.SetAttributes(file.FullPath, readOnly ? attributes | FileAttributes.ReadOnly : attributes & ~FileAttributes.ReadOnly);
        }
    }
}
