using Connectivity.Request.Document.Request.File;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Document
{
    /// <summary> The rename command's check-in of a file under its new name. </summary>
    public static partial class RequestWrapper
    {
        /// <summary> Checks the checked-out file in from the local path as a new version with the new name. </summary>
        public static FileVersion CheckinRenamedFileRequestWrapper(File file, string comment, string localFilePath, FileVersion.Dependency[] dependencies, string newName)
        {
            return Run(new CheckinFileWithDependencies(VaultUtils.Connection, file, comment, false, localFilePath, dependencies,
                newName, null, false, false, false, false)).Result;
        }
    }
}
