using Connectivity.Common;

namespace Connectivity.Explorer.WorkspaceSync
{
    /// <summary>
    /// Interface to classes which track progress of restore and save actions.
    /// Implemented by progress dialog
    /// </summary>
    public interface IActionProgress
    {
        /// <summary>
        /// Set by the caller so the running restore or save can report its steps.
        /// </summary>
        IMultiStepProgressReporter ProgressBarReporter { get; set; }
        /// <summary>
        /// Read after the action to tell cancellation apart from failure.
        /// </summary>
        bool ActionCancelled { get; }
        bool ActionFailed { get; }
    }
}
