/*
 * Gives the portal code access to connected-drive items limited to the ProjectSync whitelist type,
 * converting between items and permanent id strings by forwarding to ConnectedDriveUtils. The
 * single-item methods wrap their argument in a one-element array and take the first result.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Connectivity.Explorer.ConnectedDrive;

namespace Connectivity.Explorer.Portal
{
    public class AutodeskDriveUtils
    {
        private const string ProjectSyncHelpGUID = "GUID-06E6DB88-C7F0-4173-A372-5467CC090327";

        public static String[] GetDriveNames()
        {
            return ConnectedDriveUtils.GetDriveNames(WhiteListType.ProjectSync);
        }

        public static String GetItemPermanentId(Item item)
        {
            // First throws InvalidOperationException if the lookup returns an empty array.
            return ConnectedDriveUtils.GetItemPermanentIds(new[] { item }).First();
        }

        public static String[] GetItemPermanentIds(IEnumerable<Item> items)
        {
            return ConnectedDriveUtils.GetItemPermanentIds(items);
        }

        public static Item[] GetItemsByPermanentIds(String[] permanentIds)
        {
            return ConnectedDriveUtils.GetItemsByPermanentIds(permanentIds);
        }

        public static Item GetItemByPermanentId(String permanentId)
        {
            return ConnectedDriveUtils.GetItemsByPermanentIds(new[] { permanentId }).First();
        }

        public static Dictionary<String, Item> GetItemsDictionaryByPermanentIds(String[] permanentIds)
        {
            return ConnectedDriveUtils.GetItemsDictionaryByPermanentIds(permanentIds);
        }

        public static String GetDriveName(Item item)
        {
            if (item == null)
            {
                // A null item yields placeholder resource text and never reaches
                // ConnectedDriveUtils.
                return Resource.peNoConnectorNameAvailable;
            }
            return ConnectedDriveUtils.GetDriveName(item, WhiteListType.ProjectSync);
        }

        public static void ShowConnectedDriveSignInWindowIfSignedOut()
        {
            // FirstOrDefault gives null when no ProjectSync drive root exists, and the next check
            // turns that into a ConnectedDriveException carrying the help id and the title
            // resources.
            var driveRoot = ConnectedDriveUtils.GetDriveRoots(WhiteListType.ProjectSync).FirstOrDefault();
            if (driveRoot == null)
            {
                throw new ConnectedDriveException(Resource.pmNoSupportedCloudDriveMessage, null, null, Resource.pmProjectSyncErrorTitle, ProjectSyncHelpGUID, Resource.pmNoSupportedCloudDriveHelpTopic, true);
            }

            // The returned folders are discarded; only the call against the first root matters
            // here.
            ConnectedDriveUtils.GetChildFolders(driveRoot.Id);
        }
    }
}
