/*
 * Declares working-folder queries: the local working folder, custom mappings as string pairs,
 * whether a local file lies inside it, and a server-forced folder that can be set and tested.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    using System.Collections.Generic;

    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

    public interface IVaultWorkingFolder
    {
        string GetWorkingFolder();

        Dictionary<string, string> GetCustomWorkingFolderMappings();

        bool IsFileInWorkingFolder(string localFilePath);

        void SetServerForceWorkingFolder();

        bool IsServerForceWorkingFolder();

        /// <summary>
        /// Get working folder from server.
        /// </summary>
        /// <returns>working folder path</returns>
        string GetServerForceWorkingFolder();
    }
}
