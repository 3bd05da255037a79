using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface is the base interface for all the file reference handler.
    /// </summary>
    public interface IFileReferenceHandler
    {
        /// <summary>
        /// Get the name of the handler. Such as revit file reference handler, ifc file reference handler, etc.
        /// </summary>
        /// <returns>the handler name.</returns>
        string GetName();

        /// <summary>
        /// Get supported file extensions.
        /// </summary>
        /// <returns>list of supported file extensions.</returns>
        string[] GetSupportFileExts();

        /// <summary>
        /// Get first level file references.
        /// </summary>
        /// <param name="sourceFilePath">source file path.</param>
        /// <returns>first level file references.</returns>
        List<FileReference> GetFirstLevelFileReferences(string sourceFilePath);

        /// <summary>
        /// Update file references.
        /// </summary>
        /// <param name="sourceFilePath">source file path.</param>
        /// <param name="resolvedFileReferences">resolved file reference.</param>
        /// <returns>successful or failed.</returns>
        bool UpdateFileReferences(string sourceFilePath, List<FileReference> resolvedFileReferences);
    }
}
