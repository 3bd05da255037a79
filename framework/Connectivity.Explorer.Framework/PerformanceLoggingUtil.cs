using System.Diagnostics;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Marks the points the explorer's timing is measured at, in the trace output. </summary>
    public static class PerformanceLoggingUtil
    {
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();

        public static void LogPerformanceMessage(string message)
        {
            Trace.WriteLine(string.Format("[Performance] {0} ms {1}", s_clock.ElapsedMilliseconds, message));
        }
    }
}
