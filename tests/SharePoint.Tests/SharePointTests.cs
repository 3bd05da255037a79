/*
 * Drives the Workgroup window through xUnit to check SharePoint publishing, sign-in and folder
 * administration against a local WebDAV site. Each test starts the site with StartSite and then
 * builds a signed-in session with the plug-in through SignedInWithPlugin. It presses dialog
 * buttons by posting clicks onto the UI thread while the test thread waits for the next form by
 * name. Any call that shows a modal dialog goes through PostOnUi, so the test thread can find and
 * answer that dialog while it is open. The site URL is chosen once in the constructor and the
 * served folder is a unique temporary directory; Dispose stops the site and removes the folder.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.SharePoint;
using Connectivity.Explorer.SharePoint.Admin;
using Connectivity.Services.SharePoint;
using SharePointFolder = Connectivity.Services.SharePoint.SharePointFolder;
using ExplorerClient.Tests;
using WebDavSite;
using Xunit;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace SharePoint.Tests
{
    /// <summary>
    /// Publishing to a SharePoint folder from the signed-in Workgroup window, with the plug-in loaded
    /// by its type name and started as the editions start their plug-ins; the site is the WebDAV
    /// stand-in on this machine, serving a temporary folder.
    /// </summary>
    public class SharePointTests : IDisposable
    {
        /// <summary>
        /// An assembly-qualified type name, passed to LoadAssembly inside a
        /// VaultApplicationPluginData, so the plug-in is created from its name rather than
        /// referenced as a type.
        /// </summary>
        private const string PluginType = "Connectivity.Explorer.SharePoint.VaultApplicationPlugin, Connectivity.Explorer.SharePoint";
        /// <summary>
        /// The GUID in "N" format is 32 hex digits without dashes, so each test instance gets its
        /// own folder; Dispose deletes it recursively.
        /// </summary>
        private readonly string m_siteFolder = Path.Combine(Path.GetTempPath(), "sharepoint-site-" + Guid.NewGuid().ToString("N"));
        private readonly string m_siteUrl;
        /// <summary>
        /// Stays null until StartSite runs, which is why Dispose checks it.
        /// </summary>
        private WebDavServer m_site;

        public SharePointTests()
        {
            // Binding to port 0 makes the operating system pick a free loopback port; its number
            // is read back and the listener is stopped so the WebDAV server can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            m_siteUrl = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/sites/designs/";
            probe.Stop();
        }

        /// <summary>
        /// Tests that do not check sign-in call this with no arguments; the sign-in test passes a
        /// domain-qualified user and a password.
        /// </summary>
        private void StartSite(string userName = null, string password = null)
        {
            m_site = new WebDavServer(m_siteUrl, m_siteFolder, userName, password);
        }

        /// <summary> The Workgroup window signed in, with $/Designs/part.ipt, and the plug-in started. </summary>
        private static UiSession SignedInWithPlugin()
        {
            // The first callback builds the window from the tray icon; the second seeds the store
            // with a Designs folder under the root holding part.ipt, whose three bytes the publish
            // test reads back from the site.
            UiSession session = UiSession.Run(icon => new Workgroup(icon), documents =>
            {
                Folder designs = documents.AddFolder("Designs", documents.GetFolderRoot().Id, false);
                documents.AddFile(designs.Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1, 2, 3 });
            });
            session.SignInWith("Administrator", "");
            // Waits until GetVdfConnection is non-null, so the plug-in and the tests find a
            // connection once this method returns.
            session.WaitUntil(() => session.App.GetVdfConnection() != null);
            // Runs synchronously on the UI thread, calling Initialize before LoadComplete.
            session.OnUi(() =>
            {
                IVaultApplicationBasePlugin plugin = (IVaultApplicationBasePlugin)LoadAssembly.LoadVaultApplicationPlugin(new VaultApplicationPluginData(PluginType, false));
                plugin.Initialize();
                plugin.LoadComplete();
            });
            return session;
        }

        private static void Click(UiSession session, Form form, string button)
        {
            // Posted rather than run synchronously because the click may open or close a modal
            // dialog; the button is looked up by its control Name, so a renamed control fails the
            // cast or lookup.
            session.PostOnUi(() => ((Button)form.Controls[button]).PerformClick());
        }

        [Fact]
        public void Publish_UploadsThePackOfTheSelectedFileToTheChosenFolder()
        {
            StartSite();
            using (UiSession session = SignedInWithPlugin())
            {
                // Registers one folder named Designs at the site URL, so the folder dialog has an
                // entry to accept.
                FolderServices.Instance.SetAllSharePointFolders(session.App.GetVdfConnection(),
                    new[] { new SharePointFolder { Name = "Designs", FolderHTTPUrl = m_siteUrl } });
                Autodesk.Connectivity.WebServices.File part = session.App.GetVdfConnection().WebServiceManager.DocumentService.FindLatestFilesByPaths(new[] { "$/Designs/part.ipt" }).Single();
                // The selection set holds only the seeded file.
                ExplorerCommandContext context = new ExplorerCommandContext(null, new ExplorerSelectionSet(new ArrayList { new FileExplorerObject(part) }));

                bool published = false;
                // OnExecute blocks in its dialogs, so it is posted and published becomes true only
                // after it returns; meanwhile the test answers the folder dialog and then the
                // sign-in dialog, in that order.
                session.PostOnUi(() =>
                {
                    new PublishToSharePointCommand().OnExecute(context);
                    published = true;
                });
                Click(session, session.WaitForForm("SelectSharePointFolderDialog"), "m_okButton");
                Click(session, session.WaitForForm("SharePointSignInDialog"), "m_okButton");

                session.WaitUntil(() => published);
                // The upload lands under Package/Designs/part.ipt in the served folder, mirroring
                // the vault path without "$".
                Assert.Equal(new byte[] { 1, 2, 3 }, System.IO.File.ReadAllBytes(Path.Combine(m_siteFolder, "Package", "Designs", "part.ipt")));
            }
        }

        /// <summary> Opens the sign-in dialog on the site, types the user and password (not the Windows account) and presses OK. </summary>
        private SharePointSignInDialog SignInAs(UiSession session, string userName, string password)
        {
            // Assigned before ShowDialog, so by the time WaitForForm returns the dialog variable
            // is already set.
            SharePointSignInDialog dialog = null;
            session.PostOnUi(() =>
            {
                dialog = new SharePointSignInDialog(m_siteUrl);
                dialog.ShowDialog();
            });
            Form shown = session.WaitForForm("SharePointSignInDialog");
            // The fields are filled synchronously with OnUi before the click is posted, so OK sees
            // the typed values.
            session.OnUi(() =>
            {
                ((CheckBox)shown.Controls["m_useCredentialsCheckBox"]).Checked = false;
                shown.Controls["m_userTextBox"].Text = userName;
                shown.Controls["m_pwdTextBox"].Text = password;
            });
            Click(session, shown, "m_okButton");
            return dialog;
        }

        [Fact]
        public void SignIn_WrongPasswordIsRefusedAndDomainUserIsSignedIn()
        {
            // The backslash separates domain from user, as the final assertion shows: Domain
            // "SITE", UserName "bob".
            StartSite("SITE\\bob", "secret");
            using (UiSession session = SignedInWithPlugin())
            {
                SharePointSignInDialog refused = SignInAs(session, "SITE\\bob", "wrong");
                // A wrong password shows an ErrorDialog and leaves the sign-in dialog open with no
                // credentials; the test closes it itself and waits until no such form remains, so
                // the next WaitForForm cannot return the refused dialog.
                Form error = session.WaitForForm("ErrorDialog");
                Assert.Equal("Incorrect user name or password.", session.OnUi(() => error.Controls["Message"].Text));
                session.Close(error, "OK");
                Assert.Null(refused.UsedCredentials);
                session.OnUi(() => refused.Close());
                session.WaitUntil(() => UiSession.FindForm("SharePointSignInDialog") == null);

                SharePointSignInDialog accepted = SignInAs(session, "SITE\\bob", "secret");
                // With the right password OK closes the dialog on its own.
                session.WaitUntil(() => UiSession.FindForm("SharePointSignInDialog") == null);

                NetworkCredential used = (NetworkCredential)accepted.UsedCredentials;
                Assert.Equal(new[] { "SITE", "bob", "secret" }, new[] { used.Domain, used.UserName, used.Password });
            }
        }

        [Fact]
        public void Admin_AddedFolderIsSignedInSavedAndDeleted()
        {
            StartSite();
            using (UiSession session = SignedInWithPlugin())
            {
                // The SharePointFolderControl is searched among the children of the page's first
                // control.
                Control page = session.OpenAdminPage("IntegrationsAdminPage");
                Control control = session.OnUi(() => page.Controls[0].Controls.OfType<SharePointFolderControl>().Single());
                session.PostOnUi(() => ((Button)control.Controls["m_configButton"]).PerformClick());
                Form folders = session.WaitForForm("ConfigureSharePointFoldersDialog");
                Click(session, folders, "m_addButton");
                Form edit = session.WaitForForm("EditSharePointFolderDialog");
                session.OnUi(() =>
                {
                    edit.Controls["m_nameTextEdit"].Text = "Designs";
                    edit.Controls["m_pathTextEdit"].Text = m_siteUrl + "Forms/AllItems.aspx";
                });
                Click(session, edit, "m_okButton");
                // Adding a folder asks for sign-in; the edit dialog closes once that succeeds.
                Click(session, session.WaitForForm("SharePointSignInDialog"), "m_okButton");
                session.WaitUntil(() => UiSession.FindForm("EditSharePointFolderDialog") == null);

                Assert.Equal(new[] { "Designs|" + m_siteUrl.TrimEnd('/') }, DocumentStore.Read(d => d.SharePointFolders.Select(f => f.Name + "|" + f.FolderHTTPUrl).ToArray()));

                // No row is selected explicitly; deleting is posted and the store is polled until
                // it holds no folders.
                Click(session, folders, "m_deleteButton");
                session.WaitUntil(() => DocumentStore.Read(d => d.SharePointFolders.Count) == 0);
            }
        }

        public void Dispose()
        {
            if (m_site != null)
                m_site.Dispose();
            try
            {
                // A missing folder throws DirectoryNotFoundException, which derives from
                // IOException, so a test that never created the folder still disposes without
                // error.
                Directory.Delete(m_siteFolder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
