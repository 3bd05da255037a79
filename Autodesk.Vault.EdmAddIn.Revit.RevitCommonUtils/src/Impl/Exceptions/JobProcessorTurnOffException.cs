/*
 * Defines a second JobProcessorException subtype, alongside the duplicate-job one, with no members
 * of its own. Handlers can catch it apart from other job-processor failures, while catch blocks
 * written for JobProcessorException still receive it.
 */
using System;
using System.Runtime.Serialization;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl.Exceptions
{
    public class JobProcessorTurnOffException : JobProcessorException
    {

        #region Constructors

        public JobProcessorTurnOffException()
            : base()
        {
        }

        public JobProcessorTurnOffException(string message)
            : base(message)
        {
        }

        public JobProcessorTurnOffException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected JobProcessorTurnOffException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Constructors

    }
}
