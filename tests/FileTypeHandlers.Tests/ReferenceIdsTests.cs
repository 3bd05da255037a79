/*
 * Runs the reference-id fill over a small store of three file versions and checks what the server
 * then holds. The links dictionary maps each parent version to its outgoing links, each tagged
 * with a link type that picks the handler. The nested DrawingLinks class serves the "Drawing"
 * type, and no handler is declared here for "Image". The handler sets ids and returns a message
 * listing invalid children. The test shows that a version with a non-empty message is recorded in
 * FailedVersions and gets none of its links saved, while plan's links are saved.
 */
using System.Collections.Generic;
using System.Linq;
using FileAssocAlg = Autodesk.Connectivity.WebServices.FileAssocAlg;
using FileAssocLite = Autodesk.Connectivity.WebServices.FileAssocLite;
using FileAssociationTypeEnum = Autodesk.Connectivity.WebServices.FileAssociationTypeEnum;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Common;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Request.Vault;
using Connectivity.Services.Document;
using ReferenceIdsGenerator;
using Xunit;

namespace FileTypeHandlers.Tests
{
    /// <summary>
    /// The reference-id migration (156): each link type's handler, found through the request
    /// runtime by the link type, fills the ids; all versions are then saved in one server call.
    /// </summary>
    public class ReferenceIdsTests : RequestHandlers.Tests.HandlerStore
    {
        private readonly Connection m_connection;

        public ReferenceIdsTests()
            : base(typeof(ReferenceIdsTests))
        {
            // Signs in to the store's default vault on localhost as its administrator; the
            // resulting connection is what the fill receives.
            WebServiceManager manager = new WebServiceManager(new UserPasswordCredentials("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, ""));
            m_connection = new Connection(manager, DocumentStore.DefaultVaultName, manager.UserId, DocumentStore.AdministratorName, "localhost");
        }

        [Fact]
        public void The_filled_reference_ids_are_saved_and_invalid_links_reported()
        {
            Folder folder = AddFolder("Designs");
            FileVersion plan = AddFile(folder, "plan.dwg", "plan");
            FileVersion site = AddFile(folder, "site.dwg", "site");
            FileVersion logo = AddFile(folder, "logo.png", "logo");
            // plan has a Drawing link to site and an Image link to logo. site has a Drawing link
            // to logo, which DrawingLinks will call invalid.
            var links = new Dictionary<FileVersion, List<FileVersion.Dependency>>
            {
                { plan, new List<FileVersion.Dependency> { new FileVersion.Dependency(plan, site, false, "Drawing"), new FileVersion.Dependency(plan, logo, false, "Image") } },
                { site, new List<FileVersion.Dependency> { new FileVersion.Dependency(site, logo, false, "Drawing") } }
            };
            var threadData = new FillReferences.MigrateRefIdsThreadData { ProgressReporter = new Progress() };

            // Ids are read back from the server afterwards, so each assertion below shows what was
            // saved, not only what the handler set in memory.
            FillReferences.FillReferenceData(m_connection, links, 0, 1, threadData);

            FileAssocLite[] saved = m_connection.WebServiceManager.DocumentService.GetFileAssociationLitesByIds(new[] { plan.Id, site.Id },
                FileAssocAlg.Actual, FileAssociationTypeEnum.None, false, FileAssociationTypeEnum.Dependency, false, false, false, false);
            Assert.Equal("ref-site.dwg", saved.Single(a => a.ParFileId == plan.Id && a.CldFileId == site.Id).RefId);
            // plan's Image link keeps no id. It never reaches DrawingLinks, which would have named
            // it "ref-logo.png" and given plan a failure message.
            Assert.Null(saved.Single(a => a.ParFileId == plan.Id && a.CldFileId == logo.Id).RefId);
            // site's Drawing link had its id set in memory too, but none of site's links are found
            // saved once its version failed.
            Assert.DoesNotContain(saved, a => a.ParFileId == site.Id);
            // Failures are keyed by file, then by version number, and hold the handler's message
            // text.
            Assert.Equal("logo.png has no drawing id", threadData.FailedVersions[site.File][site.VersionNumber]);
            Assert.False(threadData.FailedVersions.ContainsKey(plan.File));
            // One progress report per parent version: 0 for the first of the two, 50 for the
            // second.
            Assert.Equal(new[] { 0, 50 }, ((Progress)threadData.ProgressReporter).Percents);
        }

        /// <summary> A drawing's handler: every drawing link gets an id, and an image is no valid drawing link. </summary>
        [ExtensionHandler("Drawing")]
        public class DrawingLinks : IFillReferenceDataExtensionHandler
        {
            /// <summary>
            /// Builds the message from every invalid child, comma-joined: "logo.png has no drawing
            /// id" for site's list, an empty string for plan's. It then sets RefId on every link,
            /// valid or not, to "ref-" plus the child's name. It returns true only when the request
            /// arguments carry a connection.
            /// </summary>
            public bool FillReferenceData(RequestContext rContext, FileVersion fileVersion, List<FileVersion.Dependency> dependencyList, out string message)
            {
                message = string.Join(", ", dependencyList.Where(d => !IsValidDependency(rContext, d)).Select(d => d.Child.Name + " has no drawing id"));
                foreach (FileVersion.Dependency link in dependencyList)
                    link.RefId = "ref-" + link.Child.Name;
                return ((VaultRequestEventArgs)rContext.RequestArgs).VDFConnection != null;
            }

            public bool IsValidDependency(RequestContext rContext, FileVersion.Dependency dep)
            {
                // A link is valid only when the child's name ends in .dwg: site.dwg passes,
                // logo.png does not.
                return dep.Child.Name.EndsWith(".dwg");
            }

            public bool IsWarningDependency(RequestContext rContext, FileVersion.Dependency dep)
            {
                // No link is ever reported as a warning.
                return false;
            }
        }

        /// <summary>
        /// Progress reporter that records each reported percent in order and never asks for
        /// cancellation; its title and texts are fixed.
        /// </summary>
        private class Progress : ICommonProgressReporter
        {
            public readonly List<int> Percents = new List<int>();
            public bool CancellationPending { get { return false; } }
            public string DialogTitle { get { return "Migrate"; } }
            public string Text1 { get { return ""; } }
            public string Text2 { get { return ""; } }
            public string Text3 { get { return ""; } }
            public void ReportProgress(int percent, string title, string text1, string text2, string text3) { Percents.Add(percent); }
        }
    }
}
