/*
 * Runs the Revit add-in end to end without the desktop host. AddInHost starts the add-in's
 * application class against a fresh data folder; Button finds a ribbon button by name, and Click
 * runs its availability check and command the way a press does. Before each click that opens a
 * form, the tests register OnDialog, which finds the visible form by name on a WinForms idle,
 * works its controls and accepts it. Files are seeded through the document service from Documents,
 * and results are read from the server and from the active document. AddInStartupTests shares one
 * host through the class fixture, so tests that sign in end by clicking the login button again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Connectivity.WebServices.Store;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using Form = System.Windows.Forms.Form;
using WinFormsApplication = System.Windows.Forms.Application;

namespace RevitAddin.Tests
{
    /// <summary>
    /// The host's part, as the example does it: the add-in's application class (019) started once
    /// with the host stand-in, against the document server stand-in; its ribbon buttons run their
    /// commands as a click does.
    /// </summary>
    public sealed class AddInHost : IDisposable
    {
        /// <summary>
        /// The ribbon tab whose panels Button searches and whose panel names the startup test
        /// compares.
        /// </summary>
        public const string TabName = "Vault";
        /// <summary>
        /// A new GUID per host gives its preferences, working folders and store their own folder,
        /// which Dispose deletes.
        /// </summary>
        public readonly string Data = Path.Combine(Path.GetTempPath(), "revit-addin-" + Guid.NewGuid().ToString("N"));
        public readonly UIControlledApplication Host = new UIControlledApplication(new Autodesk.Revit.ApplicationServices.Application());
        public readonly IExternalApplication AddIn;
        /// <summary>
        /// The value OnStartup returned, so a test can check startup after the fixture has been
        /// built.
        /// </summary>
        public readonly Result Started;

        public AddInHost() : this(null)
        {
        }

        /// <summary> Starts the add-in with the preferences an earlier session saved (XML), if any. </summary>
        internal AddInHost(string savedPreferences)
        {
            // The document store and the preferences file are both pointed into Data before the
            // add-in is created and started.
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, Data);
            Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.FilePath = Path.Combine(Data, "preferences.xml");
            // Saved preferences are written to the path FilePath points at before OnStartup, so
            // the add-in starts as if an earlier session had saved them; PreferencesStartupTests
            // uses this.
            if (savedPreferences != null)
            {
                Directory.CreateDirectory(Data);
                System.IO.File.WriteAllText(Path.Combine(Data, "preferences.xml"), savedPreferences);
            }
            // Working folders are placed under Data/Vault, and several tests build local model
            // paths from this root.
            Autodesk.DataManagement.Client.Framework.Vault.Services.Connection.Implementation.WorkingFoldersManagerInternal.WorkingFolderRoot = Path.Combine(Data, "Vault");
            Assembly addIn = Assembly.Load("Autodesk.Vault.EdmAddIn.Revit");
            // The class factory registers the add-in's libraries that are loaded (the host's
            // process loads them from disk itself); other tests may have set it up without them.
            Assembly.Load("Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils");
            Assembly.Load("Autodesk.Vault.EdmAddIn.Revit.RevitFileReferenceHandler");
            Autodesk.Vault.EdmAddIn.Revit.ClassFactory.Init();
            // The application class is created by its full name with nonPublic true, so a
            // non-public constructor is acceptable; OnStartup then receives the host.
            AddIn = (IExternalApplication)Activator.CreateInstance(addIn.GetType("Autodesk.Vault.EdmAddIn.Revit.Applications.Application", true), true);
            Started = AddIn.OnStartup(Host);
        }

        public PushButton Button(string name)
        {
            // Buttons are searched across every panel of the tab, with pulldown items flattened
            // in; Single throws if the name is missing or occurs twice.
            return Host.GetRibbonPanels(TabName).SelectMany(p => p.GetItems())
                .SelectMany(i => i is PulldownButton pulldown ? pulldown.GetItems() : new[] { i })
                .OfType<PushButton>().Single(b => b.Name == name);
        }

        /// <summary> Runs the button's command as the host does: availability first, then Execute. </summary>
        public Result Click(string name, out string message)
        {
            PushButton button = Button(name);
            // The command and availability types are loaded from the assembly file that the button
            // names.
            Assembly assembly = Assembly.LoadFrom(button.AssemblyName);
            message = string.Empty;
            var availability = (IExternalCommandAvailability)Activator.CreateInstance(assembly.GetType(button.AvailabilityClassName, true), true);
            // When the availability check says no, Execute is not run and Cancelled is returned,
            // as happens when a press is refused.
            if (!availability.IsCommandAvailable(Host.UIApplication, new CategorySet()))
                return Result.Cancelled;
            var command = (IExternalCommand)Activator.CreateInstance(assembly.GetType(button.ClassName, true), true);
            // Execute gets fresh command data and an empty element set; whatever the command
            // writes into message is handed back to the caller through the out parameter.
            return command.Execute(new ExternalCommandData(Host.UIApplication), ref message, new ElementSet());
        }

        public void Dispose()
        {
            // Stops the helper host that the add-in started to export sheets.
            ((IDisposable)Autodesk.Vault.EdmAddIn.Revit.ClassFactory.Resolve<Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.IDynamoServiceManager>()).Dispose();
            // The add-in is shut down after the helper host has stopped, and the variable is
            // cleared and the folder removed only after that.
            AddIn.OnShutdown(Host);
            Environment.SetEnvironmentVariable(DocumentStore.DataFolderSetting, null);
            if (Directory.Exists(Data))
                Directory.Delete(Data, true);
        }
    }

    /// <summary>
    /// Shares one AddInHost across all of its tests through IClassFixture, so ribbon state such as
    /// the login button's text and the sign-in carry from one test to the next. Tests that sign in
    /// click the login button again before they return.
    /// </summary>
    public class AddInStartupTests : IClassFixture<AddInHost>
    {
        private readonly AddInHost m_host;

        public AddInStartupTests(AddInHost host)
        {
            m_host = host;
        }

        [Fact]
        public void Startup_BuildsTheVaultTabWithTheCommandsOfEachButton()
        {
            // Startup must have returned Succeeded before the ribbon is inspected.
            Assert.Equal(Result.Succeeded, m_host.Started);
            // Panel names are compared in order, so a change in the order of the ribbon panels
            // fails here.
            Assert.Equal(new[] { "Access", "Add", "Lifecycle", "Settings" }, m_host.Host.GetRibbonPanels(AddInHost.TabName).Select(p => p.Name));
            var commands = new Dictionary<string, string>
            {
                { "GoToVaultPushButton", "GoToVault" },
                { "VaultLoginLogoutPushButton", "LoginLogout" },
                { "OpenPushButton", "Open" },
                { "SaveFileToVaultPushButton", "SaveFile" },
                { "VaultLoadGroupPushButton", "LoadGroup" },
                { "SyncToggleButton", "Sync" },
                { "OptionsPushButton", "Options" },
                { "HelpPushButton", "Help" },
            };
            // Each listed button must run a class in the Commands namespace, named as in the
            // dictionary.
            foreach (var pair in commands)
                Assert.Equal("Autodesk.Vault.EdmAddIn.Revit.Commands." + pair.Value, m_host.Button(pair.Key).ClassName);
            // Before anyone signs in, the login button offers Log In.
            Assert.Equal("Log In", m_host.Button("VaultLoginLogoutPushButton").ItemText);
        }

        [Fact]
        public void LoginLogoutButton_SignsInThroughTheDialogAndOutAgain()
        {
            string message;
            // SignIn answers the login dialog; after it the same button reads Log Out and its
            // tooltip names the administrator.
            Assert.Equal(Result.Succeeded, SignIn());
            PushButton button = m_host.Button("VaultLoginLogoutPushButton");
            Assert.Equal("Log Out", button.ItemText);
            Assert.Contains(DocumentStore.AdministratorName, button.ToolTip);

            // The second click has no dialog hooked for it and signs out, which puts the text back
            // to Log In.
            Assert.Equal(Result.Succeeded, m_host.Click("VaultLoginLogoutPushButton", out message));
            Assert.Equal("Log In", m_host.Button("VaultLoginLogoutPushButton").ItemText);
        }

        [Fact]
        public void SyncButton_TogglesCheckInAfterSynchronizing()
        {
            string message;
            // Only a change of text and its return are checked, so the test holds whichever sync
            // state the shared host starts in.
            string before = m_host.Button("SyncToggleButton").ItemText;
            Assert.Equal(Result.Succeeded, m_host.Click("SyncToggleButton", out message));
            string after = m_host.Button("SyncToggleButton").ItemText;
            Assert.NotEqual(before, after);
            Assert.Equal(Result.Succeeded, m_host.Click("SyncToggleButton", out message));
            Assert.Equal(before, m_host.Button("SyncToggleButton").ItemText);
        }

        [Fact]
        public void HelpAndGoToVault_TellTheHostWhatIsNotInstalled()
        {
            string message;
            // Both commands return Failed with a message that says what is not installed, rather
            // than throwing.
            Assert.Equal(Result.Failed, m_host.Click("HelpPushButton", out message));
            Assert.Contains("No help is installed", message);
            Assert.Equal(Result.Failed, m_host.Click("GoToVaultPushButton", out message));
            Assert.Contains("vault client is not installed", message);
        }

        [Fact]
        public void OpenButton_OpensTheModelPickedInTheVaultFolder()
        {
            string message;
            SignIn();
            var documents = Documents();
            // The model is added straight through the web service to the vault root, with its
            // bytes given as the file content.
            var added = documents.AddFile(documents.GetFolderRoot().Id, "tower.rvt", "", DateTime.Now, new long[0], new string[0], new long[0], new string[0], null,
                Autodesk.Connectivity.WebServices.FileClassification.None, false, System.Text.Encoding.UTF8.GetBytes("<RevitModel />"));
            // The hook is registered before the click because the picker opens inside Click;
            // WinForms raises Idle while the modal dialog waits, so the action runs with the
            // picker shown.
            OnDialog<Form>("SelectEntityDialog", dialog =>
            {
                var list = (System.Windows.Forms.ListView)dialog.Controls["Entities"];
                list.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => i.Text == "tower.rvt").Selected = true;
                ((System.Windows.Forms.IButtonControl)dialog.AcceptButton).PerformClick();
            });
            Assert.Equal(Result.Succeeded, m_host.Click("OpenPushButton", out message));
            // The opened document's path ends in tower.rvt, and the server reports the file
            // checked out after the open.
            Assert.Equal("tower.rvt", Path.GetFileName(m_host.Host.UIApplication.ActiveUIDocument.Document.PathName));
            Assert.True(documents.GetLatestFileByMasterId(added.MasterId).CheckedOut);
            // Signing out leaves the shared host signed out for the next test.
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void OpenButton_OpensTheLocalCopyWhenTheUserDeclinesToOverwriteIt()
        {
            string message;
            SignIn();
            // The local copy is placed in the working-folder root under the vault file's name,
            // where the open is expected to look for it.
            string local = Path.Combine(Autodesk.DataManagement.Client.Framework.Vault.Services.Connection.Implementation.WorkingFoldersManagerInternal.WorkingFolderRoot, "dome.rvt");
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            System.IO.File.WriteAllText(local, "<RevitModel><ProjectInformation id=\"0\" Name=\"local\" /></RevitModel>");
            // The vault's version is newer than the local copy, so the retrieve asks to overwrite it.
            var documents = Documents();
            documents.AddFile(documents.GetFolderRoot().Id, "dome.rvt", "", DateTime.Now.AddHours(1), new long[0], new string[0], new long[0], new string[0], null,
                Autodesk.Connectivity.WebServices.FileClassification.None, false, System.Text.Encoding.UTF8.GetBytes("<RevitModel />"));
            OnDialog<Form>("SelectEntityDialog", dialog =>
            {
                var list = (System.Windows.Forms.ListView)dialog.Controls["Entities"];
                list.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => i.Text == "dome.rvt").Selected = true;
                ((System.Windows.Forms.IButtonControl)dialog.AcceptButton).PerformClick();
                // The overwrite question (a message box) comes next: the user answers No.
                EventHandler idle = null;
                // A second idle hook is set from inside the first one after OK, because the
                // message box appears only after the picker has closed; it matches the box by its
                // type name, not by the form's Name.
                idle = (sender, e) =>
                {
                    Form box = WinFormsApplication.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                    if (box == null)
                        return;
                    // The hook removes itself on the first idle on which it finds a visible box,
                    // so it answers only that one.
                    WinFormsApplication.Idle -= idle;
                    // Setting DialogResult on a modal form closes it with that answer; No keeps
                    // the local copy, which then opens with its "local" text intact.
                    box.DialogResult = System.Windows.Forms.DialogResult.No;
                };
                WinFormsApplication.Idle += idle;
            });
            Assert.Equal(Result.Succeeded, m_host.Click("OpenPushButton", out message));
            Assert.Equal(local, m_host.Host.UIApplication.ActiveUIDocument.Document.PathName);
            Assert.Contains("local", System.IO.File.ReadAllText(local));
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void SaveButton_ChecksTheOpenModelIntoTheVault()
        {
            string message;
            SignIn();
            string model = Path.Combine(Autodesk.DataManagement.Client.Framework.Vault.Services.Connection.Implementation.WorkingFoldersManagerInternal.WorkingFolderRoot, "house.rvt");
            Directory.CreateDirectory(Path.GetDirectoryName(model));
            // Content of its own: the client would take a vault file of the same content and time for this one, moved.
            System.IO.File.WriteAllText(model, "<RevitModel><ProjectInformation id=\"0\" Name=\"house\" /></RevitModel>");
            // The model is opened from the working folder so that the save command acts on a file
            // under the vault's local root.
            m_host.Host.UIApplication.OpenAndActivateDocument(model);
            Assert.Equal(Result.Succeeded, m_host.Click("SaveFileToVaultPushButton", out message));
            var documents = Documents();
            // After the save the file lies in the vault root and is not checked out, so the
            // command checked it in.
            Assert.Contains(documents.GetLatestFilesByFolderId(documents.GetFolderRoot().Id, false), f => f.Name == "house.rvt" && !f.CheckedOut);
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void AddFiles_WithTheFolderBoxLeftEmptyAddsTheFilesToTheRoot()
        {
            string message;
            SignIn();
            // The file lies under Data/outside, away from the working folder.
            string file = Path.Combine(m_host.Data, "outside", "notes.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            System.IO.File.WriteAllText(file, "notes");
            // The add dialog is accepted as shown, with its folder box untouched.
            OnDialog<Form>("AddToVaultForm", dialog => ((System.Windows.Forms.IButtonControl)dialog.AcceptButton).PerformClick());
            // AddFiles is called on the helper resolved from the class factory rather than through
            // a button; true means the add went through, and the file is then expected in the
            // vault root.
            Assert.True(Autodesk.Vault.EdmAddIn.Revit.ClassFactory.Resolve<Autodesk.Vault.EdmAddIn.Revit.Common.IAddFileHelper>().AddFiles(new List<string> { file }));
            var documents = Documents();
            Assert.Contains(documents.GetLatestFilesByFolderId(documents.GetFolderRoot().Id, false), f => f.Name == "notes.txt");
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void ChangeCategoryButton_MovesTheOpenModelToTheCategoryPickedInTheDialog()
        {
            string message;
            SignIn();
            // Before the open, a file category named Engineering is written straight into the
            // store.
            var model = OpenFromVault("wing.rvt", (manager, file) =>
                DocumentStore.Write(d => d.Cats.Add(new Autodesk.Connectivity.WebServices.Cat { Id = d.NewId(), Name = "Engineering", SysName = "Engineering", EntClassId = "FILE" })));
            OnDialog<Form>("ChangeCategoryForm", dialog =>
            {
                // The combo box holds items of several kinds; the one chosen is the EntityCategory
                // whose text is Engineering, and OK is then pressed.
                var categories = Descendants(dialog).OfType<DevExpress.XtraEditors.ImageComboBoxEdit>().Single(c => c.Name == "m_comboBoxEdit");
                categories.SelectedItem = categories.Properties.Items.Single(i => i.Value is Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityCategory && i.Value.ToString() == "Engineering");
                Descendants(dialog).OfType<System.Windows.Forms.Button>().Single(b => b.Name == "m_btnOK").PerformClick();
            });
            Assert.Equal(Result.Succeeded, m_host.Click("ChangeCategoryPushButton", out message));
            // The category is read from the latest version on the server after the command.
            Assert.Equal("Engineering", Documents().GetLatestFileByMasterId(model.MasterId).Cat.CatName);
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void ChangeStateButton_MovesTheOpenModelToTheStatePickedInTheDialog()
        {
            string message;
            SignIn();
            var model = OpenFromVault("lobby.rvt", (manager, file) =>
            {
                // The Release definition has two states, Work in Progress and Released, with a
                // single transition from the first to the second; the file is placed in Work in
                // Progress.
                var release = manager.LifeCycleService.AddLifeCycleDefinition("Release", "Release", "");
                var work = manager.LifeCycleService.AddLifeCycleState(release.Id, "Work in Progress", "Work in Progress", "", true, false, false, 1);
                var released = manager.LifeCycleService.AddLifeCycleState(release.Id, "Released", "Released", "", false, true, false, 2);
                manager.LifeCycleService.AddLifeCycleStateTransition(work.Id, released.Id);
                manager.DocumentServiceExtensions.UpdateFileLifeCycleDefinitions(new[] { file.MasterId }, new[] { release.Id }, new[] { work.Id }, "");
            });
            OnDialog<Form>("ChangeStateDialog", dialog =>
            {
                var states = Descendants(dialog).OfType<DevExpress.XtraEditors.ComboBoxEdit>().Single(c => c.Name == "m_changeStateComboBoxEdit");
                // Released is picked by its text among the states the dialog offers.
                states.SelectedItem = states.Properties.Items.Cast<object>().Single(i => i.ToString() == "Released");
                Descendants(dialog).OfType<DevExpress.XtraEditors.SimpleButton>().Single(b => b.Name == "m_okButton").PerformClick();
            });
            Assert.Equal(Result.Succeeded, m_host.Click("ChangeStatePushButton", out message));
            var latest = Documents().GetLatestFileByMasterId(model.MasterId);
            // The latest version is Released and still checked out after the change.
            Assert.Equal("Released", latest.FileLfCyc.LfCycStateName);
            Assert.True(latest.CheckedOut);
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void ChangeRevisionButton_RevisesTheOpenModel()
        {
            string message;
            SignIn();
            var model = OpenFromVault("annex.rvt", (manager, file) =>
            {
                // The sequence runs A, B, C and the file is set to A; choosing the dialog's first
                // entry is expected to give B.
                var letters = manager.RevisionService.AddRevisionSequence("Letters", new[] { "A", "B", "C" }, 0);
                var standard = manager.RevisionService.AddRevisionDefinition("Standard", "", "", letters.Id, letters.Id, letters.Id);
                manager.DocumentServiceExtensions.UpdateRevisionDefinitionAndNumbers(new[] { file.Id }, new[] { standard.Id }, new[] { "A" }, "");
            });
            OnDialog<Form>("ChangeRevisionDialog", dialog =>
            {
                Descendants(dialog).OfType<DevExpress.XtraEditors.ComboBoxEdit>().Single(c => c.Name == "m_comboBoxEdit").SelectedIndex = 0;
                Descendants(dialog).OfType<DevExpress.XtraEditors.SimpleButton>().Single(b => b.Name == "m_btnOK").PerformClick();
            });
            Assert.Equal(Result.Succeeded, m_host.Click("ChangeRevisionPushButton", out message));
            Assert.Equal("B", Documents().GetLatestFileByMasterId(model.MasterId).FileRev.Label);
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void LoadFamilyButton_LoadsTheFamilyTypeFoundByTheSearch()
        {
            string message;
            SignIn();
            var documents = Documents();
            // The family file holds two types, Single 915 and Double 1830; only the one the search
            // finds and the test picks should be loaded.
            documents.AddFile(documents.GetFolderRoot().Id, "door.rfa", "", DateTime.Now, new long[0], new string[0], new long[0], new string[0], null,
                Autodesk.Connectivity.WebServices.FileClassification.None, false,
                System.Text.Encoding.UTF8.GetBytes("<RevitModel category=\"Doors\"><FamilySymbol id=\"1\" name=\"Single 915\" Width=\"915\" /><FamilySymbol id=\"2\" name=\"Double 1830\" Width=\"1830\" /></RevitModel>"));
            // The host model is opened from Data, outside the working folder, as the document the
            // family is loaded into.
            string model = Path.Combine(m_host.Data, "hall.rvt");
            System.IO.File.WriteAllText(model, "<RevitModel />");
            m_host.Host.UIApplication.OpenAndActivateDocument(model);
            OnDialog<Form>("SelectEntityDialog", dialog =>
            {
                // The search for "single" runs before the list is read, so the picker lists Single
                // 915 to select.
                FamilySearch(dialog, "single");
                var list = (System.Windows.Forms.ListView)dialog.Controls["Entities"];
                list.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => i.Text == "Single 915").Selected = true;
                ((System.Windows.Forms.IButtonControl)dialog.AcceptButton).PerformClick();
            });
            Assert.Equal(Result.Succeeded, m_host.Click("LoadFamilyPushButton", out message));
            var loaded = new FilteredElementCollector(m_host.Host.UIApplication.ActiveUIDocument.Document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>();
            // The family name comes from the file name without its extension, door, and only the
            // picked type is in the model.
            Assert.Equal(new[] { "door/Single 915" }, loaded.Select(t => t.FamilyName + "/" + t.Name));
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void LoadFamilyButton_RunsTheSearchSavedInAnEarlierLoad()
        {
            string message;
            SignIn();
            var documents = Documents();
            documents.AddFile(documents.GetFolderRoot().Id, "window.rfa", "", DateTime.Now, new long[0], new string[0], new long[0], new string[0], null,
                Autodesk.Connectivity.WebServices.FileClassification.None, false,
                System.Text.Encoding.UTF8.GetBytes("<RevitModel category=\"Windows\"><FamilySymbol id=\"1\" name=\"Casement 600\" /><FamilySymbol id=\"2\" name=\"Fixed 900\" /></RevitModel>"));
            string model = Path.Combine(m_host.Data, "annex-windows.rvt");
            System.IO.File.WriteAllText(model, "<RevitModel />");
            m_host.Host.UIApplication.OpenAndActivateDocument(model);
            OnDialog<Form>("SelectEntityDialog", dialog =>
            {
                var searchButton = FamilySearch(dialog, "casement");
                // The split button's drop-down is opened before its items are clicked.
                searchButton.ShowDropDown();
                // The name prompt is hooked before Save This Search opens it, and it is answered
                // with Casements.
                OnDialog<Form>("SavedSearchName", named =>
                {
                    Descendants(named).Single(c => c.Name == "_textBoxName").Text = "Casements";
                    ((System.Windows.Forms.Button)named.AcceptButton).PerformClick();
                });
                searchButton.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().Single(i => i.Name == "m_toolStripMenuItemSaveThisSearch").PerformClick();
            });
            // The first picker is never accepted, so OnDialog's finally cancels it and the command
            // returns Cancelled.
            Assert.Equal(Result.Cancelled, m_host.Click("LoadFamilyPushButton", out message));
            OnDialog<Form>("SelectEntityDialog", dialog =>
            {
                // An empty search text runs no query, so the list narrows only through the saved
                // search that follows.
                var searchButton = FamilySearch(dialog, "");
                // Run first from Manage Saved Searches: the search stays listed once.
                OnDialog<Form>("ManageSavedSearches", manage =>
                {
                    var row = Descendants(manage).OfType<System.Windows.Forms.DataGridView>().Single().Rows[0];
                    // The saved row shows the name, the query text and a Delete cell.
                    Assert.Equal(new object[] { "Casements", "casement", "Delete" }, row.Cells.Cast<System.Windows.Forms.DataGridViewCell>().Select(c => c.FormattedValue));
                    Descendants(manage).OfType<System.Windows.Forms.Button>().Single(b => b.Name == "_buttonRunSavedSearch").PerformClick();
                });
                // Manage Saved Searches is hooked before its menu item is clicked, and the saved
                // search is run from there.
                searchButton.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().Single(i => i.Name == "m_toolStripMenuItemManageSavedSearches").PerformClick();
                searchButton.ShowDropDown();
                // The saved search appears as a drop-down item whose text ends with its name;
                // clicking it reruns "casement" and leaves only Casement 600.
                searchButton.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().Single(i => i.Text.EndsWith("Casements")).PerformClick();
                var list = (System.Windows.Forms.ListView)dialog.Controls["Entities"];
                Assert.Equal(new[] { "Casement 600" }, list.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text));
                list.Items[0].Selected = true;
                ((System.Windows.Forms.IButtonControl)dialog.AcceptButton).PerformClick();
            });
            Assert.Equal(Result.Succeeded, m_host.Click("LoadFamilyPushButton", out message));
            Assert.Contains(new FilteredElementCollector(m_host.Host.UIApplication.ActiveUIDocument.Document).OfClass(typeof(FamilySymbol)), t => t.Name == "Casement 600");
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        /// <summary> Runs the family search for the text (none for empty text) and returns the search button of the picker's sidebar. </summary>
        private static System.Windows.Forms.ToolStripSplitButton FamilySearch(Form picker, string text)
        {
            // The sidebar is found by name anywhere under the picker; its one tool strip holds
            // exactly one split button.
            var sidebar = Descendants(picker).Single(c => c.Name == "LoadFamilyDlgSideBar");
            var searchButton = Descendants(sidebar).OfType<System.Windows.Forms.ToolStrip>().Single().Items.OfType<System.Windows.Forms.ToolStripSplitButton>().Single();
            Descendants(sidebar).OfType<System.Windows.Forms.TextBox>().Single(t => t.Name == "m_searchTextBox").Text = text;
            // PerformButtonClick presses the button part of the split button, not its drop-down
            // arrow, which runs the search.
            searchButton.PerformButtonClick();
            return searchButton;
        }

        [Fact]
        public void OptionsButton_StoresTheOptionsChangedInTheDialog()
        {
            string message;
            SignIn();
            OnDialog<Form>("OptionsForm", dialog =>
            {
                var controls = Descendants(dialog).ToList();
                // Upload every N hours is selected, set to 5, upload on close is checked and
                // visualization by job is chosen; each value must come back through
                // IAppPreferences after OK.
                controls.OfType<System.Windows.Forms.RadioButton>().Single(r => r.Name == "m_radioButtonUploadEveryNHours").Checked = true;
                // The dialog has exactly one NumericUpDown, so Single finds the hours box without
                // a name.
                controls.OfType<System.Windows.Forms.NumericUpDown>().Single().Value = 5;
                controls.OfType<System.Windows.Forms.CheckBox>().Single(c => c.Name == "m_uploadOnCloseCheckBox").Checked = true;
                controls.OfType<System.Windows.Forms.RadioButton>().Single(r => r.Name == "m_createDwfJobRadioButton").Checked = true;
                controls.OfType<System.Windows.Forms.Button>().Single(b => b.Name == "m_okButton").PerformClick();
            });
            Assert.Equal(Result.Succeeded, m_host.Click("OptionsPushButton", out message));
            var preferences = Autodesk.Vault.EdmAddIn.Revit.ClassFactory.Resolve<Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.IAppPreferences>();
            Assert.True(preferences.UploadEveryNHoursOnSync && preferences.UploadOnClose);
            Assert.Equal(5, preferences.UploadEveryNHoursOnSyncHours);
            Assert.Equal(Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.DwfGenerateOption.CREATEBYJOB, preferences.VisualizationAttachmentStatus);
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void LoadGroupButton_CopiesTheGroupCheckedInTheVaultProjectIntoTheModel()
        {
            string message;
            SignIn();
            var documents = Documents();
            // Desk Tags is attached to Desk Cluster and Stair stands alone, so the test can show
            // that checking Desk Cluster brings in no other group.
            documents.AddFile(documents.GetFolderRoot().Id, "office.rvt", "", DateTime.Now, new long[0], new string[0], new long[0], new string[0], null,
                Autodesk.Connectivity.WebServices.FileClassification.None, false, System.Text.Encoding.UTF8.GetBytes(
                    "<RevitModel><GroupType id=\"1\" name=\"Desk Cluster\" /><Group id=\"2\" name=\"Desk Cluster\" typeId=\"1\" />" +
                    "<GroupType id=\"3\" name=\"Desk Tags\" /><Group id=\"4\" name=\"Desk Tags\" typeId=\"3\" attachedParentId=\"2\" />" +
                    "<GroupType id=\"5\" name=\"Stair\" /><Group id=\"6\" name=\"Stair\" typeId=\"5\" /></RevitModel>"));
            string model = Path.Combine(m_host.Data, "plan.rvt");
            System.IO.File.WriteAllText(model, "<RevitModel />");
            m_host.Host.UIApplication.OpenAndActivateDocument(model);
            OnDialog<Form>("SelectEntityDialog", dialog =>
            {
                var list = (System.Windows.Forms.ListView)dialog.Controls["Entities"];
                list.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => i.Text == "office.rvt").Selected = true;
                ((System.Windows.Forms.IButtonControl)dialog.AcceptButton).PerformClick();
            });
            // The group picker opens after the file picker inside the same click, so both hooks
            // are registered before it; each waits for its own form name.
            OnDialog<Form>("SelectGroup", dialog =>
            {
                var tree = Descendants(dialog).OfType<DevExpress.XtraTreeList.TreeList>().Single();
                tree.SetNodeCheckState(tree.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single(n => (string)n.GetValue(0) == "Desk Cluster"), System.Windows.Forms.CheckState.Checked);
                Descendants(dialog).OfType<System.Windows.Forms.Button>().Single(b => b.Name == "_buttonOK").PerformClick();
            });
            Assert.Equal(Result.Succeeded, m_host.Click("VaultLoadGroupPushButton", out message));
            var groups = new FilteredElementCollector(m_host.Host.UIApplication.ActiveUIDocument.Document).OfClass(typeof(Group)).Cast<Group>();
            // The model afterwards holds exactly one group, of type Desk Cluster.
            Assert.Equal(new[] { "Desk Cluster" }, groups.Select(g => g.GroupType.Name));
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void SharedParametersButton_MakesTheFilePickedInTheVaultTheHostsSharedParametersFile()
        {
            string message;
            SignIn();
            var documents = Documents();
            documents.AddFile(documents.GetFolderRoot().Id, "parameters.txt", "", DateTime.Now, new long[0], new string[0], new long[0], new string[0], null,
                Autodesk.Connectivity.WebServices.FileClassification.None, false, System.Text.Encoding.UTF8.GetBytes("*META\tVERSION\tMINVERSION"));
            string model = Path.Combine(m_host.Data, "hall.rvt");
            System.IO.File.WriteAllText(model, "<RevitModel><View id=\"1\" name=\"Level 1\" viewType=\"FloorPlan\" /></RevitModel>");
            m_host.Host.UIApplication.OpenAndActivateDocument(model);
            OnDialog<Form>("SelectEntityDialog", dialog =>
            {
                var list = (System.Windows.Forms.ListView)dialog.Controls["Entities"];
                list.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => i.Text == "parameters.txt").Selected = true;
                ((System.Windows.Forms.IButtonControl)dialog.AcceptButton).PerformClick();
            });
            Assert.Equal(Result.Succeeded, m_host.Click("VaultSharedParametersPushButton", out message));
            // The host's shared-parameters path points at a local file with exactly the vault
            // bytes.
            string parameters = m_host.Host.UIApplication.Application.SharedParametersFilename;
            Assert.Equal("*META\tVERSION\tMINVERSION", System.IO.File.ReadAllText(parameters));
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void AddSheetsButton_ChecksInTheSheetsCheckedInANewSheetSet()
        {
            string message;
            SignIn();
            // Only Ground is checked, so arcade.rvt gives a set folder $/arcade-Sheets holding
            // arcade.psg and one sheet file arcade-Sheet-A101-Ground.dwf in its Sheets subfolder.
            Assert.Equal(Result.Succeeded, AddSheets("arcade.rvt", false));
            var documents = Documents();
            Assert.Contains(documents.GetLatestFilesByFolderId(documents.GetFoldersByPaths(new[] { "$/arcade-Sheets" }).Single().Id, false), f => f.Name == "arcade.psg");
            Assert.Equal(new[] { "arcade-Sheet-A101-Ground.dwf" }, documents.GetLatestFilesByFolderId(documents.GetFoldersByPaths(new[] { "$/arcade-Sheets/Sheets" }).Single().Id, false).Select(f => f.Name));
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void AddSheetsButton_ASecondTimeAddsTheSheetToTheModelsSheetSet()
        {
            string message;
            SignIn();
            Assert.Equal(Result.Succeeded, AddSheets("gallery.rvt", false));
            // The sheet set named after the model is offered; the command checks it out and in again.
            OnDialog<Form>("ManageSheets", dialog => CheckSheetAndOK(dialog, "A102 - Roof"));
            // This time Roof is checked in the set left by the first run.
            Assert.Equal(Result.Succeeded, m_host.Click("DWFToVaultPushButton", out message));
            var documents = Documents();
            var sheetSet = documents.GetLatestFilesByFolderId(documents.GetFoldersByPaths(new[] { "$/gallery-Sheets" }).Single().Id, false).Single(f => f.Name == "gallery.psg");
            // Version 2 is the first check-in plus this one, and the set is checked in again
            // afterwards.
            Assert.True(sheetSet.VerNum == 2 && !sheetSet.CheckedOut);
            // The Roof sheet is named from the model, sheet number and name, giving
            // gallery-Sheet-A102-Roof.dwf.
            Assert.Contains(documents.GetLatestFilesByFolderId(documents.GetFoldersByPaths(new[] { "$/gallery-Sheets/Sheets" }).Single().Id, false), f => f.Name == "gallery-Sheet-A102-Roof.dwf");
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void AddSheetsButton_WithTheJobServerQueuesTheAddSheetsJob()
        {
            string message;
            SignIn();
            Assert.Equal(Result.Succeeded, AddSheets("plaza.rvt", true));
            Autodesk.Connectivity.WebServices.Job job;
            // int.MaxValue with DateTime.MinValue takes every job; Single picks the one of the
            // add-sheets type whose description names plaza.rvt.
            using (var manager = new Autodesk.Connectivity.WebServicesTools.WebServiceManager(new Autodesk.Connectivity.WebServicesTools.UserPasswordCredentials("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "")))
                job = manager.JobService.GetJobsByDate(int.MaxValue, DateTime.MinValue).Single(j => j.Typ == "Autodesk.Vault.AddSheetsPSGPath.rvt" && j.Descr.Contains("plaza.rvt"));
            // The job names the set's vault path, built from the model name as in the other sheet
            // tests.
            Assert.Equal("$/plaza-Sheets/plaza.psg", job.ParamArray.Single(p => p.Name == "SheetSetVaultFilePath").Val);
            string sheets = job.ParamArray.Single(p => p.Name == "SheetInfosXml").Val;
            // Sheet ids follow the view ids AddSheets writes: 2 is Ground, which is checked, and 3
            // is Roof, which is not; the XML is passed as the failure message.
            Assert.True(sheets.Contains("<SheetId>2</SheetId>") && !sheets.Contains("<SheetId>3</SheetId>"), sheets);
            // The set folder was not created, because the work was left to the job.
            Assert.Null(Documents().FindFoldersByPaths(new[] { "$/plaza-Sheets" })[0]);
            m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        [Fact]
        public void LinkButton_LinksTheModelPickedInTheVaultIntoTheOpenModel()
        {
            // The link element records the type RevitLink, and the open document holds at least
            // one link instance.
            Assert.Equal("RevitLink", LinkOrImport("LinkPushButton", "annex-link.rvt", "<RevitModel />", null).Attribute("type").Value);
            Assert.NotEmpty(new FilteredElementCollector(m_host.Host.UIApplication.ActiveUIDocument.Document).OfClass(typeof(RevitLinkInstance)));
        }

        [Fact]
        public void ImportButton_ImportsTheDrawingPickedInTheVaultPlacedAsTheSideBarSays()
        {
            // The side bar's second CAD positioning (Auto - By Shared Coordinates) places the drawing by shared coordinates.
            var import = LinkOrImport("ImportPushButton", "site.dwg", "drawing", sidebar =>
                Descendants(sidebar).OfType<System.Windows.Forms.ComboBox>().Single(c => c.Name == "m_cadPoistionComboBox").SelectedIndex = 1);
            Assert.Equal("Import", import.Attribute("type").Value);
            // Picking the second positioning entry records the import as Shared placement.
            Assert.Equal("Shared", import.Attribute("placement").Value);
        }

        /// <summary>
        /// Adds the file to the vault root, opens a model with a plan view, clicks the button, picks the file beside the
        /// link side bar (set as the action says) and returns the link element the model records for the file.
        /// </summary>
        private System.Xml.Linq.XElement LinkOrImport(string button, string name, string content, Action<System.Windows.Forms.Control> setSidebar)
        {
            string message;
            SignIn();
            var documents = Documents();
            documents.AddFile(documents.GetFolderRoot().Id, name, "", DateTime.Now, new long[0], new string[0], new long[0], new string[0], null,
                Autodesk.Connectivity.WebServices.FileClassification.None, false, System.Text.Encoding.UTF8.GetBytes(content));
            // The host model's name embeds the picked file's name, so each call gets its own model
            // file.
            string model = Path.Combine(m_host.Data, "host-" + name + ".rvt");
            System.IO.File.WriteAllText(model, "<RevitModel><View id=\"1\" name=\"Level 1\" viewType=\"FloorPlan\" /></RevitModel>");
            m_host.Host.UIApplication.OpenAndActivateDocument(model);
            OnDialog<Form>("SelectEntityDialog", dialog =>
            {
                var list = (System.Windows.Forms.ListView)dialog.Controls["Entities"];
                list.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => i.Text == name).Selected = true;
                // setSidebar may be null, and then the sidebar keeps its defaults.
                setSidebar?.Invoke(Descendants(dialog).Single(c => c.Name == "LinkFileDlgSideBar"));
                ((System.Windows.Forms.IButtonControl)dialog.AcceptButton).PerformClick();
            });
            Assert.Equal(Result.Succeeded, m_host.Click(button, out message));
            var document = m_host.Host.UIApplication.ActiveUIDocument.Document;
            // The document is saved before signing out, so the link is in the model file that is
            // read back as XML.
            document.Save();
            m_host.Click("VaultLoginLogoutPushButton", out message);
            // The first Link whose path ends in the picked file name is returned; its attributes
            // tell a link from an import and how it was placed.
            return System.Xml.Linq.XDocument.Load(model).Root.Elements("Link").First(l => Path.GetFileName((string)l.Attribute("path")) == name);
        }

        /// <summary>
        /// Opens a model with two sheets from the working folder and clicks Add Sheets: in Manage Sheets a new sheet set is
        /// made (its defaults: the model's name, beside it), the Ground sheet checked, the job server chosen or not, and OK pressed.
        /// </summary>
        private Result AddSheets(string name, bool useJobServer)
        {
            string message;
            string model = Path.Combine(Autodesk.DataManagement.Client.Framework.Vault.Services.Connection.Implementation.WorkingFoldersManagerInternal.WorkingFolderRoot, name);
            Directory.CreateDirectory(Path.GetDirectoryName(model));
            // The model has a plan view and two sheet views, Ground A101 with id 2 and Roof A102
            // with id 3; ProjectInformation's Name is the given file name.
            System.IO.File.WriteAllText(model, "<RevitModel><ProjectInformation id=\"0\" Name=\"" + name + "\" /><View id=\"1\" name=\"Level 1\" viewType=\"FloorPlan\" />" +
                "<View id=\"2\" name=\"Ground\" viewType=\"DrawingSheet\" sheetNumber=\"A101\" /><View id=\"3\" name=\"Roof\" viewType=\"DrawingSheet\" sheetNumber=\"A102\" /></RevitModel>");
            // Saved by the host, the model's file is what the host writes (as the copy it saves to the vault is).
            m_host.Host.UIApplication.OpenAndActivateDocument(model).Document.Save();
            OnDialog<Form>("ManageSheets", dialog =>
            {
                // The Create Sheet Set prompt is hooked before the button that opens it and
                // accepted with its defaults.
                OnDialog<Form>("CreateSheetSet", create => ((System.Windows.Forms.IButtonControl)create.AcceptButton).PerformClick());
                Descendants(dialog).OfType<System.Windows.Forms.Button>().Single(b => b.Name == "_buttonCreateSheetSet").PerformClick();
                // The job-server choice is set after the new set has been made, and before the
                // sheet is checked.
                Descendants(dialog).OfType<System.Windows.Forms.CheckBox>().Single(c => c.Name == "_checkBoxUseJobServer").Checked = useJobServer;
                CheckSheetAndOK(dialog, "A101 - Ground");
            });
            return m_host.Click("DWFToVaultPushButton", out message);
        }

        /// <summary> Checks the sheet's row in Manage Sheets and presses OK (the project information it writes is unchanged). </summary>
        private static void CheckSheetAndOK(Form manageSheets, string sheetName)
        {
            // The sheet rows are in a DataGridView nested inside the GridControl, and the row is
            // found by its SheetName cell.
            var sheets = Descendants(Descendants(manageSheets).OfType<DevExpress.XtraGrid.GridControl>().Single()).OfType<System.Windows.Forms.DataGridView>().Single();
            int row = sheets.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Single(r => sheetName.Equals(r.Cells["SheetName"].Value)).Index;
            // OnCellClick is protected, so it is invoked through reflection for column 0 of the
            // row, which is how a click on the check cell reaches the grid.
            typeof(System.Windows.Forms.DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(sheets, new object[] { new System.Windows.Forms.DataGridViewCellEventArgs(0, row) });
            // ValidateChildren runs validation on the form's controls before OK is pressed.
            manageSheets.ValidateChildren();
            Descendants(manageSheets).OfType<System.Windows.Forms.Button>().Single(b => b.Name == "_buttonOK").PerformClick();
        }

        /// <summary> Adds a model with one view to the vault root, prepares it on the server, and opens it with the Open button. </summary>
        private Autodesk.Connectivity.WebServices.File OpenFromVault(string name, Action<Autodesk.Connectivity.WebServicesTools.WebServiceManager, Autodesk.Connectivity.WebServices.File> prepare)
        {
            string message;
            var documents = Documents();
            var added = documents.AddFile(documents.GetFolderRoot().Id, name, "", DateTime.Now, new long[0], new string[0], new long[0], new string[0], null,
                Autodesk.Connectivity.WebServices.FileClassification.None, false, System.Text.Encoding.UTF8.GetBytes("<RevitModel><View id=\"1\" name=\"Level 1\" viewType=\"FloorPlan\" /></RevitModel>"));
            // prepare runs with a separate web-service manager signed in as the administrator,
            // which is disposed before the model is opened.
            using (var manager = new Autodesk.Connectivity.WebServicesTools.WebServiceManager(new Autodesk.Connectivity.WebServicesTools.UserPasswordCredentials("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "")))
                prepare(manager, added);
            OnDialog<Form>("SelectEntityDialog", dialog =>
            {
                var list = (System.Windows.Forms.ListView)dialog.Controls["Entities"];
                list.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => i.Text == name).Selected = true;
                ((System.Windows.Forms.IButtonControl)dialog.AcceptButton).PerformClick();
            });
            // The open's result is not checked here; callers check the effect of the command they
            // run next.
            m_host.Click("OpenPushButton", out message);
            return added;
        }

        private static IEnumerable<System.Windows.Forms.Control> Descendants(System.Windows.Forms.Control parent)
        {
            // Depth first: each child comes before its own descendants, and the parent itself is
            // not included.
            return parent.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        private static Autodesk.Connectivity.WebServices.DocumentService Documents()
        {
            // Each call logs in anew and returns that connection's document service, so the tests
            // read the server through a session of their own rather than the add-in's.
            return Autodesk.DataManagement.Client.Framework.Vault.Library.ConnectionManager.LogIn("localhost", DocumentStore.DefaultVaultName, DocumentStore.AdministratorName, "",
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.AuthenticationFlags.Standard, null).Connection.WebServiceManager.DocumentService;
        }

        private Result SignIn()
        {
            string message;
            // The login dialog gets user, server and vault, with no password typed, and is
            // accepted; the hook is set before the click that opens it.
            OnDialog<Form>("LoginDialog", dialog =>
            {
                dialog.Controls["UserName"].Text = DocumentStore.AdministratorName;
                dialog.Controls["Server"].Text = "localhost";
                dialog.Controls["Vault"].Text = DocumentStore.DefaultVaultName;
                ((System.Windows.Forms.IButtonControl)dialog.AcceptButton).PerformClick();
            });
            return m_host.Click("VaultLoginLogoutPushButton", out message);
        }

        /// <summary> Runs the action on the next shown form of the name, then cancels it unless it was answered. </summary>
        private static void OnDialog<T>(string name, Action<T> action) where T : Form
        {
            EventHandler idle = null;
            // The variable is declared before it is assigned so the lambda can remove itself from
            // Idle.
            idle = (sender, e) =>
            {
                // Only a visible form of the given type and Name counts; until one appears, each
                // idle returns at once and the hook stays registered.
                T dialog = WinFormsApplication.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Name == name);
                if (dialog == null)
                    return;
                // The hook removes itself before running the action, so each OnDialog answers at
                // most one form.
                WinFormsApplication.Idle -= idle;
                try
                {
                    action(dialog);
                }
                finally
                {
                    // If the action left DialogResult at None, Cancel closes the dialog, and this
                    // happens even when the action throws.
                    if (dialog.DialogResult == System.Windows.Forms.DialogResult.None)
                        dialog.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
            };
            WinFormsApplication.Idle += idle;
        }
    }

    /// <summary>
    /// Builds its own host instead of sharing the fixture, because the saved preferences must be
    /// written before startup.
    /// </summary>
    public class PreferencesStartupTests
    {
        [Fact]
        public void Startup_TakesTheSyncChoiceOfTheLastSession()
        {
            // AutomaticallyCheckInAfterSyncToCentral set to True under ApplicationOptions makes
            // the Sync button read On at startup; the using block disposes the host afterwards.
            using (AddInHost host = new AddInHost("<Preferences><Category Name=\"ApplicationOptions\">" +
                "<Preference Name=\"AutomaticallyCheckInAfterSyncToCentral\">True</Preference></Category></Preferences>"))
            {
                Assert.Equal("Check In on Sync: On", host.Button("SyncToggleButton").ItemText);
            }
        }
    }
}
