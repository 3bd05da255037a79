namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface provides Revit application level methods.
    /// </summary>
    public interface IRevitApplication
    {
        /// <summary>
        /// Check if the revit is installed.
        /// </summary>
        /// <param name="revitVersion">Revit version.</param>
        /// <returns>true, if installed,or false.</returns>
        bool IsInstalled(int revitVersion);

        /// <summary>
        /// Get the install path of revit.
        /// </summary>
        /// <param name="revitVersion">Revit version.</param>
        /// <returns>install path of revit.</returns>
        string GetInstallPath(int revitVersion);

        /// <summary>
        /// Check if the file if format revit export to ifc dll supported.
        /// Includes: Revit project,Revit family,Revit family,
        /// Revit family in place,Dwf link,Ifc Link,Ifc Shared Parameters File.
        /// </summary>
        /// <param name="localFilePath">file name</param>
        /// <returns>true, if supported,or false.</returns>
        bool IsExportableRevitFile(string localFilePath);

        /// <summary>
        /// Check if the file is Revit family.
        /// </summary>
        /// <param name="localFilePath">file name.</param>
        /// <returns>true, if is,or false.</returns>
        bool IsRFAFile(string localFilePath);

        /// <summary>
        /// Check if the file is Revit project.
        /// </summary>
        /// <param name="localFilePath">file name.</param>
        /// <returns>true, if is,or false.</returns>
        bool IsRVTFile(string localFilePath);

        /// <summary>
        /// Check if the file is Revit file.
        /// </summary>
        /// <param name="localFilePath">file name.</param>
        /// <returns>true, if is,or false.</returns>
        bool IsRevitFile(string localFilePath);

        /// <summary>
        /// Check if the file is Revit backup file.
        /// </summary>
        /// <param name="localFilePath">file name.</param>
        /// <returns>true, if is,or false.</returns>
        bool IsRevitBackupFile(string localFilePath);

        /// <summary>
        /// Check if the file is Dwf link.
        /// </summary>
        /// <param name="localFilePath">file name.</param>
        /// <returns>true, if is,or false.</returns>
        bool IsDWFLink(string localFilePath);

        /// <summary>
        /// Check if the file is Ifc link.
        /// </summary>
        /// <param name="localFilePath">file name.</param>
        /// <returns>true, if is,or false.</returns>
        bool IsIFCLink(string localFilePath);

        /// <summary>
        /// Check if the file is IFC Shared Parameters File.
        /// </summary>
        /// <param name="localFilePath">file name.</param>
        /// <returns>true, if is,or false.</returns>
        bool IsIFCSharedParametersFile(string localFilePath);

        /// <summary>
        /// Get Ifc file path From link.
        /// </summary>
        /// <param name="linkFilePath">link file path.</param>
        /// <returns>ifc real file path.</returns>
        string GetIFCFilePathFromLink(string linkFilePath);

        /// <summary>
        /// Get IFC Shared Parameters File path From link.
        /// </summary>
        /// <param name="linkFilePath">link file path.</param>
        /// <returns>IFC Shared Parameters File real file path.</returns>
        string GetIFCSpFilePathFromLink(string linkFilePath);

        /// <summary>
        /// Judge whether the file is an ifc file.
        /// </summary>
        /// <param name="filePath"> file path.</param>
        /// <returns>file is ifc file or not.</returns>
        bool IsIFCFile(string filePath);
    }
}
