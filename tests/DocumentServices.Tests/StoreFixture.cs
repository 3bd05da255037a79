/*
 * Base class for these tests: each test instance gets a new temp data folder, published through
 * the environment variable named by DocumentStore.DataFolderSetting, and deletes that folder on
 * Dispose. The variable is process-wide, so the assembly attribute turns off parallel test runs,
 * which keeps tests from sharing or deleting each other's folders.
 */
using System;
using System.IO;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DocumentServices.Tests
{
    /// <summary>Points the document server stand-in at a fresh temp data folder for one test.</summary>
    public abstract class StoreTest : IDisposable
    {
        protected readonly string DataFolder;

        protected StoreTest()
        {
            // The GUID gives each test its own folder name.
            DataFolder = Path.Combine(Path.GetTempPath(), "docserver-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, DataFolder);
        }

        /// <summary>
        /// Logs in as administrator with an empty password and fails the test at once if the login
        /// does not succeed.
        /// </summary>
        protected Connection LogInAdmin()
        {
            LogInResult result = ConnectionManager.LogIn("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "", AuthenticationFlags.Standard, null);
            Assert.True(result.Success);
            return result.Connection;
        }

        public void Dispose()
        {
            // Clears the variable, then recursively deletes the folder with everything the test
            // wrote.
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, null);
            if (Directory.Exists(DataFolder))
                Directory.Delete(DataFolder, true);
        }
    }
}
