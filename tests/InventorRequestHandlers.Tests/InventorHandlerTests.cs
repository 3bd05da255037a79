using System;
using System.Collections.Generic;
using System.IO;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Vault;
using Connectivity.Request.Common.Currency;
using Xunit;
using File = Connectivity.Services.Document.File;
using ProxyFileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
using InventorLibrary = Connectivity.Request.ExtensionHandler.Inventor.Internal.InventorExtensionHandlerGroup;

namespace InventorRequestHandlers.Tests
{
    /// <summary> The Inventor handlers (063), found by file extension through the request runtime. </summary>
    public class InventorHandlerTests : RequestHandlers.Tests.HandlerStore
    {
        private readonly WebServiceManager m_manager;
        private readonly RequestContext m_context;
        private readonly ExtenionHandlerUtil m_handlers;

        public InventorHandlerTests()
            : base(typeof(InventorLibrary))
        {
            m_manager = new WebServiceManager(new UserPasswordCredentials("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, ""));
            m_context = new RequestContext(new VaultRequestEventArgs(new Connection(m_manager, DocumentStore.DefaultVaultName, m_manager.UserId, DocumentStore.AdministratorName, "localhost")));
            m_handlers = new ExtenionHandlerUtil(m_context);
        }

        [Fact]
        public void Copy_reads_a_part_at_its_vault_path_and_lets_it_be_copied()
        {
            FileVersion bolt = AddFile(AddFolder("Parts"), "Bolt.ipt", "<Document SoftwareVersion=\"27\" />");
            ICopyExtensionHandler handler = m_handlers.CreateHandler<ICopyExtensionHandler>("ipt", Guid.NewGuid());

            List<PluginOperationNode> nodes = handler.GetDependents(m_context, bolt, false, false, new CircularReferenceManager());

            Assert.Equal("$/Parts/Bolt.ipt", Assert.Single(nodes).VirtualPathPlusFileVersionName);
            Assert.True(handler.OperationIsSupportedForSelection(m_context, bolt));
        }

        [Fact]
        public void Move_is_refused_for_the_project_file_only()
        {
            Folder designs = AddFolder("Designs");
            FileVersion project = AddFile(designs, "Demo.ipj", "<Project Workspace=\"Workspace\" />");
            FileVersion bolt = AddFile(designs, "Bolt.ipt", "<Document SoftwareVersion=\"27\" />");
            IMoveExtensionHandler handler = m_handlers.CreateHandler<IMoveExtensionHandler>("ipj", Guid.NewGuid());

            List<RequestStringInformation> restrictions = handler.GetVaultMoveRestrictions(m_context, new List<File> { project.File, bolt.File },
                new Dictionary<File, List<PluginOperationNode>>(), AddFolder("Target"));

            Assert.Equal("Demo.ipj", Assert.Single(restrictions).ShortMsg);
        }

        [Fact]
        public void Pack_and_go_takes_the_part_at_its_vault_path()
        {
            FileVersion bolt = AddFile(AddFolder("Parts"), "Bolt.ipt", "<Document SoftwareVersion=\"27\" />");
            IPackAndGoExtensionHandler handler = m_handlers.CreateHandler<IPackAndGoExtensionHandler>("ipt", Guid.NewGuid());
            List<PluginOperationNode> nodes;
            PluginOperationNode projectFile;

            handler.GetDependents(m_context, bolt, false, false, true, false, false, false, true, false, out nodes, out projectFile);

            Assert.Equal("$/Parts/Bolt.ipt", Assert.Single(nodes).VirtualPathPlusFileVersionName);
            Assert.Null(projectFile);
        }

        [Fact]
        public void View_refuses_a_project_file_without_downloading_it()
        {
            FileVersion project = AddFile(AddFolder("Designs"), "Demo.ipj", "<Project Workspace=\"Workspace\" />");
            IViewExtensionHandler handler = m_handlers.CreateHandler<IViewExtensionHandler>("IPJ", Guid.NewGuid());
            string download = Path.Combine(Work, "view");

            ViewInfo info = handler.GetViewInfo(m_context, project, download);

            Assert.False(string.IsNullOrEmpty(info.Message));
            Assert.False(info.StartProcess);
            Assert.False(Directory.Exists(download));
        }
    }
}
