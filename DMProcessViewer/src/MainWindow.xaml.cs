using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DMProcessViewer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Keyed by the CreateId identity (process id plus start time), so a reused process id
        /// never matches an older entry.
        /// </summary>
        private Dictionary<string, ProcessDataObject> _ProcessIdToInfo = new Dictionary<string, ProcessDataObject>();
        /// <summary>
        /// Mirrors the add-in id files found on disk; ReadAddinProcessIdsFromDisk adds, updates and
        /// removes entries on each poll.
        /// </summary>
        private Dictionary<string, AddInProcessDataObject> _addInProcessIdToInfo = new Dictionary<string, AddInProcessDataObject>();
        /// <summary>
        /// Identities whose Exited handler is attached, so a process is hooked only once; entries
        /// are removed when its delete is drained.
        /// </summary>
        private ConcurrentDictionary<string, bool> _procIdsWithExitEvents = new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        private List<DirectoryInfo> _addInProcessIdsDirectories;
        private List<string> _processNames = new List<string>();
        private ViewModel _viewModel;
        private Timer _Timer;
        private bool _monitorAddinProcesses;
        private CollectionViewSource cvs = new CollectionViewSource();
        /// <summary>
        /// Orphaned id files are cleared only before the first read.
        /// </summary>
        private bool _isFirstReadAddinProcessIdsFromDisk = true;

        // The timer checks for processes every 500ms (defined in _Timer initialization code).
        // The process processing however might take more than 500ms which will cause the timer okay again (in new thread).
        // In oder for the UI not to process in parallel (causing duplicate entries in the UI) we implement synchronization 
        // on the closing event, but not from the timer - this would be simpler, since not mess with close buttoen semantics, 
        // but closing a program seems to require a message pump, and in this case the message pump didn't response (maybe the autoevent was waiting 
        // on the UI thread ?)
        private AutoResetEvent _processing_AutoResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// Builds the monitored name list, CPU colour ranges and add-in directories from app
        /// settings, then starts the polling loop.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // Extract the main process name (i. e. process name without extension / path) - this code will NOT produce the vshost name
            // in the VS debug environment.
            var name = Assembly.GetExecutingAssembly().GetName().Name;

            // In the VS debug environment we have to insert the vshost string (i. e. when we extract the name it does not produce the
            // vshost extension under VS debug)
            var vsName = "";

            // Both the plain and the vshost name are monitored, whichever one this instance runs
            // as.
            if (name.Contains(".vshost"))
            {
                vsName = name.Replace(".vshost", "");
            }
            else
            {
                vsName = name + ".vshost";
            }

            _processNames.Add(name);
            _processNames.Add(vsName);

            var processNamesToMonitor = System.Configuration.ConfigurationManager.AppSettings["ProcessNamesToMonitor"];
            if (!string.IsNullOrWhiteSpace(processNamesToMonitor))
            {
                // Entries are separated by ';', for example "abc; xyz" gives "abc" and "xyz".
                foreach (var pn in processNamesToMonitor.Split(';'))
                {
                    // remove any carriage returns - for some reason the carriage return gets read.   This is a workaround.
                    var processName = pn.Replace(Environment.NewLine, "");

                    // remove leading & trailing whitespace (in case user entered whitespace between semicolon, e.g. "xyz; abc")
                    processName = processName.Trim();

                    // Duplicates are skipped case-insensitively. An "addinprocess" entry is not
                    // added as a name; it switches on add-in monitoring, which matches processes
                    // by prefix instead.
                    if (!_processNames.Contains(processName, StringComparer.OrdinalIgnoreCase))
                    {
                        if (processName.StartsWith("addinprocess", StringComparison.OrdinalIgnoreCase))
                        {
                            _monitorAddinProcesses = true;
                        }
                        else
                        {
                            _processNames.Add(processName);
                        }
                    }
                }
            }

            // Defaults are yellow 20 to 40 and red 40 to 100; 40 falls in both ranges.
            YellowCPURange.Add(20);
            YellowCPURange.Add(40);
            RedCPURange.Add(40);
            RedCPURange.Add(100);

            var yellowRange = System.Configuration.ConfigurationManager.AppSettings["YellowCPURange"];
            if (!string.IsNullOrWhiteSpace(yellowRange))
            {
                // The setting must be "min,max". Fewer than two values, or a non-numeric value,
                // throws here in the constructor.
                YellowCPURange.Clear();
                var yellow = yellowRange.Split(',');
                YellowCPURange.Add(Convert.ToDouble(yellow[0]));
                YellowCPURange.Add(Convert.ToDouble(yellow[1]));
            }

            var redRange = System.Configuration.ConfigurationManager.AppSettings["RedCPURange"];
            if (!string.IsNullOrWhiteSpace(redRange))
            {
                RedCPURange.Clear();
                var red = redRange.Split(',');
                RedCPURange.Add(Convert.ToDouble(red[0]));
                RedCPURange.Add(Convert.ToDouble(red[1]));
            }

            // The handler runs on Closing and blocks until the polling thread signals that it has
            // stopped.
            Closing += MainWindow_Closed;

            IsClosed = false;
            IsRunning = true;

            _addInProcessIdsDirectories = new List<DirectoryInfo>();

            var addInProcessIdsDirectoriesAppSetting = System.Configuration.ConfigurationManager.AppSettings["AddInProcessIdsDirectories"];

            if (string.IsNullOrWhiteSpace(addInProcessIdsDirectoriesAppSetting))
            {
                // If the AppSetting is not initialized, the default value should be:
                //      "%PROGRAMDATA%\Autodesk\AddInProcessIds
                string path = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Autodesk", "AddInProcessIds");
                _addInProcessIdsDirectories.Add(new DirectoryInfo(path));
            }
            else
            {
                // Empty entries are skipped and environment variables expanded, for example
                // "%PROGRAMDATA%\X".
                foreach (string path in addInProcessIdsDirectoriesAppSetting.Split(';').
                                            Where(path => !string.IsNullOrWhiteSpace(path)).
                                            Select(Environment.ExpandEnvironmentVariables))
                {
                    _addInProcessIdsDirectories.Add(new DirectoryInfo(path));
                }
            }

            // Init View Model
            _viewModel = new ViewModel(this.Dispatcher, cvs);

            // The next poll is scheduled only when the view model reports idle, so a slow update
            // does not start a second poll.
            _viewModel.IdleProcessing += _viewModel_IdleProcessing;

            // Setup DataGrid
            cvs.Source = this.ProcessCollection;

            // Setup sorting
            cvs.GroupDescriptions.Add(new PropertyGroupDescription("ParentNameWithId"));
            // Sort first by group, so rows stay under their parent header.
            cvs.SortDescriptions.Add(new SortDescription("ParentNameWithId", ListSortDirection.Ascending));
            cvs.SortDescriptions.Add(new SortDescription("DSType", ListSortDirection.Ascending));
            cvs.SortDescriptions.Add(new SortDescription("DSName", ListSortDirection.Ascending));
            cvs.SortDescriptions.Add(new SortDescription("WSforPID", ListSortDirection.Ascending));

            // Show presentation model in the UI
            dgTest.ItemsSource = cvs.View;
            dgTest.DataContext = cvs;

            // Setup time to check process
            _Timer = new Timer(_GatherProcesses, null, Timeout.Infinite, Timeout.Infinite);
            // One-shot timer: the first poll runs after 50 ms, and an infinite period means each
            // poll must reschedule explicitly.
            _Timer.Change(50, Timeout.Infinite);
            // Starts unsignalled; only the polling thread sets it, after IsClosed is seen.
            _processing_AutoResetEvent.Reset();
        }

        /// <summary>
        /// The view model finished processing the last update.
        /// </summary>
        private void _viewModel_IdleProcessing(object sender, EventArgs e)
        {
            // Schedule the next poll.
            _Timer.Change(500, Timeout.Infinite);
        }

        /// <summary>
        /// Runs on a thread-pool timer thread. It collects New, Update and Delete entries into one
        /// batch for the view model.
        /// </summary>
        private void _GatherProcesses(object state)
        {
            // After closing, do not reschedule. Signal the Closing handler waiting on the event.
            if (IsClosed)
            {
                // Hit auto - reset -> no longer processing
                _processing_AutoResetEvent.Set();

                return;
            }

            // Check if running
            if (!IsRunning)
            {
                // Paused: keep the loop alive at 500 ms without gathering, so checking Run again
                // resumes polling.
                _Timer.Change(500, Timeout.Infinite);
                return;
            }

            var list = new List<ProcessDataObject>();

            // Buffer to hold deleted processes
            foreach (var p in _deletedProcs.Keys)
            {
                // Exits recorded by p_Exited since the last poll go into this batch as Delete
                // entries.
                list.Add(p);

                bool result;
                _deletedProcs.TryRemove(p, out result);
                _procIdsWithExitEvents.TryRemove(p.Identity, out result);
            }

            // Get the data for AddInProcesses first
            if (_monitorAddinProcesses)
            {
                ReadAddinProcessIdsFromDisk();

                // Add-in processes are matched by name prefix, not by the configured name list.
                foreach (var process in Process.GetProcesses().Where(pp => pp.ProcessName.StartsWith("AddinProcess", StringComparison.OrdinalIgnoreCase)))
                {
                    try
                    {
                        var procIdentity = CreateId(process.Id, process.StartTime);
                        AddInProcessDataObject addInInfo = null;

                        // Only add-in processes with an id file are shown. isNew is true the first
                        // time the running process is bound to its file entry.
                        if (_addInProcessIdToInfo.TryGetValue(procIdentity, out addInInfo))
                        {
                            bool isNew = (addInInfo.Process == null);

                            addInInfo.Initialize(process);
                            HookProcessExitEvent(process, procIdentity);
                            addInInfo.Action = isNew ? ActionType.New : ActionType.Update;

                            list.Add(addInInfo);
                        }
                        else
                        {
                            // A running add-in process without an id file gets a Delete entry, so
                            // a row shown earlier is removed once its file is gone.
                            var info = new ProcessDataObject(process.Id, process.StartTime);

                            info.Action = ActionType.Delete;
                            list.Add(info);
                        }
                    }
                    catch { }
                }
            }

            // Get the data for processes
            var procs = new List<Process>();
            foreach (var pn in _processNames)
            {
                procs.AddRange(Process.GetProcessesByName(pn));
            }

            foreach (var process in procs)
            {
                // StartTime throws when the process has exited or cannot be accessed; such
                // processes are skipped for this poll.
                try
                {
                    var procIdentity = CreateId(process.Id, process.StartTime);

                    ProcessDataObject procInfo = null;

                    // Remember if this was an existing entry
                    if (_ProcessIdToInfo.TryGetValue(procIdentity, out procInfo))
                    {
                        procInfo.Action = ActionType.Update;
                    }
                    else
                    {
                        procInfo = new ProcessDataObject(process.Id, process.StartTime);
                        procInfo.Action = ActionType.New;
                        _ProcessIdToInfo.Add(procIdentity, procInfo);
                    }

                    // Only the first call stores the Process and looks up the parent; later calls
                    // only run PostInitialize.
                    procInfo.Initialize(process);

                    HookProcessExitEvent(process, procIdentity);

                    list.Add(procInfo);
                }
                catch { }
            }

            // Notify view model
            var viewModel = _viewModel;
            if (viewModel != null && !IsClosed)
            {
                viewModel.UpdateProcessInformationCollection(list);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ProcessInformation> ProcessCollection
        {
            get
            {
                return _viewModel.ProcessCollection;
            }
        }

        // UI control for on and off
        private bool IsRunning { get; set; }

        // If closed, there is not need to update anything
        private bool IsClosed { get; set; }

        // React to the UI close event
        private void MainWindow_Closed(object sender, EventArgs e)
        {
            // Set before the timer is restarted, so the next poll takes the closing branch and
            // sets the event that is awaited below.
            IsClosed = true;

            // Poll once more so the gathering signals that it is done.
            _Timer.Change(500, Timeout.Infinite);

            // Wait the comparing process to finish
            // If we are not yet done processing, wait till we are.
            _processing_AutoResetEvent.WaitOne();

            if (_viewModel != null)
            {
                _viewModel.Dispose();
                _viewModel = null;
            }
        }

        // Register process exit event & cache the result
        private void HookProcessExitEvent(Process p, string procIdentity)
        {
            // Take the chance to register exit event
            if (!_procIdsWithExitEvents.ContainsKey(procIdentity))
            {
                // Hooking is keyed by identity, so repeated polls do not add further Exited
                // handlers to the same process.
                _procIdsWithExitEvents.AddOrUpdate(procIdentity, true, (ident, val) => true);
                // Without this, Exited is never raised.
                p.EnableRaisingEvents = true;
                p.Exited += p_Exited;
            }
        }

        // Create a key sting that can be used to uniquely identify a process
        internal static string CreateId(int procId, DateTime procStart)
        {
            // Format "yyyy-dd-M--HH-mm-ss" puts the day before an unpadded month and has
            // one-second resolution. Id file names and ClearAllOrphanedAddinProcessIdentities use
            // the same pattern, so any change must be made in all three places.
            return procId + "_" + procStart.ToString(@"yyyy-dd-M--HH-mm-ss");
        }

        private ConcurrentDictionary<string, bool> _processesExisted = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// ProcessDataObject does not override equality, so each exit adds its own key by
        /// reference.
        /// </summary>
        private ConcurrentDictionary<ProcessDataObject, bool> _deletedProcs = new ConcurrentDictionary<ProcessDataObject, bool>();

        /// <summary>
        /// Runs on a thread-pool thread. It only records the exit; the Delete reaches the view
        /// model on the next poll.
        /// </summary>
        void p_Exited(object sender, EventArgs e)
        {
            Process p = sender as Process;

            if (p == null)
            {
                return;
            }

            // Capture all the info. Will be used to remove the entry in the UI collection later
            var procInfo = new ProcessDataObject(p.Id, p.StartTime);
            procInfo.Action = ActionType.Delete;
            _deletedProcs.TryAdd(procInfo, true);
        }

        private void ReadAddinProcessIdsFromDisk()
        {
            // The cleanup runs in background tasks, so this first read may still see files that
            // are about to be deleted.
            if (_isFirstReadAddinProcessIdsFromDisk)
            {
                ClearAllOrphanedAddinProcessIdentities();
                _isFirstReadAddinProcessIdsFromDisk = false;
            }

            var latestAddinProcessIds = new Dictionary<string, FileInfo>();

            var fileInfoList = new List<FileInfo>();
            foreach (var directory in _addInProcessIdsDirectories.Where(dirInfo => dirInfo.Exists && dirInfo.GetAccessControl() != null))
            {
                fileInfoList.AddRange(directory.GetFiles("AddInProcessId_*.txt"));
            }

            foreach (var file in fileInfoList)
            {
                // FileName looks like "AddInProcessId_%PID%_%ProcessCreationDate%.txt"
                var tokens = Path.GetFileNameWithoutExtension(file.FullName).Split('_');
                // Name is "AddInProcessId_<pid>_<start>.txt". Names with fewer than three parts,
                // a non-numeric pid or a badly formatted date are ignored. Of two files with the
                // same identity, the later one is used.
                int processId;
                DateTime processStartTime;
                if (tokens.Length >= 3 &&
                    int.TryParse(tokens[1], out processId) &&
                    DateTime.TryParseExact(tokens[2], "yyyy-dd-M--HH-mm-ss", CultureInfo.CurrentCulture, DateTimeStyles.None, out processStartTime))
                {
                    // The identity is rebuilt with CreateId so it matches the key computed from
                    // the running process.
                    latestAddinProcessIds[CreateId(processId, processStartTime)] = file;
                }
            }

            // New AddInProcessIds
            var toAdd = latestAddinProcessIds.Where(entry => !_addInProcessIdToInfo.ContainsKey(entry.Key));

            // Existing AddInProcessIds
            var toUpdate = latestAddinProcessIds.Where(entry => _addInProcessIdToInfo.ContainsKey(entry.Key));

            // Removed AddInProcessIds
            var toRemove = _addInProcessIdToInfo.Keys.Where(entry => !latestAddinProcessIds.ContainsKey(entry)).ToArray(); // materialize query because we are modifying

            // Add new entries
            foreach (var addInProcessIdFile in toAdd)
            {
                // The file is not read yet; PostInitialize reads it once the running process is
                // found.
                _addInProcessIdToInfo[addInProcessIdFile.Key] = GetAddInProcessDataObject(addInProcessIdFile.Value, addInProcessIdFile.Key);
            }

            // Update existing entries
            foreach (var addInProcessIdFile in toUpdate)
            {
                // toUpdate is evaluated lazily after the additions above, so entries added in this
                // pass are also passed to Update.
                _addInProcessIdToInfo[addInProcessIdFile.Key].Update(addInProcessIdFile.Value);
            }

            // Remove deleted entries
            foreach (var identityToRemove in toRemove)
            {
                // A removed entry makes its still-running process produce a Delete entry on the
                // next poll.
                _addInProcessIdToInfo.Remove(identityToRemove);
            }
        }

        /// <summary>
        /// Deletes id files whose pid no longer runs (GetProcessById throws ArgumentException) or
        /// now belongs to a process with a different start time. There is one task per directory.
        /// </summary>
        private void ClearAllOrphanedAddinProcessIdentities()
        {
            foreach (var directory in _addInProcessIdsDirectories.Where(dirInfo => dirInfo.Exists && dirInfo.GetAccessControl() != null))
            {
                Task.Factory.StartNew(() =>
                {
                    var fileInfoList = directory.GetFiles("AddInProcessId_*.txt");
                    foreach (var file in fileInfoList)
                    {
                        string filePath = file.FullName;
                        try
                        {
                            string[] tokens = Path.GetFileNameWithoutExtension(filePath).Split('_');
                            if (tokens.Length > 2)
                            {
                                // Compared as formatted strings in the same pattern as the file
                                // name.
                                string currentProcStart = Process.GetProcessById(Convert.ToInt32(tokens[1])).StartTime.ToString(@"yyyy-dd-M--HH-mm-ss");
                                if (!tokens[2].Equals(currentProcStart))
                                {
                                    File.Delete(filePath);
                                }
                            }
                        }
                        catch (ArgumentException)
                        {
                            File.Delete(filePath);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// identityKey comes from CreateId: part 0 is the pid, part 1 the start time.
        /// </summary>
        private AddInProcessDataObject GetAddInProcessDataObject(FileInfo fInfo, string identityKey)
        {
            var tokens = identityKey.Split('_');
            int processId = int.Parse(tokens[0]);
            DateTime processStartTime = DateTime.ParseExact(tokens[1], "yyyy-dd-M--HH-mm-ss", CultureInfo.CurrentCulture);
            return new AddInProcessDataObject(fInfo, processId, processStartTime);
        }

        #region UI event handlers

        private void _alwaysOnTop_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox c = sender as CheckBox;
            if (c.IsChecked == true)
            {
                this.Topmost = true;
            }
            else
            {
                this.Topmost = false;
            }
        }

        private void _run_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox c = sender as CheckBox;
            if (c.IsChecked == true)
            {
                IsRunning = true;
            }
            else
            {
                IsRunning = false;
            }
        }

        /// <summary>
        /// Expects the sender to be a MenuItem inside the DataGrid's ContextMenu.
        /// </summary>
        private IEnumerable<ProcessInformation> GetSelectedProcessInformationOnMenuItemClick(object sender)
        {
            MenuItem m = sender as MenuItem;
            ContextMenu ctx = m.Parent as ContextMenu;
            DataGrid g = ctx.PlacementTarget as DataGrid;

            return g.SelectedItems.OfType<ProcessInformation>();
        }

        /// <summary>
        /// Each selected row gets its own confirmation prompt.
        /// </summary>
        private void KillMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Main UI thread.
            foreach (var pi in GetSelectedProcessInformationOnMenuItemClick(sender).ToList())
            {
                if (MessageBox.Show("Are you sure you want to Kill process " + pi.Name, "Prompt", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    try
                    {
                        pi.ProcessData.Process.Kill();
                    }
                    catch (Win32Exception) { }
                    catch (InvalidOperationException) { }
                }
            }
        }

        private void AttachToDebuggerMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // For example, ids 12 and 34 give "/AttachProcessIds:12,34".
            IEnumerable<int> procids = GetSelectedProcessInformationOnMenuItemClick(sender).Select(pi => pi.ProcessData.ProcessId);
            string procIdsString = string.Join(",", procids);
            string commandLine = "/AttachProcessIds:" + procIdsString;
            string runFileName = "autoattach.bat";
            string currentDir = Directory.GetCurrentDirectory();
            string autoAttachFileName = Path.Combine(currentDir, "AutoAttach.exe");
            // Written to the current directory and overwritten on each use; "pause" keeps the
            // console open after AutoAttach.exe ends.
            File.WriteAllText(runFileName, autoAttachFileName + " " + commandLine + "\n" + "pause");
            // explorer.exe opens the batch file through its file association. Start failures are
            // ignored.
            ProcessStartInfo autoAttachStartInfo = new ProcessStartInfo()
            {
                UseShellExecute = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "explorer.exe",
                Arguments = runFileName,
                WorkingDirectory = currentDir
            };

            try
            {
                Process.Start(autoAttachStartInfo);
            }
            catch {}
        }       

        #endregion

        #region class ProcessDataObject

        /// <summary>
        /// One monitored process per poll entry. Action tells the view model how to apply it to the
        /// UI collection.
        /// </summary>
        public class ProcessDataObject
        {
            public ProcessDataObject(int processId, DateTime processStartTime)
            {
                ProcessId = processId;
                ProcessStartTime = processStartTime;
                // Identity is fixed at construction and must match the key used in the lookup
                // dictionaries.
                Identity = MainWindow.CreateId(ProcessId, ProcessStartTime);
                Process = null;
                ParentProcess = null;
                Action = ActionType.Update;
            }

            /// <summary>
            /// Action to apply to the UI collection for this process
            /// </summary>
            public ActionType Action { get; set; }

            /// <summary>
            /// Uniquely identifying a process
            /// </summary>
            public string Identity { get; private set; }

            /// <summary>
            /// Process has been initialized (might be executed several times)
            /// </summary>
            /// <param name="process"></param>
            public void Initialize(Process process)
            {
                // The first Process object is kept; later Initialize calls with a fresh object do
                // not replace it.
                if (Process == null)
                {
                    Process = process;
                    UpdateParentProcess();
                }

                PostInitialize();
            }

            internal void UpdateParentProcess()
            {
                // Initialize calls this only when Process is first assigned. If the lookup throws,
                // ParentProcess stays null.
                if (Process != null && ParentProcess == null)
                {
                    try
                    {
                        // Uses WMI (costly operation) - validate performance on remote connections.
                        ParentProcess = _GetParentProcess(ProcessId);
                        // With no parent found, the process groups under itself.
                        if (ParentProcess == null)
                        {
                            // This might be a top level process (no parent or not accessible), so assign it
                            // to itself
                            ParentProcess = Process;
                        }
                    }
                    catch { }
                }
            }

            /// <summary>
            /// Called each time process is initialized.
            /// </summary>
            public virtual void PostInitialize() { }

            /// <summary>
            /// Gets the parent process through WMI
            /// </summary>
            /// <param name="childProcessId"></param>
            /// <returns></returns>
            private static Process _GetParentProcess(int childProcessId)
            {
                // InvariantCulture keeps the pid free of group separators.
                string strQry = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = {0}", childProcessId);
                using (var searcher = new ManagementObjectSearcher("root\\CIMV2", strQry))
                {
                    System.Management.ManagementObjectCollection.ManagementObjectEnumerator results = searcher.Get().GetEnumerator();
                    // No row when the process has already exited.
                    if (!results.MoveNext())
                    {
                        return null;
                    }
                    else
                    {
                        // WMI returns ParentProcessId as uint32, so it is unboxed as UInt32 before
                        // the int cast. GetProcessById throws if the parent has exited.
                        ManagementObject firstResult = (ManagementObject)results.Current;
                        // http://msdn.microsoft.com/en-us/library/aa394381%28v=vs.85%29.aspx
                        return Process.GetProcessById((int)(UInt32)firstResult["ParentProcessId"]);
                    }
                }
            }

            #region Properties

            /// <summary>
            /// Process ID
            /// </summary>
            public int ProcessId { get; private set; }

            /// <summary>
            /// Time this process has been started
            /// </summary>
            public DateTime ProcessStartTime { get; private set; }

            /// <summary>
            /// File information related to this process. Currently will only be set for AddInProcess. Containes additional information.
            /// </summary>
            public FileInfo FileInfo { get; private set; }

            /// <summary>
            /// System process
            /// </summary>
            public Process Process { get; private set; }

            /// <summary>
            /// Parent System Process
            /// </summary>
            public Process ParentProcess { get; private set; }

            /// <summary>
            /// DataSource Type
            /// </summary>
            public string DataSourceType { get; protected set; }

            /// <summary>
            /// DataSource Name
            /// </summary>
            public string DataSourceName { get; protected set; }

            /// <summary>
            /// DataSource instance name
            /// </summary>
            public string DataSourceInstanceName { get; protected set; }

            /// <summary>
            /// Workspace connected with this process.
            /// </summary>
            public int WorkspaceForProcId { get; protected set; }

            #endregion
        }

        #endregion

        #region class AddInProcessDataObject

        /// <summary>
        /// Process entry whose data source details are read from its id file.
        /// </summary>
        public class AddInProcessDataObject : ProcessDataObject
        {
            /// <summary>
            /// Add-in process described by an id file
            /// </summary>
            /// <param name="fileInfo">File information of the add-in process file</param>
            /// <param name="processId">Proces ID</param>
            /// <param name="processStartTime">Process start time</param>
            public AddInProcessDataObject(FileInfo fileInfo, int processId, DateTime processStartTime) : base(processId, processStartTime)
            {
                FileInformation = fileInfo;
                IsInitialized = false;
            }

            /// <summary>
            /// If this object has been initialized, do not initialize again.
            /// </summary>
            private bool IsInitialized { set; get; }

            /// <summary>
            /// Initialize PostProcess
            /// </summary>
            public override void PostInitialize()
            {
                // The file is re-read only after Update resets the flag.
                if (IsInitialized)
                {
                    return;
                }

                IsInitialized = true;

                // Reset first, so keys missing from the file show as empty or 0.
                DataSourceType = "";
                DataSourceName = "";
                DataSourceInstanceName = "";
                WorkspaceForProcId = 0;

                // Update the file informations
                string[] content = File.ReadAllLines(FileInformation.FullName);
                foreach (var l in content)
                {
                    // Lines must be "key=value"; a line with a second '=' is ignored. Keys are
                    // case-insensitive, and a later line overrides an earlier one.
                    var tokens = l.Split('=');
                    if (tokens.Length == 2)
                    {
                        if (tokens[0].Equals("DataSourceType", StringComparison.OrdinalIgnoreCase))
                        {
                            DataSourceType = tokens[1];
                        }
                        else if (tokens[0].Equals("DataSourceName", StringComparison.OrdinalIgnoreCase))
                        {
                            DataSourceName = tokens[1];
                        }
                        else if (tokens[0].Equals("DataSourceInstanceName", StringComparison.OrdinalIgnoreCase))
                        {
                            DataSourceInstanceName = tokens[1];
                        }
                        else if (tokens[0].Equals("WorkspaceForProcId", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrWhiteSpace(tokens[1]))
                        {
                            // Workspace id might be empty
                            WorkspaceForProcId = int.Parse(tokens[1]);
                        }
                    }
                }
            }

            /// <summary>
            /// Update the file informaton - it is read again on the next initialization.
            /// </summary>
            /// <param name="fileInfo"></param>
            public void Update(FileInfo fileInfo)
            {
                IsInitialized = false;
                FileInformation = fileInfo;
            }

            /// <summary>
            /// File with additional information
            /// </summary>
            public FileInfo FileInformation { get; private set; }
        }

        #endregion

        #region YellowCPURangeConverter

        /// <summary>
        /// Each list holds [min, max], read by index in IsBetweenConverter; set once in the
        /// constructor.
        /// </summary>
        public static List<double> YellowCPURange = new List<double>();
        public static List<double> RedCPURange = new List<double>();

        #endregion
    }
}
