/*
 * Builds a fresh folder for each test with a project file. The project's workspace holds an
 * assembly and a part, and its library Content holds a nut. The file-reference manager is then run
 * through the TestFRM.exe console tool under mono, and directly through FileReferenceMgr. The
 * assembly refers to both parts at old absolute paths, one of them tagged with the library. Tests
 * check resolution through the project, refusal of bad documents, getting and setting
 * redirections, and moving a reference into the library.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using FRMWrapperUtils;
using Xunit;

namespace InventorAddins.Tests
{
    /// <summary>
    /// The file-reference manager chain (140 over the native stand-in) through its console tool
    /// (159) and its wrapper (141), on documents and a project written into a fresh folder.
    /// </summary>
    public class FileReferenceManagerTests : IDisposable
    {
        /// <summary>
        /// Unique per test, since xUnit creates a new instance for each test; Dispose deletes it.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "frm-" + Guid.NewGuid().ToString("N"));

        public FileReferenceManagerTests()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "Workspace", "Parts"));
            Directory.CreateDirectory(Path.Combine(m_dir, "Lib"));
            // Workspace and library are both given relative to the project's folder.
            File.WriteAllText(Path.Combine(m_dir, "Demo.ipj"), "<Project Workspace=\"Workspace\"><Library Name=\"Content\" Path=\"Lib\" /></Project>");
            File.WriteAllText(Path.Combine(m_dir, "Lib", "Nut.ipt"), "<Document SoftwareVersion=\"27\" />");
            File.WriteAllText(Path.Combine(m_dir, "Workspace", "Parts", "Bolt.ipt"), "<Document SoftwareVersion=\"27\" />");
            // The assembly has SoftwareVersion 28 and the parts 27; a document with 29 is used
            // later as too new.
            File.WriteAllText(Asm, "<Document SoftwareVersion=\"28\" DatabaseRevisionId=\"{A}\">" +
                "<Reference FileID=\"1\" Path=\"C:\\Old\\Bolt.ipt\" />" +
                "<Reference FileID=\"2\" Path=\"C:\\Old\\Nut.ipt\" Library=\"Content\" /></Document>");
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        private string Asm
        {
            get { return Path.Combine(m_dir, "Workspace", "Asm.iam"); }
        }

        /// <summary>Runs the console tool as a user does, keys on stdin, settings in the test folder.</summary>
        private string Run(params string[] args)
        {
            // The tool is found next to the test assembly, via its CodeBase URI turned into a
            // local path.
            string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(FileReferenceManagerTests).Assembly.CodeBase).LocalPath), "TestFRM.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // XDG_CONFIG_HOME keeps the tool's settings in the test folder, so a default project
            // set in one run is seen by later runs of the same test and by no other test.
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(m_dir, "config");
            using (Process process = Process.Start(start))
            {
                // Two newlines answer the tool's key prompts, and closing stdin keeps it from
                // waiting for more.
                process.StandardInput.Write("\n\n");
                process.StandardInput.Close();
                // Only stdout is captured; stderr is not redirected.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void ProjectCommand_SetsDefaultProjectForLaterRuns()
        {
            string project = Path.Combine(m_dir, "Demo.ipj");
            // Setting the default echoes AsDefault True, and a later run with no arguments prints
            // it as the current project.
            Assert.Contains("AsDefault True", Run("project", project, "default"));
            Assert.Contains("Current Project:\n     " + project, Run());
        }

        [Fact]
        public void ReferenceCommand_ListsReferencesResolvedThroughProject()
        {
            Run("project", Path.Combine(m_dir, "Demo.ipj"), "default");
            string output = Run("reference", Asm);
            // Nut resolves into the library folder through the project; for Bolt only the old name
            // is checked.
            Assert.Contains("Full File Name: C:\\Old\\Nut.ipt", output);
            Assert.Contains("Resolved File Name: " + Path.Combine(m_dir, "Lib", "Nut.ipt"), output);
            Assert.Contains("Full File Name: C:\\Old\\Bolt.ipt", output);
        }

        [Fact]
        public void ReferenceCommand_RefusesNonDocumentsAndNewerDocuments()
        {
            string junk = Path.Combine(m_dir, "junk.ipt");
            File.WriteAllText(junk, "not a document");
            // Text that is not a document gets one error, and a document with SoftwareVersion 29
            // gets another.
            Assert.Contains("ERROR: invalid inventor document", Run("reference", junk));
            string newer = Path.Combine(m_dir, "newer.ipt");
            File.WriteAllText(newer, "<Document SoftwareVersion=\"29\" />");
            Assert.Contains("ERROR: the document was generated with newer version", Run("reference", newer));
        }

        [Fact]
        public void RedirectionCommand_GetThenSetRepointsReference()
        {
            string stream = Path.Combine(m_dir, "redirections.xml");
            // get writes the references to an XML stream file; the test then points Bolt's NewLoc
            // at the real path.
            Assert.Contains("has been saved into", Run("redirection", Asm, "get", stream));
            string bolt = Path.Combine(m_dir, "Workspace", "Parts", "Bolt.ipt");
            File.WriteAllText(stream, File.ReadAllText(stream).Replace("<NewLoc FullPath=\"C:\\Old\\Bolt.ipt\" />", "<NewLoc FullPath=\"" + bolt + "\" />"));

            // set applies the edited stream, prints the updated references and rewrites the
            // assembly file.
            string output = Run("redirection", Asm, "set", stream);
            Assert.Contains("Updated document references as:", output);
            Assert.Contains("Resolved File Name: " + bolt, output);
            Assert.Contains("Path=\"" + bolt + "\"", File.ReadAllText(Asm));
        }

        [Fact]
        public void Wrapper_SaveRedirectionInfo_MovesRenamedReferenceIntoLibrary()
        {
            string nut = Path.Combine(m_dir, "Lib", "Nut.ipt");
            using (FileReferenceMgr mgr = new FileReferenceMgr())
            {
                mgr.ProjectFile = Path.Combine(m_dir, "Demo.ipj");
                Assert.Equal(FileReferenceMgr.FileOpenResult.Success, mgr.OpenDoc(Asm));
                // Cache entries are keyed by the old full path in lower case.
                ReferenceFileCacheEntry bolt = mgr.GetCacheReferencedFiles()["c:\\old\\bolt.ipt"];
                // Renaming into the library folder gives the entry the library name Content.
                mgr.SetCacheReferencedFileName(bolt, Path.Combine(m_dir, "Lib", "Bolt.ipt"));
                Assert.Equal("Content", bolt.NewLibraryName);
                mgr.SaveRedirectionInfo(m_dir, true, new Dictionary<string, FileReferenceMgr.Result>());
                mgr.CloseDoc();
            }
            // Read after the manager is disposed: Bolt has its new path with the library tag, and
            // Nut is unchanged.
            string saved = File.ReadAllText(Asm);
            Assert.Contains("Path=\"" + Path.Combine(m_dir, "Lib", "Bolt.ipt") + "\" Library=\"Content\"", saved);
            Assert.Contains("Path=\"C:\\Old\\Nut.ipt\" Library=\"Content\"", saved);
        }
    }
}
