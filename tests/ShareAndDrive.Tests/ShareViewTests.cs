/*
 * Each test starts a share server on a free loopback port with a part file to share, and points
 * the ForgeSimpleShareURI app setting at it. The share proxy and the admin control read that
 * setting. The upload test checks the viewer URL, the stored content, the short link and a real
 * download through it. The admin test lists the single shared view and deletes it from both the
 * list and the server.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Autodesk.Connectivity.VaultConnect;
using Connectivity.Common.Vault.Interfaces.ShareView;
using SimpleShareService;
using Xunit;

namespace ShareAndDrive.Tests
{
    public class ShareViewTests
    {
        /// <summary>
        /// Points a setting the code reads (ConfigurationManager.AppSettings) at this machine for this
        /// process: under Mono in the loaded configuration, under .NET in the settings collection.
        /// </summary>
        internal static void SetAppSetting(string key, string value)
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            // Reflection reads the private static "configSystem" and its "cfg" field. When both
            // exist, the loaded Configuration is edited directly; otherwise the code falls through
            // to the settings collection.
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null);
            FieldInfo loaded = system?.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic);
            if (loaded != null)
            {
                Configuration config = (Configuration)loaded.GetValue(system);
                // Removing the key first leaves it with only the new value.
                config.AppSettings.Settings.Remove(key);
                config.AppSettings.Settings.Add(key, value);
                return;
            }
            // The app settings collection is read-only, so its non-public IsReadOnly flag is
            // cleared before the key is set.
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(settings, false);
            settings[key] = value;
        }

        internal static int FreePort()
        {
            // Port 0 lets the system choose a free port. The listener is stopped so the share
            // server can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary> A share server on a free local port, named by the app setting, and a part file to share. </summary>
        private static ShareServer StartServer(out string file)
        {
            string folder = Path.Combine(Path.GetTempPath(), "share-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            file = Path.Combine(folder, "bracket.ipt");
            File.WriteAllText(file, "part data");
            ShareServer server = new ShareServer("http://localhost:" + FreePort() + "/", Path.Combine(folder, "service"));
            // The setting is changed after the server starts, so the proxy reads the new address.
            SetAppSetting("ForgeSimpleShareURI", server.BaseUri);
            return server;
        }

        [Fact]
        public void ShareFile_UploadsItAndGivesItsLink()
        {
            using (ShareServer server = StartServer(out string file))
            {
                IShareViewProxy proxy = new ShareViewProxy();

                IUploadFileResponse upload = proxy.UploadFile(file);

                Assert.Equal(StatusCode.Success, upload.Status);
                Assert.StartsWith(server.BaseUri + "/viewer/", upload.UploadedFileURL);
                // Shares maps each upload id to the stored file's path, and its content matches
                // the original.
                Assert.Equal("part data", File.ReadAllText(server.Shares[upload.UploadedFileID]));

                ITinyUrlResponse link = proxy.GetTinyUrl(upload.UploadedFileID);
                Assert.Equal(StatusCode.Success, link.Status);
                // The short link is the base URI plus "/s/" plus the id, and downloading it
                // returns the file's content.
                Assert.Equal(server.BaseUri + "/s/" + upload.UploadedFileID, link.TinyUrl);
                using (var client = new System.Net.WebClient())
                    Assert.Equal("part data", client.DownloadString(link.TinyUrl));
            }
        }

        [Fact]
        public void TheAdministrationListsTheSharedViewsAndDeletesOne()
        {
            using (ShareServer server = StartServer(out string file))
            {
                // Uploading first gives the admin list exactly one share to show.
                string shared = new ShareViewProxy().UploadFile(file).UploadedFileID;
                using (Connectivity.Explorer.Document.Admin.SharedViewsManagementControl control = new Connectivity.Explorer.Document.Admin.SharedViewsManagementControl())
                {
                    System.Windows.Forms.ListView views = (System.Windows.Forms.ListView)control.Controls["m_views"];

                    // Reading Handle creates the list view's native window before Reload fills it.
                    Assert.NotEqual(IntPtr.Zero, views.Handle);
                    control.Reload();
                    Assert.Equal("bracket.ipt", Assert.Single(views.Items.Cast<System.Windows.Forms.ListViewItem>()).Text);
                    views.Items[0].Selected = true;
                    // Deleting the selected row empties the list and also removes the share from
                    // the server.
                    control.DeleteSelected();

                    Assert.Empty(views.Items);
                    Assert.False(server.Shares.ContainsKey(shared));
                }
            }
        }
    }
}
