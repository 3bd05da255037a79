/*
 * Logger factory that hands out one shared logger for every type. That logger writes to the job
 * processor's log through Context when one is set and otherwise falls back to a default logger.
 * Setting Context on the factory changes it for every logger already handed out, since they are
 * the same object.
 */
using System;
using System.Reflection;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using DataManagement.Common.Logging.Manager;

namespace Connectivity.Explorer.JobHandler.ExtractBOM.Logging
{
    public class JobContextLoggerFactory : ILoggerFactory
    {
        private readonly JobContextLogger _logger = new JobContextLogger();

        public IJobProcessorServices Context
        {
            get { return _logger.Context; }
            set { _logger.Context = value; }
        }

        public ILogger CreateFor(Type type)
        {
            return _logger;
        }

        private class JobContextLogger : ILogger
        {
            /// <summary>
            /// Created when the factory is constructed, which in the handler happens before
            /// LogManager.Initialize receives this factory, so the fallback comes from the logging
            /// setup in place before that.
            /// </summary>
            private readonly ILogger _defaultLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            /// <summary>
            /// Backs the factory's Context property; null until the handler sets it.
            /// </summary>
            public IJobProcessorServices Context;

            public void Info(string message)
            {
                if (Context == null)
                {
                    _defaultLog.Info(message);
                }
                else
                {
                    Context.Log(message, MessageType.Information);
                }
            }

            public void Warn(string message)
            {
                if (Context == null)
                {
                    _defaultLog.Warn(message);
                }
                else
                {
                    // With a context, warnings are written as MessageType.Information.
                    Context.Log(message, MessageType.Information);
                }
            }

            public void Warn(string message, Exception exception)
            {
                if (Context == null)
                {
                    _defaultLog.Warn(message, exception);
                }
                else
                {
                    // The exception overload of Context.Log takes no message type, so Warn and
                    // Error with an exception are written the same way.
                    Context.Log(exception, message);
                }
            }

            public void Error(string message)
            {
                if (Context == null)
                {
                    _defaultLog.Error(message);
                }
                else
                {
                    Context.Log(message, MessageType.Error);
                }
            }

            public void Error(string message, Exception exception)
            {
                if (Context == null)
                {
                    _defaultLog.Error(message, exception);
                }
                else
                {
                    Context.Log(exception, message);
                }
            }
        }
    }
}
