/*
 * Declares building and refreshing the login/logout ribbon button. Each operation has an overload
 * taking a Vault Connection. The operations build button data, update the button on given ribbon
 * panels, or update it without a panel list.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using DataManagement.Common.Logging;
using System.Collections.Generic;
using Autodesk.Vault.EdmAddIn.Revit.Common;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    internal interface ILoginLogoutButtonBiz
    {
        PushButtonData BuildLoginLogoutButtonData();
        PushButtonData BuildLoginLogoutButtonData(Connection vaultConnection);

        void UpdateLoginLogoutButtonOnPanel(List<RibbonPanel> ribbonPanelList);
        void UpdateLoginLogoutButtonOnPanel(List<RibbonPanel> ribbonPanelList, Connection vaultConnection);

        void UpdateLoginLogoutButton();
        void UpdateLoginLogoutButton(Connection vaultConnection);
    }
}
