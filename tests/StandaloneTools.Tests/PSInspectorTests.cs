/*
 * Checks the PowerShell inspector window and the property rows it builds. In the first test
 * Inspect runs a message loop until its window closes; a WinForms timer polls for that window,
 * copies values out of its grid into locals and closes it, and the assertions run afterwards. The
 * second test checks that property reads that hang or throw show "$null" within a bounded time
 * while other reads still return.
 */
using System;
using System.Linq;
using System.Management.Automation.Runspaces;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;
using PSInspector;
using Xunit;

namespace StandaloneTools.Tests
{
    public class PSInspectorTests
    {
        [Fact]
        public void InspectShowsEveryVariableAndFocusesTheNamedOne()
        {
            Runspace runspace = RunspaceFactory.CreateRunspace();
            runspace.Open();
            runspace.SessionStateProxy.SetVariable("folder", new System.IO.DirectoryInfo("/tmp"));
            runspace.SessionStateProxy.SetVariable("empty", null);
            string focused = null, folderText = null, emptyText = null;
            int rows = -1;
            bool expanded = false;

            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Returns early on each tick until the window exists; the timer is stopped before
                // the form closes so the tick runs only once past this point.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is Form1);
                if (form == null)
                    return;
                timer.Stop();
                var grid = (PropertyGridControl)form.Controls[0];
                var records = (PowershellObjectCollection)grid.SelectedObject;
                rows = records.Count;
                // Inspect was asked for "FOLDER" but the focused row is "folder", so matching
                // ignores case.
                focused = grid.FocusedRow?.Properties.Caption;
                expanded = grid.FocusedRow != null && grid.FocusedRow.Expanded;
                folderText = Record(records, "folder").Value.ToString();
                emptyText = Record(records, "empty").Value.ToString();
                form.Close();
            };
            timer.Start();
            new Inspector(runspace).Inspect("FOLDER");

            // true, false, null, PID of the opened session and the two set here
            Assert.Equal(6, rows);
            Assert.Equal("folder", focused);
            Assert.True(expanded);
            Assert.Equal(new System.IO.DirectoryInfo("/tmp").ToString(), folderText);
            // A variable set to null is displayed as "$null".
            Assert.Equal("$null", emptyText);
        }

        public class Sample
        {
            public string Fast => "fast";
            public string Slow { get { System.Threading.Thread.Sleep(20000); return "slow"; } }
            public string Failing { get { throw new InvalidOperationException(); } }
        }

        [Fact]
        public void HangingOrFailingGetterShowsNullAndLaterReadsStillWork()
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            var rows = new PowershellObjectWrapper(PowershellObject.AsPowershellObject(new Sample())).GetProperties();
            // Slow's getter sleeps 20 seconds; finishing between 2.5 and 10 seconds shows the read
            // was waited on and then abandoned rather than run to the end.
            Assert.InRange(watch.Elapsed.TotalSeconds, 2.5, 10);

            // Neither the abandoned nor the throwing getter raises here; both give "$null", and
            // Fast read afterwards still works.
            Assert.Equal("$null", rows["Slow"].GetValue(null).ToString());
            Assert.Equal("$null", rows["Failing"].GetValue(null).ToString());
            Assert.Equal("fast", rows["Fast"].GetValue(null).ToString());
            Assert.Equal(typeof(Sample).ToString(), rows["Type"].GetValue(null).ToString());
        }

        /// <summary>
        /// Linear search by name; null for an absent name, which then fails the test on .Value.
        /// </summary>
        private static GridRecord Record(PowershellObjectCollection records, string name)
        {
            for (int i = 0; i < records.Count; i++)
                if (records[i].Name == name)
                    return records[i];
            return null;
        }
    }
}
