using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Autodesk.Common.Diagnostics
{
    /// <summary>
    /// Utility class with methods that provide equivalent functionality from within
    /// the <see cref="System.Diagnostics.Process"/> class.
    /// <para/>
    /// This is maintained as a simple utility class with non-static methods,
    /// in order to simplify mocking. This in turn enables easy testing.
    /// </summary>
    internal sealed class ProcessMethods : IProcessMethods
    {
        #region Methods
        [ExcludeFromCodeCoverage]
        public IProcess Start(string fileName, string arguments)
        {
            Process p = Process.Start(fileName, arguments);
            // Process.Start can return null, e.g. when an existing process is reused, so the
            // result may be null.
            return p?.ToIProcess();
        }

        [ExcludeFromCodeCoverage]
        public IProcess Start(string filename)
        {
            Process p = Process.Start(filename);
            return p?.ToIProcess();
        }

        [ExcludeFromCodeCoverage]
        public IProcess[] GetProcessesByName(string name)
        {
            // Returns an empty array when nothing matches.
            return Process.GetProcessesByName(name)
                .Select(p => p.ToIProcess())
                .ToArray();
        }

        [ExcludeFromCodeCoverage]
        public IProcess[] GetProcesses()
        {
            return Process.GetProcesses()
                .Select(p => p.ToIProcess())
                .ToArray();
        }
        #endregion
    }
}
