using System;
using System.Diagnostics;
using System.IO;
using JALVIREX.Logger;

namespace JALVIREX.Core.Common
{
    /// <summary>
    /// No enabled provider took the file.
    /// </summary>
    [Serializable]
    public class NoAvailableProviderException : Exception
    {
        public NoAvailableProviderException() : base(Resource.NoAvailableProviderEx)
        {
        }
    }

    /// <summary>
    /// The providers that support the file have the service disabled.
    /// </summary>
    [Serializable]
    public class SupportCfgDisabledException : Exception
    {
        public SupportCfgDisabledException() : base(Resource.SupportCfgDisabledEx)
        {
        }
    }

    /// <summary>
    /// Checks, after an operation on a file, that the file is still there, and logs it when not.
    /// </summary>
    internal class PostFileOpConditionChecker
    {
        private readonly string _file;
        private readonly string _operation;

        public PostFileOpConditionChecker(string file, string operation)
        {
            _file = file;
            _operation = operation;
        }

        public void LogAllErrors()
        {
            if (!string.IsNullOrWhiteSpace(_file) && !File.Exists(_file))
            {
                JalvirexRollingLog.Instance.LogError(string.Format(Resource.PostFileOpFileMissing, _operation, _file));
            }
        }
    }

    /// <summary>
    /// Runs a stopwatch for the length of a using block.
    /// </summary>
    internal sealed class StopwatchStartAndStop : IDisposable
    {
        private readonly Stopwatch _watch;

        public StopwatchStartAndStop(Stopwatch watch)
        {
            _watch = watch;
            _watch.Start();
        }

        public void Dispose()
        {
            _watch.Stop();
        }
    }
}
