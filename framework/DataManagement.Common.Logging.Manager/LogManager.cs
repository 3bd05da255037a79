/*
 * Hands out loggers that look up the current factory on every write. Because of this, an
 * Initialize call also redirects loggers created before it. The default factory writes through the
 * static Logger and prefixes each message with the type's name.
 */
using System;

namespace DataManagement.Common.Logging.Manager
{
    /// <summary>
    /// Hands out loggers; loggers taken before Initialize keep writing to the factory that was
    /// current when they write, so a later Initialize redirects them too.
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// Used until Initialize is called.
        /// </summary>
        private static ILoggerFactory _factory = new DefaultLoggerFactory();

        public static void Initialize(ILoggerFactory factory)
        {
            // Passing null restores the default factory.
            _factory = factory ?? new DefaultLoggerFactory();
        }

        public static ILogger GetLogger(Type type)
        {
            return new ForwardingLogger(type);
        }

        private class ForwardingLogger : ILogger
        {
            private readonly Type _type;

            public ForwardingLogger(Type type)
            {
                _type = type;
            }

            /// <summary>
            /// A new target logger is created from the current factory for every message, so the
            /// factory's CreateFor runs on each write.
            /// </summary>
            private ILogger Target
            {
                get { return _factory.CreateFor(_type); }
            }

            public void Info(string message) { Target.Info(message); }

            public void Warn(string message) { Target.Warn(message); }

            public void Warn(string message, Exception exception) { Target.Warn(message, exception); }

            public void Error(string message) { Target.Error(message); }

            public void Error(string message, Exception exception) { Target.Error(message, exception); }
        }

        private class DefaultLoggerFactory : ILoggerFactory
        {
            public ILogger CreateFor(Type type)
            {
                return new DefaultLogger(type);
            }
        }

        /// <summary>Writes through the common static logger, tagged with the type's name.</summary>
        private class DefaultLogger : ILogger
        {
            private readonly string _name;

            public DefaultLogger(Type type)
            {
                // A null type gives an empty name, so messages start with ": ".
                _name = type == null ? string.Empty : type.Name;
            }

            public void Info(string message) { Logger.LogInformation(_name + ": " + message); }

            public void Warn(string message) { Logger.LogWarning(_name + ": " + message); }

            /// <summary>
            /// The exception is appended through its ToString, after a space.
            /// </summary>
            public void Warn(string message, Exception exception) { Logger.LogWarning(_name + ": " + message + " " + exception); }

            public void Error(string message) { Logger.LogError(_name + ": " + message); }

            public void Error(string message, Exception exception) { Logger.LogError(_name + ": " + message + " " + exception); }
        }
    }
}
