/*
 * Concrete Inventor commands built on Button, each holding the application passed to its
 * constructor. On execute, each one clears ButtonDef.Pressed, calls the shared EdmSecurity
 * instance to log in, log out, open status or open connection options, then clears Pressed again.
 * For login and logout, the first flag is true for the vault connection and false for the content
 * connection. Most buttons override GetHelpKeyword; the options and content buttons use the
 * default empty keyword.
 */
using System.Windows.Forms;

using stdole;

using Inventor;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.Connectivity.WebServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Compatibility;

namespace Connectivity.InventorAddin.EdmAddin
{
    /// <summary>
    /// The first flag is SeparateLogin itself, which is the opposite of EdmLoginButton's choice.
    /// </summary>
    internal class EdmVaultLoginButton : Button
    {
        public EdmVaultLoginButton(Inventor.Application application)
        {
            InventorApp = application;
        }

        protected override void OnButtonExecute(NameValueMap Context)
        {
            // Pressed is cleared on both sides of the call so the button ends unpressed whatever
            // the call leaves behind.
            ButtonDef.Pressed = false;
            EdmSecurity.Instance.OnLoginButtonExecute(EdmSecurity.Instance.SeparateLogin, true);
            ButtonDef.Pressed = false;
        }

        protected override string GetHelpKeyword()
        {
            // All login buttons that override GetHelpKeyword share this keyword.
            return ("TOOLTIP_INV_LOGINCMDINTNAME");
        }
    }

    internal class EdmVaultLogoutButton : Button
    {
        public EdmVaultLogoutButton(Inventor.Application application)
        {
            InventorApp = application;
        }

        protected override void OnButtonExecute(NameValueMap Context)
        {
            ButtonDef.Pressed = false;
            // The flag true targets the vault connection, the same as EdmLogoutButton and
            // VaultLogoutButton.
            EdmSecurity.Instance.OnLogoutButtonExecute(true);
            ButtonDef.Pressed = false;
        }

        protected override string GetHelpKeyword()
        {
            return ("TOOLTIP_INV_LOGOUTCMDINTNAME");
        }
    }

    internal class EdmLoginButton : Button
    {
        public EdmLoginButton(Inventor.Application application)
        {
            InventorApp = application;
        }

        protected override void OnButtonExecute(NameValueMap Context)
        {
            ButtonDef.Pressed = false;
            // in connection options there is a checkbox whether to use separate login
            // if separate login is not selected then login to both at once
            if (EdmSecurity.Instance.SeparateLogin)
                EdmSecurity.Instance.OnLoginButtonExecute(false, true); // Content Center login
            else
                EdmSecurity.Instance.OnLoginButtonExecute(true, true);
            ButtonDef.Pressed = false;
        }

        protected override string GetHelpKeyword()
        {
            return ("TOOLTIP_INV_LOGINCMDINTNAME");
        }
    }

    internal class EdmLogoutButton : Button
    {
        public EdmLogoutButton(Inventor.Application application)
        {
            InventorApp = application;
        }

        protected override void OnButtonExecute(NameValueMap Context)
        {
            ButtonDef.Pressed = false;

            EdmSecurity.Instance.OnLogoutButtonExecute(true);

            ButtonDef.Pressed = false;
        }

        protected override string GetHelpKeyword()
        {
            return ("TOOLTIP_INV_LOGOUTCMDINTNAME");
        }
    }

    internal class EdmStatusButton : Button
    {
        public EdmStatusButton(Inventor.Application application)
        {
            InventorApp = application;
        }

        protected override void OnButtonExecute(NameValueMap Context)
        {
            ButtonDef.Pressed = false;
            // The status window is opened through EdmSecurity and is not constructed here.
            EdmSecurity.Instance.StatusDialog();
            ButtonDef.Pressed = false;
        }

        protected override string GetHelpKeyword()
        {
            return ("TOOLTIP_INV_STATUSCMDINTNAME");
        }
    }

    /// <summary>
    /// There is no help keyword override, so help for this button redirects with an empty keyword.
    /// </summary>
    internal class EdmConnOptionsButton : Button
    {
        public EdmConnOptionsButton(Inventor.Application application)
        {
            InventorApp = application;
        }
        
        protected override void OnButtonExecute(NameValueMap Context)
        {
            ButtonDef.Pressed = false;
            EdmSecurity.Instance.ConnectionOptionsDialog();
            ButtonDef.Pressed = false;
        }
    }

    /// <summary>
    /// Always passes true, so it targets the vault connection whatever SeparateLogin is set to.
    /// </summary>
    internal class VaultLoginButton : Button
    {
        public VaultLoginButton(Inventor.Application application)
        {
            InventorApp = application;
        }

        protected override void OnButtonExecute(NameValueMap Context)
        {
            ButtonDef.Pressed = false;
            EdmSecurity.Instance.OnLoginButtonExecute(true,true);
            ButtonDef.Pressed = false;
        }

        protected override string GetHelpKeyword()
        {
            return ("TOOLTIP_INV_LOGINCMDINTNAME");
        }
    }

    internal class VaultLogoutButton : Button
    {
        public VaultLogoutButton(Inventor.Application application)
        {
            InventorApp = application;
        }

        protected override void OnButtonExecute(NameValueMap Context)
        {
            ButtonDef.Pressed = false;
            EdmSecurity.Instance.OnLogoutButtonExecute(true);
            ButtonDef.Pressed = false;
        }

        protected override string GetHelpKeyword()
        {
            return ("TOOLTIP_INV_LOGOUTCMDINTNAME");
        }
    }

    /// <summary>
    /// The flag false selects the Content Center login, and help uses the empty default keyword.
    /// </summary>
    internal class ContentLoginButton : Button
    {
        public ContentLoginButton(Inventor.Application application)
        {
            InventorApp = application;
        }

        protected override void OnButtonExecute(NameValueMap Context)
        {
            ButtonDef.Pressed = false;
            EdmSecurity.Instance.OnLoginButtonExecute(false, true);
            ButtonDef.Pressed = false;
        }
    }

    internal class ContentLogoutButton : Button
    {
        public ContentLogoutButton(Inventor.Application application)
        {
            InventorApp = application;
        }

        protected override void OnButtonExecute(NameValueMap Context)
        {
            ButtonDef.Pressed = false;
            // The flag false signs out of the content connection only.
            EdmSecurity.Instance.OnLogoutButtonExecute(false);
            ButtonDef.Pressed = false;
        }
    }
}
