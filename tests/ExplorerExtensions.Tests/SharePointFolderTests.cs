using System;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Services.SharePoint;
using Xunit;

namespace ExplorerExtensions.Tests
{
    public class SharePointFolderTests
    {
        [Fact]
        public void LinkedFolders_AreStoredAndReadBack()
        {
            Environment.SetEnvironmentVariable("DOCSERVER_DATA", Path.Combine(Path.GetTempPath(), "sharepoint-tests-" + Guid.NewGuid().ToString("N")));
            using (WebServiceManager manager = new WebServiceManager(new UserPasswordCredentials("localhost", "Vault", "Administrator", "")))
            {
                Connection connection = new Connection(manager, "Vault", manager.UserId, "Administrator", "localhost");
                SharePointFolder linked = new SharePointFolder { Name = "Designs", FolderHTTPUrl = "http://localhost/sites/designs" };

                SharePointFolder[] stored = FolderServices.Instance.SetAllSharePointFolders(connection, new[] { linked });
                SharePointFolder[] read = FolderServices.Instance.GetAllSharePointFolders(connection);

                Assert.Equal(new[] { "Designs|http://localhost/sites/designs" }, stored.Select(f => f.Name + "|" + f.FolderHTTPUrl));
                Assert.Equal(new[] { "Designs|http://localhost/sites/designs" }, read.Select(f => f.Name + "|" + f.FolderHTTPUrl));
            }
        }
    }
}
