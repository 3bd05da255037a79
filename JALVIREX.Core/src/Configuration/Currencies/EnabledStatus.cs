namespace JALVIREX.Core.Configuration.Currencies
{
    using System;

    /// <summary>
    /// Enabled status of a property
    /// </summary>
    /// <remarks>This needs to be kept in sync with the one in Core</remarks>
    public enum EnabledStatus
    {
        /// <summary>
        /// The property is disabled.
        /// </summary>
        False,
        /// <summary>
        /// Te property is enabled.
        /// </summary>
        True,
        /// <summary>
        /// The property is illegal, and should not be permitted to enable at all.
        /// </summary>
        Never,
    }

    /// <summary>
    /// How the feature is going to be implemented
    /// </summary>
    public enum ProcessesType
    {
        /// <summary>
        /// the operation is done in a single process, that will serve all files requests.
        /// </summary>
        Single,

        /// <summary>
        /// In this mode, we will create new process per instance (file e.g)
        /// </summary>
        PerInstance,
    }
}
