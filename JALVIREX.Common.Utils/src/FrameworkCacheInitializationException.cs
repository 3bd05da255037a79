using System;

namespace JALVIREX.Common.Utils
{
    /// <summary>
    /// The framework cache could not be started; operations go on without it.
    /// </summary>
    [Serializable]
    public class FrameworkCacheInitializationException : Exception
    {
        public FrameworkCacheInitializationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
