namespace Autodesk.Connectivity.JobProcessor.Extensibility
{
    /// <summary>
    /// A job handler: runs the jobs of the types it can process.
    /// </summary>
    public interface IJobHandler
    {
        bool CanProcess(string jobType);

        JobOutcome Execute(IJobProcessorServices context, IJob job);

        void OnJobProcessorStartup(IJobProcessorServices context);

        void OnJobProcessorShutdown(IJobProcessorServices context);

        void OnJobProcessorWake(IJobProcessorServices context);

        void OnJobProcessorSleep(IJobProcessorServices context);
    }
}
