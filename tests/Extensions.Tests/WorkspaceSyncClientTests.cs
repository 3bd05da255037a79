using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.WorkspaceSync;
using Connectivity.Explorer.WorkspaceSyncGUI;
using DevExpress.XtraEditors;
using ExplorerClient.Tests;
using Xunit;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace Extensions.Tests
{
    /// <summary>
    /// The one signed-in Workgroup session of this process, with "Designs/part.ipt" in the vault;
    /// the vault root's working folder (mapped as the user would), the settings and the identity
    /// cache are in a fresh folder.
    /// </summary>
    public sealed class SignedInWorkgroup : IDisposable
    {
        public SignedInWorkgroup()
        {
            Folder = Path.Combine(Path.GetTempPath(), "wssync-client-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Folder, "local"));
            Session = UiSession.Run(icon => new Workgroup(icon), documents =>
            {
                Autodesk.Connectivity.WebServices.Folder designs = documents.AddFolder("Designs", documents.GetFolderRoot().Id, false);
                documents.AddFile(designs.Id, "part.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1, 2 });
            });
            Session.SignInWith("Administrator", "");
            Session.WaitUntil(() => Session.App.GetVdfConnection() != null && Session.App.ExplorerForm.ViewControl != null);
            Session.OnUi(() => CurrentWorkingFolder.Instance.Set(Session.App.GetVdfConnection(), "$", Path.Combine(Folder, "workspace")));
        }

        internal UiSession Session { get; private set; }

        public string Folder { get; private set; }

        public void Dispose()
        {
            Session.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    /// <summary> The workspace sync plug-in's (057) commands in the signed-in Workgroup edition, each starting from an outdated local copy of the vaulted file. </summary>
    public class WorkspaceSyncClientTests : IClassFixture<SignedInWorkgroup>
    {
        private readonly UiSession m_session;
        private readonly string m_local;

        public WorkspaceSyncClientTests(SignedInWorkgroup app)
        {
            m_session = app.Session;
            m_local = Path.Combine(app.Folder, "workspace", "Designs", "part.ipt");
            Directory.CreateDirectory(Path.GetDirectoryName(m_local));
            System.IO.File.WriteAllBytes(m_local, new byte[] { 9 });
        }

        /// <summary> Saves the last sync's settings: the latest version of each file (a local copy is matched to its vault file by path) or, by default, the current revision's. </summary>
        private static void SaveSettings(ViewModel.TargetVersionType target)
        {
            ViewModel.Settings settings = new ViewModel.Settings(true);
            settings.TargetFileVersionSettings.TargetFileVersionType = target;
            new PersistedSettings(settings).Save();
        }

        /// <summary> Runs the sync wizard from the Actions menu and waits for its first page. </summary>
        private ThemedWizardDialog OpenWizard()
        {
            m_session.ClickMenu("ActionsHeader", "WorkSpaceSync");
            ThemedWizardDialog wizard = null;
            m_session.WaitUntil(() => (wizard = Application.OpenForms.OfType<ThemedWizardDialog>().FirstOrDefault(f => f.Visible && f.CurrentPage != null)) != null);
            Assert.IsType<WorkSpaceSyncSyncActionsControl>(m_session.OnUi(() => wizard.GetPage(wizard.CurrentPage)));
            return wizard;
        }

        private void Close(ThemedWizardDialog wizard)
        {
            m_session.OnUi(() => wizard.Cancel());
            m_session.WaitUntil(() => wizard.IsDisposed);
        }

        [Fact]
        public void Sync_FromItsWizard_OverwritesTheOutdatedCopyAndShowsTheResults()
        {
            SaveSettings(ViewModel.TargetVersionType.LatestVersion);
            ThemedWizardDialog wizard = OpenWizard();
            m_session.PostOnUi(() => wizard.Next());
            m_session.WaitUntil(() => wizard.GetPage(wizard.CurrentPage) is WorkSpaceSyncResultsControl);
            Assert.Equal(new byte[] { 1, 2 }, System.IO.File.ReadAllBytes(m_local));
            Assert.Equal(ViewModel.ResultType.Successful, m_session.OnUi(() => ((ViewModel)wizard.DataModel).GetFiles().Single().Result));
            Close(wizard);
        }

        [Fact]
        public void QuickSync_OverwritesTheOutdatedCopyWithTheLastSettings()
        {
            SaveSettings(ViewModel.TargetVersionType.LatestVersion);
            m_session.ClickMenu("ActionsHeader", "QuickWorkSpaceSync");
            m_session.WaitUntil(() => System.IO.File.ReadAllBytes(m_local).Length == 2 && !Application.OpenForms.OfType<Connectivity.Common.MultiStepProgressForm>().Any());
            // The group button takes on the quick sync's look, as the sync run last.
            Assert.Equal("Quick Workspace Sync", m_session.OnUi(() => m_session.App.ExplorerForm.CommandManager.FindBarItem(Commands.WorkspaceSyncCommandGroup).Caption));
            Assert.True(WorkspaceSyncShownInMenu.IsQuickSync);
        }

        [Fact]
        public void Settings_FromTheWizardsPage_AreSavedAndSyncTheirChoice()
        {
            SaveSettings(ViewModel.TargetVersionType.CurrentRevision);
            ThemedWizardDialog wizard = OpenWizard();
            Control page = m_session.OnUi(() => wizard.GetPage(wizard.CurrentPage));
            m_session.PostOnUi(() => Find<SimpleButton>(page, "m_settingButton").PerformClick());
            WorkspaceSyncSettingsForm form = null;
            m_session.WaitUntil(() => (form = Application.OpenForms.OfType<WorkspaceSyncSettingsForm>().FirstOrDefault(f => f.Visible)) != null);
            m_session.OnUi(() => Find<CheckEdit>(form, "m_latestVersionTypeRadioButton").Checked = true);
            m_session.OnUi(() => Find<SpinEdit>(form, "m_vaultedTimeFrameSpinEdit").Text = "7");
            m_session.PostOnUi(() => Find<SimpleButton>(form, "m_okButton").PerformClick());
            // The page prepares the sync again with the new settings: the local copy now matches its vault file.
            m_session.WaitUntil(() => ((ViewModel)wizard.DataModel).GetFiles().Any(f => f.Action == ViewModel.ActionType.DownloadOverwrite));
            PersistedSettings saved = new PersistedSettings(null);
            saved.Load();
            Assert.Equal(ViewModel.TargetVersionType.LatestVersion, saved.Settings.TargetFileVersionSettings.TargetFileVersionType);
            Assert.Equal(7, saved.Settings.VaultedFilesExpiration.TimeValue);
            Close(wizard);
        }

        /// <summary> The named control among the control's children at any depth (Controls.Find trips over unnamed controls under Mono). </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Cast<Control>().Select(c => c is T && c.Name == name ? (T)c : Find<T>(c, name)).FirstOrDefault(c => c != null);
        }
    }
}
