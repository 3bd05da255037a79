namespace JALVIREX.Core.Configuration.Currencies
{
    using System;

    /// <summary>
    /// Defines the property value to be stored in DB.
    /// </summary>
    public enum PropertyDataTypeCfg
    {
        /// <summary>
        /// The bool
        /// </summary>
        Bool,
        /// <summary>
        /// The integer
        /// </summary>
        Integer,
        /// <summary>
        /// The string
        /// </summary>
        String
    }
}
