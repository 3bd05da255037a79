/*
 * Collects the entity picker's initial columns, quick-list columns and sort criteria in the order
 * of the Add calls. The constructor's arguments are not stored.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Controls
{
    /// <summary> The entity picker's list. </summary>
    public static class VaultBrowserControl
    {
        /// <summary> The list's columns (property names) and sort order. </summary>
        public class Configuration
        {
            public Configuration(Connection connection, string persistenceKey, object reserved)
            {
            }

            /// <summary>
            /// Get-only lists, each created once per instance; the Add methods append to them,
            /// keeping duplicates and call order.
            /// </summary>
            public List<string> Columns { get; } = new List<string>();
            public List<string> QuickListColumns { get; } = new List<string>();
            /// <summary>
            /// Each pair holds a property name and true for ascending order, false for descending.
            /// </summary>
            public List<KeyValuePair<string, bool>> SortCriteria { get; } = new List<KeyValuePair<string, bool>>();

            public void AddInitialColumn(string propertyName)
            {
                Columns.Add(propertyName);
            }

            public void AddInitialQuickListColumn(string propertyName)
            {
                QuickListColumns.Add(propertyName);
            }

            public void AddInitialSortCriteria(string propertyName, bool ascending)
            {
                SortCriteria.Add(new KeyValuePair<string, bool>(propertyName, ascending));
            }
        }
    }
}
