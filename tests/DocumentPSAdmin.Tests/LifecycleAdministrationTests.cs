using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Connectivity.Request.DocumentPS.Requests.Lifecycles;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Runtime;
using Xunit;

namespace DocumentPSAdmin.Tests
{
    /// <summary> The lifecycle administration of the document features (033's admin page requests) against the document server stand-in. </summary>
    public class LifecycleAdministrationTests : IDisposable
    {
        private readonly string m_data;
        private readonly Connection m_connection;

        public LifecycleAdministrationTests()
        {
            m_data = Path.Combine(Path.GetTempPath(), "docps-admin-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, m_data);
            LogInResult result = ConnectionManager.LogIn("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "", AuthenticationFlags.Standard, null);
            Assert.True(result.Success);
            m_connection = result.Connection;
            DocumentStore.Write(d => d.Cats.Add(new Cat { Id = 910, Name = "Drawing", SysName = "Drawing", EntClassId = "FILE" }));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, null);
            if (Directory.Exists(m_data))
                Directory.Delete(m_data, true);
        }

        private T Run<T>(T request) where T : RequestBase
        {
            request.Execute(new RequestContext());
            return request;
        }

        [Fact]
        public void DefinitionWithStatesAndTransitionIsKeptAndAssignedCategoryBlocksItsDeletion()
        {
            LifecycleDefinition definition = Run(new AddFileLifecycleDefinition(m_connection, "Release", "Release process", SysAclBeh.NONE)).Result;
            LifecycleState work = Run(new AddFileLifecycleState(m_connection, definition,
                new LifecycleState { DisplayName = "Work in Progress", IsDefault = true, DisplayOrder = 0 }, null, null, null)).Result;
            LifecycleState released = Run(new AddFileLifecycleState(m_connection, definition,
                new LifecycleState { DisplayName = "Released", ReleasedState = true, DisplayOrder = 1 }, null, null, null)).Result;
            LifecycleTransition transition = Run(new AddFileLifecycleStateTransition(m_connection, work, released,
                new LifecycleTransition(0, 0, 0, default(BumpRevisionEnum), 0, false, false, false, false, false, false, false, false, 0, false, false, 0, false, null, null))).Result;

            LifecycleDefinition read = LifecycleServices.Instance.GetAllLifecycleDefinitions(m_connection).Single();
            Assert.Equal(new[] { "Work in Progress", "Released" }, read.States.Select(s => s.DisplayName).ToArray());
            Assert.Equal(work.Id, read.DefaultState.Id);
            LifecycleTransition allowed = Run(new GetValidTransitionsForCurrentUser(m_connection)).Result.Single();
            Assert.Equal(transition.Id, allowed.Id);
            Assert.Equal(released.Id, allowed.ToStateId);

            EntityCategory drawing = new EntityCategory(910, Color.Empty, "Drawing", "Drawing", null, null, false, true);
            Run(new AssignLifecycleDefinitionToCategories(m_connection, read, new List<EntityCategory>(), new List<EntityCategory> { drawing }));
            Assert.Equal(read.Id, Run(new GetDefaultLifecycleDefinitionOfCategory(m_connection, drawing)).Result.Id);
            Assert.Equal(BehaviorDeleteRestriction.CODE.ASSIGNED_TO_CATEGORY,
                Run(new GetFileLifecycleDefinitionDeleteRestrictions(m_connection, read)).Result.Single().Code);
            Assert.ThrowsAny<SoapException>(() => Run(new DeleteFileLifecycleDefinition(m_connection, read)));

            Run(new AssignLifecycleDefinitionToCategories(m_connection, read, new List<EntityCategory> { drawing }, new List<EntityCategory>()));
            Run(new DeleteFileLifecycleDefinition(m_connection, read));
            Assert.Empty(LifecycleServices.Instance.GetAllLifecycleDefinitions(m_connection));
            Assert.Empty(Run(new GetValidTransitionsForCurrentUser(m_connection)).Result);
        }

        [Fact]
        public void StateSecurityThatTheServerDoesNotKeepIsRefused()
        {
            LifecycleDefinition definition = Run(new AddFileLifecycleDefinition(m_connection, "Basic", null, SysAclBeh.NONE)).Result;
            Ace ace = new Ace { GroupUserId = 1 };
            Assert.ThrowsAny<SoapException>(() => Run(new AddFileLifecycleState(m_connection, definition,
                new LifecycleState { DisplayName = "Locked" }, null, new List<Ace> { ace }, null)));
        }
    }
}
