namespace JALVIREX.Core.Configuration.Currencies
{
    /// <summary>
    /// Provides options for ProviderProperty configurations
    /// </summary>
    [System.Flags]
    public enum PropertyOptions
    {
        /// <summary>
        /// All the configurations.
        /// </summary>
        All = 0,

        /// <summary>
        /// The public configurations.
        /// </summary>
        Public = 0x01,

        /// <summary>
        /// The private configurations.
        /// </summary>
        Private = 0x02,

        /// <summary>
        /// The readonly
        /// </summary>
        ReadOnly = 0x4,

        /// <summary>
        /// The Writable
        /// </summary>
        Writable = 0x08,
    }
}
