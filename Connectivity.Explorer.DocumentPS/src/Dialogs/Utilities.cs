using System.IO;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary> File-system helpers of the document features (the report templates' downloads). </summary>
    public static class Utilities
    {
        /// <summary> The client's folder for temporary files (created when missing). </summary>
        public static string GetTemporaryDirName()
        {
            string path = Path.Combine(Path.GetTempPath(), "VaultExplorer");
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
