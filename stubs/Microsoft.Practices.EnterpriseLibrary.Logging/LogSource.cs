// Stand-in for Microsoft.Practices.EnterpriseLibrary.Logging.LogSource (Enterprise Library 6):
// a named category with its level and listeners.
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogSource
    {
        public LogSource(string name, IEnumerable<TraceListener> listeners, SourceLevels level)
        {
            Name = name;
            Listeners = new List<TraceListener>(listeners);
            Level = level;
        }

        public string Name { get; private set; }
        public IList<TraceListener> Listeners { get; private set; }
        public SourceLevels Level { get; private set; }
    }
}
