using System.Collections.Generic;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> Why the server refuses each of the links from the parent version (none when all may be made). </summary>
        public static List<FileVersion.DependencyRestriction> GetChildDependencyRestrictionsRequestWrapper(FileVersion parent, FileVersion.Dependency[] dependencies)
        {
            return parent.GetChildDependencyRestrictions(dependencies);
        }
    }
}
