/*
 * Defines the job-processor exception type that sits beneath RevitCommonUtilsException, and from
 * which the duplicate-job and turn-off exceptions derive. It holds no state and only relays its
 * constructor arguments to its base.
 */
using System;
using System.Runtime.Serialization;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl.Exceptions
{
    public class JobProcessorException : RevitCommonUtilsException
    {

        #region Constructors

        public JobProcessorException()
            : base()
        {
        }

        public JobProcessorException(string message)
            : base(message)
        {
        }

        public JobProcessorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Both subclasses chain their serialization constructors through this one.
        /// </summary>
        protected JobProcessorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Constructors

    }
}
