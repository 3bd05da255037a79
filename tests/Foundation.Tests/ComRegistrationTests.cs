/*
 * Runs the COM registration program once with true and once with false. A copy of regsvr32.exe is
 * put first on PATH and told through REGSVR32_LOG where to log its calls, and the test then checks
 * the logged argument lines in order.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Foundation.Tests
{
    public class ComRegistrationTests
    {
        [Fact]
        public void RegistersWhenNothingIsRegisteredAndUnregistersOnFalse()
        {
            string bin = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(bin);
            File.Copy("regsvr32.exe", Path.Combine(bin, "regsvr32.exe"));
            // chmod marks the copy executable so it can be run by name from PATH.
            Process.Start("chmod", $"+x \"{Path.Combine(bin, "regsvr32.exe")}\"").WaitForExit();
            string log = Path.Combine(bin, "calls.log");
            string dll = Path.Combine(Directory.GetCurrentDirectory(), "swdocumentmgr.dll");

            Assert.Equal(0, ProgramRunner.Run("ComRegistrationExe.exe", "true", out _, bin, log));
            Assert.Equal(0, ProgramRunner.Run("ComRegistrationExe.exe", "false", out _, bin, log));

            // Registering passes /s and unregistering adds /u, each followed by the DLL's full
            // path in the working directory.
            Assert.Equal(new[] { "/s " + dll, "/s /u " + dll }, File.ReadAllLines(log));
        }
    }
}
