using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Document.Request.Folder;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> The folders that hold each file, in the order of the files. </summary>
        public static List<List<Folder>> GetParentFoldersByFilesRequestWrapper(List<File> files)
        {
            return Run(new GetParentFoldersByFiles(VaultUtils.Connection, files)).Result.Select(f => f.ToList()).ToList();
        }

        /// <summary> The version's own child links, as the version has them (not recursed, not the latest). </summary>
        public static List<FileVersion.Dependency> GetChildDependenciesRequestWrapper(FileVersion fileVersion, File.Attributes fileAttributes)
        {
            return GetChildDependenciesRequestWrapper(fileVersion, false, false, fileAttributes, false);
        }
    }
}
