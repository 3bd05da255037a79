using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using File = System.IO.File;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Explorer.Package.ImportExport.Objects;
using PkgItemsAndBOM = Connectivity.Explorer.Package.ImportExport.Objects.PkgItemsAndBOM;
using Connectivity.Explorer.Package.ImportExport.Server;
using Connectivity.Services.Item;
using ExplorerClient.Tests;
using Xunit;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace PackageImportExport.Tests
{
    /// <summary>
    /// The ERP export and import wizards' (052) server calls, in the order the wizard steps make
    /// them, on the connection of a signed-in Workgroup window against the document server stand-in.
    /// </summary>
    public class PackageImportExportTests
    {
        private readonly ItemServices m_items = ItemServices.Instance;

        private static UiSession SignedIn()
        {
            UiSession session = UiSession.Run(icon => new Workgroup(icon));
            session.SignInWith("Administrator", "");
            session.WaitUntil(() => session.App.GetVdfConnection() != null);
            return session;
        }

        private ItemRevision NewItem(Connection connection, string title)
        {
            ItemRevision item = m_items.CreateItemRevision(connection, 0);
            item.Title = title;
            return m_items.UpdateAndCommitItems(connection, new List<ItemRevision> { item }).Single();
        }

        private static MappingInfo Mapping(params string[] fromTo)
        {
            var pairs = new List<MappingPair>();
            for (int i = 0; i < fromTo.Length; i += 2)
                pairs.Add(new MappingPair { FromName = fromTo[i], ToName = fromTo[i + 1] });
            return new MappingInfo(new Map()) { Pairs = pairs };
        }

        [Fact]
        public void Export_WritesTheItemAndItsBomRowsToTheFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "erp-export-" + Guid.NewGuid().ToString("N") + ".csv");
            using (UiSession session = SignedIn())
            {
                Connection connection = session.App.GetVdfConnection();
                ItemRevision parent = NewItem(connection, "assembly");
                ItemRevision child = NewItem(connection, "part");
                ItemRevision edit = m_items.EditItemRevision(connection, parent);
                m_items.UpdateItemBOMAssociations(connection, edit.IterationID,
                    new List<ItemAssocParam> { new ItemAssocParam { CldItemID = child.IterationID, Quant = 2, IsIncluded = true, BOMOrder = 1, EditAct = BOMEditAction.ADD } },
                    BOMLinkAndRevisions.BOMViewEditOptions.WORKING);
                m_items.UpdateAndCommitItems(connection, new List<ItemRevision> { edit });
                long tip = m_items.GetTipItemRevision(connection, parent.MasterID, true).IterationID;

                PkgItemsAndBOM package = ERP.GetItemsAndBOMsFromItemIds(new List<long> { tip }, BOMTyp.kTipBOMType);
                ERP.DownloadPackage(package.ItemInfos, package.BOMItemInfo, DataFileFormat.CSV_LEVEL,
                    Mapping("Number", "Number", "Title(Item,CO)", "Title", "Quantity", "Qty").Pairs.ToList(), path);

                Assert.Equal(new[]
                {
                    "Level,Number,Title,Qty",
                    "1," + parent.ItemNumber + ",assembly,",
                    "1.1," + child.ItemNumber + ",part,2",
                }, File.ReadAllLines(path));
                Assert.Empty(Directory.GetFiles(Path.Combine(session.DataFolder, "packages")));
            }
            File.Delete(path);
        }

        [Fact]
        public void Import_CreatesTheItemsAndTheirBomRowFromTheFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "erp-import-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(path, new[] { "Level,Part No,Name,Qty", "1,FR-1,Frame,", "1.1,RL-1,Rail,4" });
            using (UiSession session = SignedIn())
            {
                PreviewInfo preview;
                using (FileStream stream = File.OpenRead(path))
                    preview = ERP.GetPreviewInfoFromFile(stream, ".csv", DataFileFormat.CSV_LEVEL);
                Assert.Equal(new[] { "Level", "Part No", "Name", "Qty" }, preview.MappableProperties[0].Items);

                PkgItemsAndBOM read = ERP.ImportFromPackage(preview.PackageName, DataFileFormat.CSV_LEVEL,
                    Mapping("Part No", "Number", "Name", "Title(Item,CO)", "Qty", "Quantity"));
                ERP.CommitImportedData(read.ItemInfos, read.BOMItemInfo);

                Connection connection = session.App.GetVdfConnection();
                ItemRevision frame = m_items.GetLatestItemRevisionByItemNumber(connection, "FR-1");
                Assert.Equal("Frame", frame.Title);
                var rows = new List<ItemIterationDependency>();
                m_items.GetAllBOMLinksAndRevisionsByDate(connection, frame.IterationID, DateTime.Now, BOMLinkAndRevisions.BOMType.Primary, BOMLinkAndRevisions.BOMViewEditOptions.WORKING)
                    .GetAllChildLinks(frame.IterationID, rows);
                Assert.Equal(4, rows.Single().Quantity);
                Assert.Equal(m_items.GetLatestItemRevisionByItemNumber(connection, "RL-1").MasterID, rows.Single().ChildItemMasterID);
            }
            File.Delete(path);
        }
    }
}
