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

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ItemBom.Tests
{
    /// <summary>
    /// The BOM view's jobs (row edits, compare) as they reach the server: through the item
    /// service library, against the document server stand-in in a fresh data folder.
    /// </summary>
    public class ItemBomTests : IDisposable
    {
        private readonly string m_dataFolder = Path.Combine(Path.GetTempPath(), "itembom-test-" + Guid.NewGuid().ToString("N"));
        private readonly Connection m_connection;
        private readonly ItemServices m_items = ItemServices.Instance;

        public ItemBomTests()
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

        private ItemRevision SaveWithRows(ItemRevision parent, params ItemAssocParam[] changes)
        {
            ItemRevision edit = m_items.EditItemRevision(m_connection, parent);
            Assert.NotNull(m_items.UpdateItemBOMAssociations(m_connection, edit.IterationID, changes.ToList(), BOMLinkAndRevisions.BOMViewEditOptions.WORKING));
            return m_items.UpdateAndCommitItems(m_connection, new List<ItemRevision> { edit }).Single();
        }

        private List<ItemIterationDependency> Rows(ItemRevision parent)
        {
            var rows = new List<ItemIterationDependency>();
            m_items.GetAllBOMLinksAndRevisionsByDate(m_connection, parent.IterationID, DateTime.Now, BOMLinkAndRevisions.BOMType.Primary, BOMLinkAndRevisions.BOMViewEditOptions.WORKING)
                .GetAllChildLinks(parent.IterationID, rows);
            return rows;
        }

        [Fact]
        public void QuantityEditKeepsTheRowsOtherValues()
        {
            ItemRevision part = NewItem("part");
            ItemRevision v1 = SaveWithRows(NewItem("assembly"),
                new ItemAssocParam { CldItemID = part.IterationID, Quant = 2, IsIncluded = false, PositionNum = "7", EditAct = BOMEditAction.ADD });

            ItemRevision edit = m_items.EditItemRevision(m_connection, v1);
            long rowId = Rows(edit).Single().ServerState.Id;
            Assert.NotNull(m_items.UpdateItemBOMAssociations(m_connection, edit.IterationID,
                new List<ItemAssocParam> { new ItemAssocParam { Id = rowId, Quant = 5, EditAct = BOMEditAction.UPDATE } },
                BOMLinkAndRevisions.BOMViewEditOptions.WORKING));
            ItemRevision v2 = m_items.UpdateAndCommitItems(m_connection, new List<ItemRevision> { edit }).Single();

            ItemIterationDependency row = Rows(v2).Single();
            Assert.Equal(5, row.Quantity);
            Assert.False(row.IsIncluded);
            Assert.Equal("7", row.ServerState.PositionNum);
        }

        [Fact]
        public void CompareReportsRowsOnlyOneVersionHas()
        {
            ItemRevision kept = NewItem("kept");
            ItemRevision dropped = NewItem("dropped");
            ItemRevision added = NewItem("added");
            ItemRevision v1 = SaveWithRows(NewItem("assembly"),
                new ItemAssocParam { CldItemID = kept.IterationID, EditAct = BOMEditAction.ADD },
                new ItemAssocParam { CldItemID = dropped.IterationID, EditAct = BOMEditAction.ADD });
            long droppedRow = Rows(v1).Single(r => r.ChildItemMasterID == dropped.MasterID).ServerState.Id;
            ItemRevision v2 = SaveWithRows(v1,
                new ItemAssocParam { Id = droppedRow, CldItemID = dropped.IterationID, EditAct = BOMEditAction.DELETE },
                new ItemAssocParam { CldItemID = added.IterationID, EditAct = BOMEditAction.ADD });

            BOMCompareResults results = m_items.BOMCompare(m_connection, v2.IterationID, v1.IterationID, DateTime.Now, DateTime.Now,
                BOMLinkAndRevisions.BOMType.Primary, BOMLinkAndRevisions.BOMType.Primary, new List<long>(), BOMLinkAndRevisions.BOMViewEditOptions.AllLevels);

            List<BOMStructureDifference> differences = results.GetResultTree()
                .Single(kv => kv.Key.IdKey == v1.MasterID).Value.Cast<BOMStructureDifference>().ToList();
            Assert.Equal(2, differences.Count);
            Assert.Equal(added.MasterID, differences.Single(d => d.Type == BOMStructureDifference.StructureDifferenceType.REMOVED).Item.MasterID);
            Assert.Equal(dropped.MasterID, differences.Single(d => d.Type == BOMStructureDifference.StructureDifferenceType.ADDED).Item.MasterID);
        }
    }
}
