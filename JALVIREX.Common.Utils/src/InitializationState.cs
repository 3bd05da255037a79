/*
 * Describes initialization progress: a five-state status enum, and an argument object that carries
 * a status, an information string and an optional list of warning exceptions, all read-only
 * outside the constructor.
 */
using System;
using System.Collections.Generic;

namespace JALVIREX.Common.Utils
{
    public enum InitializationStatus
    {
        NotAttempted,
        Initializing,
        Succeeded,
        SucceededWithWarning,
        Failed
    }

    public class InitializationStatusArgs
    {
        public InitializationStatusArgs(InitializationStatus initStatus, string info, List<Exception> warningEx = null)
        {
            Status = initStatus;
            Information = info;
            WarningExceptions = warningEx;
        }

        public InitializationStatus Status { get; private set; }
        public string Information { get; private set; }
        public List<Exception> WarningExceptions { get; private set; }
    }
}
