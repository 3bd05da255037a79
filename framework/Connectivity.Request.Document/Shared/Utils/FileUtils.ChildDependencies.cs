using System.Collections.Generic;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Shared.Utils
{
    public partial class FileUtils
    {
        /// <summary> The links from the version to the files it refers to (all levels when recursing), as the server has them. </summary>
        public List<FileVersion.Dependency> GetChildDependencies(FileVersion fileVersion, bool recurse, bool getLatest, File.Attributes fileAttribs, bool releasedBiased)
        {
            return fileVersion.GetChildDependencies(recurse, getLatest, fileAttribs, releasedBiased);
        }
    }
}
