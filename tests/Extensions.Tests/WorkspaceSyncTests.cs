/*
 * Runs the workspace sync engine end to end against a local document store and a temporary
 * workspace folder, without the UI. The constructor redirects the store and the local data folder
 * into a fresh temporary folder. It then logs in through ConnectionManager for the sync actions
 * and signs the proxy layer in for FolderServices. Dispose clears both variables and removes the
 * folder. RunSync builds a new ViewModel on each call and runs three actions on it in order, so
 * the test's second sync can tell a file synced earlier from one that was never vaulted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Explorer.WorkspaceSync;
using Connectivity.Proxies.Security;
using Connectivity.Proxies.Utils;
using Connectivity.Services.Document;
using Xunit;

namespace Extensions.Tests
{
    /// <summary> The workspace sync engine (056) against the document server stand-in and a local workspace. </summary>
    public class WorkspaceSyncTests : IDisposable
    {
        private readonly string m_data;
        private readonly string m_workspace;
        private readonly Connection m_connection;

        public WorkspaceSyncTests()
        {
            m_data = Path.Combine(Path.GetTempPath(), "wssync-" + Guid.NewGuid().ToString("N"));
            m_workspace = Path.Combine(m_data, "workspace");
            Directory.CreateDirectory(m_workspace);
            // The variables are set before the log-in below so that the store it connects to and
            // the local records live under this test's folder.
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, Path.Combine(m_data, "store"));
            // The identity cache and the local file records go under the user's local data folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(m_data, "local"));
            // The administrator signs in with an empty password; the test stops at once if the
            // log-in fails.
            LogInResult result = ConnectionManager.LogIn("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "", AuthenticationFlags.Standard, null);
            Assert.True(result.Success);
            m_connection = result.Connection;
            SecurityContext context = new SecurityContext("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "");
            SecurityServiceMethods.SignIn(context);
            CommonProxyInfo.Instance.SecurityContext = context;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, null);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            // An IOException during cleanup is swallowed, so a file still held open does not fail
            // the test.
            try { Directory.Delete(m_data, true); } catch (IOException) { }
        }

        /// <summary> A progress reporter that never cancels. </summary>
        private class Reporter : IMultiStepProgressReporter
        {
            public int Steps;
            /// <summary>
            /// Always false, so no action ever sees a cancel request.
            /// </summary>
            public bool CancellationPending { get { return false; } }
            public string DialogTitle { get { return "sync"; } }
            public string Text1 { get; set; }
            public string Text2 { get; set; }
            public void ReportProgress(int percent, string title, string text1, string text2) { }
            public void ReportProgress(string title, string text1, string text2) { }
            public void IncrementStep() { Steps++; }
        }

        private Connectivity.Services.Document.File AddVaultFile(string folderName, string name, string content)
        {
            Folder root = FolderServices.Instance.GetRootFolder();
            // An existing folder is reused, so both files added to Designs land in the same vault
            // folder instead of a second Designs being added.
            Folder folder = FolderServices.Instance.GetFolders(root, false).FirstOrDefault(f => f.Name == folderName)
                ?? FolderServices.Instance.AddFolder(root, folderName, false);
            // Source files are written under m_data/src, outside the workspace, so adding them
            // puts nothing in the synced tree.
            string source = Path.Combine(m_data, "src", name);
            Directory.CreateDirectory(Path.GetDirectoryName(source));
            System.IO.File.WriteAllText(source, content);
            return FolderServices.Instance.AddFile(folder, source, "added", null, null, null, null, null,
                Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.None, false);
        }

        private ViewModel RunSync(bool deleteFiles, ViewModel.TargetVersionType target)
        {
            // Each run starts from a new model with default Settings(true); only the target
            // version type is changed.
            ViewModel model = new ViewModel(Connectivity.Services.Document.File.Attributes.None, null);
            model.WorkspaceSyncSettings = new ViewModel.Settings(true);
            model.WorkspaceSyncSettings.TargetFileVersionSettings.TargetFileVersionType = target;
            Reporter reporter = new Reporter();
            // Maps the vault root to the workspace before copying the mappings, so the initialize
            // action works on this folder.
            CurrentWorkingFolder.Instance.Set(m_connection, "$", m_workspace);
            Dictionary<string, string> mappings = CurrentWorkingFolder.Instance.GetCopyOfAllMappings(m_connection);
            // The actions share one model and run in array order, each reading what the previous
            // one stored; the prompt callback accepts every message and error callbacks ignore
            // their input.
            IViewModelAction[] actions =
            {
                new InitializeViewModelAction(m_connection, mappings, message => true, errors => { }, 0),
                new AssignSyncActionsAction(m_connection, errors => { }),
                new SynchronizeAction(m_connection, deleteFiles, false),
            };
            foreach (IViewModelAction action in actions)
            {
                // Every action must also implement IActionProgress, or the cast throws; failure
                // and cancellation are checked before the next action runs.
                IActionProgress progress = (IActionProgress)action;
                progress.ProgressBarReporter = reporter;
                action.Execute(model);
                Assert.False(progress.ActionFailed);
                Assert.False(progress.ActionCancelled);
                reporter.IncrementStep();
            }
            return model;
        }

        [Fact]
        public void A_synced_file_removed_from_the_vault_is_deleted_from_the_workspace()
        {
            Connectivity.Services.Document.File vaulted = AddVaultFile("Designs", "part.txt", "vaulted content");
            AddVaultFile("Designs", "other.txt", "stays");
            string local = Path.Combine(m_workspace, "Designs", "part.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            System.IO.File.WriteAllText(local, "old local copy");
            System.IO.File.WriteAllText(Path.Combine(m_workspace, "Designs", "notes.txt"), "never vaulted");
            // The first sync brings the vault's latest part.txt over the old local copy, so the
            // workspace holds a synced copy before the vault file is removed.
            RunSync(true, ViewModel.TargetVersionType.LatestVersion);
            // The file is deleted from the vault only after that sync, which lets the second run
            // classify the local part.txt as removed from the vault.
            FolderServices.Instance.DeleteFile(FolderServices.Instance.GetFolderByPath("$/Designs"), vaulted);

            ViewModel model = RunSync(true, ViewModel.TargetVersionType.LatestVersion);

            ViewModel.File removed = model.GetFiles().Single(f => f.FileInfo.Name == "part.txt");
            Assert.Equal(ViewModel.ActionType.DeleteRemovedFromVault, removed.Action);
            Assert.False(System.IO.File.Exists(local));
            // notes.txt was never vaulted and remains even with deleteFiles true, so the deletion
            // does not reach local-only files.
            Assert.True(System.IO.File.Exists(Path.Combine(m_workspace, "Designs", "notes.txt")));
        }
    }
}
