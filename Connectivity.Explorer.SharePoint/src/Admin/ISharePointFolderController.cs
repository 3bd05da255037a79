using Connectivity.Services.SharePoint;
using System.Collections.Generic;

namespace Connectivity.Explorer.SharePoint.Admin
{
    /// <summary>
    /// Interface for a SharePoint folder controller
    /// </summary>
    public interface ISharePointFolderController
    {
        /// <summary>
        /// Gets all existing SharePoint Folders.
        /// </summary>
        /// <returns>List of SharePoint folders.</returns>
        List<SharePointFolder> GetAllFolders();

        /// <summary>
        /// Sets all SharePoint Folders.
        /// </summary>
        /// <param name="modifiedFolders">List of SharePoint folders.</param>
        /// <returns>List of SharePoint folders.</returns>
        List<SharePointFolder> SetAllFolders(List<SharePointFolder> modifiedFolders);
    }
}
