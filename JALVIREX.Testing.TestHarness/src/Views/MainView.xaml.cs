using JALVIREX.Client.SDK.Common;
using JALVIREX.PresentationFramework;
using JALVIREX.PresentationFramework.Services;
using JALVIREX.PresentationFramework.Utils;
using JALVIREX.Testing.TestHarness.ViewModels;
using System;
using System.Timers;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Forms = System.Windows.Forms;
using System.Threading;
using Process = System.Diagnostics.Process;

namespace JALVIREX.Testing.TestHarness.Views
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : ViewBase
    {
        /// <summary>
        /// Static, so one timer is shared by every MainView instance.
        /// </summary>
        private static System.Timers.Timer m_statsTimer = new System.Timers.Timer();
        private Process m_currProcess;
        private PerformanceCounter m_WorkingSetPrivateMemoryCounter;
        private PerformanceCounter m_cpuCounter;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:MainView"/> class.
        /// </summary>
        public MainView()
        {
            this.InitializeComponent();
            this.SetDataContext(new MainViewModel());

            // Counters are created only when not running under the Visual Studio hosting process;
            // otherwise they stay null and the stats handler returns early.
            var processesExecutingRelease = Process.GetProcessesByName("JALVIREX.Testing.TestHarness.vshost");
            if (processesExecutingRelease == null || processesExecutingRelease.Length == 0)
            {
                //Keep track of process performance
                m_currProcess = Process.GetCurrentProcess();
                //Performance counters
                m_WorkingSetPrivateMemoryCounter = new PerformanceCounter("Process", "Working Set - Private", m_currProcess.ProcessName, true);
                m_cpuCounter = new PerformanceCounter("Process", "% Processor Time", m_currProcess.ProcessName, true);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSelectFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnSelectFile_Click(object sender, RoutedEventArgs e)
        {
            this.SelectFile(this);
        }

        /// <summary>
        /// Selects the file.
        /// </summary>
        /// <param name="visual"></param>
        private async void SelectFile(Visual visual)
        {
            try
            {
                Forms.OpenFileDialog fileDlg = new Forms.OpenFileDialog();
                // Requires the view to be shown in a window, so the dialog is modal to the WPF
                // window through its HWND.
                Forms.IWin32Window owner = new OldWindow((PresentationSource.FromVisual(visual) as HwndSource).Handle);

                fileDlg.Title = "Select a File to Read References";
                fileDlg.AddExtension = true;
                fileDlg.Filter = "All files (*.*)|*.*";

                if (fileDlg.ShowDialog(owner) == Forms.DialogResult.OK)
                {
                    await (this.DataContext as MainViewModel).SetOperationFile(fileDlg.FileName);
                }

                this.btnSelectFile.Focus();
            }
            catch (Exception exception)
            {
                Logger.JalvirexRollingLog.Instance.LogError(exception.ToString());
                MessageBoxService.ShowError(exception);
            }

        }

        /// <summary>
        /// Handles the Drop event of the UserControl control for drag and drop support.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DragEventArgs"/> instance containing the event data.</param>
        private async void UserControl_Drop(object sender, System.Windows.DragEventArgs e)
        {
            try
            {
                // Only the first dropped file is used; data without file names gives null and the
                // resulting exception is logged and shown.
                var filenames = e.Data.GetData(DataFormats.FileDrop, false) as string[];
                await (this.DataContext as MainViewModel).SetOperationFile(filenames[0]);               
            }
            catch (Exception exception)
            {
                Logger.JalvirexRollingLog.Instance.LogError(exception.ToString());
                MessageBoxService.ShowError(exception);
            }
        }

        /// <summary>
        /// Handles the DragEnter event of the UserControl control for drag and drop support.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DragEventArgs"/> instance containing the event data.</param>
        private void UserControl_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            try
            {
                // Copy is offered only for file drops; anything else shows the no-drop cursor.
                if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop, true))
                {
                    e.Effects = System.Windows.DragDropEffects.Copy;
                }
                else
                {
                    e.Effects = System.Windows.DragDropEffects.None;
                }
            }
            catch (Exception exception)
            {
                Logger.JalvirexRollingLog.Instance.LogError(exception.ToString());
                MessageBoxService.ShowError(exception);
            }
        }


        /// <summary>
        /// Handles the Click event of the OpenFileMenu control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OpenFileMenu_Click(object sender, RoutedEventArgs e)
        {
            this.SelectFile(this);
        }


        /// <summary>
        /// Handles the Click event of the ExitMenu control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ExitMenu_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Handles the Loaded event of the UserControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SetParentWindow(WindowsManager.Instance.AppMainWindow);
                
                m_statsTimer.Elapsed += m_statsTimer_Elapsed;
                m_statsTimer.Interval = 1000;
                // One-shot timer restarted at the end of each run, so samples never overlap even
                // when a run takes longer than the interval.
                m_statsTimer.AutoReset = false;
                m_statsTimer.Enabled = true;
            }
            catch (Exception exception)
            {
                Logger.JalvirexRollingLog.Instance.LogError(exception.ToString());
                MessageBoxService.ShowError(exception);
            }
        }


        void m_statsTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (m_WorkingSetPrivateMemoryCounter == null)
                return;

            int mem = 0;
            int cpu = 0;

            try
            {
                // The first NextValue of a rate counter returns 0; this call only primes both
                // counters.
                m_WorkingSetPrivateMemoryCounter.NextValue();
                m_cpuCounter.NextValue();

                // Sleeps on a thread-pool thread, not the UI thread, giving a one-second sampling
                // window; each cycle therefore takes about two seconds.
                Thread.Sleep(1000);
                // Bytes to kilobytes, e.g. 52,428,800 gives 51,200.
                mem = (int)(m_WorkingSetPrivateMemoryCounter.NextValue() / 1024);
                // Process time is summed over all cores, so 400 on an 8-core machine is shown as
                // 50.
                cpu = ((int)m_cpuCounter.NextValue()) / Environment.ProcessorCount;

                // Elapsed fires on a thread-pool thread, so the view model is updated through the
                // UI dispatcher.
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    (this.DataContext as MainViewModel).SetProcessStatsAvailable(mem, cpu);
                }));
            }
            catch
            {
            }
            // Restarted even after a failed sample, so monitoring continues.
            m_statsTimer.Start();
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.SelectFile(this);            
        }
    }
}
