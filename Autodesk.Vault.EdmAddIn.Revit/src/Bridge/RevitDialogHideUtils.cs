using Autodesk.Revit.UI.Events;

namespace Autodesk.Vault.EdmAddIn.Revit.Bridge
{
    /// <summary>
    /// For callers of the host's API that run the add-in without a user (they set HideDialogs):
    /// the host's dialogs are answered with OK instead of being shown.
    /// </summary>
    public static class RevitDialogHideUtils
    {
        /// <summary> Whether the host's dialogs are answered instead of shown. </summary>
        public static bool HideDialogs { get; set; }

        /// <summary> The dialog result code of OK. </summary>
        private const int IDOK = 1;

        public static void AppDialogShowing(object sender, DialogBoxShowingEventArgs e)
        {
            if (HideDialogs)
                e.OverrideResult(IDOK);
        }
    }
}
