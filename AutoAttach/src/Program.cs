/*
 * Console entry point that attaches a debugger to add-in processes named on the command line. Main
 * first parses the arguments into two static lists, one of solution-and-add-in pairs and one of
 * raw process ids. It then resolves each add-in name to a process id through files in
 * rootAddinProcessesIdsFolder and hands the results to ProcessExtender. When either attach step
 * fails and the process lacks the Administrator role, it relaunches itself elevated with the same
 * arguments and takes the child's result as its own. The exit code is 0 on success or when usage
 * is shown, and -1 otherwise.
 */
using System.IO;
using System.Security.Principal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Diagnostics;

namespace AutoAttach
{
    class Program
    {
        /// <summary>
        /// Holds one parsed solution name and the add-in names or process ids listed for it, kept
        /// distinct ignoring case.
        /// </summary>
        class SolutionAndAddins
        {
            public SolutionAndAddins(string solutionName, List<string> addinNames)
            {
                this.SolutionName= solutionName;
                this.AddinNames = addinNames;
            }

            public string SolutionName { get; private set; }
            public List<string> AddinNames { get; private set; }
        }

        /// <summary>
        /// Argument prefixes, matched ignoring case at the start of each argument; the text after
        /// the colon is the value.
        /// </summary>
        static readonly string _AttachSolutionAddinsArg = "/AttachSolutionAddins:";
        static readonly string _AttachProcessIdsArg = "/AttachProcessIds:";

        /// <summary>
        /// Filled by argument parsing and read by the attach steps, so _ProcessGetCommandLineArgs
        /// must run before either attach step.
        /// </summary>
        private static List<SolutionAndAddins> _solutionAndAddinsList = new List<SolutionAndAddins>();
        private static List<int> _processIdsToAttach = new List<int>();
        /// <summary>
        /// Set when any argument matches neither prefix.
        /// </summary>
        static bool _showUsage = false;

        /// <summary>
        /// Folder scanned by GetAddinProcess for AddInProcessId*.txt files that map add-in names to
        /// process ids.
        /// </summary>
        static string rootAddinProcessesIdsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Autodesk\AddinProcessIds");

        static int Main(string[] args)
        {
            try
            {
                Console.WriteLine("AutoAttach Started");

                Console.WriteLine("Processing Command Line Args... ");
                _ProcessGetCommandLineArgs();

                // Usage takes precedence: a single unrecognized argument prints help and exits
                // with 0 without attaching anything.
                if (_showUsage)
                {
                    _OutputUsageInfo();
                    return 0;
                }


                // Each step counts as successful when it has nothing to do.
                bool bSuccessSol = true;
                if (_solutionAndAddinsList.Count > 0)
                    bSuccessSol = _AttachSolutions();


                bool bSuccessPid = true;
                if(_processIdsToAttach.Count > 0)
                    bSuccessPid = _AttachProccesIds();


                var bSuccess = bSuccessSol && bSuccessPid;
                // A child that reports the Administrator role skips this branch, which keeps it
                // from relaunching yet again.
                if (!bSuccess && !_RunningAsAdmin())
                {
                    bSuccess = _RunAutoAttachAsAdmin(Environment.GetCommandLineArgs());
                }

                return bSuccess ? 0 : -1;
            }
            catch (Exception exc)
            {
                // Any exception that escapes reaches here and gives -1, for example a missing
                // process-id folder during GetFiles.
                Console.WriteLine(exc.ToString());
                return -1;
            }
        }

        private static bool _AttachSolutions()
        {
            // Keys ignore case, matching how solution names are deduplicated during parsing.
            Dictionary<string, List<int>> attachProcessInfo = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);

            Console.WriteLine("Locating AddinProcesses... ");
            foreach (var solutionAndAddins in _solutionAndAddinsList)
            {
                List<int> processIds = new List<int>();
                foreach (var addinName in solutionAndAddins.AddinNames)
                {
                    Console.Write("    AddInName=" + addinName + " Found=");
                    // -1 marks not found; GetAddinProcess returns null for unknown names, ids
                    // below 1 or processes that are not running.
                    int processId = -1;
                    // Only the id is kept, so the Process object is disposed right away.
                    using (var process = GetAddinProcess(addinName))
                    {
                        if (process != null)
                        {
                            processId = process.Id;
                        }
                    }

                    if (processId > -1)
                    {
                        // A process id reached through two entries, such as an add-in name and its
                        // own numeric id, is added once.
                        if (!processIds.Contains(processId))
                        {
                            processIds.Add(processId);
                            Console.WriteLine("True.  ProcessId=" + processId);
                        }
                    }
                    else
                    {
                        Console.WriteLine("False");
                    }
                }

                // Solutions with no live add-in process are left out, so the attacher is never
                // asked about them.
                if (processIds.Any())
                {
                    attachProcessInfo.Add(solutionAndAddins.SolutionName, processIds);
                }
            }

            // Having nothing to attach counts as success, so it does not trigger the elevated
            // retry in Main.
            if (!attachProcessInfo.Any())
            {
                return true;
            }

            Console.WriteLine("Attaching Debugger to Addins... ");
            try
            {
                return ProcessExtender.AttachDebugger(attachProcessInfo);
            }
            catch (Exception exc)
            {
                // The exception is printed and reported as failure, which still allows the
                // elevated retry in Main.
                Console.WriteLine(exc.ToString());
            }

            return false;
        }

        private static bool _AttachProccesIds()
        {
            return ProcessExtender.AttachDebugger(_processIdsToAttach);
        }  

        /// <summary>
        /// Runs the elevated launch on a thread-pool task and blocks on Result until the child
        /// exits, returning whether the child succeeded.
        /// </summary>
        static bool _RunAutoAttachAsAdmin(string[] args)
        {
            var task = Task<bool>.Run(() =>
            {
                return _StartAutoAttachAsAdmin(args);
            });

            return task.Result;
        }
    /// <summary>
    /// Relaunches this executable with the runas verb, which needs UseShellExecute and asks for
    /// elevation, then waits for the child to finish. args is the full command-line array, so
    /// args[0] is the executable and the remaining arguments are re-quoted one by one. Any failure
    /// to start, such as a declined elevation prompt, is swallowed and gives false. Only a child
    /// exit code of 0 gives true.
    /// </summary>
    static bool _StartAutoAttachAsAdmin(string[] args)
        {
            bool bSuccess = false;

            var startInfo = new ProcessStartInfo();
            startInfo.CreateNoWindow = false;
            startInfo.UseShellExecute = true;
            startInfo.Verb = "runas";
            startInfo.FileName = args[0];
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            if (args.Length > 1)
            {
                startInfo.Arguments = string.Join(" ", args.Skip(1).Select(_QuoteArgument));
            }

            try
            {
                using (var process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    bSuccess = 0 == process.ExitCode;
                }
            }
            catch { }

            return bSuccess;
        }

        /// <summary>
        /// Quotes one argument so the child's command-line parser rebuilds it unchanged. A null or
        /// empty argument becomes "". A non-empty argument without space, tab or quote passes as
        /// is. Otherwise backslashes before a quote are doubled and the quote is escaped, and
        /// trailing backslashes are doubled so they do not escape the closing quote. Example: my
        /// dir\ becomes "my dir\\", and say "hi" becomes "say \"hi\"".
        /// </summary>
        static string _QuoteArgument(string arg)
        {
            if (arg == null) return "\"\"";
            if (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0) return arg;
            var escaped = Regex.Replace(arg, @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
            return "\"" + escaped + "\"";
        }

        private static void _ProcessGetCommandLineArgs()
        {
            // GetCommandLineArgs is used instead of Main's args, so element 0 is the executable
            // and is skipped.
            string[] args = Environment.GetCommandLineArgs();
            // first arg is the EXE
            foreach (string arg in args.Skip(1))
            {
                // Each argument is tried as a solution list first, then as a process id list. A
                // solution value that fails to parse also falls through here, so malformed values
                // show usage.
                if (!_ProcessGetCommandLineArgs_AttachSolution(arg))
                    if(!_ProcessGetCommandLineArgs_AttachProcessIds(arg))
                        _showUsage = true;

            } // end of foreach word in args
        }

        /// <summary>
        /// Parses a value such as Sol+a,b;Other+1234 into SolutionAndAddins entries. It returns
        /// false only when the prefix is absent or a segment lacks exactly one '+'. Entries parsed
        /// before a bad segment stay in the list, and segments with a blank solution name are
        /// skipped silently.
        /// </summary>
        private static bool _ProcessGetCommandLineArgs_AttachSolution(string arg)
        {
            if (!arg.StartsWith(_AttachSolutionAddinsArg, StringComparison.OrdinalIgnoreCase))
            { return false; }

            string solutionAndAddinsArg = arg.Substring(_AttachSolutionAddinsArg.Length);
            if (!string.IsNullOrWhiteSpace(solutionAndAddinsArg))
            {
                solutionAndAddinsArg = solutionAndAddinsArg.Trim();

                var solutionAndAddinsSet = solutionAndAddinsArg.Split(';');
                foreach (var solutionAndAddins in solutionAndAddinsSet)
                {
                    var tokenArray = solutionAndAddins.Split('+');
                    if (tokenArray == null || tokenArray.Length != 2)
                    {
                        return false;
                    }

                    string solutionName = tokenArray[0].Trim();
                    var names = tokenArray[1].Split(',');
                    if (names == null || names.Length < 1)
                    {
                        return false;
                    }

                    List<string> nameList = new List<string>();
                    foreach (var n in names)
                    {
                        // Add-in names are compared ignoring case but are not trimmed, so a and "
                        // a" are both kept.
                        if (!nameList.Contains(n, StringComparer.OrdinalIgnoreCase))
                        {
                            nameList.Add(n);
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(solutionName) && nameList.Any())
                    {
                        var found = false;
                        // A solution named again in a later segment or argument is ignored, and
                        // its first add-in list is kept.
                        foreach (var sa in _solutionAndAddinsList)
                        {
                            if (sa.SolutionName.Equals(solutionName, StringComparison.OrdinalIgnoreCase))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            _solutionAndAddinsList.Add(new SolutionAndAddins(solutionName, nameList));
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Parses a comma list such as 12345,16520. Entries that do not parse become 0 and are
        /// dropped. Each matching argument replaces the previous list rather than adding to it.
        /// </summary>
        private static bool _ProcessGetCommandLineArgs_AttachProcessIds(string arg)
        {
            if (!arg.StartsWith(_AttachProcessIdsArg, StringComparison.OrdinalIgnoreCase))
            { return false; }

            string processIdsArg = arg.Substring(_AttachProcessIdsArg.Length);
            if (!string.IsNullOrWhiteSpace(processIdsArg))
            {
                processIdsArg = processIdsArg.Trim();

                var processIdSet = processIdsArg.Split(',');
                _processIdsToAttach = processIdSet.Select(pid => { int id; int.TryParse(pid, out id); return id; }).Where(pid => pid != 0).ToList();
            }
            return true;
        }

        private static void _OutputUsageInfo()
        {
            Console.WriteLine("");
            Console.WriteLine("");
            Console.WriteLine("This console app is designed to help attach for debugging a known AddInProcess to a Visual Studio instance.");
            Console.WriteLine("");
            Console.WriteLine("Command Line arguments");
            Console.WriteLine("");
            Console.WriteLine("/? => Help");
            Console.WriteLine("");
            Console.WriteLine(_AttachSolutionAddinsArg);
            Console.WriteLine("  Schema for the value => <solution file name w/o ext>+<\"addin name\" or \"addinProcess id\",\"addin name\",\"addinProcess id\",...>;<>+<>;<>+<>");
            Console.WriteLine("");
            Console.WriteLine("  The value supports:");
            Console.WriteLine("     Targetting Visual Studio instances that have the solution file name w/o ext loaded.");
            Console.WriteLine("     AddIns who's name can be found as a DataSourceInstanceName in a file located here: " + rootAddinProcessesIdsFolder) ;
            Console.WriteLine("     This file match allows us to know the AddInProcess.exe process id.");
            Console.WriteLine("     The AddinProcess.exe process id can also be passed in.");
            Console.WriteLine("");
            Console.WriteLine("Example:  AutoAttach.exe /AttachSolutionAddins:Comet+\"Test2\",\"16520\"");
            Console.WriteLine("");
            Console.WriteLine(_AttachProcessIdsArg);
            Console.WriteLine("  Schema for the value => <\"process id\",\"process id\",...>");
            Console.WriteLine("");
            Console.WriteLine("  The value supports:");
            Console.WriteLine("     Attaching to the specified process Ids using the first Visual Studio instance found.");
            Console.WriteLine("");
            Console.WriteLine("Example:  AutoAttach.exe /AttachProcessIds:12345,16520");
        }

        /// <summary>
        /// Returns the add-in process for a name or a numeric id. A value that parses as an integer
        /// is used directly as the id. Otherwise the first top-level AddInProcessId*.txt file
        /// containing the line DataSourceInstanceName=&lt;name&gt;, compared ignoring case,
        /// supplies the id from the text after the first underscore in its file name; for example,
        /// AddInProcessId_16520.txt gives 16520. Ids below 1 and processes that cannot be opened
        /// give null.
        /// </summary>
        private static Process GetAddinProcess(string dataSourceName)
        {
            var processId = -1;
            if (!int.TryParse(dataSourceName, out processId))
            {
                //Search the process id folder for the Addin matching the name is dataSourceName
                processId = -1;
                var dirInfo = new DirectoryInfo(rootAddinProcessesIdsFolder);
                // DirectoryInfo.GetFiles throws when the folder does not exist, and that exception
                // reaches Main's handler.
                var infoArray = dirInfo.GetFiles("AddInProcessId*.txt", SearchOption.TopDirectoryOnly).ToArray();
                if (infoArray == null || infoArray.Length < 1)
                {
                    return null;
                }
                foreach (var fileNameInfo in infoArray)
                {
                    var lines = File.ReadAllLines(fileNameInfo.FullName);
                    if (lines != null)
                    {
                        foreach (var line in lines)
                        {
                            if (line.StartsWith("DataSourceInstanceName="))
                            {
                                // Only the text between the first and second '=' is compared, so a
                                // name containing '=' never matches.
                                var tokens = line.Split('=');
                                Trace.WriteLine(tokens[1]);
                                if (tokens[1].Equals(dataSourceName, StringComparison.OrdinalIgnoreCase))
                                {
                                    processId = Convert.ToInt32(Path.GetFileNameWithoutExtension(fileNameInfo.Name).Split('_')[1]);
                                    break;
                                }
                            }
                        }
                    }
                    // The inner break only leaves the line loop, so this check stops the file loop
                    // once a match has set the id.
                    if (processId >= 0)
                    { break; }
                }
            }

            // Also rejects numeric input of 0 or below, and the -1 left when no file matched.
            if (processId < 1)
            {
                return null;
            }

            Process addinProcess = null;
            try
            {
                // GetProcessById throws when no process has that id, and the empty catch turns
                // that into null.
                addinProcess = Process.GetProcessById(processId);
            }
            catch { }

            return addinProcess;
        }

        /// <summary>
        /// Reports whether the current token is in the Administrator role. Under UAC a non-elevated
        /// token reports false, and any error counts as not admin.
        /// </summary>
        static bool _RunningAsAdmin()
        {
            bool bRunningAsAdmin = false;
            try
            {
                WindowsIdentity id = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(id);
                bRunningAsAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception) { }
            return bRunningAsAdmin;
        }
    }
}
