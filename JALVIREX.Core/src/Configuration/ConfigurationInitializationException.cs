using System;

namespace JALVIREX.Core.Configuration
{
    /// <summary>
    /// The saved configuration could not be read; the core goes on with the defaults.
    /// </summary>
    [Serializable]
    public class ConfigurationInitializationException : Exception
    {
        public ConfigurationInitializationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
