/*
 * Pairs a Vault file with a full path string.
 */
using Connectivity.Services.Document;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    public class ProjectFile
    {
        public File file;
        public string fullPath;
        public ProjectFile(File fi, string filePath)
        {
            this.file = fi;
            this.fullPath = filePath;
        }
    }
}
