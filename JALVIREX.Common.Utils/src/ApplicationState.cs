/*
 * Holds one process-wide ApplicationState, created on the first read of Instance, whose only data
 * is a settable instance id string.
 */
using System;

namespace JALVIREX.Common.Utils
{
    public class ApplicationState
    {
        public static ApplicationState Instance
        {
            get
            {
                return _lazy.Value;
            }
        }
        public string JALVIREXInstanceId { get; set; }
        private ApplicationState()
        {
        }
        /// <summary>
        /// Lazy's default mode lets only one thread run this factory.
        /// </summary>
        private static readonly Lazy<ApplicationState> _lazy = new Lazy<ApplicationState>(() =>
        {
            return new ApplicationState();
        });
    }
}
