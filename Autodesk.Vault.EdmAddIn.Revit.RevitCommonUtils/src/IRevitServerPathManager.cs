using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// Parses and checks paths that point at models on a model server.
    /// </summary>
    public interface IRevitServerPathManager
    {
        /// <summary>
        /// Splits a server path string into its parsed form.
        /// </summary>
        RevitServerPath GetRevitServerPath(string revitServerPath);

        /// <summary>
        /// Check whether the path is a revit server path
        /// </summary>
        /// <param name="filePath">The path to be checked</param>
        /// <returns>Return true if it is a revit server path; return false else. 
        /// Please pay attention that it will return false if it is a revit server path, but invalid. 
        /// Such as revit server host can not be found, the revit server folder or file can not be found.</returns>
        bool IsRevitServerPath(string filePath);
    }
}
