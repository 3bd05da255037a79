/*
 * Supplies Logger instances built from a replaceable factory. The static constructor installs
 * DefaultLoggerFactory, and assigning null to LoggerFactory restores it. GetLogger reads the
 * current factory on every call, so a replacement affects only loggers created afterwards, not
 * static loggers already held by initialized classes.
 */
using System;

namespace CaldeLio.SWDMProvider
{
    public class LogManager
    {
        private static readonly IWrappLoggerFactory defaultLoggerFactory;
        private static IWrappLoggerFactory loggerFactory;

        static LogManager()
        {
            defaultLoggerFactory = new DefaultLoggerFactory();
            loggerFactory = defaultLoggerFactory;
        }

        internal static Logger GetLogger (Type type)
        {
            IWrappedLogger loggerImpl = LoggerFactory.Create(type);

            return new Logger(loggerImpl);
        }

        public static IWrappLoggerFactory LoggerFactory
        {
            get
            {
                return loggerFactory;
            }

            set
            {
                loggerFactory = value;
                if (loggerFactory == null)
                {
                    loggerFactory = defaultLoggerFactory;
                }
            }
        }
    }
}
