/*
 * Tests the folder, file, version, dependency, label, property and sign-in behaviour of the
 * document services, each test running against the empty data folder that StoreTest sets up. The
 * constructor signs in as administrator and stores the resulting security context in
 * CommonProxyInfo. The FolderServices, DocServices and LabelServices singletons then take no
 * credentials of their own. Helpers write local files under a work folder, upload them through
 * FolderServices, and download versions into new folders so tests can compare text content.
 * Assertions such as a single file under the root rely on the store starting empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;
using Connectivity.Proxies.Security;
using Connectivity.Proxies.Utils;
using Connectivity.Services.Document;
using Xunit;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;

namespace DocumentServices.Tests
{
    /// <summary>The document services of 068 against the document server stand-in.</summary>
    public class DocumentTests : StoreTest
    {
        /// <summary>
        /// Scratch folder inside DataFolder for uploads, checkouts and downloads, so
        /// StoreTest.Dispose deletes it along with the store data.
        /// </summary>
        private readonly string m_work;

        /// <summary>
        /// Runs after StoreTest's constructor has set the data folder variable, so sign-in happens
        /// with that variable already in place; the password is empty.
        /// </summary>
        public DocumentTests()
        {
            SecurityContext context = new SecurityContext("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "");
            SecurityServiceMethods.SignIn(context);
            // The service calls below pass no credentials, so the signed-in context is kept here
            // as shared state; the last test overwrites its Ticket.
            CommonProxyInfo.Instance.SecurityContext = context;
            m_work = Path.Combine(DataFolder, "work");
            Directory.CreateDirectory(m_work);
        }

        /// <summary>
        /// Writes the content to a file in the work folder and returns its path. An existing file
        /// is reset to Normal attributes first, because File.WriteAllText throws on a read-only
        /// file and the same name can be reused after a checkout.
        /// </summary>
        private string LocalFile(string name, string content)
        {
            string path = Path.Combine(m_work, name);
            if (System.IO.File.Exists(path))
                System.IO.File.SetAttributes(path, FileAttributes.Normal);
            System.IO.File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// Uploads a local copy of the content with the comment "added", no dependencies and no
        /// classification; in these tests the returned file's FileVersion is version 1.
        /// </summary>
        private Connectivity.Services.Document.File AddFile(Folder folder, string name, string content)
        {
            return FolderServices.Instance.AddFile(folder, LocalFile(name, content), "added", null, null, null, null, null, FileClassification.None, false);
        }

        /// <summary>
        /// Each download gets its own GUID-named folder so repeated downloads of the same name
        /// cannot collide; the file lands under that folder with the version's name and is read
        /// back as text.
        /// </summary>
        private string Download(FileVersion version)
        {
            string target = Path.Combine(m_work, "download-" + Guid.NewGuid().ToString("N"));
            DocServices.Instance.DownloadFileVersion(version, target, null);
            return System.IO.File.ReadAllText(Path.Combine(target, version.Name));
        }

        [Fact]
        public void A_folder_is_added_and_listed_under_its_parent()
        {
            Folder root = FolderServices.Instance.GetRootFolder();

            Folder designs = FolderServices.Instance.AddFolder(root, "Designs", false);

            // The root is named "$" (see the last test), so a direct child's full name is "$/"
            // plus its own name.
            Assert.Equal("$/Designs", designs.FullName);
            Assert.Contains(FolderServices.Instance.GetFolders(root, false), f => f.Id == designs.Id);
            Assert.Equal(designs.Id, FolderServices.Instance.GetFolderByPath("$/Designs").Id);
        }

        [Fact]
        public void An_added_file_is_listed_in_its_folder_and_downloads_its_content()
        {
            Folder root = FolderServices.Instance.GetRootFolder();

            AddFile(root, "part.txt", "first");

            List<FileVersion> files = FolderServices.Instance.GetLatestFileVersions(root, Connectivity.Services.Document.File.Attributes.None);
            // Exactly one version is listed because the store starts empty and only part.txt was
            // added.
            FileVersion version = Assert.Single(files);
            Assert.Equal("part.txt", version.Name);
            Assert.Equal("first", Download(version));
        }

        [Fact]
        public void Check_out_and_in_makes_a_new_version_with_the_new_content()
        {
            Folder root = FolderServices.Instance.GetRootFolder();
            Connectivity.Services.Document.File file = AddFile(root, "part.txt", "first");

            // The checkout marks the file checked out; the new content is then written at the same
            // work path and uploaded from there by the check-in.
            FileVersion checkedOut = DocServices.Instance.CheckoutLatestFileVersion(root, file, Environment.MachineName, m_work, "edit", null, null);
            Assert.True(checkedOut.File.CheckedOut);
            string local = LocalFile("part.txt", "second");
            FileVersion checkedIn = DocServices.Instance.CheckinFileWithDependencies(checkedOut.File, "edited", false, local, null, null, null, false, false, false);

            // The add made version 1, so one check-in yields version 2, and the history lists 1
            // then 2.
            Assert.Equal(2, checkedIn.VersionNumber);
            Assert.False(checkedIn.File.CheckedOut);
            Assert.Equal(new[] { 1, 2 }, DocServices.Instance.GetFileVersions(file).Select(v => v.VersionNumber).ToArray());
            Assert.Equal("second", Download(DocServices.Instance.GetLatestFileVersion(file)));
        }

        [Fact]
        public void An_assembly_added_with_its_parts_has_them_as_children_and_is_their_parent()
        {
            Folder root = FolderServices.Instance.GetRootFolder();
            Connectivity.Services.Document.File bolt = AddFile(root, "bolt.ipt", "part");
            // frame.iam is uploaded with bolt's version id as a dependency and "INVENTOR" as that
            // dependency's source, which creates the link read back below in both directions.
            Connectivity.Services.Document.File frame = FolderServices.Instance.AddFile(root, LocalFile("frame.iam", "assembly"), "added",
                new[] { bolt.FileVersion.Id }, new[] { "INVENTOR" }, null, null, null, FileClassification.None, false);

            // The call returns one dependency list per version passed in; with a single version,
            // Single picks its list.
            List<FileVersion.Dependency> children = DocServices.Instance.GetDependencyAssociations(new[] { frame.FileVersion }, FileVersion.DependencyRelationEnum.Children, false, false, Connectivity.Services.Document.File.Attributes.None, false).Single();
            List<FileVersion.Dependency> parents = DocServices.Instance.GetDependencyAssociations(new[] { bolt.FileVersion }, FileVersion.DependencyRelationEnum.Parents, false, true, Connectivity.Services.Document.File.Attributes.None, false).Single();

            Assert.Equal("bolt.ipt", Assert.Single(children).Child.Name);
            Assert.Equal("frame.iam", Assert.Single(parents).Parent.Name);
        }

        [Fact]
        public void A_label_holds_the_file_versions_of_its_folder()
        {
            Folder root = FolderServices.Instance.GetRootFolder();
            Folder designs = FolderServices.Instance.AddFolder(root, "Designs", false);
            AddFile(designs, "part.txt", "first");

            // The label is created on the folder after part.txt was added, so it holds that file's
            // version.
            Label label = LabelServices.Instance.AddLabel(designs, "Release 1", "first release");

            Assert.Contains(LabelServices.Instance.GetAllLabels(), l => l.Name == "Release 1");
            Connectivity.Services.Document.FilePath labeled = Assert.Single(LabelServices.Instance.GetFiles(label.Id));
            Assert.Equal("part.txt", labeled.File.Name);
        }

        [Fact]
        public void A_file_property_is_found_by_its_system_name_and_read()
        {
            Connectivity.Services.Document.File file = AddFile(FolderServices.Instance.GetRootFolder(), "part.txt", "first");

            // The definition is found by its system name; its id then selects which property
            // GetProperties reads for each listed file version id.
            Connectivity.Services.Foundation.PropertyDefinition fileName = DocServices.Instance.FindPropertyDefinition("ClientFileName");
            System.Collections.ArrayList values = DocServices.Instance.GetProperties(new[] { file.FileVersion.Id }, new[] { fileName.Id });

            // GetProperties returns an untyped ArrayList, so the single entry is first checked to
            // be a PropertyItem before its Value is compared.
            Connectivity.Services.Foundation.PropertyItem value = Assert.IsType<Connectivity.Services.Foundation.PropertyItem>(Assert.Single(values));
            Assert.Equal("part.txt", value.Value);
        }

        [Fact]
        public void A_call_with_an_expired_ticket_signs_in_again()
        {
            // Overwriting the shared Ticket makes the next call fail authentication; the
            // assertions show the call still succeeded and a new ticket was stored in the same
            // context.
            CommonProxyInfo.Instance.SecurityContext.Ticket = "expired";

            Folder root = FolderServices.Instance.GetRootFolder();

            Assert.Equal("$", root.Name);
            Assert.NotEqual("expired", CommonProxyInfo.Instance.SecurityContext.Ticket);
        }
    }
}
