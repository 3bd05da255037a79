using System;
using System.Drawing;
using Connectivity.Explorer.Framework;

namespace Connectivity.Application.VaultBase
{
    /// <summary>
    /// The Windows Forms explorer application: Run initializes the edition, creates and fills the
    /// main window and runs it until it closes.
    /// </summary>
    public abstract partial class WinFormsApplication : ApplicationClass
    {
        private bool m_activated;

        protected WinFormsApplication(Icon icon, string[] migrationList)
        {
            Icon = icon;
            MigrationList = migrationList;
        }

        /// <summary> Earlier products whose settings this edition takes over. </summary>
        public string[] MigrationList { get; private set; }

        public void Run()
        {
            CreateMainWindow();
            // The first activation; without a window manager (e.g. under Xvfb) a window is shown
            // but never activated, so the first of the two events counts.
            ExplorerForm.Activated += OnFormActivated;
            ExplorerForm.Shown += OnFormActivated;
            OnShellWindowLoaded();
            System.Windows.Forms.Application.Run(ExplorerForm);
            OnApplicationExit(EventArgs.Empty);
        }

        /// <summary> Initializes the edition and creates the main window with its menus and navigation pane. </summary>
        public void CreateMainWindow()
        {
            Initialize();
            ExplorerForm = new ExplorerForm(this);
            OnShellWindowCreated();
            ExplorerForm.BuildMenus();
            OnInitializeNavBar(ExplorerForm.NavigationControl);
        }

        private void OnFormActivated(object sender, EventArgs e)
        {
            if (m_activated)
                return;
            m_activated = true;
            OnInitialActivate(e);
        }
    }
}
