/*
 * Exercises the drawing handlers that the explorer's extension-handler manager returns for .dwg
 * files: batch plot, rename, replace, and copy and cut. Drawings are small tab-separated text
 * files. A TYPE line marks the kind, LAYOUT lines describe sheets and REF lines name referenced
 * files. The rename and replace tests sign in and use AddDrawings to put Part.dwg and Plan.dwg
 * into $/Drawings. They then call the handler's dependents, acquire and execute steps in order,
 * and check that Plan.dwg's REF line is rewritten to the new name. The plot test sets environment
 * variables for the host executable and the output folder; Dispose clears both and removes the
 * output folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Connectivity.WebServices.Store;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Proxies.Security;
using Connectivity.Proxies.Utils;
using Connectivity.Services.Document;
using ExplorerClient.Tests;
using Xunit;
using File = System.IO.File;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
using IProgressNotifier = Connectivity.Request.Document.Currency.IProgressNotifier;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace ExtensionHandlers.Tests
{
    /// <summary>
    /// The drawing (.dwg) handlers (038) as the explorer client finds them by extension. Drawings
    /// are the engine stand-in's text files; the sheet Plan.dwg references Part.dwg beside it.
    /// </summary>
    public class AutocadExtHandlerTests : IDisposable
    {
        /// <summary>
        /// A new Guid per test instance keeps each run's plot output apart from other runs in the
        /// shared temp folder.
        /// </summary>
        private readonly string m_output = Path.Combine(Path.GetTempPath(), "dwg-plot-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// A progress sink that never asks to cancel, since CancellationPending stays false unless
        /// set, and ignores each increment.
        /// </summary>
        private class Progress : IProgressNotifier
        {
            public int NumFiles { get; set; }
            public string Status { get; set; }
            public bool CancellationPending { get; set; }

            public void IncrementProgress()
            {
            }
        }

        public void Dispose()
        {
            // Environment variables are process-wide, so they are cleared here to keep the plot
            // test's settings from reaching other tests.
            Environment.SetEnvironmentVariable("AUTOCAD_EXE_PATH", null);
            Environment.SetEnvironmentVariable("BATCHPLOT_OUTPUT", null);
            if (Directory.Exists(m_output))
                Directory.Delete(m_output, true);
        }

        private static UiSession SignedIn()
        {
            UiSession session = UiSession.Run(icon => new Workgroup(icon));
            session.SignInWith("Administrator", "");
            session.WaitUntil(() => session.App.GetVdfConnection() != null);
            return session;
        }

        /// <summary> $/Drawings with Part.dwg and Plan.dwg (referencing it), their writable local copies in the work folder's Drawings. </summary>
        private static Dictionary<string, FileVersion> AddDrawings(string work)
        {
            // The service layer is signed in separately, and its context is stored in
            // CommonProxyInfo before any FolderServices call below.
            SecurityContext context = new SecurityContext("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "");
            SecurityServiceMethods.SignIn(context);
            CommonProxyInfo.Instance.SecurityContext = context;
            string local = Path.Combine(work, "Drawings");
            Directory.CreateDirectory(local);
            // Part.dwg holds only a TYPE line; Plan.dwg adds a REF line, numbered 1, that names
            // Part.dwg by its bare file name.
            File.WriteAllText(Path.Combine(local, "Part.dwg"), "TYPE\tAcad\n");
            File.WriteAllText(Path.Combine(local, "Plan.dwg"), "TYPE\tAcad\nREF\t1\tPart.dwg\n");
            Folder folder = FolderServices.Instance.AddFolder(FolderServices.Instance.GetRootFolder(), "Drawings", false);
            Dictionary<string, FileVersion> versions = new Dictionary<string, FileVersion>();
            foreach (string name in new[] { "Part.dwg", "Plan.dwg" })
            {
                // The dependency arguments are null here, so the server records no link from
                // Plan.dwg to Part.dwg; the tests add the parent node by hand instead.
                versions[name] = FolderServices.Instance.AddFile(folder, Path.Combine(local, name), "added", null, null, null, null, null, FileClassification.DesignDocument, false).FileVersion;
                // Attributes are reset to Normal so the local copies are writable, which the later
                // steps need when they rewrite Plan.dwg or copy Part.dwg.
                File.SetAttributes(Path.Combine(local, name), FileAttributes.Normal);
            }
            return versions;
        }

        [Fact]
        public void ADrawingLayoutPlotsThroughTheHostToTheFileDeviceOncePerCopy()
        {
            string drawing = Path.Combine(m_output, "Site.dwg");
            Directory.CreateDirectory(m_output);
            // One layout, "Sheet A3", sized 420 by 297 on the PrintToFile device; since the width
            // exceeds the height, the sheet is expected to be landscape.
            File.WriteAllText(drawing, "TYPE\tAcad\nLAYOUT\tSheet A3\tPrintToFile\t420\t297\t0\n");
            using (UiSession session = UiSession.Run(icon => new Workgroup(icon)))
            {
                // GetCommandHandler returns an object array; Assert.Single requires exactly one
                // handler for this file and command, and IsType requires that exact class.
                IPrintHandler handler = Assert.IsType<Connectivity.Explorer.ExtensionHandlerAutocad.AutocadPrintHandler>(
                    Assert.Single((object[])ExplorerApp.Instance.ExtHandlerManager.GetCommandHandler("document.batchplot", drawing, "DesignDocument")));
                // No drawing host is recorded as installed: the handler says so.
                Assert.Equal("Application Error", Assert.Throws<Exception>(() => handler.Pages(new FileInfo(drawing))).Message);

                // With a host path set, Pages no longer throws; BATCHPLOT_OUTPUT sends the file
                // device's output to the out folder under m_output.
                Environment.SetEnvironmentVariable("AUTOCAD_EXE_PATH", "/opt/acad/acad.exe");
                Environment.SetEnvironmentVariable("BATCHPLOT_OUTPUT", Path.Combine(m_output, "out"));
                List<Page> pages = handler.Pages(new FileInfo(drawing));
                // The model space comes first, followed by each layout from the LAYOUT lines,
                // which gives two pages here.
                Assert.Equal(new[] { "Model", "Sheet A3" }, pages.ConvertAll(p => p.Sheet).ToArray());
                Page sheet = pages[1];
                Assert.Equal(PrinterUtil.FileDevice, sheet.Device);
                Assert.Equal(PageSetup.SetupOrientation.Landscape, sheet.Setup.Orientation);

                // Two copies give two files named drawing-sheet-copy, such as Site-Sheet A3-1.txt
                // and Site-Sheet A3-2.txt.
                sheet.Copies = 2;
                handler.Print(sheet);
                ((IDisposable)handler).Dispose();

                string[] printed = Directory.GetFiles(Path.Combine(m_output, "out"));
                // Directory.GetFiles does not promise an order, so an ordinal sort makes the
                // comparison and printed[0] predictable.
                Array.Sort(printed, StringComparer.Ordinal);
                Assert.Equal(new[] { "Site-Sheet A3-1.txt", "Site-Sheet A3-2.txt" }, Array.ConvertAll(printed, Path.GetFileName));
                string printOut = File.ReadAllText(printed[0]);
                Assert.Contains("Printer: " + PrinterUtil.FileDevice, printOut);
                // The landscape sheet goes on the file device's A3 paper, which stands portrait: turned a quarter, fitted.
                Assert.Contains("Rotation: ac90degrees", printOut);
                Assert.Contains("Plot type: acExtents, centered", printOut);
                Assert.Contains("Scale: acScaleToFit", printOut);
            }
        }

        [Fact]
        public void RenamingAReferencedDrawingCopiesItToTheNewNameAndRepointsItsParent()
        {
            using (UiSession session = SignedIn())
            {
                // The working folder lies under the session's data folder, so each session gets
                // its own local copies.
                string work = Path.Combine(session.DataFolder, "work");
                Dictionary<string, FileVersion> drawings = AddDrawings(work);
                IRenameExtensionHandler handler = Assert.IsAssignableFrom<IRenameExtensionHandler>(
                    Assert.Single((object[])ExplorerApp.Instance.ExtHandlerManager.GetCommandHandler("document.rename", "Part.dwg", null)));
                Assert.Equal("Connectivity.Explorer.ExtensionHandlerAutocad", handler.GetType().Namespace);

                // The helper is built on the work folder and passed by ref, which lets the handler
                // replace it.
                GetFileVersionDependentsHelper helper = new GetFileVersionDependentsHelper(work);
                List<PluginOperationNode> nodes = handler.GetDependents(drawings["Part.dwg"], false, ref helper);
                string part = Path.Combine(work, "Drawings", "Part.dwg"), plan = Path.Combine(work, "Drawings", "Plan.dwg");
                // For the renamed drawing the handler returns a single node: the file itself, at
                // its local path in the Drawings folder.
                Assert.Equal(part, Assert.Single(nodes).LocalPath);
                // A null restriction means the handler allows the rename of this path.
                Assert.Null(handler.GetRenameFileRestriction(part));
                // The server stand-in keeps no links between files, so the referencing sheet's node is added as its parent would be.
                nodes.Add(new PluginOperationNode(drawings["Plan.dwg"], plan));

                // AcquireRename must come before DoRename: it records the new name, Bolt.dwg, and
                // the nodes the rename will touch.
                handler.AcquireRename(drawings["Part.dwg"].File, "Bolt.dwg", false, nodes);
                List<RenameResult> results;
                Dictionary<string, string> projects;
                // The test expects DoRename to return false while every result reports success;
                // the projects map is not checked.
                Assert.False(handler.DoRename(new Progress(), out results, out projects));

                Assert.All(results, r => Assert.True(r.Success));
                Assert.True(File.Exists(Path.Combine(work, "Drawings", "Bolt.dwg")));
                // The parent's REF line now points to the new name through a relative path, for
                // example REF, 1, then .\Bolt.dwg on Windows.
                Assert.Contains("REF\t1\t." + Path.DirectorySeparatorChar + "Bolt.dwg", File.ReadAllLines(plan));
            }
        }

        [Fact]
        public void ReplacingAReferencedDrawingRepointsItsParentAndRefusesNonPlainDrawings()
        {
            using (UiSession session = SignedIn())
            {
                string work = Path.Combine(session.DataFolder, "work");
                Dictionary<string, FileVersion> drawings = AddDrawings(work);
                IReplaceExtensionHandler handler = Assert.IsAssignableFrom<IReplaceExtensionHandler>(
                    Assert.Single((object[])ExplorerApp.Instance.ExtHandlerManager.GetCommandHandler("document.replace", "Part.dwg", null)));

                // The replaced drawing yields one node, already marked as a Replace operation.
                PluginOperationNode part = Assert.Single(handler.GetDependents(drawings["Part.dwg"]));
                Assert.Equal(PluginOperationNode.FileOperationType.Replace, part.OperationType);
                string plan = Path.Combine(work, "Drawings", "Plan.dwg"), electrical = Path.Combine(work, "Drawings", "Panel.dwg");
                // A plain drawing, with a TYPE of Acad, has no restriction; the file typed Ace
                // below gets a message that names it.
                Assert.Null(handler.GetReplaceFileRestriction(plan));
                File.WriteAllText(electrical, "TYPE\tAce\n");
                Assert.Contains("Panel.dwg", handler.GetReplaceFileRestriction(electrical));

                // The sheet that references the part, as the server's link would add it; the part is taken over by Screw.dwg.
                PluginOperationNode parent = new PluginOperationNode(drawings["Plan.dwg"], plan) { OperationType = PluginOperationNode.FileOperationType.Overwrite };
                // This links the part under the sheet as its child, so UpdateReferences can find
                // which parent file names it.
                parent.AddChild(part, false, "AutoCAD", "1", false, null);
                part.LocalPath = Path.Combine(work, "Drawings", "Part.dwg");
                // Marking the part as a copy with a new file name is what makes UpdateReferences
                // rewrite the parent's REF line to Screw.dwg.
                part.OperationType = PluginOperationNode.FileOperationType.Copy;
                part.NewFileName = "Screw.dwg";
                string projectNode;
                // Both nodes are passed, yet exactly one status is expected, and it must be
                // Success.
                List<PluginStatus> statuses = handler.UpdateReferences(new List<PluginOperationNode> { part, parent }, new Progress(), out projectNode);

                Assert.Equal(PluginStatus.PluginStatusCode.Success, Assert.Single(statuses).StatusCode);
                Assert.Contains("REF\t1\t." + Path.DirectorySeparatorChar + "Screw.dwg", File.ReadAllLines(plan));
            }
        }

        [Fact]
        public void CopyAndCutOfDrawingsIsNeverOfferedForPasting()
        {
            // No UI session is needed: a fresh ExtHandlerMgr is enough to find this handler by
            // command name and file name.
            IPastableObjectHandler handler = Assert.IsAssignableFrom<IPastableObjectHandler>(
                Assert.Single((object[])new ExtHandlerMgr().GetCommandHandler("document.filecopyandcut", "Plan.dwg", null)));
            Assert.Equal("Connectivity.Explorer.ExtensionHandlerAutocad", handler.GetType().Namespace);
            List<IPastable> objects = new List<IPastable>();
            Assert.False(handler.Valid);
            // The handler reports itself as not valid, and Check refuses a copy even with an empty
            // list of objects.
            Assert.False(handler.Check(ref objects, ExplorerObjectClipboard.CheckTypeEnum.Copy));
        }
    }
}
