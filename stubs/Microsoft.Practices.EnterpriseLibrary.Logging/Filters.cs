// Stand-in for the log filters of Enterprise Library 6
// (Microsoft.Practices.EnterpriseLibrary.Logging.Filters): the enabled switch and the priority range.
namespace Microsoft.Practices.EnterpriseLibrary.Logging.Filters
{
    /// <summary>
    /// Enterprise Library's ILogFilter also has a Name property, which this stub leaves out.
    /// </summary>
    public interface ILogFilter
    {
        bool Filter(LogEntry log);
    }

    public class LogEnabledFilter : ILogFilter
    {
        public LogEnabledFilter(bool enabled) { Enabled = enabled; }
        public bool Enabled { get; private set; }
        public bool Filter(LogEntry log) { return Enabled; }
    }

    public class PriorityFilter : ILogFilter
    {
        public PriorityFilter(int minimumPriority, int maximumPriority)
        {
            MinimumPriority = minimumPriority;
            MaximumPriority = maximumPriority;
        }
        public int MinimumPriority { get; private set; }
        public int MaximumPriority { get; private set; }
        public bool Filter(LogEntry log) { return log.Priority < 0 || (log.Priority >= MinimumPriority && log.Priority <= MaximumPriority); }
    }
}
