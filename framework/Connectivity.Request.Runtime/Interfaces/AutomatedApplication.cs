namespace Connectivity.Request.Common.Interfaces
{
    /// <summary>
    /// Describes the program that hosts the request runtime (an add-in's host): its name and
    /// whether it records or replays requests, dumps its windows and needs a sign-in.
    /// </summary>
    public abstract class AutomatedApplication
    {
        public abstract string ApplicationName { get; }

        public abstract bool SupportsRecord { get; }

        public abstract bool SupportsReplay { get; }

        public abstract bool SupportsGuiDump { get; }

        public abstract bool RequiresADMSLogin { get; }
    }
}
