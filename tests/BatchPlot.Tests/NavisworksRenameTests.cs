/*
 * Checks the rename handler that ExtHandlerMgr returns for a .nwd file. A temporary file is
 * renamed through AcquireRename and then DoRename, with two operation nodes pointing at the same
 * local copy. The test checks for one result, the file moved on disk with its content intact, the
 * node's NewFileName, and a single progress step. The temporary folder is deleted in a finally
 * block.
 */
using System.Collections.Generic;
using System.IO;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;
using Xunit;
using ProxyFile = Connectivity.Proxies.Document.DocumentServiceProxy.File;

namespace BatchPlot.Tests
{
    public class NavisworksRenameTests
    {
        /// <summary>
        /// Progress notifier that only counts IncrementProgress calls in Steps. Its other members
        /// are plain settable properties.
        /// </summary>
        private class Progress : IProgressNotifier
        {
            public int NumFiles { get; set; }
            public string Status { get; set; }
            public bool CancellationPending { get; set; }
            public int Steps;

            public void IncrementProgress()
            {
                Steps++;
            }
        }

        [Fact]
        public void TheNwdHandlerFoundByExtensionRenamesTheLocalCopyOnce()
        {
            string folder = Path.Combine(Path.GetTempPath(), "nwdrename-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string oldPath = Path.Combine(folder, "site.nwd");
                System.IO.File.WriteAllText(oldPath, "model");
                // The version comes from a proxy File with Id 11, MasterId 7 and the file's
                // current name.
                FileVersion version = new FileVersion(new ProxyFile { Id = 11, MasterId = 7, Name = "site.nwd" });

                // No file class is passed, so the handler is chosen from the .nwd extension.
                object[] handlers = (object[])new ExtHandlerMgr().GetCommandHandler("document.rename", oldPath, null);
                IRenameExtensionHandler handler = Assert.IsAssignableFrom<IRenameExtensionHandler>(Assert.Single(handlers));
                // Pins the handler to its namespace by asserting that namespace.
                Assert.Equal("Connectivity.Explorer.ExtensionHandlerNavisworks", handler.GetType().Namespace);

                // Two nodes of the same local copy: the file is renamed once.
                List<PluginOperationNode> nodes = new List<PluginOperationNode> { new PluginOperationNode(version, oldPath), new PluginOperationNode(version, oldPath) };
                // AcquireRename records the new name and the nodes. It must be called before
                // DoRename, which acts on them.
                handler.AcquireRename(version.File, "plant.nwd", false, nodes);
                Progress progress = new Progress();
                List<RenameResult> results;
                Dictionary<string, string> projectNodes;
                // DoRename reports through its out parameters; this test expects it to return
                // false.
                Assert.False(handler.DoRename(progress, out results, out projectNodes));

                // Two nodes were passed, but only one result is expected because both name the
                // same file.
                Assert.True(Assert.Single(results).Success);
                Assert.Equal("plant.nwd", nodes[0].NewFileName);
                Assert.False(System.IO.File.Exists(oldPath));
                Assert.Equal("model", System.IO.File.ReadAllText(Path.Combine(folder, "plant.nwd")));
                // Exactly one progress step, matching the single rename.
                Assert.Equal(1, progress.Steps);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
