/*
 * Ends the Vault session through the shared connection manager, then refreshes the ribbon
 * login/logout button to match the resulting connection.
 */
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.Utils;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz.LogOutBiz
{
    [ActiveClass(typeof(ILogOutBiz))]
    public class LogOutBiz : ILogOutBiz
    {
        public void Logout()
        {
            VaultConnectionMgr.Instance.Logout(true);
            ClassFactory.Resolve<ILoginLogoutButtonBiz>().UpdateLoginLogoutButton();
        }
    }
}
