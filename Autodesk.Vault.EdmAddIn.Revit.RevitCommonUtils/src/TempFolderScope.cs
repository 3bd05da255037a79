using System;
using System.IO;
using Connectivity.Common;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// A fresh folder under the user's temporary folder for one piece of work; on leaving the
    /// scope the folder is removed if the work left nothing in it.
    /// </summary>
    public sealed class TempFolderScope : IDisposable
    {
        public TempFolderScope()
        {
            Directory = FileSystemRequest.GetTemporaryDirectory(Guid.NewGuid().ToString());
        }

        public DirectoryInfo Directory { get; private set; }

        public void Dispose()
        {
            Directory.Refresh();
            if (Directory.Exists && Directory.GetFileSystemInfos().Length == 0)
                Directory.Delete();
        }
    }
}
