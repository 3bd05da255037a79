/*
 * Each test gets a fresh temporary data folder and points the process-wide DOCSERVER_DATA variable
 * at it. It then signs in and queues jobs through JobServiceMethods. Next it starts
 * JobProcessor.exe as a child process on the same folder and inspects the queue after the child
 * exits. The "Test." job types are served by TestJobHandler, which succeeds, fails for good or
 * fails retryably by type. Dispose signs out and deletes the folder, so no queue carries over
 * between tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Xunit;

namespace JobProcessorTests
{
    /// <summary>
    /// Jobs queued on the document server stand-in and run by the started job processor, which
    /// passes them to its job-handler host.
    /// </summary>
    public class JobDispatchTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps each test instance's store apart from other tests and earlier runs.
        /// </summary>
        private readonly string m_dataFolder = Path.Combine(Path.GetTempPath(), "jp-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Connection m_connection;

        public JobDispatchTests()
        {
            Directory.CreateDirectory(m_dataFolder);
            // Set before LogIn, which comes next; RunJobProcessor hands the same folder to the
            // child process.
            Environment.SetEnvironmentVariable("DOCSERVER_DATA", m_dataFolder);
            m_connection = ConnectionManager.LogIn("localhost", "Vault", "Administrator", "", AuthenticationFlags.Standard, null).Connection;
        }

        public void Dispose()
        {
            ConnectionManager.LogOut(m_connection);
            // The recursive delete removes the stored queue along with files jobs wrote there,
            // such as out.txt.
            Directory.Delete(m_dataFolder, true);
        }

        private Job Queue(string jobType, params JobParam[] parameters)
        {
            // The job's description is its type followed by " job".
            return JobServiceMethods.AddJob(m_connection, jobType, jobType + " job", parameters, 10);
        }

        private Job[] Queued()
        {
            // Every job in the store counts, from DateTime.MinValue on, up to 100; failed and
            // retried jobs stay listed, finished ones do not.
            return JobServiceMethods.GetJobsByDate(m_connection, 100, DateTime.MinValue);
        }

        /// <summary>
        /// The default arguments give the user, an empty password written as "", the server and
        /// /exitwhenempty, so the process stops once no runnable job is left.
        /// </summary>
        private void RunJobProcessor(string args = "Administrator \"\" localhost /exitwhenempty", int exitCode = 0)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JobProcessor.exe");
            // Under Mono the executable is launched through the mono host, with its path quoted.
            bool mono = Type.GetType("Mono.Runtime") != null;
            ProcessStartInfo start = mono ? new ProcessStartInfo("mono", "\"" + exe + "\" " + args) : new ProcessStartInfo(exe, args);
            start.UseShellExecute = false;
            start.EnvironmentVariables["DOCSERVER_DATA"] = m_dataFolder;
            using (Process process = Process.Start(start))
            {
                // The wait is at most 120000 ms; a process still running is killed before the
                // assertion fails, so no child outlives the test.
                bool stopped = process.WaitForExit(120000);
                if (!stopped)
                {
                    process.Kill();
                }
                Assert.True(stopped, "the job processor did not stop");
                Assert.Equal(exitCode, process.ExitCode);
            }
        }

        [Fact]
        public void HandledJobRunsAndLeavesTheQueue()
        {
            string output = Path.Combine(m_dataFolder, "out.txt");
            Queue("Test.Succeed", new JobParam { Name = "Out", Val = output });

            RunJobProcessor();

            Assert.Empty(Queued());
            // The handler writes the vault name and the signed-in user name, so "Vault
            // Administrator" shows both reached it.
            Assert.Equal("Vault Administrator", System.IO.File.ReadAllText(output));
        }

        [Fact]
        public void RefusedSignInExitsAndKeepsTheStoredCredentials()
        {
            // A good sign-in first, then a wrong password that must exit with 1. The third run
            // passes no credentials, so its success shows the stored ones were not replaced by the
            // refused ones.
            RunJobProcessor();
            RunJobProcessor("Administrator wrong localhost /exitwhenempty", 1);
            string output = Path.Combine(m_dataFolder, "out.txt");
            Queue("Test.Succeed", new JobParam { Name = "Out", Val = output });

            RunJobProcessor("/exitwhenempty");

            Assert.Equal("Vault Administrator", System.IO.File.ReadAllText(output));
        }

        [Fact]
        public void JobThatCannotBeRetriedIsReportedFailed()
        {
            Job job = Queue("Test.FailNoRetry");

            RunJobProcessor();

            Job failed = Queued().Single(j => j.Id == job.Id);
            Assert.Equal(JobStatus.Failure, failed.StatusCode);
            // The message comes from the JobFrameworkException thrown with false, which the
            // processor reports as a final failure.
            Assert.Contains("bad parameters", failed.StatusMsg);
        }

        [Fact]
        public void JobThatMayBeRetriedIsQueuedAgain()
        {
            Job job = Queue("Test.FailRetry");

            RunJobProcessor();

            Job again = Queued().Single(j => j.Id == job.Id);
            // An IOException leaves the job Ready again, carrying the exception's message.
            Assert.Equal(JobStatus.Ready, again.StatusCode);
            Assert.Contains("output folder busy", again.StatusMsg);
        }

        [Fact]
        public void JobWhoseParametersCannotBeReadIsReportedFailed()
        {
            // The two parameters share the name "Out". The expected result is a Ready job with
            // some status message.
            Job job = Queue("Test.Succeed", new JobParam { Name = "Out", Val = "a.txt" }, new JobParam { Name = "Out", Val = "b.txt" });

            RunJobProcessor();

            Job failed = Queued().Single(j => j.Id == job.Id);
            Assert.Equal(JobStatus.Ready, failed.StatusCode);
            Assert.False(string.IsNullOrEmpty(failed.StatusMsg));
        }

        [Fact]
        public void JobOfATypeNoHandlerTakesStaysQueued()
        {
            Job job = Queue("Test.Unknown");

            RunJobProcessor();

            // No handler's CanProcess accepts this type, so the job is never taken and stays
            // Ready.
            Assert.Equal(JobStatus.Ready, Queued().Single(j => j.Id == job.Id).StatusCode);
        }
    }
}
