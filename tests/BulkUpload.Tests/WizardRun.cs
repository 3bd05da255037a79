/*
 * Test fixture that runs the wizard once from start to end. The constructor creates a source
 * folder with four files, points server data, preferences, work and report folders into Root, and
 * copies a default project file. It then starts a timer that records and closes modal dialogs, and
 * runs each named step in order. Step stores any exception under the step's name, and once a step
 * has failed, each later step stores a wrapping failure without running. Tests call Check for the
 * step they depend on. Pump drives the message loop so that the wizard, its threads and the timer
 * make progress on the test thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using BulkUpload;
using BulkUpload.BApp;

namespace BulkUpload.Tests
{
    /// <summary>
    /// One run of the wizard against the document server stand-in, step by step as a user clicks
    /// Next: sign in, gather a folder of files the run makes, scan and export its report, map the
    /// folders, copy and validate, choose the files and upload them.
    /// Each step keeps its failure, so each test checks its own step.
    /// </summary>
    public sealed class WizardRun : IDisposable
    {
        /// <summary>
        /// A fresh root for each run, holding the source files, server data, preferences, work
        /// copy, reports and dialog log.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "BulkUploadTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Keyed by step name. A step with no entry succeeded.
        /// </summary>
        public readonly Dictionary<string, Exception> Failures = new Dictionary<string, Exception>();
        /// <summary>
        /// The title and control texts of each dialog the timer closed, in order.
        /// </summary>
        public readonly List<string> Dialogs = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks only while messages are pumped, so dialogs are closed inside
        /// Pump's DoEvents calls. The interval is 300 ms.
        /// </summary>
        private readonly System.Windows.Forms.Timer m_dialogCloser = new System.Windows.Forms.Timer { Interval = 300 };
        public WizardForm Form;
        public string ScanReportPath;

        public string SourceFolder { get { return Path.Combine(Root, "source"); } }

        public WizardRun()
        {
            Directory.CreateDirectory(Path.Combine(SourceFolder, "sub"));
            File.WriteAllText(Path.Combine(SourceFolder, "readme.txt"), "first file");
            File.WriteAllText(Path.Combine(SourceFolder, "sub", "notes.dat"), "second file");
            // An assembly (the Inventor stand-in's document form) naming the part in the subfolder.
            File.WriteAllText(Path.Combine(SourceFolder, "sub", "part.ipt"), "<Document SoftwareVersion=\"28\" />");
            // The assembly refers to part.ipt by its absolute path in the source folder. The
            // upload test later checks that this path was rewritten to the work copy.
            File.WriteAllText(Path.Combine(SourceFolder, "asm.iam"), "<Document SoftwareVersion=\"28\"><Reference FileID=\"1\" Path=\""
                + Path.Combine(SourceFolder, "sub", "part.ipt") + "\" /></Document>");
            // Server data goes under Root, so each run starts with an empty server.
            Environment.SetEnvironmentVariable("DOCSERVER_DATA", Path.Combine(Root, "server"));
            Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.FilePath = Path.Combine(Root, "prefs.xml");
            BulkUpload.Model.Settings.Instance.TempFolderForCopy = Path.Combine(Root, "work");
            BulkUpload.Model.Settings.Instance.ScanReportFolder = Path.Combine(Root, "reports");
            BulkUpload.Model.Settings.Instance.UploadReportFolder = Path.Combine(Root, "reports");
            GlobalSettings.Instance.InAutoMode = true;
            GlobalSettings.Instance.SelectedDataFolder = SourceFolder;
            // The tool copies its default project from beside its program, which under the test
            // host is the test's folder; it is put where the tool keeps it instead.
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Built from the parent of the roaming AppData folder. Separators are swapped to the
            // platform's before the directory is created, and an existing copy is left in place.
            string projectCopy = Path.GetDirectoryName(appData) + @"\Local Settings\Temp\Designs.ipj";
            Directory.CreateDirectory(Path.GetDirectoryName(projectCopy.Replace('\\', Path.DirectorySeparatorChar)));
            if (!File.Exists(projectCopy))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Designs.ipj"), projectCopy);
            // A message box the wizard shows is noted and answered with its default button.
            m_dialogCloser.Tick += (s, e) =>
            {
                // The open forms are copied to a list first, because closing a form changes
                // Application.OpenForms while it is being enumerated.
                foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    BulkUpload.Forms.UploadForm upload = open as BulkUpload.Forms.UploadForm;
                    // Skips the wizard form, any form that is not modal, and the upload form while
                    // its upload thread is still running. && binds tighter than ||.
                    if (open == Form || !open.Modal || upload != null && upload.UploadProgressControl.UploadThread.IsAlive)
                        continue;
                    // The record is the dialog's title followed by the texts of its direct child
                    // controls, joined with " | ". It is also appended to dialogs.txt under Root.
                    Dialogs.Add(open.Text + ": " + string.Join(" | ", open.Controls.Cast<Control>().Select(c => c.Text)));
                    File.AppendAllText(Path.Combine(Root, "dialogs.txt"), Dialogs[Dialogs.Count - 1] + Environment.NewLine);
                    open.Close();
                }
            };
            m_dialogCloser.Start();

            Step("signin", () =>
            {
                // Signs in as Administrator with an empty password. On failure, every error
                // message is joined into the exception text.
                LogInResult login = ConnectionManager.LogIn("localhost", "Vault", "Administrator", "", AuthenticationFlags.Standard, null);
                if (!login.Success)
                    throw new InvalidOperationException(string.Join("\n", login.ErrorMessages.Values));
                LoginHelper.Instance.Connection = login.Connection;
                Form = new WizardForm();
                if (!WizardController.Instance.Start(Form))
                    throw new InvalidOperationException("The wizard did not start.");
                Form.Show();
                // Pump with a condition that is always true runs one pass plus a final DoEvents,
                // which lets the shown form paint and settle.
                Pump(() => true);
            });
            Step("gather", () => Next(WizardStepType.GatherData));
            // Auto mode only added the data folder; the rest goes as a user clicks Next.
            Step("scan", () =>
            {
                Next(WizardStepType.DataScanReportFix);
                DataScanReportFixControl scan = (DataScanReportFixControl)WizardController.Instance.CurrentControl;
                // Waits, for at most 30 s, until the scan control reports that it has stopped
                // scanning.
                Pump(() => !scan.IsScanning);
            });
            Step("scan report", () =>
            {
                var export = (ExportScanReportCommand)CommandMgr.Instance.LookupCommand(typeof(ExportScanReportCommand));
                // Exports the scan report as CSV. The written path is kept in ScanReportPath for
                // the report test.
                if (!export.Execute(ExportScanReportCommand.ReportFormat.Csv, true, out ScanReportPath))
                    throw new InvalidOperationException("The scan report was not written.");
            });
            Step("map", () => Next(WizardStepType.VaultStructure));
            Step("validate", () =>
            {
                Next(WizardStepType.FinalValidation);
                // Reads the private copy thread of the validation control by reflection, then
                // pumps until that thread has ended.
                var copy = (Thread)typeof(DataFinalValidationControl).GetField("m_copyRedirectThread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(WizardController.Instance.CurrentControl);
                Pump(() => !copy.IsAlive);
            });
            Step("subset", () => Next(WizardStepType.DataSubSetting));
            Step("upload", () =>
            {
                // The last Next has no expected step to compare against. It waits for Next to be
                // enabled, clicks it and pumps once.
                Pump(() => WizardController.Instance.CurrentControl.EnableNavigateNext);
                WizardController.Instance.Next();
                Pump(() => true);
            });
        }

        private void Step(string name, Action action)
        {
            // The loop returns on its first pass, so it acts as "if any step has failed". For
            // example, if "scan" threw, then "scan report" and every later step store an
            // InvalidOperationException whose inner exception is the scan failure.
            foreach (Exception earlier in Failures.Values)
            {
                Failures[name] = new InvalidOperationException("An earlier step failed.", earlier);
                return;
            }
            try
            {
                action();
            }
            catch (Exception e)
            {
                // Catching here lets the constructor finish, so tests of earlier steps still run
                // and report normally.
                Failures[name] = e;
            }
        }

        public void Check(string step)
        {
            Exception failure;
            // A step with no stored failure makes Check return normally.
            if (Failures.TryGetValue(step, out failure))
                throw new Exception(step + " failed: " + failure, failure);
        }

        /// <summary>Clicks Next and checks the wizard reached the step.</summary>
        private void Next(WizardStepType expected)
        {
            // If Next stays disabled, Pump gives up after 30 s and Next is clicked anyway. The
            // step check below then reports where the wizard actually stopped.
            Pump(() => WizardController.Instance.CurrentControl.EnableNavigateNext);
            WizardController.Instance.Next();
            Pump(() => true);
            WizardStepType reached = WizardController.Instance.CurrentControl.NavigateStep;
            if (reached != expected)
                throw new InvalidOperationException("At " + reached + ", not " + expected);
        }

        /// <summary>Runs the message loop until the condition holds (at most 30 s).</summary>
        public static void Pump(Func<bool> done)
        {
            // The loop always makes at least one pass of DoEvents and a 20 ms sleep, and it ends
            // when the condition holds or 30 s have gone by. The final DoEvents handles messages
            // queued after the last check.
            DateTime end = DateTime.Now.AddSeconds(30);
            do
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            while (!done() && DateTime.Now < end);
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Form is still null when sign-in failed before the wizard was created.
            if (Form != null)
                Form.Dispose();
        }
    }
}
