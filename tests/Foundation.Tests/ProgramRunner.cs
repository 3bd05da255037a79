/*
 * Starts a built program under mono with redirected output and returns its exit code. The
 * program's stdout comes back followed by its stderr. It can also put a folder in front of PATH
 * and set REGSVR32_LOG, for the child process only.
 */
using System.Diagnostics;
using System.IO;

namespace Foundation.Tests
{
    /// <summary>Runs one of the built console programs under the current runtime and returns its exit code and output.</summary>
    static class ProgramRunner
    {
        public static int Run(string exe, string args, out string output, string pathPrefix = null, string logFile = null)
        {
            var psi = new ProcessStartInfo("mono", $"\"{Path.Combine(Directory.GetCurrentDirectory(), exe)}\" {args}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            if (pathPrefix != null)
                psi.EnvironmentVariables["PATH"] = pathPrefix + Path.PathSeparator + psi.EnvironmentVariables["PATH"];
            if (logFile != null)
                psi.EnvironmentVariables["REGSVR32_LOG"] = logFile;
            using (var p = Process.Start(psi))
            {
                output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                // Both streams are read to the end before waiting, so the child is never left
                // blocked on a full output pipe.
                p.WaitForExit();
                return p.ExitCode;
            }
        }
    }
}
