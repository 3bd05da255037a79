using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Connectivity.Services.Item;
using Xunit;
using File = Autodesk.Connectivity.WebServices.File;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ItemPromote.Tests
{
    /// <summary>
    /// The promote (assign items to files) and item history jobs of the items plug-in (041) as
    /// they reach the server: through the item service library, against the document server
    /// stand-in in a fresh data folder.
    /// </summary>
    public class ItemPromoteTests : IDisposable
    {
        private readonly string m_dataFolder = Path.Combine(Path.GetTempPath(), "item-promote-test-" + Guid.NewGuid().ToString("N"));
        private readonly Connection m_connection;
        private readonly ItemServices m_items = ItemServices.Instance;

        public ItemPromoteTests()
        {
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, m_dataFolder);
            LogInResult result = ConnectionManager.LogIn("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "", AuthenticationFlags.Standard, null);
            Assert.True(result.Success);
            m_connection = result.Connection;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, null);
            if (Directory.Exists(m_dataFolder))
                Directory.Delete(m_dataFolder, true);
        }

        private File AddFile(string name)
        {
            DocumentService documents = m_connection.WebServiceManager.DocumentService;
            return documents.AddFile(documents.GetFolderRoot().Id, name, "", DateTime.Now,
                new long[0], new string[0], new long[0], new string[0], null, FileClassification.None, false, new byte[] { 1 });
        }

        private ItemsAndFiles Promote(params long[] fileIds)
        {
            m_items.AddFilesToPromote(m_connection, fileIds, false, ItemAssignAll.Default);
            DateTime timestamp;
            GetPromoteOrderResults order = m_items.GetPromoteComponentOrder(m_connection, out timestamp);
            m_items.PromoteComponents(m_connection, timestamp, order.PrimaryArray);
            m_items.PromoteComponentLinks(m_connection, order.NonPrimaryArray);
            return m_items.GetPromoteComponentsResults(m_connection, timestamp);
        }

        [Fact]
        public void PromotedFileBecomesItemInEditLinkedAsPrimary()
        {
            File file = AddFile("bracket.ipt");

            ItemsAndFiles results = Promote(file.Id);

            ItemRevision item = results.GetItemRevisions().Single();
            Assert.True(item.IsEditableVersion);
            Assert.Equal("bracket", item.Title);
            Assert.Equal(new[] { item.IterationID }, results.GetRootNodes());
            ItemFileLink link = results.GetFileLinks().Single();
            Assert.Equal(file.Id, link.FileIterationID);
            Assert.Equal(ItemFileLinkType.Primary, link.FileLinkType);

            m_items.UpdateAndCommitItems(m_connection, results.GetItemRevisions());
            Assert.Equal(item.MasterID, m_items.GetItemRevisionsByFileId(m_connection, file.Id).Single().MasterID);
        }

        [Fact]
        public void PromotingALinkedFileAgainUpdatesItsItem()
        {
            File file = AddFile("plate.ipt");
            ItemRevision first = Promote(file.Id).GetItemRevisions().Single();
            m_items.UpdateAndCommitItems(m_connection, new List<ItemRevision> { first });

            ItemRevision again = Promote(file.Id).GetItemRevisions().Single();

            Assert.Equal(first.MasterID, again.MasterID);
            Assert.Equal(2, again.VersionNumber);
            m_items.UpdateAndCommitItems(m_connection, new List<ItemRevision> { again });
            List<ItemRevision> history = m_items.GetAllItemsByItemMasterId(m_connection, first.MasterID);
            Assert.Equal(new[] { 1, 2 }, history.Select(i => i.VersionNumber));
        }
    }
}
