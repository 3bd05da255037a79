/*
 * Toggles the Vault session: logs out when signed in, otherwise logs in, then refreshes the ribbon
 * button so its label matches the new state. GetName reports the name for the current state, so
 * the command name follows IsSignedIn.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.Biz;
using Autodesk.Vault.EdmAddIn.Revit.Utils;

using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.Vault.EdmAddIn.Revit.Commands;

[Regeneration(RegenerationOption.Manual),
Transaction(TransactionMode.Manual),
Journaling(JournalingMode.NoCommandData)]
internal class LoginLogout : VaultCommand
{
    #region Implementation of IExternalCommand

    public override Result OnExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        // if already signed in, sign out; else, log in
        if (IsSignedIn())
        {
            VaultConnectionMgr.Instance.Logout(true);
        }
        else
        {
            VaultConnectionMgr.Instance.Login(true);
        }

        // Update LogIn/LogOut button name
        var loginLogoutButtonBiz = ClassFactory.Resolve<ILoginLogoutButtonBiz>();
        // The panels come from the add-in's own ribbon tab, where the button to update is found.
        var tabPanels = commandData.Application.GetRibbonPanels(Autodesk.Vault.EdmAddInSDK.Resources.Resources.RibbonTabName);
        loginLogoutButtonBiz.UpdateLoginLogoutButtonOnPanel(tabPanels);

        return Result.Succeeded;
    }
    /// <summary>
    /// Always available, so the user can log in or out even with no document open.
    /// </summary>
    public override bool IsCommandAvailable(
        UIApplication applicationData, CategorySet selectedCategories)
    {
        return true;
    }

    public override string GetName()
    {
        if (IsSignedIn())
            return "LogOut";
        else
            return "LogIn";
    }
    #endregion
}
