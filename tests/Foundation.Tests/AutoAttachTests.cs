/*
 * Runs the AutoAttach console program: the help switch exits with zero and lists the attach
 * option, while attaching to two process ids fails when no IDE is running.
 */
using Xunit;

namespace Foundation.Tests
{
    public class AutoAttachTests
    {
        [Fact]
        public void UsageSucceedsAndAttachFailsWithoutAnIdeRunning()
        {
            Assert.Equal(0, ProgramRunner.Run("AutoAttach.exe", "/?", out string usage));
            Assert.Contains("/AttachProcessIds:", usage);

            // The switch is spelled here in lower case, unlike the mixed-case spelling in the
            // usage text.
            Assert.NotEqual(0, ProgramRunner.Run("AutoAttach.exe", "/attachprocessids:12,34", out string output));
            Assert.Contains("No Visual Studio processes found", output);
        }
    }
}
