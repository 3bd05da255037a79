namespace JALVIREX.Core.Common
{
    /// <summary>
    /// Whether updating is supported.
    /// </summary>
    public enum UpdateSupport
    {
        /// <summary>
        /// Update is not supported.
        /// </summary>
        False = 0,

        /// <summary>
        /// Update is supported.
        /// </summary>
        True = 1,
    }
}
