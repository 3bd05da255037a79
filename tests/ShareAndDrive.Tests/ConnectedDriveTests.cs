/*
 * The drive browser dialog and the drive utilities are tested against a workspace named by the
 * DESKTOP_CONNECTOR_WORKSPACE environment variable. The browse test builds folders, shows the
 * dialog and expands its drive node. It then runs posted continuations on a test-owned
 * synchronization context until the children appear, and checks the listing and the selected path.
 * The other test clears the variable and expects the drive to report that it is not installed.
 * Both tests change process-wide state, and the browse test restores it in finally.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Connectivity.Explorer.ConnectedDrive;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace ShareAndDrive.Tests
{
    public class ConnectedDriveTests
    {
        /// <summary>
        /// Only Post is queued, so awaited continuations run on the test thread when RunPosted is
        /// called.
        /// </summary>
        private sealed class ThisThreadContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<Action> m_posted = new ConcurrentQueue<Action>();

            public override void Post(SendOrPostCallback d, object state) => m_posted.Enqueue(() => d(state));

            public void RunPosted()
            {
                // Dequeuing until the queue is empty also runs callbacks that are posted while
                // earlier ones execute.
                while (m_posted.TryDequeue(out Action action))
                    action();
            }
        }

        /// <summary>
        /// This is a depth-first search through child controls in order. It returns the first T
        /// found, or null when there is none.
        /// </summary>
        internal static T FindControl<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T ?? FindControl<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void BrowseDrive_ListsDrivesAndLoadsFoldersOnExpand()
        {
            string workspace = Path.Combine(Path.GetTempPath(), "drive-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(workspace, "Designs", "Bracket"));
            Directory.CreateDirectory(Path.Combine(workspace, "Designs", "Housing"));
            // notes.txt lets the test show that files are hidden from the tree.
            File.WriteAllText(Path.Combine(workspace, "Designs", "notes.txt"), "not a folder");
            Environment.SetEnvironmentVariable("DESKTOP_CONNECTOR_WORKSPACE", workspace);
            SynchronizationContext testContext = SynchronizationContext.Current;
            try
            {
                using (AutodeskDriveBrowserDialog dialog = new AutodeskDriveBrowserDialog(new DialogInfo(), WhiteListType.SharedData))
                {
                    dialog.Show();
                    TreeList tree = FindControl<TreeList>(dialog);
                    // The only top node is the workspace's one top folder, "Designs".
                    TreeListNode drive = tree.Nodes.Cast<TreeListNode>().Single();
                    Assert.Equal("Designs", drive.GetValue(0).ToString());

                    // The expand awaits its listing; its continuation comes back to this thread as on
                    // the UI thread. (Mono's WinForms context posts to the first thread that ran a
                    // window, which an earlier test may have ended.)
                    ThisThreadContext uiContext = new ThisThreadContext();
                    SynchronizationContext.SetSynchronizationContext(uiContext);
                    drive.Expanded = true;
                    Stopwatch watch = Stopwatch.StartNew();
                    // This loop pumps queued continuations and WinForms messages until the
                    // folder's children load or 20 seconds pass. If time runs out, the assertion
                    // below fails.
                    while (drive.Nodes.Count == 0 && watch.Elapsed < TimeSpan.FromSeconds(20))
                    {
                        uiContext.RunPosted();
                        Application.DoEvents();
                    }

                    // Folders only: the dialog's default picks folders and hides files.
                    Assert.Equal(new[] { "Bracket", "Housing" }, drive.Nodes.Cast<TreeListNode>().Select(n => n.GetValue(0).ToString()));
                    // Focusing the first child, "Bracket", sets the dialog's selected item to that
                    // folder's full path.
                    tree.FocusedNode = drive.Nodes.Cast<TreeListNode>().First();
                    Assert.Equal(Path.Combine(workspace, "Designs", "Bracket"), dialog.SelectedItem.FullPath);
                }
            }
            finally
            {
                // The saved context is restored and the variable cleared even when an assertion
                // fails.
                SynchronizationContext.SetSynchronizationContext(testContext);
                Environment.SetEnvironmentVariable("DESKTOP_CONNECTOR_WORKSPACE", null);
            }
        }

        [Fact]
        public void DriveWithoutConnector_IsNotOperationalAndExplainsWhy()
        {
            Environment.SetEnvironmentVariable("DESKTOP_CONNECTOR_WORKSPACE", null);
            Assert.False(ConnectedDriveUtils.IsDriveOperational());
            // With no workspace set, listing items throws an exception flagged as not installed.
            ConnectedDriveException error = Assert.Throws<ConnectedDriveException>(() => ConnectedDriveUtils.GetItemsByWorkspacePaths(new[] { "/tmp/x" }));
            Assert.True(error.IsNotInstalledException);
        }
    }
}
