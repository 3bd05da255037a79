/*
 * The logging calls available to a type: info, plus warn and error, each with or without an
 * exception.
 */
using System;

namespace DataManagement.Common.Logging.Manager
{
    /// <summary>A logger for one type.</summary>
    public interface ILogger
    {
        void Info(string message);

        void Warn(string message);

        void Warn(string message, Exception exception);

        void Error(string message);

        void Error(string message, Exception exception);
    }
}
