/*
 * Drives the document plug-in's static Rename, Replace and Paste commands on files in $/Drawings.
 * SignedIn starts the Workgroup application and signs in, then signs the service layer in too. It
 * maps the root to a local work folder and creates the Drawings folder, which it hands back
 * through an out parameter. Add writes a local file and adds it to a given folder. Each test looks
 * up its handler through FileOperationUtils.GetHandler, runs a command, and then checks both the
 * returned value and the server's latest record of the file. The refused cases must leave the
 * file's name or version unchanged.
 */
using System.Collections.Generic;
using System.IO;
using Autodesk.Connectivity.WebServices.Store;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Proxies.Security;
using Connectivity.Proxies.Utils;
using Connectivity.Services.Document;
using ExplorerClient.Tests;
using Xunit;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace ExtensionHandlers.Tests
{
    /// <summary>
    /// The document plug-in's Rename, Replace and Paste commands on drawings (the extension
    /// handlers of 038) in $/Drawings, with the working folder in the session's data folder.
    /// </summary>
    public class FileOperationCommandTests
    {
        private static UiSession SignedIn(out Folder drawings)
        {
            UiSession session = UiSession.Run(icon => new Workgroup(icon));
            session.SignInWith("Administrator", "");
            session.WaitUntil(() => session.App.GetVdfConnection() != null);
            SecurityContext context = new SecurityContext("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "");
            SecurityServiceMethods.SignIn(context);
            CommonProxyInfo.Instance.SecurityContext = context;
            // Mapping "$" to the work folder gives the commands a local place for the files they
            // check out and in.
            CurrentWorkingFolder.Instance.Set(VaultUtils.Connection, "$", Path.Combine(session.DataFolder, "work"));
            drawings = FolderServices.Instance.AddFolder(FolderServices.Instance.GetRootFolder(), "Drawings", false);
            return session;
        }

        private static FileVersion Add(UiSession session, Folder folder, string name, string text)
        {
            // The local file takes the same name as on the server, and the text becomes its
            // content.
            string path = Path.Combine(session.DataFolder, name);
            System.IO.File.WriteAllText(path, text);
            return FolderServices.Instance.AddFile(folder, path, "added", null, null, null, null, null, FileClassification.DesignDocument, false).FileVersion;
        }

        [Fact]
        public void RenameChecksTheDrawingInUnderItsNewName()
        {
            Folder drawings;
            using (UiSession session = SignedIn(out drawings))
            {
                FileVersion part = Add(session, drawings, "Part.dwg", "TYPE\tAcad\n");
                List<string> results = new List<string>();
                // Rename returns the new version, or null on refusal, and adds any messages to
                // results.
                FileVersion renamed = RenameCommand.Rename(FileOperationUtils.GetHandler<IRenameExtensionHandler>("document.rename", part), part, "Bolt.dwg", false, results);

                Assert.NotNull(renamed);
                Autodesk.Connectivity.WebServices.File latest = VaultUtils.DocumentService.GetLatestFileByMasterId(part.File.MasterId);
                Assert.Equal("Bolt.dwg", latest.Name);
                // One rename makes exactly one new version, version 2, and leaves the file checked
                // in.
                Assert.Equal(2, latest.VerNum);
                Assert.False(latest.CheckedOut);
            }
        }

        [Fact]
        public void RenameOfADrawingWhoseParentIsCheckedOutIsRefusedAndChangesNothing()
        {
            Folder drawings;
            using (UiSession session = SignedIn(out drawings))
            {
                FileVersion part = Add(session, drawings, "Part.dwg", "TYPE\tAcad\n");
                string path = Path.Combine(session.DataFolder, "Host.dwg");
                System.IO.File.WriteAllText(path, "TYPE\tAcad\nREF\t1\tPart.dwg\n");
                // Unlike Add, this call passes Part's id and name, so the server records that
                // Host.dwg depends on Part.dwg.
                FileVersion host = FolderServices.Instance.AddFile(drawings, path, "added", new[] { part.Id }, new[] { "Part.dwg" }, null, null, null, FileClassification.DesignDocument, false).FileVersion;
                byte[] content;
                // Checking out the parent is the condition that makes the rename below refuse.
                VaultUtils.DocumentService.CheckoutFile(drawings.Id, host.Id, Autodesk.Connectivity.WebServices.CheckoutFileOptions.Master, "here", path, "edit", false, true, out content);
                List<string> results = new List<string>();

                Assert.Null(RenameCommand.Rename(FileOperationUtils.GetHandler<IRenameExtensionHandler>("document.rename", part), part, "Bolt.dwg", false, results));
                // The single message names the checked-out parent by file name.
                Assert.Equal("Host.dwg is checked out.", Assert.Single(results));
                Assert.Equal("Part.dwg", VaultUtils.DocumentService.GetLatestFileByMasterId(part.File.MasterId).Name);
            }
        }

        [Fact]
        public void ReplaceOfADrawingNothingReferencesIsRefusedAndChangesNothing()
        {
            Folder drawings;
            using (UiSession session = SignedIn(out drawings))
            {
                FileVersion part = Add(session, drawings, "Part.dwg", "TYPE\tAcad\n");
                FileVersion screw = Add(session, drawings, "Screw.dwg", "TYPE\tAcad\n");
                List<string> results = new List<string>();

                // The callback passed returns true for any argument; the refusal comes from the
                // missing reference, not from it.
                Assert.False(ReplaceCommand.Replace(FileOperationUtils.GetHandler<IReplaceExtensionHandler>(ReplaceCommand.REPLACE_COMMAND, part), part, screw.File, drawings, results, q => true));
                Assert.Equal("No file in the vault references Part.dwg.", Assert.Single(results));
                // Still version 1, so the refusal created no new version.
                Assert.Equal(1, VaultUtils.DocumentService.GetLatestFileByMasterId(part.File.MasterId).VerNum);
            }
        }

        [Fact]
        public void PasteAfterCopyAddsNewFilesAndAfterCutMovesThem()
        {
            Folder drawings;
            using (UiSession session = SignedIn(out drawings))
            {
                Folder archive = FolderServices.Instance.AddFolder(FolderServices.Instance.GetRootFolder(), "Archive", false);
                Folder moved = FolderServices.Instance.AddFolder(FolderServices.Instance.GetRootFolder(), "Moved", false);
                List<FileExplorerObject> files = new List<FileExplorerObject>();
                foreach (string name in new[] { "Part.dwg", "Notes.pdf" })
                    files.Add(new FileExplorerObject(VaultUtils.DocumentService.GetLatestFileByMasterId(Add(session, drawings, name, name).File.MasterId)));
                List<string> results = new List<string>();

                // A copy returns new objects in input order, placed in Archive, with master ids
                // different from the originals.
                List<FileExplorerObject> copies = PasteCommand.Paste(files, archive, ExplorerObjectClipboard.CheckTypeEnum.Copy, results);
                Assert.Equal(new[] { "Part.dwg", "Notes.pdf" }, copies.ConvertAll(c => c.Name).ToArray());
                Assert.All(copies, c => Assert.Equal(archive.Id, c.File.FolderId));
                Assert.All(copies, c => Assert.DoesNotContain(files, f => f.File.MasterId == c.File.MasterId));

                // A cut keeps the original master ids and moves the files to Moved, which leaves
                // Drawings empty.
                List<FileExplorerObject> cut = PasteCommand.Paste(files, moved, ExplorerObjectClipboard.CheckTypeEnum.Cut, results);
                Assert.Equal(files.ConvertAll(f => f.File.MasterId), cut.ConvertAll(c => c.File.MasterId));
                Assert.All(cut, c => Assert.Equal(moved.Id, c.File.FolderId));
                Assert.Empty(VaultUtils.DocumentService.GetLatestFilesByFolderId(drawings.Id, false));
                // The same results list is used for both pastes, so neither paste reported a
                // message.
                Assert.Empty(results);
            }
        }
    }
}
