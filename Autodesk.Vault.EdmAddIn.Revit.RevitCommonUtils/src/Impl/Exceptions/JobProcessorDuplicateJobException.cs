/*
 * Defines an exception type derived from JobProcessorException that adds no members of its own.
 * Each of its four constructors passes its arguments unchanged to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl.Exceptions
{
    public class JobProcessorDuplicateJobException : JobProcessorException
    {

        #region Constructors

        public JobProcessorDuplicateJobException()
            : base()
        {
        }

        public JobProcessorDuplicateJobException(string message)
            : base(message)
        {
        }

        public JobProcessorDuplicateJobException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Protected constructor for deserialization in the usual .NET pattern; all of its state is
        /// restored through the base class.
        /// </summary>
        protected JobProcessorDuplicateJobException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Constructors

    }
}
