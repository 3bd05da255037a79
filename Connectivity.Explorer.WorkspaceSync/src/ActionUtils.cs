using System;
using System.Collections.Generic;
using Connectivity.Common;

namespace Connectivity.Explorer.WorkspaceSync
{
    /// <summary>
    /// Class used to keep common utilities that are used by the InitializeViewModelAction,
    /// the WorkspaceSyncTaskBase derivations and the ViewModel's refresh method for checking files
    /// against Expiration and Auto-delete settings.
    /// </summary>
    public class ActionUtils
    {
        /// <summary>
        /// Check the specified file against Expiration settings.
        /// </summary>
        /// <param name="dataModel">The view model.</param>
        /// <param name="filesList">The list of files to check.</param>
        public static void CheckFilesAgainstExpirationSettings(ViewModel dataModel, List<ViewModel.File> filesList)
        {
            if (dataModel == null)
                throw new ArgumentNullException("dataModel");
            if (filesList == null)
                throw new ArgumentNullException("filesList");
            // An empty list returns early, so no file gets an action assigned on that call.
            if (filesList.Count == 0)
                return;
            foreach (ViewModel.File file in filesList)
                CheckFileAgainstExpirationSettings(dataModel, file);
        }

        /// <summary>
        /// Check the specified file against Expiration settings.
        /// </summary>
        /// <param name="dataModel">The view model.</param>
        /// <param name="file">The file to check.</param>
        public static void CheckFileAgainstExpirationSettings(ViewModel dataModel, ViewModel.File file)
        {
            if (dataModel == null)
                throw new ArgumentNullException("dataModel");
            if (file == null)
                throw new ArgumentNullException("file");
            // The expiration check is assigned first and the override check second, so when both
            // produce an action the override result is applied last.
            ViewModel.ActionType newAction = dataModel.CheckFileAgainstExpirationSettings(file);
            dataModel.AssignAction(newAction, file);
            newAction = dataModel.CheckFileAgainstExpirationOverrides(file);
            dataModel.AssignAction(newAction, file);
        }

        /// <summary>
        /// Checks the specified file against Auto-delete settings.
        /// </summary>
        /// <param name="dataModel">The view model.</param>
        /// <param name="file">The file to check.</param>
        public static void CheckFileAgainstAutoDeleteFilters(ViewModel dataModel, ViewModel.File file)
        {
            if (dataModel == null)
                throw new ArgumentNullException("dataModel");
            if (file == null)
                throw new ArgumentNullException("file");
            ViewModel.ActionType action = dataModel.CheckFileAgainstAutoDeleteFilters(file);
            dataModel.AssignAction(action, file);
        }

        /// <summary>
        /// Checks for hidden files and if the correct settings are enacted so that they are considered.
        /// </summary>
        /// <param name="file">The file to check.</param>
        /// <param name="dm">A reference to the current data model.</param>
        /// <returns>Whether or not this file is to be considered.</returns>
        public static bool CheckForHiddenFile(Services.Document.File file, ViewModel dm)
        {
            // True means the file is hidden and hidden files are not shown, so the caller should
            // skip it.
            return file.Hidden && !dm.HiddenFilesShown;
        }
    }
}
