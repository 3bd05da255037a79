namespace CaldeLio.SWDMProvider.Enums
{
    /// <summary>
    /// Unknown is 0, so a default-initialized status means not yet determined.
    /// </summary>
    public enum ReferenceStatus
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Broken
        /// </summary>
        Broken = 1,

        /// <summary>
        /// NotBroken
        /// </summary>
        NotBroken = 2

    }
}
