using System.IO;
using Autodesk.DataManagement.Client.Framework.Currency;

namespace Autodesk.DataManagement.Client.Framework.Internal
{
    /// <summary>
    /// The client framework's local file helper, as these handlers call it. It stays internal here:
    /// Connectivity.Common holds the framework's other FileSystemUtils members under its own
    /// namespace, and a public twin would make the callers that import both ambiguous.
    /// </summary>
    internal static class FileSystemUtils
    {
        /// <summary> Sets or clears the read-only flag of a local file; a missing file is left alone. </summary>
        public static void SetFileReadOnlyStatus(FilePathAbsolute file, bool readOnly)
        {
            SetFileReadOnlyStatus(new FileInfo(file.FullPath), readOnly);
        }

        public static void SetFileReadOnlyStatus(FileInfo file, bool readOnly)
        {
            file.Refresh();
            if (file.Exists)
                file.IsReadOnly = readOnly;
        }
    }
}
