using System;
using System.Diagnostics;

namespace Autodesk.Common
{
    /// <summary>
    /// This is an implementation of IProcess that redirects all calls to the provided
    /// Process object.  It is used to allow mocking of System.Diagnostics.Process
    /// by consumers to avoid process interactions.
    /// </summary>
    internal sealed class ProcessDelegate : IProcess
    {
        /// <summary>
        /// Every member reads through to this Process, so the wrapper never keeps a stale copy of
        /// its state.
        /// </summary>
        public ProcessDelegate(Process process)
        {
            Process = process ?? throw new ArgumentNullException(nameof(process));
        }

        /// <summary>
        /// Returns the <see cref="System.Diagnostics.Process">System.Diagnostics.Process</see>
        /// object for this IProcess object.
        /// </summary>
        public Process Process { get; }

        public bool HasExited => Process.HasExited;

        public string ProcessName => Process.ProcessName;

        public int Id => Process.Id;

        /// <summary>
        /// This event is fired when a process exits. This event is safe to add multiple times.
        /// </summary>
        public event EventHandler Exited
        {
            add
            {
                // Process only raises Exited while EnableRaisingEvents is true, so a handler added
                // without this line would never fire.
                Process.EnableRaisingEvents = true;
                Process.Exited += value;
            }

            // Removing a handler leaves EnableRaisingEvents on.
            remove => Process.Exited -= value;
        }
    }
}
