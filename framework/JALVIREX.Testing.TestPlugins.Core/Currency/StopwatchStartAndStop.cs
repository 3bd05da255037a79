using System;
using System.Diagnostics;

namespace JALVIREX.Testing.TestPlugins.Core.Currency
{
    /// <summary>Runs the stopwatch for the scope of a using block.</summary>
    public sealed class StopwatchStartAndStop : IDisposable
    {
        private readonly Stopwatch m_stopwatch;

        public StopwatchStartAndStop(Stopwatch stopwatch)
        {
            m_stopwatch = stopwatch;
            m_stopwatch.Start();
        }

        public void Dispose()
        {
            m_stopwatch.Stop();
        }
    }
}
