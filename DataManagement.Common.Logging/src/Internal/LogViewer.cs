/*
 * Starts the configured viewer executable as a separate process with the logger's port and
 * local-only setting as switches, and reports a missing file or a failed start as a status plus
 * exception instead of throwing.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace DataManagement.Common.Logging.Internal
{
    /// <summary>
    /// Starts the message viewer configured for the logger, passing it the configured port and
    /// local-only setting on its command line.
    /// </summary>
    internal static class LogViewer
    {
        public enum LaunchStatus
        {
            Started,
            ExecutableNotFound,
            Failed
        }

        public class LaunchResult
        {
            public LaunchResult(LaunchStatus status, Exception exception)
            {
                Status = status;
                Exception = exception;
            }

            public LaunchStatus Status { get; private set; }
            public Exception Exception { get; private set; }
        }

        public static LaunchResult Launch()
        {
            string exe = Logger.ViewerExecutablePath;
            // File.Exists also returns false for an invalid path or one the process may not read,
            // so those cases are reported as ExecutableNotFound too.
            if (!File.Exists(exe))
                return new LaunchResult(LaunchStatus.ExecutableNotFound, new FileNotFoundException(exe));

            try
            {
                // Port 9000 with local-only false gives "/port=9000 /localOnly=False", because
                // bool formats as "True" or "False".
                ProcessStartInfo info = new ProcessStartInfo(exe, "/port=" + Logger.ViewerPort + " /localOnly=" + Logger.ViewerAcceptLocalMessagesOnly);
                info.UseShellExecute = false;
                // Started only means Process.Start returned without throwing; the process handle
                // is not kept.
                Process.Start(info);
                return new LaunchResult(LaunchStatus.Started, null);
            }
            catch (Exception ex)
            {
                return new LaunchResult(LaunchStatus.Failed, ex);
            }
        }
    }
}
