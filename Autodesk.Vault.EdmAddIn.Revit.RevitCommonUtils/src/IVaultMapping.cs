namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    using System.Collections.Generic;
    using System.IO;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

    /// <summary>
    /// Maps between physical paths and vault paths. Each pair in a mapping list holds a vault path
    /// and a physical path.
    /// </summary>
    public interface IVaultMapping
    {
        /// <summary>
        ///  Returns all existing folder mapping by Vault path,
        ///  Key:Vault Folder Path, Value: Physical Folder Path,
        ///  </summary>
        /// <returns>
        ///  Returns all existing folder mapping by Vault path,
        ///  Key:Vault Folder Path, Value: Physical Folder Path,
        /// </returns>
        Dictionary<string, string> GetAllWorkingFolderMappings();

        List<KeyValuePair<string, string>> GetFolderMappings();

        void SetFolderMapping(List<KeyValuePair<string, string>> mappingList);

        string GetVaultPath(string physicalPath);

        /// <summary>
        /// Overload that takes both mapping sets, so callers can load them once and reuse them
        /// across many files.
        /// </summary>
        string GetVaultPath(string physicalFilePath, List<KeyValuePair<string, string>> folderMappings,
                            Dictionary<string, string> workingFolderMappings);

        /// <summary>
        /// Applies one mapping pair to a path. GetTargetPathByRerveseMapping applies the same pair
        /// in the opposite direction.
        /// </summary>
        string GetTargetPathByMapping(string originalPath, KeyValuePair<string, string> pathMapping);

        string GetFileVaultPathFromMappings(string physicalFilePath, List<KeyValuePair<string, string>> mappings);

        string GetMappingFolderByVaultPath(string vaultPath, List<KeyValuePair<string, string>> folderMappings);

        string GetWorkingFolderByVaultPath(string vaultPath, List<KeyValuePair<string, string>> workingFolderMappings);

        string GetFilePhysicalPathFromMappings(string vaultPath, List<KeyValuePair<string, string>> mappings);

        string GetTargetPathByRerveseMapping(string originalPath, KeyValuePair<string, string> pathMapping);
    }
}
