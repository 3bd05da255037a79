using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using System.Collections.Generic;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// Reads folders and files exposed by model servers, addressed by host name and server path.
    /// </summary>
    public interface IRevitServerManager
    {
        /// <summary>
        /// Takes a list of hosts and returns the servers found for them.
        /// </summary>
        List<RevitServer> GetRevitServers(List<string> revitServerHosts);
        /// <summary>
        /// Returns only the folders one level below the given path.
        /// </summary>
        List<RevitServerFolder> GetDirectSubFolders(string parentFolderRevitServerPath);
        /// <summary>
        /// Looks up a single file by its full server path.
        /// </summary>
        RevitServerFile GetFile(string revitServerFilePath);

        /// <summary>
        /// Get the full hierarchy whoes root node is revitServerHost
        /// </summary>
        /// <param name="revitServerHost">This must be revit server host</param>
        /// <returns>the folder tree</returns>
        RevitServerTreeNode GetFolderTreefromRoot(string revitServerHost);

        /// <summary>
        /// Get one level folder contents
        /// </summary>
        /// <param name="parentFolderRevitServerPath">The parent folder of the folders and files to return</param>
        /// <returns>one level folder contents</returns>
        RevitServerFolderContent GetOneLevelFolderContentsFromFolderpath(string parentFolderRevitServerPath);

        /// <summary>
        /// Check whether physicalPath is a revit server path or not 
        /// </summary>
        /// <param name="physicalPath">The path to be checked</param>
        /// <returns>Returns true or false</returns>
        bool IsRevitServerPath(string physicalPath);
    }
}
