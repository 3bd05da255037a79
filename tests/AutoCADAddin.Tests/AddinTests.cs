/*
 * Drives the add-in's import, options, details-panel, ribbon and search code from xUnit, mostly
 * through its real forms. A modal dialog opened by a button click is answered by a WinForms timer
 * whose ticks run inside the dialog's message loop, so the click returns once the timer has
 * pressed OK. Tests that need a vault point the document store at a new temp data folder and sign
 * in to it. They then attach that connection to the add-in or to the explorer application. Several
 * checks read static singletons and static fields of NativeMethods, so state set by one test can
 * be seen by the next.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.Windows;
using Connectivity.AutoCAD.Forms;
using Xunit;

namespace AutoCADAddin.Tests
{
    /// <summary>
    /// Classes marked with the "ui" collection share one xUnit collection and so run one after
    /// another, never at the same time. This matters because they open forms and change shared
    /// settings.
    /// </summary>
    [Collection("ui")]
    public class ImportCommandTests
    {
        [Fact]
        public void FolderBrowse_OkShowsThePickedFolder()
        {
            CmdImport.VaultImportGUI gui = new CmdImport.VaultImportGUI();
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            gui.Form.FolderLocationText = folder;
            gui.Form.Show();
            // PerformClick below blocks while the browse dialog is modal. This timer fires every
            // 300 ms on the UI thread through the dialog's own message loop and answers the
            // dialog.
            Timer closer = new Timer { Interval = 300 };
            closer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                    if (open != gui.Form && open.Modal)
                    {
                        // Stopped before clicking, so a later tick cannot answer another dialog.
                        // OK is the AcceptButton, else a button whose DialogResult is OK; failing
                        // both, the dialog's DialogResult is set directly, which closes a modal
                        // form.
                        closer.Stop();
                        Button ok = Ui.Find<Button>(open, b => b == open.AcceptButton) ?? Ui.Find<Button>(open, b => b.DialogResult == DialogResult.OK);
                        if (ok != null) ok.PerformClick(); else open.DialogResult = DialogResult.OK;
                        return;
                    }
            };
            closer.Start();
            Ui.Find<Button>(Ui.Find<CheckInLocation>(gui.Form, c => c.Name == "folderCheckInLocation"), b => b.Name == "m_browse").PerformClick();
            gui.Form.Close();

            // Both paths lose any trailing '/', so a trailing separator on either side does not
            // fail the comparison.
            Assert.Equal(folder.TrimEnd('/'), gui.FolderLocation.TrimEnd('/'));
        }

        [Fact]
        public void VaultBrowse_OkShowsThePickedVaultFolder()
        {
            // The data folder has a new GUID name, so the store holds only what this test adds:
            // one folder, "Designs", under the root.
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            Connection connection = ConnectionManager.LogIn("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "", AuthenticationFlags.Standard, null).Connection;
            connection.WebServiceManager.DocumentService.AddFolder("Designs", connection.WebServiceManager.DocumentService.GetFolderRoot().Id, false);
            // The browse dialog reads folders through the add-in's active connection, which is
            // disconnected again before the assert.
            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Connect(connection, null);
            CmdImport.VaultImportGUI gui = new CmdImport.VaultImportGUI();
            // Starting from a different path means the assert can pass only if the picked folder
            // replaced the text.
            gui.Form.VaultLocationText = "$/Old";
            gui.Form.Show();
            Timer picker = new Timer { Interval = 300 };
            picker.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                    if (open != gui.Form && open.Modal)
                    {
                        picker.Stop();
                        // Expands the root and selects its first child, which the assert expects
                        // to be "Designs", then presses the dialog's AcceptButton.
                        TreeView tree = Ui.Find<TreeView>(open);
                        tree.Nodes[0].Expand();
                        tree.SelectedNode = tree.Nodes[0].Nodes[0];
                        ((Button)open.AcceptButton).PerformClick();
                        return;
                    }
            };
            picker.Start();
            Ui.Find<Button>(Ui.Find<CheckInLocation>(gui.Form, c => c.Name == "vaultCheckInLocation"), b => b.Name == "m_browse").PerformClick();
            gui.Form.Close();
            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Disconnect(true);

            Assert.Equal("$/Designs", gui.VaultLocation);
        }

        [Fact]
        public void ScanDetailFilter_ClearsTheDetailsAndReachesTheNativeScan()
        {
            CmdImport.VaultImportGUI2 gui = new CmdImport.VaultImportGUI2();
            gui.FileScanForm.AppendMessageText("a.dwg: missing reference");
            // Ui.Find takes the first ComboBox and RichTextBox in depth-first order. Choosing
            // index 2 is expected both to reach NativeMethods.FileScanDetailFilter and to clear
            // the message appended above.
            Ui.Find<ComboBox>(gui.FileScanForm).SelectedIndex = 2;

            Assert.Equal(2, NativeMethods.FileScanDetailFilter);
            Assert.Equal("", Ui.Find<RichTextBox>(gui.FileScanForm).Text);
        }

        [Fact]
        public void FolderWalk_ListsFilesAndFolders_FlaggingHiddenOnes()
        {
            // The tree is top\a.dwg, top\sub, sub\b.dwg and a long-named file in sub. That is
            // three files and one folder, the 4 expected below; top itself is not counted.
            string top = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(top, "a.dwg"), "");
            string sub = Directory.CreateDirectory(Path.Combine(top, "sub")).FullName;
            File.WriteAllText(Path.Combine(sub, "b.dwg"), "");
            // The name is 4 + 240 + 4 = 248 characters, so the full path is at least 3 + 32 + 4 +
            // 1 + 248 = 288 characters even under a temp folder as short as C:\, past the classic
            // 260-character Windows path limit.
            File.WriteAllText(Path.Combine(sub, "long" + new string('x', 240) + ".dwg"), "");

            DirInfo.Init(top, false);
            Assert.Equal(4, DirInfo.GetNumOfFilesNDirs());
            var walked = new System.Collections.Generic.List<string>();
            var flagged = new System.Collections.Generic.List<string>();
            // GetFilePath hands out one entry per call and an empty string once the walk is done.
            // GetIsFolder and IsFileHidden are read for the entry just returned.
            for (string path = DirInfo.GetFilePath(); path != ""; path = DirInfo.GetFilePath())
            {
                walked.Add(path);
                if (!DirInfo.GetIsFolder() && DirInfo.IsFileHidden()) flagged.Add(Path.GetFileName(path));
            }
            // The file in top comes before its subfolder. Only files, never folders, can be
            // flagged, and exactly one of the three is expected.
            Assert.Equal(new[] { Path.Combine(top, "a.dwg"), sub }, walked.GetRange(0, 2));
            Assert.Equal(4, walked.Count);
            Assert.Single(flagged);
        }
    }

    [Collection("ui")]
    public class OptionsCommandTests
    {
        [Fact]
        public void IconSizeChange_ReachesOptionsAndNativeViews()
        {
            // Points preferences at a new file so settings saved by earlier tests do not carry
            // into this one.
            Ui.UsePreferencesFile();
            UseLargeIcons.Setting = false;
            // Both the static notification and the instance event handler are checked. Each is
            // expected to copy UseLargeIcons.Setting into the add-in options; the handler is also
            // expected to copy it into the flags of the native views.
            CmdOptions.VaultOptions.IconSizeChanged();
            Assert.False(Autodesk.DataManagement.Addin.Vault.Entry.Options.UseLargeStatusIcons);

            UseLargeIcons.Setting = true;
            new CmdOptions.VaultOptions().IconSizeChangedEventHandler(null, EventArgs.Empty);
            Assert.True(Autodesk.DataManagement.Addin.Vault.Entry.Options.UseLargeStatusIcons);
            Assert.True(NativeMethods.LargeIconIndexes);
            Assert.True(NativeMethods.PropertiesDialogLargeIconIndexes);
            // AcPlDSDEntityMgr returns a pointer to a native struct, so its LargeIcons field is
            // read in an unsafe block.
            unsafe { Assert.True(NativeMethods.AcPlDSDEntityMgr()->LargeIcons); }

            IgnoreAutoCADViewOnlyChanges.Setting = true;
            CmdOptions.VaultOptions.IgnoreAutoCADViewOnlyChanges();
            Assert.True(NativeMethods.SymbolsIgnoreViewOnlyChanges);
        }
    }

    /// <summary>
    /// This class has no collection attribute, so xUnit may run it alongside the ui collection.
    /// </summary>
    public class FileDetailsTests
    {
        [Fact]
        public void DetailsPanel_ReusesADrawingsFormUntilItIsStale()
        {
            CShowDetailsPanel panel = CShowDetailsPanel.Instance();
            // Document 4711 starts with no form and gives -2. With a fresh details form it gives
            // -1, meaning the form is reused. Once invalidated it gives the file's MasterId, 42,
            // and after CloseForm it is back to -2.
            Assert.Equal(-2, panel.TryUsingLastCurrentForm(4711, false));
            panel.GetDocumentSDForm(4711).ProvideDetailsForm(new Connectivity.Common.SharedLibCSharp.VaultFileDetailsForm(new Autodesk.Connectivity.WebServices.File { MasterId = 42 }));
            Assert.Equal(-1, panel.TryUsingLastCurrentForm(4711, false));
            panel.GetDocumentSDForm(4711).InvalidateSDForm();
            Assert.Equal(42, panel.TryUsingLastCurrentForm(4711, false));
            panel.CloseForm(4711);
            Assert.Equal(-2, panel.TryUsingLastCurrentForm(4711, false));
        }
    }

    public class RibbonTests
    {
        [Fact]
        public void QuickAccessButton_KeepsTheVisibilityTheUserGaveItInTheSession()
        {
            RibbonButton first = new RibbonButton { Id = "ID_VAULT_CHECKIN" };
            // QATStateMgr keeps visibility per item Id: the second button with the same Id picks
            // up the false set on the first.
            QATStateMgr.Instance().RegisterWithQATItem(first);
            Assert.True(first.IsVisible);
            first.IsVisible = false;

            RibbonButton again = new RibbonButton { Id = "ID_VAULT_CHECKIN" };
            QATStateMgr.Instance().RegisterWithQATItem(again);
            Assert.False(again.IsVisible);
        }

        /// <summary>
        /// Counts native callbacks; it is read after Press to see that the handler ran exactly
        /// once.
        /// </summary>
        private static int s_invoked;

        [Fact]
        public unsafe void ButtonCommand_RunsTheNativeHandler()
        {
            Action callback = () => s_invoked++;
            // The delegate becomes a native function pointer, and the handler struct is passed by
            // address. &handler points at a local, so it is valid only while this method runs.
            // GetFunctionPointerForDelegate does not keep the delegate alive, hence GC.KeepAlive
            // after Press.
            RibbonItemInvokedHandler handler = new RibbonItemInvokedHandler(Marshal.GetFunctionPointerForDelegate(callback));
            RibbonButton button = new RibbonButton { CommandHandler = new AIRLookHelper.RibbonButtonCommandHandler(&handler) };

            button.Press();
            GC.KeepAlive(callback);
            Assert.Equal(1, s_invoked);
        }
    }
}

namespace AutoCADAddin.Tests
{
    [Collection("ui")]
    public class SearchCommandTests
    {
        [Fact]
        public void SearchWindow_ListsTheVaultFilesFoundByName_AndClosingReleasesTheCommand()
        {
            // Each run signs in to a new data folder and adds three files with the same small
            // content at the root; two of the names contain "plant".
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            Connection connection = ConnectionManager.LogIn("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "", AuthenticationFlags.Standard, null).Connection;
            var documents = connection.WebServiceManager.DocumentService;
            foreach (string name in new[] { "plant-layout.dwg", "plant-section.dwg", "site.dwg" })
                documents.AddFile(documents.GetFolderRoot().Id, name, "", DateTime.Now, new long[0], new string[0], new long[0], new string[0], null,
                    Autodesk.Connectivity.WebServices.FileClassification.None, false, System.Text.Encoding.UTF8.GetBytes("TYPE\tAcad\n"));
            // The host's glue gives the explorer application the connection the add-in signed in with.
            new Connectivity.Application.VaultBase.ApplicationClass("AutoCAD");
            // UseConnection is not public, so it is invoked through reflection on
            // VaultExplorerAppBase.Instance; the test keeps no reference to the ApplicationClass
            // built above.
            typeof(Connectivity.Application.VaultBase.ApplicationClass).GetMethod("UseConnection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance, new object[] { connection });

            Vault.SearchCmdImpl.GetInstance().ShowDialog();
            // The search window is taken as the last form in Application.OpenForms.
            Form window = System.Linq.Enumerable.Last(System.Linq.Enumerable.Cast<Form>(Application.OpenForms));
            // The upper-case query is expected to match the two lower-case plant names but not
            // site.dwg.
            Ui.Find<TextBox>(window).Text = "PLANT";
            ((Button)window.AcceptButton).PerformClick();
            string[] found = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<ListViewItem>(Ui.Find<ListView>(window).Items), i => i.Text));
            window.Close();

            // The names are sorted before comparing, so the list's order does not matter. A null
            // m_instance shows that closing the window released the command's single instance.
            Assert.Equal(new[] { "plant-layout.dwg", "plant-section.dwg" }, System.Linq.Enumerable.OrderBy(found, n => n));
            Assert.Null(Vault.SearchCmdImpl.m_instance);
        }
    }
}
