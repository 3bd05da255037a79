/*
 * Shows the Vault connection status: a logged-in dialog with the connection's details when a live
 * connection exists, otherwise a logged-out dialog.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Views.VaultConnectionStatus;
using Autodesk.Vault.EdmAddIn.Revit.Utils;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

[Regeneration(RegenerationOption.Manual),
Transaction(TransactionMode.Manual),
Journaling(JournalingMode.NoCommandData)]
internal class ViewVaultConnectionStatus : VaultCommand
{
    #region IExternalCommand Members

    public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        Connection connection = VaultConnectionMgr.Instance.VaultConnection;

        // A connection object that exists but is no longer connected also gets the logged-out
        // dialog.
        if (connection is not null && connection.IsConnected)
        {
            using var dlg = new VaultConnectionStatusLoggedInDialog(connection);
            dlg.ShowDialog();
        }
        else
        {
            using var dlg = new VaultConnectionStatusLoggedOutDialog();
            dlg.ShowDialog();
        }
        return Result.Succeeded;
    }

    /// <summary>
    /// Always available, so the status can be checked with or without a document or session.
    /// </summary>
    public override bool IsCommandAvailable(
        UIApplication applicationData, CategorySet selectedCategories)
    {
        return true;
    }
    #endregion
}
