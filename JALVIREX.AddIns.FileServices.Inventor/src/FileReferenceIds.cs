using System.Collections.Generic;

namespace JALVIREX.AddIns.FileServices.Inventor
{
    /// <summary>
    /// Contains all the Inventor file reference ids returned or updated through the Inventor file operation provider.
    /// </summary>
    /// <remarks>
    /// The returned references ids List will have both the below file references ids.
    /// 1. Each input file reference with it's original RefId and resolved path.
    /// 2. The project file with RefId as "PROJECT_FILE" and resolved path.
    /// </remarks>
    public static class FileReferenceIds
    {
        /// <summary>
        /// The file reference id for project file.
        /// </summary>
        public static readonly string ProjectFileAsReference = "PROJECT_FILE";
    }
}
