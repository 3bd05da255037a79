/*
 * Points the rolling log at a new temp folder with the prefix fop, a yyyyMMdd date part and the
 * .log extension, then logs one error. After Dispose, the test expects exactly one matching file,
 * and that file must contain the message.
 */
using System;
using System.IO;
using System.Linq;
using JALVIREX.Logger;
using JALVIREX.Logger.Logging;
using Xunit;

namespace Foundation.Tests
{
    public class RollingLogTests
    {
        [Fact]
        public void MessagesGoToTheDatedLogFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var cfg = new RollingLogConfiguration(true, dir, "fop", "yyyyMMdd", ".log", null, -1, true,
                EventTypes.Standard, LogMessageTypes.Standard, "General");
            Assert.True(JalvirexRollingLog.SetConfguration(JalvirexRollingLogConfiguration.CreateConfguration(cfg, new JalvirexLogNotifications())));

            JalvirexRollingLog.Instance.LogError("provider failed to load");
            // The folder is read only after Dispose, which the test relies on to have the entry in
            // the file.
            JalvirexRollingLog.Dispose();

            string file = Directory.GetFiles(dir, "fop*.log").Single();
            Assert.Contains("provider failed to load", File.ReadAllText(file));
        }
    }
}
