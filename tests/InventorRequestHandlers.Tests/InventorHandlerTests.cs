/*
 * Tests for the per-extension handlers, each created through ExtenionHandlerUtil and run against a
 * document store set up by the HandlerStore base class, which is given the handler group type. The
 * constructor connects as administrator to the default vault on localhost and builds one
 * RequestContext, which every handler and node in a test shares. Each test adds folders and files
 * with XML content, asks for a handler by extension, calls one operation, and checks the returned
 * nodes, paths or local files. The copy test also lays out local copies of the files under the
 * working folder, so that DoCopy and PostCopy can rewrite them on disk.
 */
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
            // The administrator account signs in with an empty password against the default vault
            // on localhost.
            m_manager = new WebServiceManager(new UserPasswordCredentials("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, ""));
            // The Connection reuses the manager's UserId, so the context acts as the same
            // administrator.
            m_context = new RequestContext(new VaultRequestEventArgs(new Connection(m_manager, DocumentStore.DefaultVaultName, m_manager.UserId, DocumentStore.AdministratorName, "localhost")));
            m_handlers = new ExtenionHandlerUtil(m_context);
        }

        [Fact]
        public void Copy_reads_a_part_at_its_vault_path_and_lets_it_be_copied()
        {
            FileVersion bolt = AddFile(AddFolder("Parts"), "Bolt.ipt", "<Document SoftwareVersion=\"27\" />");
            // Each handler is created for one extension, with a new Guid every time.
            ICopyExtensionHandler handler = m_handlers.CreateHandler<ICopyExtensionHandler>("ipt", Guid.NewGuid());

            List<PluginOperationNode> nodes = handler.GetDependents(m_context, bolt, false, false, new CircularReferenceManager());

            // The node's virtual path is the folder path joined with the file name, giving
            // "$/Parts/Bolt.ipt".
            Assert.Equal("$/Parts/Bolt.ipt", Assert.Single(nodes).VirtualPathPlusFileVersionName);
            Assert.True(handler.OperationIsSupportedForSelection(m_context, bolt));
        }

        [Fact]
        public void Move_is_refused_for_the_project_file_only()
        {
            Folder designs = AddFolder("Designs");
            FileVersion project = AddFile(designs, "Demo.ipj", "<Project Workspace=\"Workspace\" />");
            FileVersion bolt = AddFile(designs, "Bolt.ipt", "<Document SoftwareVersion=\"27\" />");
            // The handler is created for "ipj", but it is given both the project file and the
            // part. Only the project file may come back as a restriction, and its ShortMsg is the
            // file name.
            IMoveExtensionHandler handler = m_handlers.CreateHandler<IMoveExtensionHandler>("ipj", Guid.NewGuid());

            List<RequestStringInformation> restrictions = handler.GetVaultMoveRestrictions(m_context, new List<File> { project.File, bolt.File },
                new Dictionary<File, List<PluginOperationNode>>(), AddFolder("Target"));

            Assert.Equal("Demo.ipj", Assert.Single(restrictions).ShortMsg);
        }

        [Fact]
        public void Move_keeps_a_lone_moved_project_file_whose_project_stays_in_place()
        {
            FileVersion project = AddFile(AddFolder("Designs"), "Demo.ipj", "<Project Workspace=\"Workspace\" />");
            // The moved project node is set as its own project file, in the same vault folder, so
            // its project stays where it is and nothing should be excluded.
            PluginOperationNode moved = new PluginOperationNode(project, "$/Designs/");
            moved.SetOperationType(m_context, PluginOperationNode.FileOperationType.Move_Rename);
            moved.SetProjectFile(m_context, new PluginOperationNode(project, "$/Designs/"));
            IMoveExtensionHandler handler = m_handlers.CreateHandler<IMoveExtensionHandler>("ipj", Guid.NewGuid());
            List<PluginOperationNode> excluded;

            handler.OptimizeFilesToBeUpdated(m_context, new List<PluginOperationNode> { moved }, out excluded);

            Assert.Empty(excluded);
        }

        [Fact]
        public void Pack_and_go_takes_the_part_at_its_vault_path()
        {
            FileVersion bolt = AddFile(AddFolder("Parts"), "Bolt.ipt", "<Document SoftwareVersion=\"27\" />");
            IPackAndGoExtensionHandler handler = m_handlers.CreateHandler<IPackAndGoExtensionHandler>("ipt", Guid.NewGuid());
            List<PluginOperationNode> nodes;
            PluginOperationNode projectFile;

            // There is no .ipj file in Parts or above it here, so no project file is returned;
            // only the part node comes back, at its vault path.
            handler.GetDependents(m_context, bolt, false, false, true, false, false, false, true, false, out nodes, out projectFile);

            Assert.Equal("$/Parts/Bolt.ipt", Assert.Single(nodes).VirtualPathPlusFileVersionName);
            Assert.Null(projectFile);
        }

        [Fact]
        public void Open_finds_the_project_file_above_the_part_and_opens_the_part_through_the_shell()
        {
            Folder designs = AddFolder("Designs");
            AddFile(designs, "Demo.ipj", "<Project Workspace=\"Workspace\" />");
            // Parts is created inside Designs, so the project file sits one folder above the part,
            // and GetProjectFiles has to look upward to find it.
            Folder parts = FolderServices.Instance.AddFolder(designs, "Parts", false);
            FileVersion bolt = AddFile(parts, "Bolt.ipt", "<Document SoftwareVersion=\"27\" />");
            IOpenExtensionHandler handler = m_handlers.CreateHandler<IOpenExtensionHandler>("ipt", Guid.NewGuid());
            PluginOperationNode part = new PluginOperationNode(bolt, "$/Designs/Parts/Bolt.ipt");
            // With Work as the local root, the file to open becomes Work/Designs/Parts/Bolt.ipt.
            part.SetLocalRootDir(m_context, Work);

            PluginOperationNode project = Assert.Single(handler.GetProjectFiles(m_context, bolt, parts));
            // The project node found above the part is passed to Open together with the part.
            OpenResultData result = handler.Open(m_context, EditAbility.Editable, FileOpenBehaviorDefinition.Default.Key, part, project);

            Assert.Equal("$/Designs/Demo.ipj", project.VirtualPathPlusFileVersionName);
            Assert.Equal(Path.Combine(Work, "Designs", "Parts", "Bolt.ipt"), result.FileToOpen);
            Assert.True(result.OpenFileUsingShell);
            Assert.Equal("open", result.ProcessStartInfoVerb);
        }

        private class Progress : IProgressNotifier
        {
            public int NumFiles { get; set; }
            public string Status { get; set; }
            public bool CancellationPending { get; set; }
            public void IncrementProgress() { }
        }

        /// <summary>
        /// Builds a copy node that keeps its vault folder, takes a local root, and is marked as a
        /// Copy with the new file name.
        /// </summary>
        private PluginOperationNode CopyNode(FileVersion fv, string folder, string newName, string localRoot)
        {
            PluginOperationNode node = new PluginOperationNode(fv, folder);
            node.SetLocalRootDir(m_context, localRoot);
            node.SetOperationType(m_context, PluginOperationNode.FileOperationType.Copy);
            node.SetNewFileName(m_context, newName);
            return node;
        }

        [Fact]
        public void Copy_points_the_copied_assembly_at_the_copied_part_and_gives_it_its_part_number()
        {
            string root = Path.Combine(Work, "root");
            // root/Designs mirrors the vault folder $/Designs, so every node uses root as its
            // local root.
            string local = Path.Combine(root, "Designs");
            Directory.CreateDirectory(local);
            Folder designs = AddFolder("Designs");
            // The assembly refers to the part by its local absolute path, which PostCopy must
            // repoint from Bolt.ipt to Bolt2.ipt in the copied Frame2.iam.
            string bolt = "<Document SoftwareVersion=\"27\" />", frame = "<Document SoftwareVersion=\"27\"><Reference FileID=\"1\" Path=\"" + Path.Combine(local, "Bolt.ipt") + "\" /></Document>";
            string project = "<Project Workspace=\".\" />";
            System.IO.File.WriteAllText(Path.Combine(local, "Bolt.ipt"), bolt);
            System.IO.File.WriteAllText(Path.Combine(local, "Frame.iam"), frame);
            System.IO.File.WriteAllText(Path.Combine(local, "Demo.ipj"), project);
            // The project node is not marked for copying; it is only attached to the frame node as
            // that node's project file.
            PluginOperationNode projectNode = new PluginOperationNode(AddFile(designs, "Demo.ipj", project), "$/Designs/");
            projectNode.SetLocalRootDir(m_context, root);
            PluginOperationNode frameNode = CopyNode(AddFile(designs, "Frame.iam", frame), "$/Designs/", "Frame2.iam", root);
            PluginOperationNode boltNode = CopyNode(AddFile(designs, "Bolt.ipt", bolt), "$/Designs/", "Bolt2.ipt", root);
            // This dependency links the two copy nodes, so the frame's fix-up knows that the part
            // was copied as Bolt2.ipt.
            frameNode.ChildDependencies.Add(new PluginVersionDependency(boltNode, false, "INVENTOR"));
            frameNode.SetProjectFile(m_context, projectNode);
            ICopyExtensionHandler handler = m_handlers.CreateHandler<ICopyExtensionHandler>("iam", Guid.NewGuid());
            // With part-number updating on, a copied part gets its new name without the extension,
            // "Bolt2", as its part number.
            handler.SetUpdatePartNumber(m_context, true);
            List<PluginStatus> copied, fixedUp;
            Dictionary<PluginOperationNode, string> projects;

            // DoCopy must run before PostCopy, and PostCopy works on the nodes that DoCopy
            // received. The test expects DoCopy's status list to be empty and exactly one
            // successful fix-up status from PostCopy.
            handler.DoCopy(m_context, new Progress(), new List<PluginOperationNode> { frameNode, boltNode }, out copied);
            handler.PostCopy(m_context, new Progress(), out fixedUp, out projects);

            Assert.Empty(copied);
            Assert.Equal(PluginStatus.PluginStatusCode.Successful, Assert.Single(fixedUp).StatusCode);
            Assert.Contains("Bolt2.ipt", System.IO.File.ReadAllText(Path.Combine(local, "Frame2.iam")));
            // The source assembly must stay as it was; only the copy is repointed.
            Assert.DoesNotContain("Bolt2.ipt", System.IO.File.ReadAllText(Path.Combine(local, "Frame.iam")));
            // The copied part carries its new name as its part number.
            Assert.Contains("Name=\"Part Number\" Type=\"String\" Value=\"Bolt2\"", System.IO.File.ReadAllText(Path.Combine(local, "Bolt2.ipt")));
        }

        [Fact]
        public void View_refuses_a_project_file_without_downloading_it()
        {
            FileVersion project = AddFile(AddFolder("Designs"), "Demo.ipj", "<Project Workspace=\"Workspace\" />");
            // The extension is passed in upper case.
            IViewExtensionHandler handler = m_handlers.CreateHandler<IViewExtensionHandler>("IPJ", Guid.NewGuid());
            string download = Path.Combine(Work, "view");

            ViewInfo info = handler.GetViewInfo(m_context, project, download);

            Assert.False(string.IsNullOrEmpty(info.Message));
            Assert.False(info.StartProcess);
            // The download folder is never created, which shows that the file was not fetched
            // before it was refused.
            Assert.False(Directory.Exists(download));
        }

        /// <summary> The Inventor drawing that a .dwg embeds, unpacked as the drawing handler (062) does, gets its model links' ids. </summary>
        [Fact]
        public void Reference_ids_of_an_embedded_drawing_are_the_inventor_ids_of_its_references()
        {
            Folder folder = AddFolder("Designs");
            FileVersion bolt = AddFile(folder, "Bolt.ipt", "<Document SoftwareVersion=\"27\" />");
            FileVersion nut = AddFile(folder, "Nut.ipt", "<Document SoftwareVersion=\"27\" />");
            string sheet = Path.Combine(Work, "sheet.dwg");
            // The local drawing refers to Work/Bolt.ipt under FileID 1, and the same text is added
            // to the vault as sheet.dwg.
            System.IO.File.WriteAllText(sheet, "<Document SoftwareVersion=\"27\"><Reference FileID=\"1\" Path=\"" + Path.Combine(Work, "Bolt.ipt") + "\" /></Document>");
            FileVersion drawing = AddFile(folder, "sheet.dwg", System.IO.File.ReadAllText(sheet));
            string unpacked = null;
            // unpacked starts as null and is set by reference to the path of the unpacked drawing,
            // whose folder is then passed on as the working folder.
            Assert.True(DWGDBXEngineWrapper.SynergyInventorWrapper.UnpackInventorDrawingFile(sheet, ref unpacked));
            // Two links leave the drawing, but only Bolt appears inside it.
            var links = new List<FileVersion.Dependency> { new FileVersion.Dependency(drawing, bolt, false, "Autocad"), new FileVersion.Dependency(drawing, nut, false, "Autocad") };

            Assert.True(new Connectivity.Request.ExtensionHandler.Inventor.Internal.FillReferenceDataExtensionHandler()
                .FillReferenceData(m_context, drawing, unpacked, Path.GetDirectoryName(unpacked), links, out string message));

            Assert.Equal("", message);
            // The Bolt link takes the drawing's FileID "1". Nut, which the drawing does not
            // reference, is marked "Ignore", and no message is returned.
            Assert.Equal("1", links[0].RefId);
            Assert.Equal("Ignore", links[1].RefId);
        }
    }
}
