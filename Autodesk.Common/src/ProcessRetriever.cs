using System;
using System.Diagnostics;

namespace Autodesk.Common
{
    /// <summary>
    /// This implementation of IProcessRetriever is used to get processes for a requested
    /// process id. This class is typically used with <see cref="ProcessCache"/>
    /// to avoid making expensive calls to retrieve process information. Processes accessed
    /// from non elevated clients can take multiple seconds and many (hundreds) of calls
    /// need to be avoided when retrieving process information for all of the processes running.
    /// </summary>
    internal sealed class ProcessRetriever : IProcessRetriever
    {
        /// <summary>
        /// This method is used to retrieve IProcess objects for the requested process id
        /// using <see cref="Process"/>.
        /// </summary>
        /// <param name="processId">
        /// The process id to lookup.
        /// </param>
        /// <returns>
        /// The IProcess object for the requested process id using <see cref="System.Diagnostics.Process"/>.
        /// </returns>
        public IProcess GetProcessById(int processId)
        {
            // Process.GetProcessById throws instead of returning null for an id that has no
            // process. Both exceptions are turned into null, so callers see a single "not found"
            // case.
            try
            {
                Process process = Process.GetProcessById(processId);
                // The Process is wrapped so that ProcessCache works only against IProcess and can
                // be tested without real processes.
                return process != null ? new ProcessDelegate(process) : null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                // System idle process can cause this
                return null;
            }
        }
    }
}
