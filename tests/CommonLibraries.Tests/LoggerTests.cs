/*
 * Drives the static logging facade with a logging-block configuration written to a temp folder
 * that is unique to each test. The configuration has a flat-file listener and the in-memory
 * RecordingListener. Each test calls Configure to install that file together with the enabled flag
 * and a fallback file, then logs, then waits on the message queue before reading what the
 * listeners received. The constructor clears the shared recorded list, and Dispose resets the
 * configuration source and deletes the folder, so no test sees entries or files from another.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DataManagement.Common.Logging;
using Xunit;
using EntLib = Microsoft.Practices.EnterpriseLibrary.Logging;

namespace CommonLibraries.Tests
{
    /// <summary>Keeps every entry the logging block hands it.</summary>
    public sealed class RecordingListener : TraceListener
    {
        /// <summary>
        /// Static because the config names the listener only by type, so the test holds no instance
        /// of it and reads entries through this shared list. Every read and write takes a lock on
        /// it.
        /// </summary>
        public static readonly List<EntLib.LogEntry> Entries = new List<EntLib.LogEntry>();

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // Writers and Recorded both lock the list, so a read gets a whole snapshot even while
            // entries keep arriving.
            lock (Entries)
                Entries.Add((EntLib.LogEntry)data);
        }

        /// <summary>
        /// Plain text writes are dropped; only the structured entries from TraceData are kept.
        /// </summary>
        public override void Write(string message) { }
        public override void WriteLine(string message) { }
    }

    /// <summary>The logger is static, so its tests share one class and run one after another.</summary>
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and its log
        /// files never collide.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "logger-tests-" + Guid.NewGuid().ToString("N"));

        public LoggerTests()
        {
            Directory.CreateDirectory(_dir);
            lock (RecordingListener.Entries)
                RecordingListener.Entries.Clear();
        }

        public void Dispose()
        {
            // The reset comes before the delete because the active configuration points the file
            // listener into this folder.
            Logger.ResetConfigurationSource();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The General category takes the given switch level and routes to both listeners, while
        /// Jobs logs All to the recorder only. The settings switch logging on or off and name a
        /// fallback log file. The assertion fails the test if the logger rejects the source.
        /// </summary>
        private void Configure(string generalLevel, string enabled = "true")
        {
            string config = Path.Combine(_dir, "logging.config");
            File.WriteAllText(config,
@"<configuration>
  <loggingConfiguration defaultCategory=""General"">
    <listeners>
      <add name=""File"" type=""Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners.FlatFileTraceListener, Microsoft.Practices.EnterpriseLibrary.Logging""
           fileName=""" + Path.Combine(_dir, "trace.log") + @""" formatter=""Text"" />
      <add name=""Recorder"" type=""CommonLibraries.Tests.RecordingListener, CommonLibraries.Tests"" />
    </listeners>
    <formatters>
      <add name=""Text"" type=""Microsoft.Practices.EnterpriseLibrary.Logging.Formatters.TextFormatter, Microsoft.Practices.EnterpriseLibrary.Logging"" template=""{severity}: {message}"" />
    </formatters>
    <categorySources>
      <add name=""General"" switchValue=""" + generalLevel + @"""><listeners><add name=""File"" /><add name=""Recorder"" /></listeners></add>
      <add name=""Jobs"" switchValue=""All""><listeners><add name=""Recorder"" /></listeners></add>
    </categorySources>
  </loggingConfiguration>
</configuration>");

            KeyValueConfigurationCollection settings = new KeyValueConfigurationCollection();
            settings.Add("DataManagement.Common.Logging.Enabled", enabled);
            settings.Add("DataManagement.Common.Logging.LogFile", Path.Combine(_dir, "fallback.log"));
            Assert.True(Logger.SetCustomConfigurationSource(settings, config));
        }

        private static EntLib.LogEntry[] Recorded()
        {
            lock (RecordingListener.Entries)
                return RecordingListener.Entries.ToArray();
        }

        [Fact]
        public void LoggedMessageReachesFileOnceQueueIsFlushed()
        {
            Configure("All");

            Logger.LogInformation("first message");
            // Blocks until the queue is empty or the timeout passes, so the file and recorder hold
            // what was logged.
            Logger.WaitForEmptyMessageQueue(5000);

            string text = File.ReadAllText(Path.Combine(_dir, "trace.log"));
            // The formatter template "{severity}: {message}" turns an Information entry "first
            // message" into "Information: first message".
            Assert.Contains("Information: first message", text);
            Assert.Contains("flush dispatch queue", text);
            // The message must appear before the queue's flush marker, so it was written out ahead
            // of the flush.
            Assert.True(text.IndexOf("first message") < text.IndexOf("flush dispatch queue"));
            EntLib.LogEntry entry = Recorded().First(e => e.Message == "first message");
            // The logger stores the calling method's name, which here is the test method itself.
            Assert.Equal(nameof(LoggedMessageReachesFileOnceQueueIsFlushed), entry.ExtendedProperties["CallingMethod"].ToString());
        }

        [Fact]
        public void CategoryLevelFiltersBySeverity()
        {
            Configure("Warning");

            // Under the Warning switch, Warning passes and Information does not. A category that
            // is not configured refuses even Error.
            Assert.True(Logger.CanLogMessage("General", TraceEventType.Warning, 1));
            Assert.False(Logger.CanLogMessage("General", TraceEventType.Information, 1));
            Assert.False(Logger.CanLogMessage("Unknown", TraceEventType.Error, 1));

            Logger.LogInformation("dropped");
            Logger.LogError(new InvalidOperationException("broken"));
            Logger.WaitForEmptyMessageQueue(5000);

            EntLib.LogEntry[] entries = Recorded();
            Assert.DoesNotContain(entries, e => e.Message == "dropped");
            // Error passes the Warning switch. The exception's message becomes the entry message,
            // and its type shows up in the Exception property.
            EntLib.LogEntry error = Assert.Single(entries, e => e.Message == "broken");
            Assert.Contains("InvalidOperationException", error.ExtendedProperties["Exception"].ToString());
        }

        [Fact]
        public void DisabledLoggerWritesNothing()
        {
            // Enabled is false while the level is All, so only the flag can keep messages out.
            Configure("All", "false");

            Assert.False(Logger.IsLoggingEnabled());
            Logger.LogError("not written");
            Logger.WaitForEmptyMessageQueue(1000);

            // Not even the wait leaves an entry while logging is disabled.
            Assert.Empty(Recorded());
        }

        [Fact]
        public void TimedScopeNestsChildrenAndEndsWithDuration()
        {
            Configure("All");

            // Opens a scope. Messages logged before LogMessageEnd are expected to carry the outer
            // Id as their ParentMessageId.
            Logger.LogMessageContext outer = Logger.LogMessageBegin("Jobs", "Sync", "outer", TraceEventType.Information, 1);
            Logger.LogMessage("Jobs", "Sync", "child", TraceEventType.Information, 1, null, null);
            Logger.LogMessageEnd(outer, null);
            Logger.LogMessage("Jobs", "Sync", "after", TraceEventType.Information, 1, null, null);
            Logger.WaitForEmptyMessageQueue(5000);

            EntLib.LogEntry[] entries = Recorded().Where(e => e.Categories.Contains("Jobs")).ToArray();
            // The expected order is begin, child, the end entry the logger adds, and then the
            // message logged after the scope closed.
            Assert.Equal(new[] { "outer", "child", "End Log Message", "after" }, entries.Select(e => e.Message).ToArray());
            Func<EntLib.LogEntry, string> system = e => e.ExtendedProperties["LogMessageSystemData"].ToString();
            Assert.Contains("ParentMessageId=" + outer.Id, system(entries[1]));
            Assert.Contains("MessageType=MessageEnd", system(entries[2]));
            Assert.True(entries[2].ExtendedProperties.ContainsKey("Duration"));
            // Once ended, the scope no longer parents later messages.
            Assert.DoesNotContain("ParentMessageId", system(entries[3]));
        }

        [Fact]
        public void FilteredEndStillClosesItsScope()
        {
            Configure("Warning");

            // Under Warning, the scope's end entry is expected not to be recorded. It must still
            // close the scope, so "after" has no parent.
            Logger.LogMessageContext outer = Logger.LogMessageBegin("General", "Sync", "outer", TraceEventType.Warning, 1);
            Logger.LogMessageEnd(outer, null);
            Logger.LogMessage("General", "Sync", "after", TraceEventType.Warning, 1, null, null);
            Logger.WaitForEmptyMessageQueue(5000);

            EntLib.LogEntry after = Recorded().Single(e => e.Message == "after");
            Assert.DoesNotContain("ParentMessageId", after.ExtendedProperties["LogMessageSystemData"].ToString());
        }
    }
}
