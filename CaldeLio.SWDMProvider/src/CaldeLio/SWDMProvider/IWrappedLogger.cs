/*
 * Logging abstraction: a factory hands out one logger per type, and callers can check the enabled
 * flags before building messages.
 */
using System;

namespace CaldeLio.SWDMProvider
{
    public interface IWrappLoggerFactory
    {
        IWrappedLogger Create(System.Type type);
    }

    public interface IWrappedLogger
    {
        bool IsDebugEnabled { get; }
        bool IsErrorEnabled { get; }

        void Debug(string message);

        void Error(System.Exception exception);

        void Error(System.Exception exception, string message);
    }
}
