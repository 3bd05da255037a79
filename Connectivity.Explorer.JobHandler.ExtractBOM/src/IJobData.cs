/*
 * Pairs a job processor job with the entity it acts on; covariant in the entity type.
 */
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Connectivity.Services.Job.Objects;

namespace Connectivity.Explorer.JobHandler.ExtractBOM
{
    public interface IJobData<out T> 
    {
        IJob Job { get; }
        T Entity { get; }
    }
}
