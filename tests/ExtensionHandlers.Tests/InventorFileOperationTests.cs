/*
 * Exercises the Inventor rename, replace and copy/cut handlers through the explorer's extension
 * handler manager, against a vault seeded by AddDesigns. Each vault-backed test first starts a
 * signed-in session with SignedIn, then calls AddDesigns. AddDesigns signs the proxy layer in,
 * sets the vault's InventorProjectFile option and adds the project file and Bolt.ipt from writable
 * local copies. The handler is then looked up by command name and file name. The rename test
 * follows the handler's call order GetDependents, GetVirtualPaths, AcquireRename and DoRename,
 * while the replace tests either inspect dependents and warnings or run ReplaceCommand.Replace end
 * to end.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Proxies.Security;
using Connectivity.Proxies.Utils;
using IProgressNotifier = Connectivity.Request.Document.Currency.IProgressNotifier;
using Connectivity.Services.Document;
using Autodesk.Connectivity.WebServices.Store;
using ExplorerClient.Tests;
using Xunit;
using File = System.IO.File;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace ExtensionHandlers.Tests
{
    /// <summary>
    /// The rename, replace and copy/cut handlers of Inventor files (039), found by extension by the
    /// signed-in explorer client, on a vault whose project file is $/Designs/Designs.ipj.
    /// </summary>
    public class InventorFileOperationTests
    {
        /// <summary>
        /// Minimal notifier handed to DoRename: its properties only hold what is set,
        /// CancellationPending starts false so the rename is not cancelled, and IncrementProgress
        /// does nothing.
        /// </summary>
        private class Progress : IProgressNotifier
        {
            public int NumFiles { get; set; }
            public string Status { get; set; }
            public bool CancellationPending { get; set; }

            public void IncrementProgress()
            {
            }
        }

        /// <summary> $/Designs with the project file and Bolt.ipt, their local copies under the session's work folder (writable, as after a check-out). </summary>
        private static FileVersion AddDesigns(UiSession session, out string work)
        {
            // The proxy layer keeps its own security context apart from the UI session's sign-in,
            // so the FolderServices calls below need this sign-in and the shared CommonProxyInfo
            // context first.
            SecurityContext context = new SecurityContext("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "");
            SecurityServiceMethods.SignIn(context);
            CommonProxyInfo.Instance.SecurityContext = context;
            // The option is set before any file is added, so the handlers can return Designs.ipj
            // as the part's project file in the dependents checked by the tests.
            session.App.GetVdfConnection().WebServiceManager.KnowledgeVaultService.SetVaultOption("InventorProjectFile", "$/Designs/Designs.ipj");
            work = Path.Combine(session.DataFolder, "work");
            string local = Path.Combine(work, "Designs");
            Directory.CreateDirectory(local);
            // The local copies sit under work/Designs, mirroring $/Designs, which is why the
            // rename test later expects the downloaded project file at work/Designs/Designs.ipj.
            File.WriteAllText(Path.Combine(local, "Designs.ipj"), "<Project Workspace=\".\" />");
            File.WriteAllText(Path.Combine(local, "Bolt.ipt"), "<Document SoftwareVersion=\"26\" />");
            Folder designs = FolderServices.Instance.AddFolder(FolderServices.Instance.GetRootFolder(), "Designs", false);
            // The project file is added with no classification and the part as a design document;
            // the replace test expects the part's node to be BY_DESIGN.
            FolderServices.Instance.AddFile(designs, Path.Combine(local, "Designs.ipj"), "added", null, null, null, null, null, FileClassification.None, false);
            FileVersion bolt = FolderServices.Instance.AddFile(designs, Path.Combine(local, "Bolt.ipt"), "added", null, null, null, null, null, FileClassification.DesignDocument, false).FileVersion;
            // Resetting every file in the folder to Normal clears any read-only attribute the add
            // may have left, keeping the local copies writable for the rename and replace steps.
            foreach (string path in Directory.GetFiles(local))
                File.SetAttributes(path, FileAttributes.Normal);
            return bolt;
        }

        private static UiSession SignedIn()
        {
            // Waiting for the VDF connection means AddDesigns can call GetVdfConnection without
            // getting null.
            UiSession session = UiSession.Run(icon => new Workgroup(icon));
            session.SignInWith("Administrator", "");
            session.WaitUntil(() => session.App.GetVdfConnection() != null);
            return session;
        }

        [Fact]
        public void RenamingAPartFindsItsProjectFileAndRenamesItsLocalCopy()
        {
            using (UiSession session = SignedIn())
            {
                string work;
                FileVersion bolt = AddDesigns(session, out work);
                // The manager returns an object array; Assert.Single fails unless exactly one
                // handler answers document.rename for an .ipt name, and the namespace check pins
                // it to the Inventor handler assembly.
                IRenameExtensionHandler handler = Assert.IsAssignableFrom<IRenameExtensionHandler>(
                    Assert.Single((object[])ExplorerApp.Instance.ExtHandlerManager.GetCommandHandler("document.rename", "Bolt.ipt", null)));
                Assert.Equal("Connectivity.Explorer.ExtensionHandlerInventor", handler.GetType().Namespace);

                // The helper is built on the work folder, so GetVirtualPaths maps each node's
                // vault file to a path below it.
                GetFileVersionDependentsHelper helper = new GetFileVersionDependentsHelper(work);
                // The part, then the vault's project file, downloaded with it but never checked out.
                List<PluginOperationNode> nodes = handler.GetDependents(bolt, false, ref helper);
                Assert.Equal(new[] { "Bolt.ipt", "Designs.ipj" }, nodes.ConvertAll(n => n.FileVersion.Name).ToArray());
                // nodes[1] is the project file, which comes along with the part but is not offered
                // for check-out.
                Assert.False(nodes[1].CheckoutAllowed);
                // Their local copies, as the download places them.
                helper.GetVirtualPaths(nodes);
                Assert.Equal(Path.Combine(work, "Designs", "Designs.ipj"), nodes[1].LocalPath);

                // AcquireRename is given the nodes from GetDependents and must run before
                // DoRename, which renames the files acquired here.
                handler.AcquireRename(bolt.File, "Screw.ipt", false, nodes);
                List<RenameResult> results;
                Dictionary<string, string> projects;
                // DoRename returns false here even though it reports one successful result, so the
                // outcome is checked through results and the new local file rather than the return
                // value.
                Assert.False(handler.DoRename(new Progress(), out results, out projects));

                // Nothing references the part, so its local copy is copied to the new name.
                Assert.True(Assert.Single(results).Success);
                // The new file holds the same text AddDesigns wrote to Bolt.ipt, showing the old
                // local copy was carried over to Screw.ipt.
                Assert.Equal("<Document SoftwareVersion=\"26\" />", File.ReadAllText(Path.Combine(work, "Designs", "Screw.ipt")));
            }
        }

        [Fact]
        public void AReplaceTakesThePartByDesignWithItsProjectFileHiddenAndWarnsOfLocalChanges()
        {
            using (UiSession session = SignedIn())
            {
                string work;
                FileVersion bolt = AddDesigns(session, out work);
                IReplaceExtensionHandler handler = Assert.IsAssignableFrom<IReplaceExtensionHandler>(
                    Assert.Single((object[])ExplorerApp.Instance.ExtHandlerManager.GetCommandHandler("document.replace", "Bolt.ipt", null)));

                // For replace, GetDependents yields only the part itself; the project file comes
                // separately from GetAdditionalDependents on that node.
                PluginOperationNode part = Assert.Single(handler.GetDependents(bolt));
                Assert.Equal(PluginOperationNode.FileOperationType.BY_DESIGN, part.OperationType);
                PluginOperationNode project = Assert.Single(handler.GetAdditionalDependents(part));
                Assert.Equal("Designs.ipj", project.FileVersion.Name);
                // The exact IncludeInOperation value is pinned, so any change to how the project
                // node takes part in the operation fails here.
                Assert.Equal(2, project.IncludeInOperation);
                Assert.False(project.CheckoutAllowed);

                List<PluginStatus> warnings;
                // Replacing with Assembly.iam yields non-empty warning text and adds exactly one
                // WARNING status to the out list.
                Assert.False(string.IsNullOrEmpty(handler.GetDataLossWarnings("Assembly.iam", out warnings)));
                Assert.Equal(PluginStatus.PluginStatusCode.WARNING, Assert.Single(warnings).StatusCode);
            }
        }

        [Fact]
        public void ReplaceOfAPartRepointsTheAssemblyInTheVaultAndInItsFile()
        {
            using (UiSession session = SignedIn())
            {
                string work;
                FileVersion bolt = AddDesigns(session, out work);
                // Maps the vault root to the work folder so the replace resolves local paths under
                // work/Designs, where the files were written.
                CurrentWorkingFolder.Instance.Set(VaultUtils.Connection, "$", work);
                string local = Path.Combine(work, "Designs");
                Folder designs = FolderServices.Instance.GetFolderByPath("$/Designs");
                File.WriteAllText(Path.Combine(local, "Screw.ipt"), "<Document SoftwareVersion=\"26\" />");
                // The assembly references Bolt.ipt by its absolute local path; after the replace,
                // the downloaded file must reference Screw.ipt in the same folder instead.
                File.WriteAllText(Path.Combine(local, "Assembly.iam"), "<Document SoftwareVersion=\"26\"><Reference FileID=\"1\" Path=\"" + Path.Combine(local, "Bolt.ipt") + "\" /></Document>");
                FileVersion screw = FolderServices.Instance.AddFile(designs, Path.Combine(local, "Screw.ipt"), "added", null, null, null, null, null, FileClassification.DesignDocument, false).FileVersion;
                // The assembly's link to the part is of the Inventor link type, as its host checks it in.
                Connectivity.Services.Document.File assembly = FolderServices.Instance.AddFile(designs, Path.Combine(local, "Assembly.iam"), "added",
                    new[] { bolt.Id }, new[] { "INVENTOR" }, null, null, null, FileClassification.DesignDocument, false);
                List<string> results = new List<string>();

                // GetHandler finds the replace handler for Bolt's file, and the last argument
                // answers yes to every question the replace asks, so no prompt stops it.
                Assert.True(ReplaceCommand.Replace(FileOperationUtils.GetHandler<IReplaceExtensionHandler>(ReplaceCommand.REPLACE_COMMAND, bolt), bolt, screw.File, designs, results, q => true));
                // The latest version is fetched because the replace checks in a new version of the
                // assembly; its one child dependency must now be Screw.ipt.
                FileVersion latest = RequestWrapper.GetLatestFileVersionRequestWrapper(assembly, false);
                Assert.Equal("Screw.ipt", Assert.Single(latest.GetChildDependencies(Connectivity.Services.Document.File.Attributes.None)).Child.Name);
                string copy = Path.Combine(session.DataFolder, "Assembly.iam");
                RequestWrapper.DownloadFileVersionRequestWrapper(latest, copy, VaultUtils.CommandMultiSiteSyncProvider);
                // Opens the downloaded copy through the Inventor Apprentice API to read the file's
                // own references, checking the file content as well as the vault links.
                Inventor.ApprenticeServerDocument doc = (Inventor.ApprenticeServerDocument)new Inventor.HostApplication().Documents.Open(copy, false);
                Assert.Equal(new[] { Path.Combine(local, "Screw.ipt") }, doc.File.ReferencedFileDescriptors.Cast<Inventor.FileDescriptor>().Select(d => d.FullFileName).ToArray());
            }
        }

        [Fact]
        public void CopyAndCutOfInventorFilesIsNeverOfferedForPasting()
        {
            // A fresh ExtHandlerMgr is used without any session, so this test needs no sign-in or
            // vault.
            IPastableObjectHandler handler = Assert.IsAssignableFrom<IPastableObjectHandler>(
                Assert.Single((object[])new ExtHandlerMgr().GetCommandHandler("document.filecopyandcut", "Assembly.iam", null)));
            List<IPastable> objects = new List<IPastable>();
            Assert.False(handler.Valid);
            // Both Valid and Check with Cut on an empty list return false, so Inventor files are
            // never offered for pasting.
            Assert.False(handler.Check(ref objects, ExplorerObjectClipboard.CheckTypeEnum.Cut));
        }
    }
}
