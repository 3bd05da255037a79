/*
 * Connects to a running Visual Studio instance through the COM Running Object Table and uses its
 * debugger to attach to given process ids. An instance is found either for one known devenv
 * process or by scanning all devenv processes for one whose open solution file name matches. The
 * table scan keeps entries that implement _DTE and whose display name starts with "!VisualStudio",
 * and reads the process id from after the colon. AttachDebugger then looks up the requested ids in
 * that instance's local process list and attaches to each, retrying failed attaches. The attacher
 * holds one COM reference, which Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using EnvDTE;
using Debugger = EnvDTE.Debugger;
using Process = System.Diagnostics.Process;


namespace VisualStudioAttach
{
    public class VisualStudioAttacher : IDisposable
    {
        /// <summary>
        /// Derives from InvalidOperationException, so callers that catch that base type also catch
        /// a failed lookup.
        /// </summary>
        public class VisualStudioAttacherException : InvalidOperationException
        {
            public VisualStudioAttacherException(string message)
                : base(message)
            {
            }
        }

        private readonly DTE _dte;

        public VisualStudioAttacher(Process visualStudioProcess)
        {
            if (visualStudioProcess == null)
                throw new ArgumentNullException(nameof(visualStudioProcess));

            // Only the id is used: it is matched against the ids parsed from Running Object Table
            // entries, and a missing match throws VisualStudioAttacherException.
            var vsPid = visualStudioProcess.Id;
            _dte = TryGetVsInstance(vsPid) ?? throw new VisualStudioAttacherException($"Could not get DTE for process {vsPid}");
        }

        private VisualStudioAttacher(DTE dte)
        {
            _dte = dte ?? throw new ArgumentNullException(nameof(dte));
        }

        public static Process[] GetVisualStudioProcesses()
        {
            // Matches by process name only, so every running devenv is returned, whatever solution
            // it has open.
            return Process.GetProcessesByName("devenv");
        }

        private static IEnumerable<int> GetVisualStudioProcessIds()
        {
            return GetVisualStudioProcesses().Select(p => p.Id);
        }

        public static VisualStudioAttacher FindMatchingVisualStudioAttacher(string solutionName)
        {
            var dte = TryGetVsInstanceWithMatchingSolution(GetVisualStudioProcessIds(), solutionName);
            // Returns null instead of throwing when no instance has the solution open.
            return dte != null ? new VisualStudioAttacher(dte) : null;
        }

        public void Dispose()
        {
            // Releases the reference held in _dte; the attacher must not be used afterwards.
            Marshal.ReleaseComObject(_dte);
        }

        public bool AttachDebugger(IEnumerable<int> procIds) {
            var allAttachSucceeded = true;

            // procIds is enumerated once per local process and again for the count, so duplicate
            // ids fail the check: {5,5} matches one process but counts 2, giving false.
            var localProcesses = _dte.Debugger.LocalProcesses.Cast<EnvDTE.Process>().Where(
                lp => procIds.Contains(lp.ProcessID)).ToList();
            if (localProcesses.Count != procIds.Count())
            {
                // Some process IDs were not found in VisualStudio process list
                return false;
            }

            // A false attach result is recorded and the loop goes on; any thrown exception returns
            // false at once and leaves earlier attaches in place.
            foreach (var process in localProcesses)
            {
                try
                {
                    Console.Write("    Attempt to attach process (id=" + process.ProcessID + ")");
                    var attachResult = _Attach(process);
                    Console.WriteLine("  Result=" + attachResult);
                    if (!attachResult)
                    { 
                        allAttachSucceeded = false;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    return false;
                }
            }

            return allAttachSucceeded;
        }

        private static bool _Attach(EnvDTE.Process process)
        {
            var attachSucceeded = false;

            var maximumAttempts = 5;
            // The post-decrement check passes for 5 down to 1, so there are at most five attempts.
            // A one-second sleep follows each failure, so the loop takes about five seconds when
            // every attempt fails. Exceptions other than COMException propagate to AttachDebugger.
            while (maximumAttempts-- > 0)
            {
                try
                {
                    process.Attach();
                    attachSucceeded = true;
                    break; // Attach succeeded
                }
                catch (COMException)
                {
                    // This will attempt to run the process attach, until it succeeds (or maxAttempts fails).
                    System.Threading.Thread.Sleep(1000);
                }
            }

            return attachSucceeded;
        }

        [DllImport("ole32.dll")]
        private static extern int CreateBindCtx(uint reserved, out IBindCtx ppbc);

        [DllImport("ole32.dll")]
        private static extern int GetRunningObjectTable(int reserved, out IRunningObjectTable prot);

        /// <summary>
        /// Gets VisualStudio DTE instance.
        /// </summary>
        private static DTE TryGetVsInstance(int vsProcessId)
        {
            DTE dte;
            return TryGetVsInstances(new []{vsProcessId}).TryGetValue(vsProcessId, out dte) ? dte : null;
        }

        private static DTE TryGetVsInstanceWithMatchingSolution(IEnumerable<int> vsProcessIds, string solutionName)
        {
            // If several instances have the same solution open, the first value in the
            // dictionary's order is returned.
            return TryGetVsInstances(vsProcessIds).Values.FirstOrDefault(dte => DteHasMatchingSolutionName(dte, solutionName));
        }

        private static bool DteHasMatchingSolutionName(DTE dte, string solutionName)
        {
            // Compares only the file name without its directory or extension, ignoring case:
            // C:\src\App.sln matches "app".
            var dteSolutionName = Path.GetFileNameWithoutExtension(dte.Solution.FullName);
            return dteSolutionName.Equals(solutionName, StringComparison.OrdinalIgnoreCase);
        }

        private static Dictionary<int, DTE> TryGetVsInstances(IEnumerable<int> vsProcessIds)
        {
            var processIdToDte = new Dictionary<int, DTE>();

            IntPtr numFetched = IntPtr.Zero;
            IRunningObjectTable runningObjectTable;
            IEnumMoniker monikerEnumerator;
            // Next fills this one-element array with one moniker per call. numFetched is a null
            // pointer, so no count comes back and the loop relies on the return code.
            IMoniker[] monikers = new IMoniker[1];

            GetRunningObjectTable(0, out runningObjectTable);
            runningObjectTable.EnumRunning(out monikerEnumerator);
            monikerEnumerator.Reset();

            try
            {
                // A zero (S_OK) result means a moniker was fetched; any other result ends the
                // scan.
                while (monikerEnumerator.Next(1, monikers, numFetched) == 0)
                {
                    IBindCtx ctx;
                    // A fresh bind context is made for each moniker, used only for GetDisplayName
                    // and released right after.
                    CreateBindCtx(0, out ctx);

                    string runningObjectName;
                    monikers[0].GetDisplayName(ctx, null, out runningObjectName);

                    if (ctx != null)
                        Marshal.ReleaseComObject(ctx);

                    object runningObjectVal;
                    runningObjectTable.GetObject(monikers[0], out runningObjectVal);

                    Trace.WriteLine(runningObjectName);

                    if (runningObjectVal is _DTE && runningObjectName.StartsWith("!VisualStudio")) // Handle regular VisualStudio
                    {
                        // For "!VisualStudio:1234", element 1 of the split is 1234. Text after the
                        // first colon that is not a number makes int.Parse throw, a name with no
                        // colon makes the index throw, and two entries with the same id make Add
                        // throw.
                        var dteProcessId = int.Parse(runningObjectName.Split(':')[1]); // get the process id from "!VISUALSTUDIO:PID"
                        if (vsProcessIds.Contains(dteProcessId))
                            processIdToDte.Add(dteProcessId, (DTE) runningObjectVal);
                    }
                }

                return processIdToDte;
            }
            finally
            {
                // Releasing in finally frees the enumerator and table even when parsing or Add
                // throws partway through the scan.
                if (monikerEnumerator != null)
                    Marshal.ReleaseComObject(monikerEnumerator);
                if (runningObjectTable != null)
                    Marshal.ReleaseComObject(runningObjectTable);
            }
        }

    }
}
