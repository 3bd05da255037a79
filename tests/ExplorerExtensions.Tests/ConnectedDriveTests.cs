using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.ConnectedDrive;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace ExplorerExtensions.Tests
{
    public class ConnectedDriveTests
    {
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
            File.WriteAllText(Path.Combine(workspace, "Designs", "notes.txt"), "not a folder");
            Environment.SetEnvironmentVariable("DESKTOP_CONNECTOR_WORKSPACE", workspace);
            try
            {
                using (AutodeskDriveBrowserDialog dialog = new AutodeskDriveBrowserDialog(new DialogInfo(), WhiteListType.SharedData))
                {
                    dialog.Show();
                    TreeList tree = FindControl<TreeList>(dialog);
                    TreeListNode drive = tree.Nodes.Cast<TreeListNode>().Single();
                    Assert.Equal("Designs", drive.GetValue(0).ToString());

                    drive.Expanded = true;
                    Stopwatch watch = Stopwatch.StartNew();
                    while (drive.Nodes.Count == 0 && watch.Elapsed < TimeSpan.FromSeconds(20))
                        Application.DoEvents();

                    // Folders only: the dialog's default picks folders and hides files.
                    Assert.Equal(new[] { "Bracket", "Housing" }, drive.Nodes.Cast<TreeListNode>().Select(n => n.GetValue(0).ToString()));
                    tree.FocusedNode = drive.Nodes.Cast<TreeListNode>().First();
                    Assert.Equal(Path.Combine(workspace, "Designs", "Bracket"), dialog.SelectedItem.FullPath);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("DESKTOP_CONNECTOR_WORKSPACE", null);
            }
        }

        [Fact]
        public void DriveWithoutConnector_IsNotOperationalAndExplainsWhy()
        {
            Environment.SetEnvironmentVariable("DESKTOP_CONNECTOR_WORKSPACE", null);
            Assert.False(ConnectedDriveUtils.IsDriveOperational());
            ConnectedDriveException error = Assert.Throws<ConnectedDriveException>(() => ConnectedDriveUtils.GetItemsByWorkspacePaths(new[] { "/tmp/x" }));
            Assert.True(error.IsNotInstalledException);
        }
    }
}
