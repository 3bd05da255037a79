/*
 * Builds and refreshes the single ribbon push button that logs in to or out of Vault. Both private
 * builders create PushButtonData with the same button name and command class, and differ only in
 * text, tooltip, long description and 16/32-pixel images. The public builder picks between them by
 * whether the connection is non-null and connected. The update methods find the already placed
 * button by name on the access panel of the add-in's ribbon tab, build fresh data for the given
 * connection and copy its visible properties onto that button. Overloads without a connection
 * argument read the current one from the VaultConnectionMgr singleton.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.Applications;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Autodesk.Vault.EdmAddInSDK.Resources;
using Autodesk.Vault.EdmAddInSDK.Resources.Utils;

namespace Autodesk.Vault.EdmAddIn.Revit.Biz.LoginLogoutButtonBiz
{
    [ActiveClass(typeof(ILoginLogoutButtonBiz))]
    class LoginLogoutButtonBiz : ILoginLogoutButtonBiz
    {
        /// <summary>
        /// Both builders assign this name, and the update path finds the placed button by the same
        /// value, so the two must stay identical.
        /// </summary>
        private const string PUSH_BUTTON_NAME = "VaultLoginLogoutPushButton";

        public PushButtonData BuildLoginLogoutButtonData()
        {
            var vaultConnection = VaultConnectionMgr.Instance.VaultConnection;
            return BuildLoginLogoutButtonData(vaultConnection);
        }

        public PushButtonData BuildLoginLogoutButtonData(Connection vaultConnection)
        {
            // A null connection and a connection that exists but is not connected both produce the
            // logged-out button.
            if (vaultConnection != null && vaultConnection.IsConnected)
                return BuildLoggedInLoginLogoutButtonData(vaultConnection);
            else
                return BuildLoggedOutLoginLogoutButtonData();
        }

        /// <summary>
        /// Its tooltip names the connected user, vault and server, so it needs a live connection
        /// object, which the check in the public overload guarantees.
        /// </summary>
        private PushButtonData BuildLoggedInLoginLogoutButtonData(Connection vaultConnection)
        {
            PushButtonData loginOutButtonData = new PushButtonData(PUSH_BUTTON_NAME, Resources.Resources.LoginLogoutButtonLoggedInText, Assembly.GetExecutingAssembly().Location, "Autodesk.Vault.EdmAddIn.Revit.Commands.LoginLogout");
            // Revit resolves the button's availability through this class name, which here is the
            // same class that runs the command.
            loginOutButtonData.AvailabilityClassName = loginOutButtonData.ClassName;
            // The user name, vault and server fill placeholders 0, 1 and 2 of the resource format
            // string, which decides where each one appears.
            loginOutButtonData.ToolTip = string.Format(Resources.Resources.LoginLogoutButtonLoggedInFormatTooltip, vaultConnection.UserName, vaultConnection.Vault, vaultConnection.Server);
            loginOutButtonData.LongDescription = Resources.Resources.LoginLogoutButtonLoggedInDescription;
            ImageSource image = ImageUtils.CreateBitmapSourceFromBitmap(Resources.Resources.LoggedIn_16);
            loginOutButtonData.Image = image;

            ImageSource largeImage = ImageUtils.CreateBitmapSourceFromBitmap(Resources.Resources.LoggedIn_32);
            loginOutButtonData.LargeImage = largeImage;

            return loginOutButtonData;
        }

        /// <summary>
        /// Needs no connection, because every text and image comes from fixed resources.
        /// </summary>
        private PushButtonData BuildLoggedOutLoginLogoutButtonData()
        {
            PushButtonData loginOutButtonData = new PushButtonData(PUSH_BUTTON_NAME, Resources.Resources.LoginLogoutButtonLoggedOutText, Assembly.GetExecutingAssembly().Location, "Autodesk.Vault.EdmAddIn.Revit.Commands.LoginLogout");
            loginOutButtonData.AvailabilityClassName = loginOutButtonData.ClassName;
            loginOutButtonData.ToolTip = Resources.Resources.LoginLogoutButtonLoggedOutToolTip;
            loginOutButtonData.LongDescription = Resources.Resources.LoginLogoutButtonLoggedOutDescription;

            ImageSource image = ImageUtils.CreateBitmapSourceFromBitmap(Resources.Resources.LoggedOut_16);
            loginOutButtonData.Image = image;

            ImageSource largeImage = ImageUtils.CreateBitmapSourceFromBitmap(Resources.Resources.LoggedOut_32);
            loginOutButtonData.LargeImage = largeImage;

            return loginOutButtonData;
        }

        /// <summary>
        /// Uses whatever connection the manager holds at call time, which may be null.
        /// </summary>
        public void UpdateLoginLogoutButtonOnPanel(List<RibbonPanel> ribbonPanelList)
        {
            var vaultConnection = VaultConnectionMgr.Instance.VaultConnection;
            UpdateLoginLogoutButtonOnPanel(ribbonPanelList, vaultConnection);
        }

        /// <summary>
        /// A null panel list, a missing access panel or a missing button each end the call quietly,
        /// with nothing changed.
        /// </summary>
        public void UpdateLoginLogoutButtonOnPanel(List<RibbonPanel> ribbonPanelList, Connection vaultConnection)
        {
            if (ribbonPanelList != null)
            {
                // Only the first panel whose name equals the access-panel resource is searched.
                var ribbonPanel = ribbonPanelList.Where(x => x.Name == Resources.Resources.RibbonPanelAccess).FirstOrDefault();
                if (ribbonPanel != null)
                {
                    // An item with the right name that is not a PushButton becomes null through
                    // the cast, so it is left untouched.
                    var pushButton = ribbonPanel.GetItems().Where(x => x.Name == PUSH_BUTTON_NAME).FirstOrDefault() as PushButton;
                    if (pushButton != null)
                    {
                        // The data object is built only as a source of values. The existing button
                        // is updated in place rather than replaced.
                        var loginLogoutButtonData = BuildLoginLogoutButtonData(vaultConnection);
                        // Text, images, description and tooltip are copied, but the name, assembly
                        // and command class are not, so the button keeps running the same command.
                        pushButton.ItemText = loginLogoutButtonData.Text;
                        pushButton.Image = loginLogoutButtonData.Image;
                        pushButton.LargeImage = loginLogoutButtonData.LargeImage;
                        pushButton.LongDescription = loginLogoutButtonData.LongDescription;
                        pushButton.ToolTip = loginLogoutButtonData.ToolTip;
                    }
                }
            }
        }

        public void UpdateLoginLogoutButton()
        {
            var vaultConnection = VaultConnectionMgr.Instance.VaultConnection;
            UpdateLoginLogoutButton(vaultConnection);
        }

        public void UpdateLoginLogoutButton(Connection vaultConnection)
        {
            // Panels are looked up on the tab named by the SDK resource, and the access panel is
            // then chosen by name from that list.
            List<Autodesk.Revit.UI.RibbonPanel> ribbonPanelList = Application.Instance.RevitApp.GetRibbonPanels(EdmAddInSDK.Resources.Resources.RibbonTabName);
            UpdateLoginLogoutButtonOnPanel(ribbonPanelList, vaultConnection);
        }
    }
}
