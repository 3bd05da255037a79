namespace JALVIREX.Core
{
    /// <summary>
    /// Enabled status of a property
    /// </summary>
    public enum EnabledStatus
    {
        /// <summary>
        /// The property is disabled.
        /// </summary>
        False = 0,

        /// <summary>
        /// The property is enabled.
        /// </summary>
        True = 1,

        /// <summary>
        /// The property is illegal, and should not be permitted to enable at all.
        /// </summary>
        Never = 2,
    }

    /// <summary>
    /// How the feature is going to be implemented
    /// </summary>
    public enum ProcessesType
    {
        /// <summary>
        /// the operation is done in a single process, that will serve all files requests.
        /// </summary>
        Single = 0,

        /// <summary>
        /// In this mode, we will create new process per instance (file e.g)
        /// </summary>
        PerInstance = 1,
    }
}
