using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

using Connectivity.Application.VaultBase;
using Connectivity.Common.BatchPlot;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.BatchPlot.Properties;

namespace Connectivity.Explorer.BatchPlot
{
    /// <summary>
    /// Subclass BatchPlotApp so that we can hook into the existing Vault Explorer
    /// applicaiton.
    /// </summary>
    public class ProductstreamBatchPlotApp : BatchPlotApp
    {
        /// <summary>
        /// Gets a value indicating whether we have an active connection or not.
        /// </summary>
        public override bool IsSignedIn
        {
            get
            {
                return Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection != null && Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.IsConnected;
            }
        }

        /// <summary>
        /// Gets a reference to the VaultExplorerConnection object
        /// </summary>
        public override VaultConnectionManager ConnectionManager
        {
            get
            {
                return VaultExplorerAppBase.Instance.VaultManager;
            }
        }

        private INotifyTrayIcon m_trayIcon = null;

        /// <summary>
        /// Gets a reference to the notify tray icon
        /// </summary>
        public override INotifyTrayIcon NotifyTrayIcon
        {
            get
            {
                if (m_trayIcon == null)
                {
                    m_trayIcon = new PSNotifyTrayIcon();
                }
                return m_trayIcon;
            }
        }

        private bool m_initialized = false;

        /// <summary>
        /// Initialize this application object instance. In most applications, the 
        /// implementation of this method should contain the operation to read
        /// initialization parameters from the args array and initialize itself
        /// accordingly.
        /// </summary>
        /// <param name="args">Input. A string array containing
        /// initialization parameters passed from the launch command line.</param>        
        public override void Initialize(string[] args)
        {
            // ignore repeat initializing actions.
            if( m_initialized )
            {
                return;
            }
            m_initialized = true;
            
              m_plotMgrDlg = new PlotManagerDialog();
              m_plotMonitorDlg = new PlotMonitorDialog();

            // Set the print handler manager instance to PrintJob object
            PrintJob.PrintHandlerMgr = m_printerHandlerManager;

            m_plotMgrDlg.FormClosing += new FormClosingEventHandler(OnPlotManagerDialogClosing);
            m_plotMonitorDlg.FormClosing += new FormClosingEventHandler(OnPlotMonitorDialogClosing);

            System.Windows.Forms.Application.Idle += new EventHandler(OnIdle);

            // Reading Handle forces the window handle to be created now. Later Invoke calls and
            // cross-thread checks on these dialogs need a handle to exist.
            Trace.Assert(m_plotMgrDlg.Handle != System.IntPtr.Zero);
            Trace.Assert(m_plotMonitorDlg.Handle != System.IntPtr.Zero);

            VaultExplorerAppBase.Instance.AppSignout += new EventHandler(OnAppSignout);
            ExplorerApp.Application.ApplicationExiting += new CancelEventHandler(Application_ApplicationExiting);

            (NotifyTrayIcon as PSNotifyTrayIcon).Init();
            // This reads the property, which creates the handler manager if it does not exist, and
            // registers a "*.dwf" instance with it.
            BatchPlotApp.Instance.PrintHandlerManager.CreateInstance("*.dwf");
        }

        /// <summary>
        /// Shows the plot manager dialog.
        /// </summary>
        public override void Run()
        {
            if (!m_initialized)
            {
                Initialize(null);
            }

            // display the plot dialog
              UIUtil.ShowForm(m_plotMgrDlg);
        }

        /// <summary>
        /// Opens the given plot sources in the plot manager dialog.
        /// </summary>
        public void Run(List<PlotSource> plotSources)
        {
            if (!m_initialized)
            {
                Initialize(null);
            }
            // If the sources open as a set, they are not also added as separate objects.
            if (this.PlotManagerDialog.TryOpenPSG(plotSources))
            {
                // our work is done.
                return;
            }
            this.PlotManagerDialog.AddObjects(plotSources);
        }

        public override void Exit()
        {
            throw new NotSupportedException();
        }

        public override void Login()
        {
            throw new System.NotSupportedException();
        }
        public override void Logout()
        {
            throw new NotSupportedException();
        }

        public override bool RequireSignIn
        {
            get
            {
                return false;
            }
        }

        public override void ShowHelpAboutDialog()
        {
            new HelpAboutCommand().Execute();
        }

        /// <summary>
        /// Prevent a Form Close event from dispoing the plot manager: We just hide it.
        /// </summary>
        private void OnPlotManagerDialogClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close started by the user is turned into a hide, so the dialog is kept for
            // reuse. Closes for other reasons, such as the explicit Close on application exit,
            // still go through.
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.PlotManagerDialog.Hide();

                // Focus goes back to the explorer only when it is not minimized, so a minimized
                // window is not activated.
                if (ExplorerApp.Application.ExplorerForm.WindowState != FormWindowState.Minimized)
                    ExplorerApp.Application.ExplorerForm.Activate();
            }
        }

        /// <summary>
        /// Prevent a Form Close event from dispoing the plot monitor: We just hide it.
        /// </summary>
        private void OnPlotMonitorDialogClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.PlotMonitorDialog.Hide();

                if (ExplorerApp.Application.ExplorerForm.WindowState != FormWindowState.Minimized)
                    ExplorerApp.Application.ExplorerForm.Activate();
            }
        }

        private void OnIdle(object sender, EventArgs e)
        {
            // Although the Idle event is very frequent, at this level
            // we don't want to the monitor to actively retrieve job status 
            // using a timer because:
            // (1) if the plug doesn't own any job, it just wastes CPU cycles.
            // (2) the users have already been listening to the system notification
            //     beep after each job completion. Checking the job queue status
            //     every time when the idle event occur is enough.
            //
            // Do not use window handles to determine if the window is visible or not.
            if (m_plotMgrDlg != null && m_plotMgrDlg.Visible && 
                m_plotMgrDlg.WindowState != System.Windows.Forms.FormWindowState.Minimized)
            {
                m_plotMgrDlg.RefreshCmdEnableStatus();
            }

            if (m_plotMonitorDlg != null && m_plotMonitorDlg.Visible && 
                m_plotMonitorDlg.WindowState != System.Windows.Forms.FormWindowState.Minimized)
            {
                m_plotMonitorDlg.RefreshCmdEnableStatus();
            }
        }

        private void OnAppSignout(object sender, EventArgs e)
        {
            this.NotifyTrayIcon.Hide();
        }

        private void Application_ApplicationExiting(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (BatchPlotApp.Instance.PrintQueue.Working)
            {
                DialogResult dr = Library.ShowMessage(Resources.AppQuitPrompt, BatchPlotApp.Instance.DialogTitleText, ButtonConfiguration.YesNoCancel);
                // Only Yes lets the exit continue while jobs are running.
                e.Cancel = dr == DialogResult.No || dr == DialogResult.Cancel;
            }

            if (!e.Cancel)
            {
                PlotManagerDialog.Close();
                PlotMonitorDialog.Close();

                NotificationMiniDialog dlg = null;
                bool wait = false;

                // Subscribe before Cancel so that both the Stopping and Stopped notifications are
                // caught. dlg is set by the Stopping handler, so this handler expects Stopping to
                // have been raised first.
                BatchPlotApp.Instance.PrintQueue.Stopped += delegate(object sender2, EventArgs e2)
                {
                    // Stopped may be raised off the UI thread, so the close is marshalled to the
                    // dialog's thread.
                    if (dlg.InvokeRequired)
                    {
                        dlg.Invoke(new CloseDelegate(dlg.Close), null);
                    }
                    else
                    {
                        dlg.Close();
                    }
                    wait = false;
                };

                BatchPlotApp.Instance.PrintQueue.Stopping += delegate(object sender2, EventArgs e2)
                {
                    wait = true;
                    dlg = new NotificationMiniDialog(string.Format(Resources.MiniDialogTitle, Resources.CommandStop), Resources.OneMomentPlease);
                    // ShowDialog blocks until Stopped closes the dialog. wait is set first so the
                    // polling loop below does not end early.
                    dlg.ShowDialog();
                };

                BatchPlotApp.Instance.PrintQueue.Cancel();

                // Wait for the queue to finish stopping before the exit goes on. If Stopping is
                // never raised, wait stays false and this loop is skipped.
                while (wait)
                {
                    Thread.Sleep(100);
                }
            }
        }

        private delegate void CloseDelegate();
    }
}
