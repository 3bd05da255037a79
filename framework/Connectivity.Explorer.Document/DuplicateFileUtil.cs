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
    }
}
