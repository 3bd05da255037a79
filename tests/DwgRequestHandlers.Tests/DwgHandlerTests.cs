/*
 * Drives the drawing handlers for copy, move, pack and go, open, view, command validation and
 * reference data, each obtained through ExtenionHandlerUtil by file extension or owner name from
 * the two libraries given to the base class. Drawings are uploaded to the vault folder $/Drawings
 * and, where handlers need to read them, also written to the local folder root/Drawings under
 * Work. PluginOperationNode objects tie a file version to that local root, an operation type and a
 * target name. Several tests call handler methods in sequence, such as DoCopy then PostCopy or
 * GatherReferences then UpdateReferences, and then check the rewritten files on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Request.Vault;
using Connectivity.Services.Document;
using Xunit;
using File = Connectivity.Services.Document.File;
using AutocadLibrary = Connectivity.Request.ExtensionHandler.Autocad.RequestLibrary;
using DwgLibrary = Connectivity.Request.ExtensionHandler.Dwg.RequestLibrary;
using WebServicesClass = Autodesk.Connectivity.WebServices.FileClassification;

namespace DwgRequestHandlers.Tests
{
    /// <summary>
    /// The drawing handlers (062), found by file extension through the request runtime beside the
    /// .dwg dispatchers (085), as the program loads them. A drawing is the drawing-engine stand-in's
    /// text form: TYPE and REF lines.
    /// </summary>
    public class DwgHandlerTests : RequestHandlers.Tests.HandlerStore
    {
        /// <summary>
        /// Context built from an administrator connection to localhost; every node setter and
        /// handler call below takes it.
        /// </summary>
        private readonly RequestContext m_context;
        private readonly ExtenionHandlerUtil m_handlers;
        private readonly string m_root;
        private readonly string m_local;

        public DwgHandlerTests()
            : base(typeof(DwgLibrary), typeof(AutocadLibrary))
        {
            WebServiceManager manager = new WebServiceManager(new UserPasswordCredentials("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, ""));
            m_context = new RequestContext(new VaultRequestEventArgs(new Connection(manager, DocumentStore.DefaultVaultName, manager.UserId, DocumentStore.AdministratorName, "localhost")));
            m_handlers = new ExtenionHandlerUtil(m_context);
            // m_root is the local root given to every node; its Drawings subfolder matches the
            // vault path "$/Drawings/" used in Node, which is where the tests find files that
            // handlers write.
            m_root = Path.Combine(Work, "root");
            m_local = Path.Combine(m_root, "Drawings");
            Directory.CreateDirectory(m_local);
        }

        /// <summary>
        /// No-op progress notifier passed wherever a handler wants one; no test checks it.
        /// </summary>
        private class Progress : IProgressNotifier
        {
            public int NumFiles { get; set; }
            public string Status { get; set; }
            public bool CancellationPending { get; set; }
            public void IncrementProgress() { }
        }

        /// <summary> The drawing in the vault folder and on disk under the local root. </summary>
        private FileVersion Drawing(Folder folder, string name, string content)
        {
            // The local copy is needed because the handlers read and rewrite files on disk, as the
            // assertions show.
            System.IO.File.WriteAllText(Path.Combine(m_local, name), content);
            return AddFile(folder, name, content);
        }

        /// <summary>
        /// Builds a node for the version under "$/Drawings/" with the local root, operation and
        /// target name. The target name is the output name of a CopyAs node, such as plan2.dwg, or
        /// the new name that references to an Update node should point to.
        /// </summary>
        private PluginOperationNode Node(FileVersion fv, PluginOperationNode.FileOperationType operation, string newName)
        {
            PluginOperationNode node = new PluginOperationNode(fv, "$/Drawings/");
            node.SetLocalRootDir(m_context, m_root);
            node.SetOperationType(m_context, operation);
            node.SetNewFileName(m_context, newName);
            return node;
        }

        private string Local(string name)
        {
            return Path.Combine(m_local, name);
        }

        /// <summary>
        /// Form in which rewritten references appear: for "xref2.dwg" this is "./xref2.dwg" where
        /// the separator is '/' and ".\xref2.dwg" where it is '\'.
        /// </summary>
        private static string Relative(string name)
        {
            return "." + Path.DirectorySeparatorChar + name;
        }

        [Fact]
        public void Copy_through_the_dwg_dispatcher_points_the_copied_drawing_at_the_copied_xref()
        {
            Folder drawings = AddFolder("Drawings");
            // The plan holds one REF line, with id 1, pointing at xref.dwg.
            FileVersion plan = Drawing(drawings, "plan.dwg", "TYPE\tAcad\nREF\t1\txref.dwg");
            FileVersion xref = Drawing(drawings, "xref.dwg", "TYPE\tAcad");
            ICopyExtensionHandler handler = m_handlers.CreateHandler<ICopyExtensionHandler>("dwg", Guid.NewGuid());
            PluginOperationNode planNode = Node(plan, PluginOperationNode.FileOperationType.CopyAs, "plan2.dwg");
            PluginOperationNode xrefNode = Node(xref, PluginOperationNode.FileOperationType.Update, "xref2.dwg");
            // This child dependency tells the handler that plan references xref, whose node
            // carries the new name xref2.dwg.
            planNode.ChildDependencies.Add(new PluginVersionDependency(xrefNode, false, "AutoCAD"));
            List<PluginStatus> copied, fixedUp;
            Dictionary<PluginOperationNode, string> projects;

            Assert.True(handler.OperationIsSupportedForSelection(m_context, plan));
            handler.DoCopy(m_context, new Progress(), new List<PluginOperationNode> { planNode, xrefNode }, out copied);
            handler.PostCopy(m_context, new Progress(), out fixedUp, out projects);

            // DoCopy reports no statuses; PostCopy reports one, OK, for the copied plan2.dwg.
            Assert.Empty(copied);
            Assert.Equal(PluginStatus.PluginStatusCode.OK, Assert.Single(fixedUp).StatusCode);
            // Line endings and trailing whitespace are normalised before comparing. The copied
            // plan keeps REF id 1 but now points at the relative path of xref2.dwg.
            Assert.Equal("TYPE\tAcad\nREF\t1\t" + Relative("xref2.dwg"), System.IO.File.ReadAllText(Local("plan2.dwg")).Replace("\r\n", "\n").TrimEnd());
            // Compared without normalisation, so the original plan must be unchanged to the byte.
            Assert.Equal("TYPE\tAcad\nREF\t1\txref.dwg", System.IO.File.ReadAllText(Local("plan.dwg")));
            // The copy is also added to the vault folder, not only written to disk.
            Assert.NotNull(FolderServices.Instance.GetFolderByPath("$/Drawings").GetFiles(File.Attributes.None).Find(f => f.Name == "plan2.dwg"));
        }

        [Fact]
        public void Copy_is_offered_for_drawings_that_reference_each_other()
        {
            Folder drawings = AddFolder("Drawings");
            // xref.dwg exists only in the vault; plan.dwg is written locally and uploaded with
            // xref as its dependency.
            FileVersion xref = AddFile(drawings, "xref.dwg", "TYPE\tAcad");
            System.IO.File.WriteAllText(Local("plan.dwg"), "TYPE\tAcad\nREF\t1\txref.dwg");
            File plan = FolderServices.Instance.AddFile(drawings, Local("plan.dwg"), "added", new[] { xref.Id }, new[] { "AutoCAD" },
                null, null, null, Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.None, false);
            // xref is checked out and checked in again with a REF to plan.dwg and a dependency on
            // plan's version, so the two drawings now reference each other.
            FileVersion checkedOut = DocServices.Instance.CheckoutLatestFileVersion(drawings, xref.File, Environment.MachineName, m_local, "edit", null, null);
            System.IO.File.WriteAllText(Local("xref.dwg"), "TYPE\tAcad\nREF\t1\tplan.dwg");
            DocServices.Instance.CheckinFileWithDependencies(checkedOut.File, "edited", false, Local("xref.dwg"),
                new[] { new FileVersion.Dependency(checkedOut, plan.FileVersion, false, "AutoCAD") }, null, null, false, false, false);
            ICopyExtensionHandler handler = m_handlers.CreateHandler<ICopyExtensionHandler>("dwg", Guid.NewGuid());

            // Copy is still offered for plan despite the reference cycle.
            Assert.True(handler.OperationIsSupportedForSelection(m_context, plan.FileVersion));
        }

        [Fact]
        public void Copy_of_an_electrical_project_points_the_copied_project_at_the_copied_drawing()
        {
            Folder drawings = AddFolder("Drawings");
            // The project text has a header line and then lists a.dwg and b.dwg; only a.dwg gets a
            // node.
            FileVersion project = Drawing(drawings, "Demo.wdp", "+[1]Demo\na.dwg\nb.dwg");
            FileVersion a = Drawing(drawings, "a.dwg", "TYPE\tAce");
            ICopyExtensionHandler handler = m_handlers.CreateHandler<ICopyExtensionHandler>("wdp", Guid.NewGuid());
            PluginOperationNode projectNode = Node(project, PluginOperationNode.FileOperationType.CopyAs, "Demo2.wdp");
            PluginOperationNode aNode = Node(a, PluginOperationNode.FileOperationType.Update, "a2.dwg");
            projectNode.ChildDependencies.Add(new PluginVersionDependency(aNode, false, "AutoCAD"));
            List<PluginStatus> copied, fixedUp;
            Dictionary<PluginOperationNode, string> projects;

            // Called before the copy with a new CircularReferenceManager; its result is not used.
            handler.GetDependents(m_context, project, false, false, new CircularReferenceManager());
            handler.DoCopy(m_context, new Progress(), new List<PluginOperationNode> { projectNode, aNode }, out copied);
            handler.PostCopy(m_context, new Progress(), out fixedUp, out projects);

            // No statuses come back, yet the copied project now lists a2.dwg, while b.dwg, which
            // has no node, is left as it was.
            Assert.Empty(fixedUp);
            Assert.Equal("+[1]Demo\na2.dwg\nb.dwg", System.IO.File.ReadAllText(Local("Demo2.wdp")).Replace("\r\n", "\n").TrimEnd());
            Assert.Equal("+[1]Demo\na.dwg\nb.dwg", System.IO.File.ReadAllText(Local("Demo.wdp")));
        }

        [Fact]
        public void Copy_restrictions_refuse_a_drawing_the_engine_cannot_open_or_save()
        {
            string drawing = Local("view.dwg");
            System.IO.File.WriteAllText(drawing, "<Document SoftwareVersion=\"27\" />");
            // This handler is chosen by the owner name FileOwner.AutoCAD rather than by file
            // extension.
            ICopyExtensionHandler handler = m_handlers.CreateHandler<ICopyExtensionHandler>(FileOwner.AutoCAD, Guid.NewGuid());

            // A restriction message comes back for the existing drawing and for a missing .dwg,
            // but null for a missing .txt, so the extension decides, whether or not the file
            // exists.
            Assert.False(string.IsNullOrEmpty(handler.GetCopyRestrictions(m_context, drawing, null)));
            Assert.Null(handler.GetCopyRestrictions(m_context, Local("missing.txt"), null));
            Assert.False(string.IsNullOrEmpty(handler.GetCopyRestrictions(m_context, Local("missing.dwg"), null)));
        }

        [Fact]
        public void Renaming_an_xref_repoints_the_drawing_that_references_it()
        {
            Folder drawings = AddFolder("Drawings");
            // The plan has two REF lines; only the one with id 1, to xref.dwg, is given a child
            // dependency below.
            FileVersion plan = Drawing(drawings, "plan.dwg", "TYPE\tAcad\nREF\t1\txref.dwg\nREF\t2\tother.dwg");
            FileVersion xref = Drawing(drawings, "xref.dwg", "TYPE\tAcad");
            IMoveExtensionHandler handler = m_handlers.CreateHandler<IMoveExtensionHandler>("dwg", Guid.NewGuid());
            // The plan node is a Get that keeps its name; the xref node is an Update to
            // xref-b.dwg, the rename being tested.
            PluginOperationNode planNode = Node(plan, PluginOperationNode.FileOperationType.Get, "plan.dwg");
            PluginOperationNode xrefNode = Node(xref, PluginOperationNode.FileOperationType.Update, "xref-b.dwg");
            planNode.ChildDependencies.Add(new PluginVersionDependency(xrefNode, false, "AutoCAD"));
            List<PluginOperationNode> files = new List<PluginOperationNode> { planNode, xrefNode };
            List<PluginStatus> gathered, updated;
            PluginOperationNode project;

            // References are gathered before they are updated; the gathered statuses and the
            // returned project node are not checked.
            handler.GatherReferences(m_context, planNode, files, new Progress(), out gathered);
            handler.UpdateReferences(m_context, planNode, files, new Progress(), out updated, out project);

            Assert.Equal(PluginStatus.PluginStatusCode.OK, Assert.Single(updated).StatusCode);
            // Only REF 1 is repointed, to the relative path of xref-b.dwg; REF 2 to other.dwg has
            // no node and is left unchanged.
            Assert.Equal("TYPE\tAcad\nREF\t1\t" + Relative("xref-b.dwg") + "\nREF\t2\tother.dwg", System.IO.File.ReadAllText(Local("plan.dwg")).Replace("\r\n", "\n").TrimEnd());
        }

        [Fact]
        public void Pack_and_go_takes_the_drawing_at_its_vault_path_without_a_project_file()
        {
            FileVersion plan = AddFile(AddFolder("Drawings"), "plan.dwg", "TYPE\tAcad");
            IPackAndGoExtensionHandler handler = m_handlers.CreateHandler<IPackAndGoExtensionHandler>("dwg", Guid.NewGuid());
            List<PluginOperationNode> nodes;
            PluginOperationNode projectFile;

            handler.GetDependents(m_context, plan, false, false, true, false, false, false, true, false, out nodes, out projectFile);

            // The one node is addressed by its vault path plus name, and no project file is
            // returned.
            Assert.Equal("$/Drawings/plan.dwg", Assert.Single(nodes).VirtualPathPlusFileVersionName);
            Assert.Null(projectFile);
        }

        [Fact]
        public void Open_reads_the_drawing_and_without_an_installed_host_opens_it_through_the_shell()
        {
            // The content includes a SAVEDBY line naming Electrical.
            FileVersion plan = Drawing(AddFolder("Drawings"), "plan.dwg", "TYPE\tAce\nSAVEDBY\tElectrical");
            IOpenExtensionHandler handler = m_handlers.CreateHandler<IOpenExtensionHandler>("dwg", Guid.NewGuid());
            PluginOperationNode node = Node(plan, PluginOperationNode.FileOperationType.None, "plan.dwg");

            // The first open reads the local drawing and, with no host application installed, asks
            // for it to be opened through the shell.
            OpenResultData result = handler.Open(m_context, EditAbility.Editable, "SavedBy", node, null);
            // Deleting the local file makes the second open fail, so it returns an error message
            // and does not use the shell.
            System.IO.File.Delete(Local("plan.dwg"));
            OpenResultData unreadable = handler.Open(m_context, EditAbility.Editable, "Latest", node, null);

            Assert.Equal(Local("plan.dwg"), result.FileToOpen);
            Assert.True(result.OpenFileUsingShell);
            Assert.Null(result.ErrorMessage);
            Assert.False(string.IsNullOrEmpty(unreadable.ErrorMessage));
            Assert.False(unreadable.OpenFileUsingShell);
        }

        [Fact]
        public void View_downloads_the_drawing_into_the_folder_and_names_it_to_view()
        {
            FileVersion plan = AddFile(AddFolder("Drawings"), "plan.dwg", "TYPE\tAcad");
            IViewExtensionHandler handler = m_handlers.CreateHandler<IViewExtensionHandler>("dwg", Guid.NewGuid());
            string download = Path.Combine(Work, "view");

            // The handler downloads the version into the given folder and returns the path of the
            // file to view, under that folder, and asks for a process to be started.
            ViewInfo info = handler.GetViewInfo(m_context, plan, download);

            Assert.True(info.StartProcess);
            Assert.Equal("TYPE\tAcad", System.IO.File.ReadAllText(info.FileToView));
            Assert.StartsWith(download, info.FileToView);
        }

        /// <summary>
        /// Minimal provider carrying only a name, enough for GetProviders to filter on.
        /// </summary>
        private class Provider : ICommonProvider
        {
            public Provider(string name) { Name = name; }
            public string Name { get; private set; }
        }

        [Fact]
        public void Command_validation_of_an_autocad_drawing_offers_the_autocad_and_3d_providers()
        {
            ICommandValidatorExtensionHandler handler = m_handlers.CreateHandler<ICommandValidatorExtensionHandler>("dwg", Guid.NewGuid());
            DesignFileListModel model = new DesignFileListModel { SystemDefinedGroup = new SystemGroup() };
            foreach (string name in new[] { "AutoCAD", "Inventor", "Civil 3D" })
                model.SystemDefinedGroup.Providers.Add(new Provider(name));

            // Of AutoCAD, Inventor and Civil 3D, Inventor is dropped and the order of the other
            // two is kept.
            IList<ICommonProvider> providers = handler.GetProviders(m_context, WebServicesClass.None, model);

            Assert.Equal(new[] { "AutoCAD", "Civil 3D" }, new List<ICommonProvider>(providers).ConvertAll(p => p.Name));
        }

        [Fact]
        public void Reference_ids_of_a_drawing_are_marked_failed_without_the_drawing_engine()
        {
            Folder folder = AddFolder("Drawings");
            FileVersion plan = Drawing(folder, "plan.dwg", "TYPE\tAcad\nREF\t1\txref.dwg");
            FileVersion xref = Drawing(folder, "xref.dwg", "TYPE\tAcad");
            // The dependency's source string "Autocad" is the same name used to look up the
            // handler below.
            var links = new List<FileVersion.Dependency> { new FileVersion.Dependency(plan, xref, false, "Autocad") };
            IFillReferenceDataExtensionHandler handler = m_handlers.CreateHandler<IFillReferenceDataExtensionHandler>("Autocad", Guid.NewGuid());

            // Returns false with a message naming the drawing engine, sets the link's RefId to
            // "Failure", and the link then counts as a warning dependency.
            Assert.False(handler.FillReferenceData(m_context, plan, links, out string message));

            Assert.Contains("drawing engine", message);
            Assert.Equal("Failure", links[0].RefId);
            Assert.True(handler.IsWarningDependency(m_context, links[0]));
        }
    }
}
