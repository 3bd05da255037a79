namespace BulkUpload
{
    /// <summary>
    /// A counter advanced by one Step per element after Initialize sets the total.
    /// </summary>
    public interface IProgress
    {
        /// <summary>
        /// Initialize the progress meter
        /// </summary>
        /// <param name="nCount">The number of elements</param>
        void Initialize(int nCount);

        /// <summary>
        /// Indicate that the progress meter needs to be incremented
        /// </summary>
        void Step();
    }
}
