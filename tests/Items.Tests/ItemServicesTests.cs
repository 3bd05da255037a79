using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Connectivity.Services.Item;
using Xunit;
using UnitOfMeasure = Connectivity.Services.Item.UnitOfMeasure;
using DocProxy = Connectivity.Proxies.Document.DocumentServiceProxy;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Items.Tests
{
    /// <summary>
    /// The item jobs of the explorer client (041) as they reach the server: through the item
    /// service library, against the document server stand-in in a fresh data folder.
    /// </summary>
    public class ItemServicesTests : IDisposable
    {
        private readonly string m_dataFolder = Path.Combine(Path.GetTempPath(), "items-test-" + Guid.NewGuid().ToString("N"));
        private readonly Connection m_connection;
        private readonly ItemServices m_items = ItemServices.Instance;

        public ItemServicesTests()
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

        private ItemRevision NewItem(string title)
        {
            ItemRevision item = m_items.CreateItemRevision(m_connection, 0);
            item.Title = title;
            return m_items.UpdateAndCommitItems(m_connection, new List<ItemRevision> { item }).Single();
        }

        [Fact]
        public void CreateEditAndSaveItem()
        {
            ItemRevision created = m_items.CreateItemRevision(m_connection, 0);
            Assert.Empty(m_items.GetTipItemRevisions(m_connection));

            created.Title = "Bracket";
            m_items.UpdateAndCommitItems(m_connection, new List<ItemRevision> { created });
            ItemRevision edit = m_items.EditItemRevision(m_connection, created);
            edit.Title = "Bracket, steel";
            m_items.UpdateAndCommitItems(m_connection, new List<ItemRevision> { edit });

            ItemRevision tip = m_items.GetLatestItemRevisionByItemNumber(m_connection, created.ItemNumber);
            Assert.Equal("Bracket, steel", tip.Title);
            Assert.Equal(2, tip.VersionNumber);
            Assert.Equal(created.MasterID, tip.MasterID);
        }

        [Fact]
        public void ChangedItemNumberMustBeFree()
        {
            ItemRevision first = NewItem("first");
            ItemRevision second = m_items.EditItemRevision(m_connection, NewItem("second"));

            second.ItemNumber = first.ItemNumber;
            Assert.Throws<SoapException>(() => m_items.UpdateAndCommitItems(m_connection, new List<ItemRevision> { second }));

            second.ItemNumber = "BR-100";
            m_items.UpdateAndCommitItems(m_connection, new List<ItemRevision> { second });
            Assert.Equal("second", m_items.GetLatestItemRevisionByItemNumber(m_connection, "BR-100").Title);
        }

        [Fact]
        public void CancelledEditAndReleasedLocksKeepTheTip()
        {
            ItemRevision item = NewItem("kept");
            ItemRevision edit = m_items.EditItemRevision(m_connection, item);
            Assert.Throws<SoapException>(() => m_items.EditItemRevision(m_connection, item));

            m_items.DeleteItemIterations(m_connection, new List<ItemRevision> { edit });
            m_items.EditItemRevision(m_connection, item);
            m_items.DeleteUncommittedItems(m_connection, true);

            ItemRevision tip = m_items.GetTipItemRevision(m_connection, item.MasterID, true);
            Assert.Equal(item.IterationID, tip.IterationID);
            Assert.NotNull(m_items.EditItemRevision(m_connection, item));
        }

        [Fact]
        public void BomRowsAddAndRefuseCycles()
        {
            ItemRevision parent = NewItem("assembly");
            ItemRevision child = NewItem("part");
            ItemRevision edit = m_items.EditItemRevision(m_connection, parent);
            BOMLinkAndRevisions links = m_items.UpdateItemBOMAssociations(m_connection, edit.IterationID,
                new List<ItemAssocParam> { new ItemAssocParam { CldItemID = child.IterationID, Quant = 2, IsIncluded = true, BOMOrder = 1, EditAct = BOMEditAction.ADD } },
                BOMLinkAndRevisions.BOMViewEditOptions.WORKING);
            Assert.Contains(links.GetItemRevisions(), r => r.MasterID == child.MasterID);
            m_items.UpdateAndCommitItems(m_connection, new List<ItemRevision> { edit });

            ItemRevision childEdit = m_items.EditItemRevision(m_connection, child);
            Assert.Null(m_items.UpdateItemBOMAssociations(m_connection, childEdit.IterationID,
                new List<ItemAssocParam> { new ItemAssocParam { CldItemID = edit.IterationID, Quant = 1, EditAct = BOMEditAction.ADD } },
                BOMLinkAndRevisions.BOMViewEditOptions.WORKING));

            ItemRevision tip = m_items.GetTipItemRevision(m_connection, parent.MasterID, true);
            var rows = new List<ItemIterationDependency>();
            m_items.GetAllBOMLinksAndRevisionsByDate(m_connection, tip.IterationID, DateTime.Now, BOMLinkAndRevisions.BOMType.Primary, BOMLinkAndRevisions.BOMViewEditOptions.WORKING)
                .GetAllChildLinks(tip.IterationID, rows);
            Assert.Equal(2, rows.Single().Quantity);
            Assert.Throws<SoapException>(() => m_items.DeleteItems(m_connection, new List<ItemRevision> { child }));
        }

        [Fact]
        public void AssignedFileFindsItsItem()
        {
            DocumentService documents = m_connection.WebServiceManager.DocumentService;
            Autodesk.Connectivity.WebServices.File added = documents.AddFile(documents.GetFolderRoot().Id, "bracket.ipt", "", DateTime.Now,
                new long[0], new string[0], new long[0], new string[0], null, FileClassification.None, false, new byte[] { 1 });
            var file = new Connectivity.Services.Document.File(new DocProxy.File { Id = added.Id, MasterId = added.MasterId, Name = added.Name });
            ItemRevision item = NewItem("bracket");

            ItemRevision edited = m_items.AssignFileToItem(m_connection, item, file);
            m_items.UpdateAndCommitItems(m_connection, new List<ItemRevision> { edited });

            Assert.Equal(item.MasterID, m_items.GetItemRevisionsByFileId(m_connection, added.Id).Single().MasterID);
            ItemFileLink link = m_items.GetItemFileLinks(m_connection, new[] { edited.IterationID }).Single();
            Assert.Equal(ItemFileLinkType.Primary, link.FileLinkType);
        }

        [Fact]
        public void UnitInUseCannotBeDeleted()
        {
            UnitOfMeasure each = m_items.GetAllUnitsOfMeasure(m_connection).Values.Single();
            Assert.True(each.IsBase);
            UnitOfMeasure inch = m_items.AddUnitOfMeasure(m_connection, new UnitOfMeasure { Name = "Inch", Abbreviation = "in" });
            NewItem("uses each");

            Assert.Throws<SoapException>(() => m_items.DeleteUnitOfMeasure(m_connection, each.Id));
            m_items.DeleteUnitOfMeasure(m_connection, inch.Id);
            Assert.Single(m_items.GetAllUnitsOfMeasure(m_connection));
        }

        [Fact]
        public void ItemUnitIsSavedByName()
        {
            m_items.AddUnitOfMeasure(m_connection, new UnitOfMeasure { Name = "Inch", Abbreviation = "in" });
            ItemRevision item = m_items.CreateItemRevision(m_connection, 0);
            Assert.Equal(ItemService.DefaultUnitName, item.Unit);

            item.Unit = "inch";
            m_items.UpdateAndCommitItems(m_connection, new List<ItemRevision> { item });

            Assert.Equal("Inch", m_items.GetLatestItemRevisionByItemNumber(m_connection, item.ItemNumber).Unit);
        }

        [Fact]
        public void AnItemInAnObsoleteStateIsObsolete()
        {
            ItemRevision item = NewItem("old");
            LifeCycleService lifecycles = m_connection.WebServiceManager.LifeCycleService;
            LfCycDef definition = lifecycles.AddLifeCycleDefinition("Item Release", "Item Release", "");
            LfCycState obsolete = lifecycles.AddLifeCycleState(definition.Id, "Obsolete", "Obsolete", "", false, false, true, 1);
            m_connection.WebServiceManager.ItemService.UpdateItemLifeCycleDefinitions(new[] { item.MasterID }, new[] { definition.Id }, new[] { obsolete.Id }, "");

            Connectivity.Request.Foundation.Currency.ILifecycleInfo state = m_items.GetTipItemRevision(m_connection, item.MasterID, true).LifecycleInfo;
            Assert.True(state.IsObsolete);
            Assert.Equal(definition.Id, state.DefinitionId);
        }

        [Fact]
        public void ItemPropertyValuesAreReadFromTheServer()
        {
            ItemRevision item = NewItem("Bracket");
            Connectivity.Request.Foundation.Requests.GetPropertyDefinitions definitions = new Connectivity.Request.Foundation.Requests.GetPropertyDefinitions(m_connection, "ITEM");
            definitions.Execute(new Connectivity.Request.Runtime.RequestContext());
            Connectivity.Request.Foundation.Currency.PropertyDefinition title = definitions.Result["Title(Item,CO)"];

            Connectivity.Request.Foundation.Requests.GetPropertyValues values = new Connectivity.Request.Foundation.Requests.GetPropertyValues(m_connection,
                new List<Connectivity.Request.Foundation.Currency.IEntity> { item }, new List<Connectivity.Request.Foundation.Currency.PropertyDefinition> { title });
            values.Execute(new Connectivity.Request.Runtime.RequestContext());
            Assert.Equal("Bracket", values.Result.GetValue(item, title));
        }
    }
}
