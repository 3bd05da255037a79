/*
 * Builds thin-client URLs for the item revisions in a selection. Other objects are ignored, and
 * duplicate entity master ids yield one URL.
 */
using System;
using System.Linq;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Class to generate thinclient URLs for items.
    /// </summary>
    [AssociatedObjectType( Type = typeof(ItemRevisionExplorerObject))]
    public class ItemSendUrlCommand : SendUrlCommand
    {
        protected override string GenerateEntitiesThinClientURLs(ExplorerSelectionSet sellectionSet)
        {
            var idsCollection =
                sellectionSet.Objects.ToArray().Select(t => (t as ItemRevisionExplorerObject))
                    .Where(x => x != null)
                    .Select(y => y.ItemRevision.EntityMasterId)
                    .Distinct();

            if (idsCollection == null || idsCollection.Any() == false)
            {
                // No item revisions selected, so no text is produced.
                return String.Empty;
            }

            var thinClientUrls = FrameworkUtils.GenerateThinClientURLs(idsCollection.ToArray(), "ITEM");
            // Each URL, including the last one, is followed by a blank line.
            return String.Join("\n\n", thinClientUrls) + "\n\n";
        }
    }
}
