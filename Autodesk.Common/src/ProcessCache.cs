using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;

namespace Autodesk.Common
{
    /// <summary>
    /// This class is used to capture short-lived state about <see cref="IProcess">IProcess</see>
    /// objects that are returned by
    /// <see cref="IProcessRetriever">IProcessRetriever</see> objects.
    /// This class is used to bypass expensive and unnecessary calls to retrieve information about
    /// processes. Accessing processes with administrator escalated privileges from a non-elevated client
    /// is particularly expensive and can cause system delays of multiple seconds. Traditionally,
    /// <see cref="System.Diagnostics">System.Diagnostics.Process</see> members are consulted for each
    /// time one of these expensive
    /// scenarios is encountered. This class allows us to retrieve process related information once
    /// (per process) and then store that information temporarily in memory. This information is typically
    /// only stored for milliseconds, but the retrieval of the related process related data can avoid
    /// hundreds of calls to the expensive API's.
    /// </summary>
    public sealed class ProcessCache
    {
        /// <summary>
        /// Source of processes on a cache miss; tests can swap it in through the internal
        /// constructor.
        /// </summary>
        private readonly IProcessRetriever _processRetriever;
        /// <summary>
        /// Keyed by process id. Entries are removed when the process exits, when a lookup finds it
        /// exited, or on Clear.
        /// </summary>
        private readonly ConcurrentDictionary<int, IProcess> _idToProcess = new ConcurrentDictionary<int, IProcess>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessCache"/> class.
        /// This constructor will use the <see cref="ProcessRetriever"/> implementation
        /// of <see cref="IProcessRetriever"/> that is used lookup processes in the cache.
        /// </summary>
        public ProcessCache()
            : this(new ProcessRetriever())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessCache"/> class.
        /// This constructor injects a dependency for the <see cref="IProcessRetriever"/>
        /// that is used lookup processes in the cache. This constructor is only used
        /// to support unit testing.
        /// </summary>
        /// <param name="processRetriever"></param>
        internal ProcessCache(IProcessRetriever processRetriever)
        {
            _processRetriever = processRetriever ?? throw new ArgumentNullException(nameof(processRetriever));
        }

        /// <summary>
        /// Gets the <see cref="System.Diagnostics.Process">System.Diagnostics.Process</see>
        /// object for the requested process id.
        /// </summary>
        /// <param name="processId">
        /// The process id to lookup.
        /// </param>
        /// <returns>
        /// A <see cref="System.Diagnostics.Process">System.Diagnostics.Process</see>
        /// object for the requested process id.
        /// </returns>
        public Process GetProcessById(int processId)
        {
            // Null when the id is unknown, the process has exited, or it exits while being added
            // to the cache.
            return GetIProcessById(processId)?.Process;
        }

        /// <summary>
        /// Gets the <see cref="IProcess">IProcess</see>
        /// object for the requested process id.
        /// </summary>
        /// <param name="processId">
        /// The process id to lookup.
        /// </param>
        /// <returns>
        /// The <see cref="IProcess">IProcess</see>
        /// object for the requested process id.
        /// </returns>
        private IProcess GetIProcessFromCache(int processId)
        {
            // A miss returns null so that the caller falls back to the retriever.
            if (!_idToProcess.TryGetValue(processId, out IProcess process))
            {
                return null;
            }

            // Process ids can be reused after a process exits, so an exited entry is dropped
            // rather than returned.
            if (process.HasExited)
            {
                // Remove the process from the cache
                _idToProcess.TryRemove(processId, out IProcess _);
                return null;
            }

            return process;
        }

        /// <summary>
        /// This method is used to add a new process to the cache.
        /// The process added to the cache is returned if the cache addition
        /// is successful and the process is still running.  Otherwise null is returned.
        /// </summary>
        /// <param name="process"></param>
        /// <param name="processId"></param>
        /// <returns>
        /// The IProcess object if the cache addition is successful and the process is still running.
        /// </returns>
        private IProcess AddProcessToCache(IProcess process, int processId)
        {
            // Add a hook to be called when an exited event occurs
            EventHandler exitedDelegate = (object sender, EventArgs e) =>
            {
                // Captures processId rather than reading the process, because reading the process
                // may throw after exit.
                _idToProcess.TryRemove(processId, out IProcess _);
            };

            try
            {
                // The handler is attached before HasExited is checked. A process that exits
                // between the two steps is still caught either by the check or by the event.
                process.Exited += exitedDelegate;

                // The process can exit immediately after being added to the cache.
                if (process.HasExited)
                {
                    // Nothing is added for a process that has already exited, so the cache holds
                    // no dead entries.
                    return null;
                }
            }
            catch (InvalidOperationException)
            {
                // The process doesn't exist... This scenario happens
                // all of the time when getting processes by id.
                return null;
            }
            catch (Win32Exception)
            {
                // If access is denied, still consider the process a
                // winner since we don't know what it is.
                return process;
            }

            // TryAdd keeps the first entry when two threads race on the same id. The process
            // returned here may then not be the one that is cached.
            _idToProcess.TryAdd(processId, process);

            return process;
        }

        /// <summary>
        /// This function returns the IProcess object for the requested process id
        /// from an internal cache if it exists. Otherwise it retrieves the value
        /// using a slow approach. All results are then stored in the internal
        /// cache for future retrieval.
        /// </summary>
        /// <param name="processId">
        /// The process id to lookup.
        /// </param>
        /// <returns>
        /// The IProcess object for the requested process id
        /// </returns>
        private IProcess GetIProcessById(int processId)
        {
            // Check the cache for the process
            IProcess process = GetIProcessFromCache(processId);
            // A hit skips the retriever entirely, which is the whole point of the cache.
            if (process != null)
            {
                return process;
            }

            // Get the process using the backing retriever
            process = _processRetriever.GetProcessById(processId);
            if (process == null)
            {
                return null;
            }

            // The retriever result is only returned if it survives the add step, so a process that
            // exits there still yields null.
            return AddProcessToCache(process, processId);
        }

        /// <summary>
        /// This function returns the <see cref="ProcessSnapshot"/> object
        /// for the requested process id.
        /// </summary>
        /// <param name="processId">
        /// The process id to lookup.
        /// </param>
        /// <returns>
        /// The <see cref="ProcessSnapshot"/> object for the requested process id
        /// </returns>
        public ProcessSnapshot GetProcessSnapshotById(int processId)
        {
            IProcess process = GetIProcessById(processId);

            try
            {
                // Reading Id or ProcessName can throw InvalidOperationException once the process
                // has exited. That case is reported as null, not as an error.
                return process != null ? new ProcessSnapshot(process) : null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Clear all cached data.
        /// </summary>
        public void Clear()
        {
            // Handlers already attached to cached processes stay attached. A later Exited event
            // then only removes an id that may be gone already, which is harmless.
            _idToProcess.Clear();
        }
    }

    /// <summary>
    /// This class represents a process with a summary of the state of that process at the
    /// time the snapshot was taken. This class is typically created by the ProcessCache class.
    /// </summary>
    public sealed class ProcessSnapshot
    {
        /// <summary>
        /// The process id of the process.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// The name of the process.
        /// </summary>
        /// <remarks>A simple file name of the process without directories or the extension of the file.</remarks>
        public string ProcessName { get; }

        internal ProcessSnapshot(IProcess process)
        {
            // The check is kept even though the only shown caller passes a non-null process.
            IProcess nonNullProcess = process ?? throw new ArgumentNullException(nameof(process));

            Id = nonNullProcess.Id;
            ProcessName = nonNullProcess.ProcessName;
        }
    }
}
