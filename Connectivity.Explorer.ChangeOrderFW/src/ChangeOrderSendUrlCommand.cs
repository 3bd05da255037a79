using System;
using System.Linq;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Send URL command for change orders
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    public class ChangeOrderSendUrlCommand : SendUrlCommand
    {
        #region Commands

        /// <summary>
        /// Generates the thin client URLs of the selected change orders.
        /// </summary>
        /// <param name="sellectionSet">The current selection set.</param>
        /// <returns>The URLs separated by blank lines, or an empty string if no change order is selected.</returns>
        protected override string GenerateEntitiesThinClientURLs(ExplorerSelectionSet sellectionSet)
        {
            // Entries that are not change orders are dropped, so a mixed selection produces links
            // only for the change orders in it.
            var CO_Ids = from cos in sellectionSet.Objects.ToArray() select cos as ChangeOrderExplorerObject into x where x != null select x.ChangeOrder.Id;
      
           
            if(CO_Ids == null || !CO_Ids.Any())
            {
                return String.Empty;
            }
            
            string[] urlList = Connectivity.Explorer.Framework.FrameworkUtils.GenerateThinClientURLs(CO_Ids.ToArray(), "CO");
            // Each link is followed by a blank line, including the last one; for example, two ids
            // give "url1\n\nurl2\n\n".
            string clipboardData = string.Join("\n\n", urlList) + "\n\n";

            return clipboardData;
        }

        #endregion Commands
    }
}
