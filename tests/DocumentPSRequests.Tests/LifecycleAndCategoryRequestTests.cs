using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Connectivity.Proxies.Security;
using Connectivity.Proxies.Utils;
using Connectivity.Request.DocumentPS.Requests.Categories;
using Connectivity.Request.DocumentPS.Requests.Folder;
using Connectivity.Request.DocumentPS.Requests.Lifecycles;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using Xunit;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
using SvFile = Connectivity.Services.Document.File;
using SvFolder = Connectivity.Services.Document.Folder;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DocumentPSRequests.Tests
{
    /// <summary>
    /// The document-features requests (change lifecycle, change category, new folder with a
    /// category, copy with behaviors) against the document server stand-in.
    /// </summary>
    public class LifecycleAndCategoryRequestTests : IDisposable
    {
        private readonly string m_data;
        private readonly Connection m_connection;
        private readonly SvFolder m_root;

        public LifecycleAndCategoryRequestTests()
        {
            m_data = Path.Combine(Path.GetTempPath(), "docps-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, m_data);
            LogInResult result = ConnectionManager.LogIn("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "", AuthenticationFlags.Standard, null);
            Assert.True(result.Success);
            m_connection = result.Connection;
            SecurityContext context = new SecurityContext("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "");
            SecurityServiceMethods.SignIn(context);
            CommonProxyInfo.Instance.SecurityContext = context;
            m_root = FolderServices.Instance.GetRootFolder();

            // What an administrator set up: a lifecycle with two states and a file category.
            DocumentStore.Write(d =>
            {
                d.LfCycDefs.Add(new LfCycDef
                {
                    Id = 900, Name = "Release", DispName = "Release", StateArray = new[]
                    {
                        new LfCycState { Id = 901, LfCycDefId = 900, Name = "Work in Progress", IsDflt = true },
                        new LfCycState { Id = 902, LfCycDefId = 900, Name = "Released", IsReleasedState = true }
                    }
                });
                d.Cats.Add(new Cat { Id = 910, Name = "Drawing", SysName = "Drawing", EntClassId = "FILE" });
                d.Cats.Add(new Cat { Id = 911, Name = "Project", SysName = "Project", EntClassId = "FLDR" });
            });
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, null);
            if (Directory.Exists(m_data))
                Directory.Delete(m_data, true);
        }

        private SvFile AddFile(string name)
        {
            string path = Path.Combine(m_data, "work", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (System.IO.File.Exists(path))
                System.IO.File.SetAttributes(path, FileAttributes.Normal);
            System.IO.File.WriteAllText(path, name);
            return FolderServices.Instance.AddFile(m_root, path, "added", null, null, null, null, null, FileClassification.None, false);
        }

        private static LifecycleDefinition Definition()
        {
            return new LifecycleDefinition(900, "Release", "Release", null, new List<LifecycleState>(), null, SysAclBeh.NONE);
        }

        private static LifecycleState State(long id)
        {
            return new LifecycleState { Id = id, DefinitionId = 900 };
        }

        private static EntityCategory Category(long id, string name)
        {
            return new EntityCategory(id, System.Drawing.Color.Empty, name, name, null, null, false, true);
        }

        private static T Run<T>(T request) where T : RequestBase
        {
            request.Execute(new RequestContext());
            return request;
        }

        [Fact]
        public void Changing_the_lifecycle_puts_the_file_into_the_definition_and_state()
        {
            SvFile file = AddFile("bracket.ipt");

            SvFile changed = Run(new UpdateFileLifeCycleDefinitions(m_connection, new[] { file.FileVersion }, new[] { Definition() },
                new[] { State(902) }, "release it", null)).Result.Single();

            Assert.Equal(900, changed.LifecycleInfo.DefinitionId);
            Assert.Equal(902, changed.LifecycleInfo.StateId);
            Assert.Equal("Released", changed.LifecycleInfo.StateName);
            Assert.Equal(902, DocServices.Instance.GetFileByMasterId(file.MasterId).LifecycleInfo.StateId);
        }

        [Fact]
        public void A_checked_out_file_or_a_state_of_another_definition_is_refused()
        {
            SvFile file = AddFile("frame.iam");
            m_connection.WebServiceManager.DocumentService.CheckoutFile(m_root.Id, file.EntityIterationId, CheckoutFileOptions.Master,
                Environment.MachineName, Path.Combine(m_data, "work"), "edit", false, true, out byte[] _);
            Assert.Throws<SoapException>(() => Run(new UpdateFileLifeCycleDefinitions(m_connection, new[] { file.FileVersion },
                new[] { Definition() }, new[] { State(902) }, null, null)));

            SvFile other = AddFile("plate.ipt");
            Assert.Throws<SoapException>(() => Run(new UpdateFileLifeCycleDefinitions(m_connection, new[] { other.FileVersion },
                new[] { Definition() }, new[] { State(12345) }, null, null)));
            Assert.Throws<ArgumentException>(() => Run(new UpdateFileLifeCycleDefinitions(m_connection, new[] { other.FileVersion },
                new[] { Definition(), Definition() }, new[] { State(901) }, null, null)));
        }

        [Fact]
        public void Changing_the_category_gives_the_file_the_category()
        {
            SvFile file = AddFile("sheet.dwg");

            SvFile changed = Run(new UpdateFileCategories(m_connection, new List<SvFile> { file },
                new List<EntityCategory> { Category(910, "Drawing") }, "categorize")).Result.Single();

            Assert.Equal(910, changed.CategoryInfo.CategoryId);
            Assert.Equal("Drawing", changed.CategoryInfo.CategoryName);
            Assert.Throws<SoapException>(() => Run(new UpdateFileCategories(m_connection, new List<SvFile> { file },
                new List<EntityCategory> { Category(911, "Project") }, null)));
        }

        [Fact]
        public void A_new_folder_gets_the_chosen_category()
        {
            Autodesk.Connectivity.WebServices.Folder parent = m_connection.WebServiceManager.DocumentService.GetFolderRoot();

            Autodesk.Connectivity.WebServices.Folder folder = Run(new AddFolderWithCategory(m_connection, parent, Category(911, "Project"), "Site A", false)).Result;

            Assert.Equal("Site A", folder.Name);
            Assert.Equal(911, folder.Cat.CatId);
            Assert.Contains(m_connection.WebServiceManager.DocumentService.GetFoldersByParentId(parent.Id, false), f => f.Id == folder.Id);
        }

        [Fact]
        public void A_copy_is_added_with_the_category_and_lifecycle_of_its_source()
        {
            SvFile source = AddFile("wheel.ipt");
            Run(new UpdateFileCategories(m_connection, new List<SvFile> { source }, new List<EntityCategory> { Category(910, "Drawing") }, null));
            source = Run(new UpdateFileLifeCycleDefinitions(m_connection, new[] { source.FileVersion }, new[] { Definition() }, new[] { State(901) }, null, null)).Result.Single();
            string copyPath = Path.Combine(m_data, "work", "wheel-copy.ipt");
            System.IO.File.WriteAllText(copyPath, "copy");

            SvFile copy = Run(new AddFileWithBehaviors(m_connection, m_root, copyPath, "copied", null, null, FileClassification.None, false, source)).Result;

            Assert.NotEqual(source.MasterId, copy.MasterId);
            Assert.Equal("wheel-copy.ipt", copy.Name);
            Assert.Equal(910, copy.CategoryInfo.CategoryId);
            Assert.Equal(901, copy.LifecycleInfo.StateId);
        }

        [Fact]
        public void An_edited_transition_keeps_its_settings_and_security()
        {
            LifecycleTransition transition = new LifecycleTransition(-1, 901, 902, BumpRevisionEnum.NoChange, 1, false, false, false, false, false, false,
                false, false, 1, false, false, 1, false, null, null);
            transition = Run(new AddFileLifecycleStateTransition(m_connection, State(901), State(902), transition)).Result;
            transition.BumpRevision = BumpRevisionEnum.BumpPrimary;
            transition.CheckDepChildFilesReleased = true;
            transition.UseTransitionBasedSecurity = true;

            Run(new UpdateFileLifecycleStateTransition(m_connection, transition, new List<LifecycleACE> { new LifecycleACE(1, "Allow"), new LifecycleACE(7, "Deny") }));

            LifecycleTransition read = Connectivity.Request.Foundation.Requests.LifecycleServices.Instance.GetAllLifecycleDefinitions(m_connection)
                .Single(d => d.Id == 900).Transitions.Single(t => t.Id == transition.Id);
            Assert.Equal(BumpRevisionEnum.BumpPrimary, read.BumpRevision);
            Assert.True(read.CheckDepChildFilesReleased && read.UseTransitionBasedSecurity);
            Assert.False(read.CheckContainedFilesReleased);
            Assert.Equal(new[] { "1 Allow", "7 Deny" }, Run(new GetFileLifecycleStateTransitionACEs(m_connection, read)).Result.Select(a => a.GroupUserId + " " + a.Permission));
        }
    }
}
