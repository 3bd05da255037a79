namespace JALVIREX.Logger.Logging
{
    public interface IRollingLogNotifications
    {
        //set to true if the log file is set to be enabled
        bool IsLoggingEnabled { get; }
        /// <summary>
        /// True sends OnMessageLogged on the logging thread; false hands it to the background
        /// notification worker.
        /// </summary>
        bool NotifyInline { get; }

        /// <summary>
        /// Exceptions thrown here are always swallowed by the caller.
        /// </summary>
        void OnMessageLogged(LogMessage loggedMessage);
    }
}
