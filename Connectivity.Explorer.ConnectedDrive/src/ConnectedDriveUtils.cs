using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesktopConnector.API;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Framework;
using System.Runtime.InteropServices;
using Connectivity.Common;

namespace Connectivity.Explorer.ConnectedDrive
{
    public enum ItemType
    {
        Drive,
        Hub,
        Project,
        File
    }

    public enum WhiteListType
    {
        ProjectSync,
        SharedData,
    }

    public class ConnectedDriveUtils
    {
        /// <summary>
        /// Cache of drives filtered per white list type, filled on first request and never
        /// refreshed, so drives added or removed later stay unseen until the process restarts.
        /// </summary>
        private static Dictionary<WhiteListType, Autodesk.DesktopConnector.API.Drive[]> m_drives = new Dictionary<WhiteListType, Autodesk.DesktopConnector.API.Drive[]>();

        [DllImport("user32.dll")]
        static extern IntPtr GetActiveWindow();

        /// <summary>
        /// Last non-zero active window handle, kept so dialogs still get an owner when no window of
        /// this thread is active.
        /// </summary>
        private static IntPtr m_prevPtr = IntPtr.Zero;

        /// <summary>
        /// A new context is built on each read, so it always carries the most recent owner window.
        /// </summary>
        internal static ExecutionContext executionContext
        {
            get
            {
                return new ExecutionContext(GetLastActiveWindow());
            }
        }

        /// <summary>
        /// Check if the connected drive application is installed and available to use.
        /// </summary>
        /// <returns>True if the connected drive application is installed and the driver is enabled.</returns>
        public static bool IsDriveOperational()
        {
            // Listing the drives is the probe: any failure translated to ConnectedDriveException
            // means not operational, while other exceptions still propagate.
            try
            {
                GetAllDrives();
                return true;
            }
            catch (ConnectedDriveException)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the names of the drives allowed for the specified white list type.
        /// </summary>
        /// <returns>An array of drive names.</returns>
        public static string[] GetDriveNames(WhiteListType whiteListType)
        {
            return GetDrives(whiteListType).Select((d) => d.Name).ToArray();
        }

        /// <summary>
        /// Gets an array of Item objects for the given workspace paths.
        /// </summary>
        /// <param name="workspacePaths">The workspace paths to convert to items.</param>
        /// <returns>An array of Item objects that represent the specified paths.</returns>
        public static Item[] GetItemsByWorkspacePaths(string[] workspacePaths)
        {
            try
            {
                using (var service = new DesktopConnectorService(executionContext))
                {
                    return service.GetItemsByWorkspacePaths(workspacePaths).ToItems();
                }

            }
            catch (ApiException e)
            {
                throw ConnectedDriveException.TranslateException(e);
            }
        }

        /// <summary>
        /// Gets the array of permanent ids for the specified connected drive items.
        /// </summary>
        /// <param name="items">The items to get permanent ids for.</param>
        /// <returns>An array of permanent ids for the specified items.</returns>
        public static string[] GetItemPermanentIds(IEnumerable<Item> items)
        {
            try
            {
                using (var service = new DesktopConnectorService(executionContext))
                {
                    // Ids are sent in the order of items, and the results are expected back in
                    // that same order for validation and mapping.
                    var ids = items.Select((i) => i.Id.ItemId_).ToArray();
                    var results = service.GetPermanentIds(ids);
                    // Throws before returning if any result failed, so callers never get a partial
                    // id array.
                    ConnectedDriveException.ValidatePermanentIdResults(results, items);

                    return results.Select((i) => i.PermanentId).ToArray();
                }
            }
            catch (ApiException e)
            {
                throw ConnectedDriveException.TranslateException(e);
            }
        }

        /// <summary>
        /// Gets an array of items for the specified permanent ids.
        /// </summary>
        /// <param name="permanentIds">The permanent ids of files and folders to get.</param>
        /// <returns>An arroy of Items for the corresponding permanent ids.</returns>
        public static Item[] GetItemsByPermanentIds(string[] permanentIds)
        {
            try
            {
                using (var service = new DesktopConnectorService(executionContext))
                {
                    return service.GetItemsByPermanentIds(permanentIds).ToItems();
                }
            }
            catch (ApiException e)
            {
                throw ConnectedDriveException.TranslateException(e);
            }
        }

        /// <summary>
        /// Gets a dictionary where the keys are the permanent ids that are supplied and the values are the corresponding Items.
        /// </summary>
        /// <param name="permanentIds">The permanent ids of the items to retrieve.</param>
        /// <returns>The dictionary of permanent ids to connected drive items.</returns>
        public static Dictionary<string, Item> GetItemsDictionaryByPermanentIds(string[] permanentIds)
        {
            try
            {
                using (var service = new DesktopConnectorService(executionContext))
                {
                    // ToArray is needed because ToItemsDictionary pairs each permanent id with the
                    // item at the same index.
                    return service.GetItemsByPermanentIds(permanentIds).ToArray().ToItemsDictionary();
                }
            }
            catch (ApiException e)
            {
                throw ConnectedDriveException.TranslateException(e);
            }
        }

        public static bool IsPathInWorkspace(string path)
        {
            try
            {
                using (var service = new DesktopConnectorService(executionContext))
                {
                    // Only one path is sent, so First reads its single result; a null result or
                    // any status other than Success or InTransit counts as outside the workspace.
                    var result = service.GetItemsByWorkspacePaths(new[] { path }).First();
                    return result != null && (result.Result == Result.Success || result.Result == Result.InTransit);
                }
            }
            catch (ApiException e)
            {
                throw ConnectedDriveException.TranslateException(e);
            }
        }

        /// <summary>
        /// Gets an array of root folders of all the drives that are managed by the connected drive application.
        /// </summary>
        /// <returns>An array of Item objects that represent the root folders of all the drives managed by the drive application.</returns>
        public static Item[] GetDriveRoots(WhiteListType whiteListType)
        {
            return GetDrives(whiteListType).Select((src) => new Drive(src).Root).ToArray();
        }

        public static Guid GetDriveGuidByName(WhiteListType whiteListType, string driveName)
        {
            // Returns Guid.Empty when no drive has that exact, case-sensitive name.
            return GetDrives(whiteListType).Where((x) => x.Name == driveName).Select((x) => x.Id).FirstOrDefault();
        }

        /// <summary>
        /// Manage the sync to cloud of specified items.
        /// </summary>
        /// <param name="items">Array of items that need to sync to cloud.</param>
        public static void SyncFiles(IEnumerable<Item> items)
        {
            try
            {
                // An empty set returns early without opening a service connection.
                if (!items.Any())
                    return;

                using (var service = new DesktopConnectorService(executionContext))
                {
                    var itemsId = items.Select((i) => i.Id.ItemId_).ToArray();

                    service.SyncFiles(itemsId);
                }
            }
            catch (ApiException e)
            {
                throw ConnectedDriveException.TranslateException(e);
            }
        }

        public static string GetDriveName(Item item, WhiteListType whiteListType)
        {
            if (item == null)
            {
                // The message is the parameter name, not a description.
                throw new ArgumentException("item");
            }
            // Substring match on the full path: the first drive whose workspace location appears
            // anywhere in the path wins; null when none matches.
            Autodesk.DesktopConnector.API.Drive drive = GetDrives(whiteListType).FirstOrDefault((dsi) => item.FullPath.Contains(dsi.WorkspaceLocation));

            return drive?.Name;
        }

        /// <summary>
        /// Gets an array of folders that are contained in the specified folder id.
        /// This will not return any files.
        /// </summary>
        /// <param name="parentId">The id of the folder to get the folders for.</param>
        /// <returns>An array of folder items.</returns>
        public static Item[] GetChildFolders(ItemId parentId)
        {
            try
            {
                using (var service = new DesktopConnectorService(executionContext))
                {
                    return service.GetChildFolders(parentId.ItemId_).ToItems();
                }
            }
            catch (ApiException e)
            {
                throw ConnectedDriveException.TranslateException(e);
            }
        }

        /// <summary>
        /// Gets the item at the specified relative path on the specified drive.
        /// </summary>
        /// <param name="driveId">The id of the drive that holds the item.</param>
        /// <param name="relativePaths">The path of the item relative to the drive.</param>
        /// <returns>The item at the specified path.</returns>
        public static Item GetItemByRelativePath(Guid driveId, string relativePaths)
        {
            try
            {
                using (var service = new DesktopConnectorService(executionContext))
                {
                    // One relative path in, so First takes the single converted item, which may be
                    // null when the lookup found nothing.
                    return service.GetItemsByRelativePaths(driveId, new[] { relativePaths }).ToItems().First();
                }
            }
            catch (ApiException e)
            {
                throw ConnectedDriveException.TranslateException(e);
            }
        }

        /// <summary>
        /// Gets an array of folders and files that are contained in the specified folder id.
        /// </summary>
        /// <param name="parentId">The id of the folder to get the contents for.</param>
        /// <returns>An array of folder and file items.</returns>
        public static Item[] GetAllChildren(ItemId parentId)
        {
            try
            {
                using (var service = new DesktopConnectorService(executionContext))
                {
                    return service.GetFolderContents(parentId.ItemId_).ToItems();
                }
            }
            catch (ApiException e)
            {
                throw ConnectedDriveException.TranslateException(e);
            }
        }

        /// <summary>
        /// Gets all of the drives.
        /// </summary>
        /// <returns>An array of drives on the machine.</returns>
        private static Autodesk.DesktopConnector.API.Drive[] GetAllDrives()
        {
            try
            {
                using (var service = new DesktopConnectorService(executionContext))
                {
                    return service.GetDrives().ToArray();
                }
            }
            catch (ApiException ae)
            {
                throw ConnectedDriveException.TranslateException(ae);
            }
        }

        private static Autodesk.DesktopConnector.API.Drive[] GetDrives(WhiteListType whiteListType)
        {
            // A cached entry, even an empty array, is returned without contacting the service
            // again.
            if (m_drives.ContainsKey(whiteListType))
            {
                return m_drives[whiteListType];
            }

            var supportDriveTypes = GetWhiteListByType(whiteListType)?.GetWhiteListConnectors();
            // When the white list has no connectors an empty array is returned and not cached, so
            // the configuration is read again next time.
            if (supportDriveTypes == null || supportDriveTypes.Count() == 0)
            {
                return new Autodesk.DesktopConnector.API.Drive[0];
            }

            var drives = GetAllDrives();
            // Keeps only drives whose type matches a white-listed connector, ignoring case.
            m_drives.Add(whiteListType,
                (from sr in drives where supportDriveTypes.Contains(sr.DriveType, StringComparer.InvariantCultureIgnoreCase) select sr).ToArray());
            if (!m_drives.ContainsKey(whiteListType))
            {
                return (from sr in drives where supportDriveTypes.Contains(sr.DriveType, StringComparer.InvariantCultureIgnoreCase) select sr).ToArray();
            }

            return m_drives[whiteListType];
        }

        private static WhiteListConfiguration GetWhiteListByType(WhiteListType whiteListType)
        {
            switch (whiteListType)
            {
                case WhiteListType.ProjectSync:
                    return new ProjectSyncWhiteListConfiguration();
                case WhiteListType.SharedData:
                    return new SharedDataWhiteListConfiguration();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Matches only the drive whose root path equals the item's full path exactly, so only root
        /// items get an icon.
        /// </summary>
        internal static byte[] GetDriveIcon(Item item, WhiteListType whiteListType)
        {
            var drive = GetDrives(whiteListType).FirstOrDefault((dsi) => item.FullPath == dsi.Root.WorkspacePath);
            return drive?.Icon;
        }

        /// <summary>
        /// Displays an error message section that has a link to help the user.
        /// </summary>
        /// <param name="ex">The exception that was thrown when trying to access the drive.</param>
        public static void ShowErrorMessage(Exception ex)
        {
            var cex = ex as ConnectedDriveException;
            if (cex != null)
            {
                Library.ShowError(cex.Message + "\n" + cex.Detail, cex.Title, cex.LinkLabel, () =>
                {
                    // The link is either a help topic id sent to the help system or a URL opened
                    // in the browser.
                    if (cex.RedirectToHelpGUID)
                    {
                        HelpManager.Instance.RedirectHelp(null, null, cex.Link);
                    }
                    else
                    {
                        new LaunchURLCommand() { URL = cex.Link }.OnExecute(new ExplorerCommandContext(false));
                    }
                });
            }
            else
            {
                // Exceptions of other types are shown without a title or help link.
                Library.ShowError(ex, null);
            }
        }

        private static IntPtr GetLastActiveWindow()
        {
            IntPtr ptr = GetActiveWindow();
            // ToInt32 keeps the last non-zero handle; a zero result leaves the previous one in
            // place.
            if (ptr.ToInt32() != 0)
                m_prevPtr = ptr;
            return m_prevPtr;
        }

    }
}
