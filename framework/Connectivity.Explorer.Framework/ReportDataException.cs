using System;

namespace Connectivity.Explorer.Framework
{
    /// <summary> A report's data table could not be built: which step failed, with the error behind it. </summary>
    public class ReportDataException : Exception
    {
        public enum ErrorCause
        {
            PROPERTY_NAME_LOAD_FAILED,
            PROPERTY_VALUE_LOAD_FAILED,
            DATATABLE_ASSEMBLY_FAILED,
            SYSTEM_PROPERTIES_RETRIEVAL_FAILED,
        }

        public ReportDataException(ErrorCause cause, Exception innerException)
            : base(MessageOf(cause) + (innerException == null ? string.Empty : " " + innerException.Message), innerException)
        {
            Cause = cause;
        }

        public ErrorCause Cause { get; private set; }

        /// <summary> The title of the message that shows the error. </summary>
        public string Caption
        {
            get { return "Report"; }
        }

        private static string MessageOf(ErrorCause cause)
        {
            switch (cause)
            {
                case ErrorCause.PROPERTY_NAME_LOAD_FAILED: return "The report's property names could not be loaded.";
                case ErrorCause.PROPERTY_VALUE_LOAD_FAILED: return "The report's property values could not be loaded.";
                case ErrorCause.DATATABLE_ASSEMBLY_FAILED: return "The report's data table could not be built.";
                default: return "The report's system properties could not be read.";
            }
        }
    }
}
