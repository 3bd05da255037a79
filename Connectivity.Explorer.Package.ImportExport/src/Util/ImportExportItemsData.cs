using System;
using Connectivity.Common;

namespace Connectivity.Explorer.Package.ImportExport.Util
{
    /// <summary>
    /// This class is used to pass information to asynchronous progressbar thread.
    /// </summary>
    public class ImportExportItemsData
    {
        /// <summary>
        /// In case the asynchronous method throws exception, it will be saved here. 
        /// This property should be accessed only after the asynchronous method finishes
        /// </summary>
        public Exception Exception;

        /// <summary>
        /// The progressbar reporter
        /// </summary>
        public ICommonProgressReporter ProgressBarReporter; //will use this to report progress
    }
}
