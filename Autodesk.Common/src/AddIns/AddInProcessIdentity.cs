using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace Autodesk.Common.AddIns
{
    /// <summary>
    /// Records which add-in a separate add-in process hosts, so that tools (the process viewer, the
    /// debugger attach tool) can tell the processes apart: one file per process,
    /// AddInProcessId_&lt;pid&gt;_&lt;start time&gt;.txt, in %ProgramData%\Autodesk\AddInProcessIds, holding
    /// Key=Value lines.
    /// </summary>
    public class AddInProcessIdentity
    {
        private const string StartTimeFormat = "yyyy-dd-M--HH-mm-ss";

        private readonly string _tag;

        public AddInProcessIdentity(string tag)
        {
            _tag = tag;
        }

        public static string Folder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Autodesk", "AddInProcessIds"); }
        }

        public void WriteAddInProcessIdentity(int processId, string dataSourceType, string dataSourceName, string dataSourceInstanceName, IList<string> addLines)
        {
            var process = Process.GetProcessById(processId);
            Directory.CreateDirectory(Folder);
            var fileName = string.Format(CultureInfo.InvariantCulture, "AddInProcessId_{0}_{1}.txt", processId, process.StartTime.ToString(StartTimeFormat, CultureInfo.CurrentCulture));
            var lines = new List<string>
            {
                "Tag=" + _tag,
                "DataSourceType=" + dataSourceType,
                "DataSourceName=" + dataSourceName,
                "DataSourceInstanceName=" + dataSourceInstanceName
            };
            if (addLines != null)
            {
                lines.AddRange(addLines);
            }
            File.WriteAllLines(Path.Combine(Folder, fileName), lines);
        }

        /// <summary>
        /// Deletes the files of processes that no longer run (or whose id now belongs to a process started at another time).
        /// </summary>
        public void ClearAllOrphanedAddInProcessIdentities()
        {
            if (!Directory.Exists(Folder))
            {
                return;
            }
            foreach (var file in Directory.GetFiles(Folder, "AddInProcessId_*.txt"))
            {
                var tokens = Path.GetFileNameWithoutExtension(file).Split('_');
                if (tokens.Length < 3 || !int.TryParse(tokens[1], out var processId))
                {
                    continue;
                }
                bool alive;
                try
                {
                    alive = Process.GetProcessById(processId).StartTime.ToString(StartTimeFormat, CultureInfo.CurrentCulture) == tokens[2];
                }
                catch (ArgumentException)
                {
                    alive = false;
                }
                if (!alive)
                {
                    File.Delete(file);
                }
            }
        }
    }
}
