/*
 * What a job handler's Execute returns for one job.
 */
namespace Autodesk.Connectivity.JobProcessor.Extensibility
{
    public enum JobOutcome
    {
        Success,
        Failure
    }
}
