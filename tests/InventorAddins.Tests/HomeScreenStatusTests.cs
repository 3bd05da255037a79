/*
 * Tests the home screen's vault status calls. The document store gets a fresh data folder, and a
 * working folder is mapped to the vault root $. SignIn logs in as the administrator with an empty
 * password and makes that connection active; Dispose disconnects and removes both folders. The
 * assembly attribute turns off parallel runs for every test in the assembly, so tests that set
 * environment variables, preferences and the static active connection run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.DataManagement.Addin.Framework.Utilities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using HomeBaseVaultCommandsNS;
using Xunit;
using FrameworkEntry = Autodesk.DataManagement.Addin.Framework.Entry;
using VaultEntry = Autodesk.DataManagement.Addin.Vault.Entry;
using File = System.IO.File;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InventorAddins.Tests
{
    /// <summary>
    /// The home screen's status calls (081) through the add-in framework's data controller, signed
    /// in to the document server stand-in, with a working folder mapped to the vault root.
    /// </summary>
    public class HomeScreenStatusTests : IDisposable
    {
        private readonly string m_data = Path.Combine(Path.GetTempPath(), "homescreen-data-" + Guid.NewGuid().ToString("N"));
        private readonly string m_work = Path.Combine(Path.GetTempPath(), "homescreen-work-" + Guid.NewGuid().ToString("N"));

        public HomeScreenStatusTests()
        {
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, m_data);
            Directory.CreateDirectory(m_work);
            // Maps the local working folder to the vault root, using '/' as the vault-side
            // separator.
            FrameworkEntry.Options.WorkingFolderMapping = new SingleFolderMapping(new FolderCone(m_work), new FolderCone("$", '/'));
            // Clears cached bulk data so that nothing from an earlier test carries over.
            HomeBaseVaultCommands.ResetHaveVaultBulkData();
        }

        public void Dispose()
        {
            VaultEntry.ActiveConnection.Disconnect(true);
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, null);
            Directory.Delete(m_work, true);
            if (Directory.Exists(m_data))
                Directory.Delete(m_data, true);
        }

        private Connection SignIn()
        {
            // Uses an empty password and Standard authentication, and keeps only the Connection
            // from the result.
            Connection connection = ConnectionManager.LogIn("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "", AuthenticationFlags.Standard, null).Connection;
            VaultEntry.ActiveConnection.Connect(connection, null);
            return connection;
        }

        [Fact]
        public void StatusOfFiles_SignedIn_GivesEachFileItsStatusAndProperties()
        {
            Connection connection = SignIn();
            byte[] content = { 1, 2, 3 };
            DocumentService documents = connection.WebServiceManager.DocumentService;
            // Part.ipt goes into the vault root with the same bytes as its local copy; Other.ipt
            // exists only locally.
            documents.AddFile(documents.GetFolderRoot().Id, "Part.ipt", "first", DateTime.Now, null, null, null, null, null, FileClassification.None, false, content);
            File.WriteAllBytes(Path.Combine(m_work, "Part.ipt"), content);
            File.WriteAllBytes(Path.Combine(m_work, "Other.ipt"), content);

            Assert.True(HomeBaseVaultCommands.LoggedIntoVaultServer());
            int count = HomeBaseVaultCommands.GetVaultIconsCount();
            // The three arrays are sized by the icon count, and the call fills them.
            Assert.True(HomeBaseVaultCommands.GetVaultStatusBulkData(new string[count], new string[count], new string[count]));
            string[] sortOrders = new string[2];
            string[] tooltips = new string[2];
            Assert.True(HomeBaseVaultCommands.GetVaultStatusOfFiles(
                new[] { Path.Combine(m_work, "Part.ipt"), Path.Combine(m_work, "Other.ipt") }, sortOrders, tooltips));
            // The file in the vault gets sort order 1, and the file that exists only locally gets
            // 0.
            Assert.Equal(new[] { "1", "0" }, sortOrders);

            Dictionary<string, string> values = new Dictionary<string, string>();
            Assert.True(HomeBaseVaultCommands.GetPropertyValues(Path.Combine(m_work, "Part.ipt"), ref values));
            // The vault file's properties include its client file name.
            Assert.Equal("Part.ipt", values["ClientFileName"]);
        }

        [Fact]
        public void StatusCalls_SignedOut_AnswerNotSignedIn()
        {
            Assert.False(HomeBaseVaultCommands.LoggedIntoVaultServer());
            // When nobody is signed in, the icon count comes back as -1.
            Assert.Equal(-1, HomeBaseVaultCommands.GetVaultIconsCount());
            Assert.False(HomeBaseVaultCommands.GetVaultStatusOfFiles(new[] { Path.Combine(m_work, "Part.ipt") }, new string[1], new string[1]));
        }
    }
}
