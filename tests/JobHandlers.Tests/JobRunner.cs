using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Xunit;
using File = Autodesk.Connectivity.WebServices.File;

namespace JobHandlersTests
{
    /// <summary>
    /// A store of the document server stand-in of its own, with files added and jobs queued as the
    /// explorer client does, and the started job processor that runs the queued jobs through its
    /// job-handler host (where the handlers are registered by its App.config).
    /// </summary>
    public abstract class JobRunner : IDisposable
    {
        private readonly string m_dataFolder = Path.Combine(Path.GetTempPath(), "jh-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly Connection m_connection;

        protected JobRunner()
        {
            Directory.CreateDirectory(m_dataFolder);
            Environment.SetEnvironmentVariable("DOCSERVER_DATA", m_dataFolder);
            m_connection = ConnectionManager.LogIn("localhost", "Vault", "Administrator", "", AuthenticationFlags.Standard, null).Connection;
        }

        public void Dispose()
        {
            ConnectionManager.LogOut(m_connection);
            Directory.Delete(m_dataFolder, true);
        }

        protected DocumentService Documents
        {
            get { return m_connection.WebServiceManager.DocumentService; }
        }

        /// <summary> Adds a file with the text as its content to a folder under the root, made when missing. </summary>
        protected File AddFile(string folderName, string fileName, string content)
        {
            Folder folder = Documents.FindFoldersByPaths(new[] { "$/" + folderName }).FirstOrDefault(f => f != null)
                ?? Documents.AddFolder(folderName, Documents.GetFolderRoot().Id, false);
            return Documents.AddFile(folder.Id, fileName, "added", DateTime.Now, null, null, null, null, null, FileClassification.None, false,
                Encoding.UTF8.GetBytes(content));
        }

        protected string Content(File file)
        {
            byte[] content;
            Documents.DownloadFile(file.Id, true, out content);
            return Encoding.UTF8.GetString(content);
        }

        protected File FindFile(string path)
        {
            return Documents.FindLatestFilesByPaths(new[] { path }).FirstOrDefault(f => f != null && f.Id > 0);
        }

        protected Job Queue(string jobType, params string[] nameValues)
        {
            JobParam[] parameters = Enumerable.Range(0, nameValues.Length / 2)
                .Select(i => new JobParam { Name = nameValues[2 * i], Val = nameValues[2 * i + 1] }).ToArray();
            return JobServiceMethods.AddJob(m_connection, jobType, jobType + " job", parameters, 10);
        }

        protected Job[] Queued()
        {
            return JobServiceMethods.GetJobsByDate(m_connection, 100, DateTime.MinValue);
        }

        /// <summary> Runs the job processor on this store, or on the store of the data folder given. </summary>
        protected void RunJobProcessor(string dataFolder = null)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JobProcessor.exe");
            bool mono = Type.GetType("Mono.Runtime") != null;
            string args = "Administrator \"\" localhost /exitwhenempty";
            ProcessStartInfo start = mono ? new ProcessStartInfo("mono", "\"" + exe + "\" " + args) : new ProcessStartInfo(exe, args);
            start.UseShellExecute = false;
            start.EnvironmentVariables["DOCSERVER_DATA"] = dataFolder ?? m_dataFolder;
            // The Revit helper host (add-sheets job) is named by a backslashed path, which Mono takes with this setting.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                bool stopped = process.WaitForExit(120000);
                if (!stopped)
                    process.Kill();
                Assert.True(stopped, "the job processor did not stop");
                Assert.Equal(0, process.ExitCode);
            }
        }

        /// <summary> Runs the job processor where the Inventor host is installed (the plain host of its stand-in). </summary>
        protected void RunJobProcessorWithInventor()
        {
            Environment.SetEnvironmentVariable("INVENTOR_SERVER", "1");
            try
            {
                RunJobProcessor();
            }
            finally
            {
                Environment.SetEnvironmentVariable("INVENTOR_SERVER", null);
            }
        }
    }
}
