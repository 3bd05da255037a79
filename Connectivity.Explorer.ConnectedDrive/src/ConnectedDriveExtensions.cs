/*
 * Converts Desktop Connector API items into this library's Item objects and classifies each one as
 * drive, hub, project or file. The result-wrapper overloads unwrap their items and pass them to
 * the base conversion, and the dictionary builder pairs results with converted items by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesktopConnector.API;
using System.IO;

namespace Connectivity.Explorer.ConnectedDrive
{
    internal static class ConnectedDriveExtensions
    {
        internal static Item[] ToItems(this IEnumerable<Autodesk.DesktopConnector.API.Item> driveItems)
        {
            string testAdd;
            using (var service = new DesktopConnectorService(ConnectedDriveUtils.executionContext))
            {
                // A real temporary file gives CanAddFiles a path to test. ToArray sits inside the
                // try, so every item is classified before the finally block deletes the file.
                testAdd = Path.GetTempFileName();
                try
                {
                    return driveItems.Select(driveItem =>
                    {
                        // Null entries stay null, so the output keeps the input's length and
                        // order.
                        if (driveItem == null)
                            return null;

                        ItemType itemType;

                        if (driveItem.IsFolder)
                        {
                            // A folder with an empty relative path is treated as the drive root. A
                            // folder that refuses new files is a hub, and any other folder is a
                            // project.
                            if (String.IsNullOrEmpty(driveItem.RelativePath))
                                itemType = ItemType.Drive;
                            else if (!service.CanAddFiles(driveItem.Id, new[] { testAdd }))
                                itemType = ItemType.Hub;
                            else
                                itemType = ItemType.Project;
                        }
                        else
                            itemType = ItemType.File;

                        return new Item(driveItem, itemType, null);
                    }).ToArray();
                }
                finally
                {
                    File.Delete(testAdd);
                }
            }
        }

        internal static Item[] ToItems(this IEnumerable<PermanentIdToItemResult> driveItems)
        {
            return driveItems.Select((i) => i.Item).ToItems();
        }

        internal static Item[] ToItems(this IEnumerable<WorkspacePathToItemResult> driveItems)
        {
            return driveItems.Select((i) => i.Item).ToItems();
        }

        internal static Dictionary<string, Item> ToItemsDictionary(this PermanentIdToItemResult[] driveItems)
        {
            Dictionary<string, Item> dict = new Dictionary<string, Item>();

            var items = driveItems.ToItems();
            for (int i = 0; i < items.Length; ++i)
            {
                // This depends on items[i] matching driveItems[i]. A duplicate permanent id makes
                // Add throw.
                dict.Add(driveItems[i].PermanentId, items[i]);
            }

            return dict;
        }
    }
}
