using System.Collections.Generic;

namespace Autodesk.Connectivity.JobProcessor.Extensibility
{
    /// <summary>
    /// A job taken from the queue, as the job processor hands it to a job handler.
    /// </summary>
    public interface IJob
    {
        long Id { get; }

        string JobType { get; }

        string Description { get; }

        string VaultName { get; }

        int Priority { get; }

        /// <summary>The job's parameters by name.</summary>
        Dictionary<string, string> Params { get; }
    }
}
