/*
 * Carries a reason code beside the message of a failed revision-block update, so callers can test
 * FailureReason instead of the text. Each of the four factory methods pairs one reason with its
 * fixed message.
 */
using System;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> Why a revision block could not be updated; the job reports the message. </summary>
    public class UpdateRTInnerException : Exception
    {
        public enum Reason
        {
            UpToDate,
            NoRevisionTable,
            NoIdentifyingColumn,
            NoSheet
        }

        /// <summary>
        /// This public constructor takes any reason with any message, so the text need not match
        /// the one the factory methods give that reason.
        /// </summary>
        public UpdateRTInnerException(Reason reason, string message)
            : base(message)
        {
            FailureReason = reason;
        }

        /// <summary>
        /// Set only by the constructor, so the reason cannot change after the exception is made.
        /// </summary>
        public Reason FailureReason { get; private set; }

        public static UpdateRTInnerException CreateUpToDateException()
        {
            return new UpdateRTInnerException(Reason.UpToDate, "The revision block is up to date.");
        }

        public static UpdateRTInnerException CreateNoRevTableException()
        {
            return new UpdateRTInnerException(Reason.NoRevisionTable, "The drawing has no revision table.");
        }

        public static UpdateRTInnerException CreateNoSheetException()
        {
            return new UpdateRTInnerException(Reason.NoSheet, "The drawing has no sheet to hold the revision table.");
        }

        public static UpdateRTInnerException CreateNoIdenfiyColumnInDrawingException()
        {
            return new UpdateRTInnerException(Reason.NoIdentifyingColumn, "The revision table has no identifying column.");
        }
    }
}
