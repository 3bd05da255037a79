using System;
using System.Linq;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> Column additions that the plug-ins make to the document grids. </summary>
    public static class GridUtilities
    {
        private static bool s_revisionColumnsAdded;

        /// <summary>
        /// In a vault with revisions, the search over every kind of object also shows each
        /// result's revision and state, right after its name (from the next reset of the layout on).
        /// </summary>
        public static void AddAdditionalColumnsToAdvancedAnySearchGridState_RevisionAwareVault()
        {
            if (s_revisionColumnsAdded)
                return;
            s_revisionColumnsAdded = true;
            AdvancedAnySearchGridState.GridStateReset += OnAnySearchGridStateReset;
        }

        private static void OnAnySearchGridStateReset(object sender, EventArgs e)
        {
            GridState gridState = sender as GridState;
            if (gridState == null)
                return;
            int index = gridState.Columns.FindIndex(c => c.PropertyKey == "Name");
            index = index < 0 ? gridState.Columns.Count : index + 1;
            foreach (string key in new[] { "Revision", "State" })
            {
                if (gridState.Columns.Any(c => c.PropertyKey == key))
                    continue;
                gridState.Columns.Insert(index, key);
                index++;
            }
        }
    }
}
