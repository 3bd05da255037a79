/*
 * Seeds the folder "Parts" with three parts and the root with one more, then signs in. It enables
 * duplicate search for "Parts" only and assigns each part a Volume value through the analytics
 * service. It then opens "Duplicates Report.rdlc" from the application folder and builds its data
 * with DSReportDataProvider and ReportGenerationBootstrapper on the UI thread. The asserted rows
 * and report parameters show which files count as candidates, duplicates and vaulted parts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Connectivity.Explorer.Analytics;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Xunit;
using File = Autodesk.Connectivity.WebServices.File;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace ExplorerClient.Tests
{
    /// <summary> The duplicate-search dashboard's report in a signed-in explorer client. </summary>
    public class DuplicateSearchTests
    {
        /// <summary> Folder "Parts" holding three parts, and one more part at the root. </summary>
        private static void Seed(DocumentService documents)
        {
            Folder root = documents.GetFolderRoot();
            Folder parts = documents.AddFolder("Parts", root.Id, false);
            // All four parts share the same one-byte content, so the report's grouping can only
            // come from the Volume metadata.
            foreach (string name in new[] { "bracket.ipt", "bracket-copy.ipt", "shaft.ipt" })
                documents.AddFile(parts.Id, name, null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
            documents.AddFile(root.Id, "loose.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
        }

        private static DupSearchMetaData Shape(string volume)
        {
            // Each file's shape data is a single "Volume" item with the given string value.
            return new DupSearchMetaData { MetaData = new[] { new DupSearchMetaDataItem { Name = "Volume", Val = volume } } };
        }

        [Fact]
        public void DashboardReport_GroupsThePartsOfEqualShapeInTheConfiguredFolders()
        {
            using (UiSession session = UiSession.Run(icon => new Workgroup(icon), Seed))
            {
                session.SignInWith("Administrator", "");
                session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
                WebServiceManager services = session.App.GetVdfConnection().WebServiceManager;
                Folder parts = services.DocumentService.GetFolderByPath("$/Parts");
                File[] inParts = services.DocumentService.GetLatestFilesByFolderId(parts.Id, false);
                // Single holds because "loose.ipt" is the only file at the root.
                File loose = services.DocumentService.GetLatestFilesByFolderId(services.DocumentService.GetFolderRoot().Id, false).Single();
                // Only the Parts folder is searched. The id and shape arrays passed next are
                // aligned by index: the two brackets get 12.5, the shaft 3, and the loose part
                // 12.5.
                services.AnalyticsService.SetDuplicateSearchConfiguration(new DuplicateSearchConfiguration
                {
                    Enabled = true,
                    DuplicateSearchFolderConfigurationArray = new[] { new DuplicateSearchFolderConfiguration { FolderId = parts.Id } }
                });
                // The loose part has the brackets' shape but lies outside the searched folder.
                services.AnalyticsService.SetDuplicateSearchEntityData(
                    inParts.Select(f => f.Id).Concat(new[] { loose.Id }).ToArray(),
                    inParts.Select(f => Shape(f.Name.StartsWith("bracket") ? "12.5" : "3")).Concat(new[] { Shape("12.5") }).ToArray());

                string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Report Templates", "Duplicates Report.rdlc");
                // The same template path is passed as both of the first two arguments.
                XmlDocument report = ReportingUtils.Instance.OpenReportTemplate(template, template, string.Empty, typeof(IExplorerObject), true);
                DSReportDataProvider provider = new DSReportDataProvider(report);
                // The table is built on the UI thread, and the report parameters are read from the
                // same provider afterwards.
                DataTable table = session.OnUi(() => new ReportGenerationBootstrapper(provider).DataTable);
                Dictionary<string, string> reportParams = session.OnUi(() => provider.GetReportParams());

                // The row order is not asserted, so the names are sorted ordinally before
                // comparing. "bracket-copy.ipt" comes before "bracket.ipt" because "-" sorts below
                // ".".
                Assert.Equal(new[] { "bracket-copy.ipt", "bracket.ipt" }, table.Rows.Cast<DataRow>().Select(r => (string)r["Name"]).OrderBy(n => n, StringComparer.Ordinal));
                // Each row's t_totalCount is 2, the size of its group.
                Assert.All(table.Rows.Cast<DataRow>(), r => Assert.Equal("2", r["t_totalCount"]));
                // The worked counts are one group of equal Volume (the two brackets at 12.5) and
                // two duplicates in it. Candidates are the three parts in the searched folder, and
                // vaulted parts are all four ipt files, including the loose one.
                Assert.Equal("1", reportParams["DuplicateGroupCount"]);
                Assert.Equal("2", reportParams["DuplicateCount"]);
                Assert.Equal("3", reportParams["CandidateIPTCount"]);
                Assert.Equal("4", reportParams["VaultedIPTCount"]);
            }
        }
    }
}
