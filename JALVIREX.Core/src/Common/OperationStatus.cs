namespace JALVIREX.Core.Common
{
    /// <summary>
    /// Status of an operation.
    /// </summary>
    public enum OperationStatus
    {
        /// <summary>
        /// The operation was not processed.
        /// </summary>
        NotProcessed = 0,

        /// <summary>
        /// The operation succeeded.
        /// </summary>
        Succeeded = 1,

        /// <summary>
        /// The operation failed.
        /// </summary>
        Failed = 2,

        /// <summary>
        /// No operation was needed.
        /// </summary>
        NoOperationNeeded = 3,
    }
}
