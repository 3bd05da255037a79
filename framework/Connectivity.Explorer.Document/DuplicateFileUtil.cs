using System.Collections;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> Shows the restrictions that stop files being picked or added. </summary>
    public static class DuplicateFileUtil
    {
        /// <summary> The restrictions (RestrictionReasonPairs) in an error dialog. </summary>
        public static void DisplayRestrictionsForm(ArrayList restrictions)
        {
            if (restrictions == null || restrictions.Count == 0)
                return;
            using (RestrictionsDialog dialog = new RestrictionsDialog(restrictions) { Type = RestrictionsDialog.DialogType.Error })
                dialog.ShowDialog();
        }

        /// <summary> False when two of the items are different files with the same name (the vault requires unique names), else true. </summary>
        public static bool DuplicateCheckEnhancedHierarchyItems(System.Collections.Generic.List<EnhancedHierarchyItem> items)
        {
            System.Collections.Generic.Dictionary<string, long> masters = new System.Collections.Generic.Dictionary<string, long>(System.StringComparer.OrdinalIgnoreCase);
            foreach (EnhancedHierarchyItem item in items)
            {
                string name = item.FullName.Substring(item.FullName.LastIndexOf('/') + 1);
                long master;
                if (masters.TryGetValue(name, out master) && master != item.FileVersion.MasterId)
                    return false;
                masters[name] = item.FileVersion.MasterId;
            }
            return true;
        }
    }
}
