/*
 * Adapts a log4net LogImpl to IWrappedLogger by forwarding debug and error calls and reporting
 * which levels are enabled.
 */
using System;
using log4net;
using log4net.Core;

namespace CaldeLio.SWDMProvider
{
    internal class Log4netWrapper : IWrappedLogger
    {
        private LogImpl logger;

        internal Log4netWrapper(LogImpl logger)
        {
            this.logger = logger;
        }

        public bool IsDebugEnabled => logger.IsDebugEnabled;
        public bool IsErrorEnabled => logger.IsErrorEnabled;

        public void Debug(string message)
        {
            logger.Debug(message);
        }

        public void Error(Exception exception)
        {
            // The single-argument form logs a null message with only the exception attached.
            logger.Error(null, exception);
        }

        public void Error(Exception exception, string message)
        {
            logger.Error(message, exception);
        }
    }
}
