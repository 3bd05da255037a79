using System;
using System.Threading.Tasks;

namespace Connectivity.Common
{
    /// <summary> Waiting on work that may be cancelled. </summary>
    public static class TaskExtensions
    {
        /// <summary> Waits for the task; its cancellation ends the wait like a completion (other faults are thrown). </summary>
        public static async Task IgnoreCancellation(this Task task)
        {
            try
            {
                await task.ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
