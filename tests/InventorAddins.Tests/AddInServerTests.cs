/*
 * Drives the add-in server inside a host application object. AddInHost is shared by all tests
 * through the class fixture. It points the document store and the sign-in preferences at a fresh
 * temp folder, activates the server, and registers the document-server add-in and the explorer
 * application. Tests then inspect ribbons and command buttons, execute commands, and answer modal
 * dialogs through OnDialog, which waits on Application.Idle for the first visible form of a given
 * type. Every test logs out in Dispose, and tests that change registration or options restore them
 * in finally blocks, because all tests share one host.
 */
using System;
using System.IO;
using System.Linq;
using Application = System.Windows.Forms.Application;
using Form = System.Windows.Forms.Form;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;
using Connectivity.InventorAddin.EdmAddin;
using Inventor;
using Xunit;
using FrameworkEntry = Autodesk.DataManagement.Addin.Framework.Entry;
using File = System.IO.File;

namespace InventorAddins.Tests
{
    /// <summary>
    /// The host stand-in activates the sign-in add-in (059) once, as the host does at start; the
    /// add-in's commands then run against the document server stand-in.
    /// </summary>
    public sealed class AddInHost : IDisposable
    {
        /// <summary>
        /// A unique folder for each fixture; Dispose deletes it with its contents if it was
        /// created.
        /// </summary>
        public readonly string Data = Path.Combine(Path.GetTempPath(), "addin-data-" + Guid.NewGuid().ToString("N"));
        public readonly HostApplication App = new HostApplication();
        public readonly AddInServer Server = new AddInServer();
        /// <summary>
        /// A random id for the document-server add-in; one test unregisters it and registers it
        /// again under this same id.
        /// </summary>
        public readonly Guid VaultAddInId = Guid.NewGuid();

        public AddInHost()
        {
            // Set before the server is activated, so add-in code sees the test folder from its
            // first call.
            System.Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, Data);
            // The remembered sign-in is kept in the test's folder, not the user's.
            Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.FilePath = Path.Combine(Data, "preferences.xml");
            // The true argument is the first-time flag of Activate.
            Server.Activate(new HostAddInSite(App), true);
            // The document-server add-in registers itself with the session, as it does in the host.
            EdmSecurity.Instance.RegisterAddin(VaultAddInId, "InventorVaultAddin", null, false);
            // The explorer application object, which the add-in's glue (144, not built) creates in the host.
            new Connectivity.Application.VaultBase.ApplicationClass("Inventor");
        }

        public HostButtonDefinition Button(string internalName)
        {
            // A control definition of another kind makes the cast throw InvalidCastException.
            return (HostButtonDefinition)App.CommandManager.ControlDefinitions[internalName];
        }

        public void Dispose()
        {
            // The server is deactivated first; the setting is then cleared and the data folder
            // removed.
            Server.Deactivate();
            System.Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, null);
            if (Directory.Exists(Data))
                Directory.Delete(Data, true);
        }
    }

    public class AddInServerTests : IClassFixture<AddInHost>, IDisposable
    {
        private readonly AddInHost m_host;

        public AddInServerTests(AddInHost host)
        {
            m_host = host;
        }

        public void Dispose()
        {
            // Logs out only if signed in, so tests that never sign in skip this; a signed-in
            // session would otherwise carry over to the next test in the shared host.
            if (EdmSecurity.Instance.IsSignedIn())
                EdmSecurity.Instance.OnLogoutButtonExecute(true);
        }

        /// <summary>Runs the action on the next modal dialog of the given type once it is shown, then cancels it unless it was answered.</summary>
        private static void OnDialog<T>(Action<T> action) where T : Form
        {
            // Declared as null first so the lambda can refer to itself when it unsubscribes.
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                // Only a visible form counts; until one is shown, each idle call returns and waits
                // for the next.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                // Unsubscribes before running the action, so the action runs at most once, even if
                // it pumps messages.
                Application.Idle -= idle;
                action(dialog);
                // Setting a result on a modal form closes it, so a dialog the action did not
                // answer is cancelled and the command's call returns.
                if (dialog.DialogResult == System.Windows.Forms.DialogResult.None)
                    dialog.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            };
            // Subscribed before the command runs; the handler finds the dialog once the command's
            // modal loop goes idle.
            Application.Idle += idle;
        }

        /// <summary>
        /// Stores server, vault, user and the AutoLogin flag under Login, so raising Ready signs in
        /// without showing a dialog.
        /// </summary>
        private void RememberAutoSignIn()
        {
            FrameworkEntry.Preferences.Set("Login", "Server", "localhost");
            FrameworkEntry.Preferences.Set("Login", "Vault", DocumentStore.DefaultVaultName);
            FrameworkEntry.Preferences.Set("Login", "UserName", DocumentStore.AdministratorName);
            FrameworkEntry.Preferences.Set("Login", "AutoLogin", true);
        }

        [Fact]
        public void Activate_PutsVaultTabsOnRibbonsAndCommandsOnTheHost()
        {
            Ribbon part = m_host.App.UserInterfaceManager.Ribbons["Part"];
            Assert.NotNull(part.RibbonTabs["id_TabVault"]);
            Assert.NotNull(part.RibbonTabs["id_TabVault"].RibbonPanels["id_PanelZ_VaultAccess"]);
            Assert.True(m_host.Button("LoginCmdIntName").Enabled);
            // Status stays disabled while nobody is signed in.
            Assert.False(m_host.Button("StatusCmdIntName").Enabled);
            // The change manager is keyed first by the add-in GUID in braces, then by the
            // command's internal name.
            Assert.NotNull(m_host.App.ChangeManager["{" + AddInServer.kAddinGUID + "}"]["LoginCmdIntName"]);
        }

        [Fact]
        public void UnregisteringTheFullRibbonAddIn_HidesVaultTabsOfTheActiveRibbonOnly()
        {
            // The ZeroDoc ribbon is the one the test treats as active; only its vault tab is
            // expected to hide.
            RibbonTab active = m_host.App.UserInterfaceManager.Ribbons["ZeroDoc"].RibbonTabs["id_TabVault"];
            RibbonTab inactive = m_host.App.UserInterfaceManager.Ribbons["Part"].RibbonTabs["id_TabVault"];
            // Both tabs are made visible first, so a hidden tab can only come from the unregister.
            active.Visible = inactive.Visible = true;
            Assert.True(EdmSecurity.Instance.UnregisterAddin(m_host.VaultAddInId));
            try
            {
                Assert.False(active.Visible);
                Assert.True(inactive.Visible);
            }
            finally
            {
                // Registers again under the same id, so later tests find the add-in as the fixture
                // left it.
                EdmSecurity.Instance.RegisterAddin(m_host.VaultAddInId, "InventorVaultAddin", null, false);
            }
        }

        [Fact]
        public void ReadyHost_SignsInAutomatically_LogoutButtonSignsOut()
        {
            RememberAutoSignIn();
            // Raising Ready triggers the remembered sign-in.
            m_host.App.RaiseReady();

            Assert.True(EdmSecurity.Instance.IsSignedIn());
            Assert.Equal(DocumentStore.AdministratorName, EdmSecurity.Instance.VaultConnection.UserName);
            Assert.True(m_host.Button("StatusCmdIntName").Enabled);
            // Login and Status swap their enabled states on sign-in, and swap back on sign-out.
            Assert.False(m_host.Button("LoginCmdIntName").Enabled);

            Assert.True(m_host.Button("LogoutCmdIntName").Execute());
            Assert.False(EdmSecurity.Instance.IsSignedIn());
            Assert.True(m_host.Button("LoginCmdIntName").Enabled);
            Assert.False(m_host.Button("StatusCmdIntName").Enabled);
        }

        [Fact]
        public void StatusButton_ShowsTheSignedInUserAndVault()
        {
            RememberAutoSignIn();
            m_host.App.RaiseReady();
            string user = null, vault = null, title = null;
            System.Drawing.Rectangle caption = default, value = default;
            // Values are copied out inside the handler, while the dialog still exists; the checks
            // run after Execute returns.
            OnDialog<StatusDialog>(dialog =>
            {
                user = dialog.Controls.Find("userLogonNameLabel", true)[0].Text;
                vault = dialog.Controls.Find("vaultNameLabel", true)[0].Text;
                title = dialog.Text;
                caption = dialog.Controls.Find("userLogonNameTextLabel", true)[0].Bounds;
                value = dialog.Controls.Find("userLogonNameLabel", true)[0].Bounds;
            });

            Assert.True(m_host.Button("StatusCmdIntName").Execute());
            Assert.Equal(DocumentStore.AdministratorName, user);
            Assert.Equal(DocumentStore.DefaultVaultName, vault);
            // Laid out: a title, and the user name beside its caption.
            Assert.Equal("Status", title);
            // The caption ends left of the value and both share a top edge, so they sit on one
            // row.
            Assert.True(caption.Right <= value.Left && caption.Top == value.Top);
        }

        [Fact]
        public void LoginButton_SignsInThroughTheSignInDialog()
        {
            // Fills every sign-in field and clicks the accept button, so the Cancel fallback never
            // applies.
            OnDialog<Autodesk.DataManagement.Client.Framework.Vault.Forms.LoginDialog>(dialog =>
            {
                dialog.Controls["UserName"].Text = DocumentStore.AdministratorName;
                dialog.Controls["Server"].Text = "localhost";
                dialog.Controls["Vault"].Text = DocumentStore.DefaultVaultName;
                ((System.Windows.Forms.IButtonControl)dialog.AcceptButton).PerformClick();
            });

            // Execute stays inside the dialog until the idle handler answers it.
            Assert.True(m_host.Button("LoginCmdIntName").Execute());
            Assert.True(EdmSecurity.Instance.IsSignedIn());
            Assert.True(m_host.Button("LogoutCmdIntName").Enabled);
        }

        [Fact]
        public void ConnectionOptionsButton_StoresSeparateLoginAndOffersContentLogin()
        {
            // Content login stays disabled until separate login is switched on.
            Assert.False(m_host.Button("ContentLoginCmdIntName").Enabled);
            OnDialog<ConnectionOptionsDialog>(dialog =>
            {
                dialog.SeparateLogin = true;
                ((System.Windows.Forms.Button)dialog.AcceptButton).PerformClick();
            });
            try
            {
                Assert.True(m_host.Button("ConnOptionsCmdIntName").Execute());
                Assert.True(ConnectionOptionsUtil.IsSeparateLogin());
                Assert.True(EdmSecurity.Instance.SeparateLogin);
                Assert.True(m_host.Button("ContentLoginCmdIntName").Enabled);
            }
            finally
            {
                // Resets both the stored option and the session flag, since the host is shared
                // across tests.
                ConnectionOptionsUtil.SetSeparateLogin(false);
                EdmSecurity.Instance.SeparateLogin = false;
            }
        }

        [Fact]
        public void InHostReferenceFixer_RepointsReferenceOfCopiedAssembly()
        {
            // Lives under the fixture's data folder, which the host's Dispose removes.
            string dir = Path.Combine(m_host.Data, "copy");
            Directory.CreateDirectory(dir);
            string bolt = Path.Combine(dir, "Bolt.ipt");
            string asm = Path.Combine(dir, "Asm.iam");
            File.WriteAllText(bolt, "<Document SoftwareVersion=\"27\" />");
            File.WriteAllText(asm, "<Document SoftwareVersion=\"28\"><Reference FileID=\"1\" Path=\"C:\\Old\\Bolt.ipt\" /></Document>");
            // The assembly refers to FileID 1 at an old path; the model maps that id to the copied
            // part.
            var model = new UpdateFileReferencesModel(null,
                new FilePathAbsolute(asm),
                new[] { new FileReference("1", new FilePathAbsolute(bolt), "INVENTOR") }, false);

            // Uses the provider from the InventorExe namespace, run here while the add-in is
            // active in the host.
            new Autodesk.DataManagement.Client.ExtensionHandler.InventorExe.FileReferenceProvider().UpdateReferences(model);

            Assert.Contains("Path=\"" + bolt + "\"", File.ReadAllText(asm));
            // The fix leaves no document open in the host and silent mode switched off.
            Assert.Empty(m_host.App.Documents.Cast<object>());
            Assert.False(m_host.App.SilentOperation);
        }
    }
}
