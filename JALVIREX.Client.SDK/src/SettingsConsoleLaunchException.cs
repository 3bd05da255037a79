/*
 * Exception type that carries either a default message taken from resources or a caller's message
 * with an optional inner exception.
 */
using System;

namespace JALVIREX.Client.SDK
{
    public class SettingsConsoleLaunchException : Exception
    {
        /// <summary>
        /// The default message is read from the SettingsConsoleLaunchEx resource entry.
        /// </summary>
        public SettingsConsoleLaunchException() : base(Resource.SettingsConsoleLaunchEx) { }

        public SettingsConsoleLaunchException(string message)
        : base(message) { }

        public SettingsConsoleLaunchException(string message, Exception inner)
        : base(message, inner) { }
    }
}
