using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Common;

namespace Connectivity.Explorer.DocumentPS.Admin.ViewModel
{
    /// <summary>
    /// Carries the lifecycle states to purge together with the reporter that receives progress
    /// while they are purged.
    /// </summary>
    internal class LifecycleStatePurgeData
    {
        /// <summary>
        /// Gets or sets the states.
        /// </summary>
        /// <value>The states.</value>
        public List<LifecycleState> States
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the progress reporter.
        /// </summary>
        /// <value>The progress reporter.</value>
        public ICommonProgressReporter ProgressReporter
        {
            get; set;
        }
    }
}
