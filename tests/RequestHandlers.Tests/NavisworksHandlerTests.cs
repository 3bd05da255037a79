/*
 * Loads only the Navisworks request library and exercises one handler per operation through
 * ExtenionHandlerUtil: publish, update view, command validation and move. Each test adds files to
 * its own folder under the vault root through HandlerStore, asks for the handler by extension
 * (written as ".NWD", "nwf" or "nwc"), and checks what the calls return or set on the nodes they
 * are given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using Xunit;
using NavisworksLibrary = Connectivity.Request.ExtensionHandler.Navisworks.RequestLibrary;

namespace RequestHandlers.Tests
{
    /// <summary> The Navisworks handlers (065), found by file extension through the request runtime. </summary>
    public class NavisworksHandlerTests : HandlerStore
    {
        /// <summary>
        /// One context serves the handler factory and every call made through the handlers.
        /// </summary>
        private readonly RequestContext m_context = new RequestContext();
        private readonly ExtenionHandlerUtil m_handlers;

        public NavisworksHandlerTests()
            : base(typeof(NavisworksLibrary))
        {
            m_handlers = new ExtenionHandlerUtil(m_context);
        }

        [Fact]
        public void Publish_writes_the_ifc_visualization_of_the_downloaded_model()
        {
            FileVersion model = AddFile(AddFolder("Models"), "site.nwd", "model data");
            // The extension is given with a leading dot and in capitals, and the factory still
            // returns the Navisworks publish handler.
            IPublishExtensionHandler handler = m_handlers.CreateHandler<IPublishExtensionHandler>(".NWD", Guid.NewGuid());
            string working = Path.Combine(Work, "publish");

            // PDF is not offered for this model, yet the IFC visualization format is published
            // through PublishToFormat.
            Assert.False(handler.CanPublish(model, PublishFormatType.Pdf));
            // The two false arguments are supportsRevision and includeHidden.
            CreateDwfFileResult result = handler.PublishToFormat(m_context, model, working, PublishFormatType.DesignVisualizationIfc, false, false);

            Assert.Equal(DWFGenerator.DWFGeneratorStatusEnum.Success, result.DwfGeneratorResult.Status);
            // Exactly one output is expected; it lies under the working folder and contains the
            // stored text "model data", so the output is made from the file fetched from the
            // store.
            string output = Assert.Single(result.DwfGeneratorResult.Names);
            Assert.StartsWith(working, output);
            Assert.Contains("model data", System.IO.File.ReadAllText(output));
        }

        [Fact]
        public void Update_view_downloads_the_file_under_its_vault_folder_and_makes_its_view()
        {
            FileVersion model = AddFile(AddFolder("Plant"), "plant.nwf", "federated");
            IUpdateViewExtensionHandler handler = m_handlers.CreateHandler<IUpdateViewExtensionHandler>("nwf", Guid.NewGuid());
            string download = Path.Combine(Work, "view");

            // The calls go in this order: GetChildDependents gives the records, DownloadDependents
            // fetches them under the download folder, and CreateDwfFile makes the view for the
            // first record.
            List<FileOperationRecord> files = handler.GetChildDependents(m_context, model, false, false);
            handler.DownloadDependents(m_context, download);
            CreateDwfFileResult result = handler.CreateDwfFile(m_context, files[0], download);

            // The vault path starts at $ for the root, followed by the folder and the file name,
            // so plant.nwf in Plant gives "$/Plant/plant.nwf".
            Assert.Equal("$/Plant/plant.nwf", files[0].VirtualPath);
            // The record's local path is read after the download and holds the stored content.
            Assert.Equal("federated", System.IO.File.ReadAllText(files[0].LocalPath));
            Assert.Equal(DWFGenerator.DWFGeneratorStatusEnum.Success, result.DwfGeneratorResult.Status);
        }

        private class Provider : ICommonProvider
        {
            public Provider(string name) { Name = name; }
            public string Name { get; private set; }
        }

        [Fact]
        public void Add_offers_only_the_navisworks_provider_for_navisworks_files()
        {
            // The system group offers an AutoCAD and a navisworks provider; only the navisworks
            // one is expected back for a .nwc file.
            SystemGroup group = new SystemGroup();
            group.Providers.Add(new Provider("AutoCAD"));
            group.Providers.Add(new Provider("navisworks"));
            ICommandValidatorExtensionHandler handler = m_handlers.CreateHandler<ICommandValidatorExtensionHandler>("nwc", Guid.NewGuid());

            // The group is passed through the model's SystemDefinedGroup with classification None.
            IList<ICommonProvider> providers = handler.GetProviders(m_context, Autodesk.Connectivity.WebServices.FileClassification.None, new DesignFileListModel { SystemDefinedGroup = group });

            Assert.Equal("navisworks", Assert.Single(providers).Name);
        }

        [Fact]
        public void Move_updates_a_parent_only_through_a_link_that_is_not_a_navisworks_link()
        {
            Folder folder = AddFolder("Links");
            IMoveExtensionHandler handler = m_handlers.CreateHandler<IMoveExtensionHandler>("nwf", Guid.NewGuid());
            // Each node wraps a stored file version with its vault path; the child b.nwc is
            // referenced by both parents.
            PluginOperationNode child = new PluginOperationNode(AddFile(folder, "b.nwc", "b"), "$/Links/b.nwc");
            PluginOperationNode byNavisworks = new PluginOperationNode(AddFile(folder, "a.nwf", "a"), "$/Links/a.nwf");
            PluginOperationNode byXref = new PluginOperationNode(AddFile(folder, "c.nwf", "c"), "$/Links/c.nwf");
            // The dependency type string is the only difference between the two parents: one link
            // is NAVISWORKS and the other is XREF.
            byNavisworks.ChildDependencies.Add(new PluginVersionDependency(child, false, "NAVISWORKS"));
            byXref.ChildDependencies.Add(new PluginVersionDependency(child, false, "XREF"));
            // Both parents are moved and the child copied, so each parent has a child whose
            // location changes.
            byNavisworks.SetOperationType(m_context, PluginOperationNode.FileOperationType.Move);
            byXref.SetOperationType(m_context, PluginOperationNode.FileOperationType.Move);
            child.SetOperationType(m_context, PluginOperationNode.FileOperationType.Copy);

            // The handler sets UpdateChildReferences on every node in the list: only the parent
            // linked by XREF is marked, while the NAVISWORKS parent and the child, which has no
            // children of its own, are left false.
            handler.EvaluateIfChildRefencesNeedUpdating(m_context, new List<PluginOperationNode> { byNavisworks, byXref, child });

            Assert.False(byNavisworks.UpdateChildReferences);
            Assert.True(byXref.UpdateChildReferences);
            Assert.False(child.UpdateChildReferences);
        }
    }
}
