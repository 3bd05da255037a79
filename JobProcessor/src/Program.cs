using System;
using System.Threading;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.JobHandlers;
using Connectivity.JobHandlers.Services.Request;

namespace JobProcessor
{
    /// <summary>
    /// The job processor's start: JobProcessor.exe [user password server] [/exitwhenempty].
    /// Credentials given are stored for later starts once they sign in; without them the stored ones are used. It
    /// runs the queue every PeriodInMinutes; with /exitwhenempty it stops once the queue is empty.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            bool exitWhenEmpty = Array.IndexOf(args, "/exitwhenempty") >= 0;
            bool given = args.Length >= 3 && !args[0].StartsWith("/");
            Credentials credentials = given ? new Credentials(args[0], args[1], args[2], AuthenticationFlags.Standard) : JobProcessorConfig.Instance.UserCredentials;
            if (credentials == null)
            {
                Console.Error.WriteLine("No stored credentials: start with user password server.");
                return 1;
            }
            JobDispatcher signedIn;
            try
            {
                signedIn = new JobDispatcher(credentials.UserName, credentials.Password, credentials.Server, credentials.AuthType, IntPtr.Zero);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Sign-in refused: " + e.Message);
                return 1;
            }
            if (given)
            {
                JobProcessorConfig.Instance.UserCredentials = credentials;
            }
            using (JobDispatcher dispatcher = signedIn)
            {
                dispatcher.JobStarted += job => Console.WriteLine("Job {0} {1} started", job.Id, job.JobType);
                dispatcher.JobCompleted += (job, outcome) => Console.WriteLine("Job {0} {1}: {2}", job.Id, job.JobType, outcome);
                while (true)
                {
                    if (!dispatcher.ExecuteNextJob())
                    {
                        if (exitWhenEmpty)
                        {
                            break;
                        }
                        Thread.Sleep(JobProcessorConfig.Instance.PeriodInMilliseconds);
                    }
                }
            }
            // The handlers' shutdown step, then the host ends with this process.
            ServiceRequestManager.Instance.Execute(new ReleaseHanlderComObjectRequest());
            ServiceRequestManager.Instance.StopHost();
            return 0;
        }
    }
}
