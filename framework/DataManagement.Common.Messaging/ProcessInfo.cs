using System;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// The process a message came from: its id, an instance id that tells apart processes that
    /// reuse an id, its names and machine, and where the viewer got it from (live or a file).
    /// </summary>
    [Serializable]
    public class ProcessInfo
    {
        public ProcessInfo(int id, Guid uniqueId, string name, string procName, string machine, DateTime startTime)
        {
            Id = id;
            UniqueId = uniqueId;
            Name = name ?? string.Empty;
            ProcName = procName ?? string.Empty;
            Machine = machine ?? string.Empty;
            StartTime = startTime;
            ViewContext = new ProcessViewContext();
        }

        public int Id { get; private set; }
        public Guid UniqueId { get; private set; }
        /// <summary>The application name the process logs under.</summary>
        public string Name { get; private set; }
        /// <summary>The file name of the process.</summary>
        public string ProcName { get; private set; }
        public string Machine { get; private set; }
        public DateTime StartTime { get; private set; }
        public ProcessViewContext ViewContext { get; private set; }

        public string NameAndMachineId
        {
            get { return Name + "+" + Machine; }
        }

        /// <summary>Same process instance on the same machine, seen from the same source (live or the same file).</summary>
        public override bool Equals(object obj)
        {
            ProcessInfo other = obj as ProcessInfo;
            return other != null && other.Id == Id && other.UniqueId == UniqueId
                && string.Equals(other.Machine, Machine, StringComparison.OrdinalIgnoreCase)
                && string.Equals(other.ViewContext.FromFileName ?? string.Empty, ViewContext.FromFileName ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return UniqueId.GetHashCode() ^ Id;
        }
    }

    /// <summary>Where the viewer got a process's messages: live, or from a messages file with its view settings.</summary>
    [Serializable]
    public class ProcessViewContext
    {
        public bool IsFromFile
        {
            get { return !string.IsNullOrEmpty(FromFileName); }
        }

        public string FromFileName { get; set; }

        public bool HasViewCfg
        {
            get { return ViewCfg != null; }
        }

        public ViewConfiguration ViewCfg { get; set; }
    }

    /// <summary>The view settings saved with a messages file.</summary>
    [Serializable]
    public class ViewConfiguration
    {
        public string CfgName { get; set; }
    }
}
