/*
 * Tests the add-in's check-in forms, stored settings, prompt lists and file-dependency view, and
 * holds the Ui helpers that AddinTests.cs also uses. Ui.Find searches a form's control tree for a
 * control of a given type. Ui.UsePreferencesFile moves the preferences to a new temp file, so a
 * test that calls it starts from settings no other test has saved. Validation is raised through
 * reflection, and the dependency dialog is shown and pumped with Application.DoEvents so the tests
 * can read the state the forms produce.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.AutoCAD.Forms;
using Connectivity.AutoCAD.Forms.Controls;
using Xunit;

namespace AutoCADAddin.Tests
{
    static class Ui
    {
        /// <summary>
        /// Searches depth-first: each child is tested, then searched inside before its next
        /// sibling, and the first match is returned, or null if there is none. The parent itself is
        /// never tested, and a null match accepts any T. A T that fails match is still searched
        /// into, so a T nested inside it can be returned.
        /// </summary>
        public static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t && (match == null || match(t)))
                    return t;
                T found = Find(c, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static void UsePreferencesFile()
        {
            // Uses a new GUID-named folder on each call, so Load never picks up a prefs.xml saved
            // by another test.
            Library.ApplicationPreferences.FilePath = Path.Combine(Path.GetTempPath(), "acad-addin-tests-" + Guid.NewGuid().ToString("N"), "prefs.xml");
            Library.ApplicationPreferences.Load();
        }
    }

    [Collection("ui")]
    public class CheckInDialogTests
    {
        [Fact]
        public void SettingsDialog_ChoosesPublishControlByJobQueue_AndDropsJobServerWithoutIt()
        {
            // The constructor's flag decides which publish option control the dialog holds: the
            // one with the job server when true, the one without when false.
            using (CheckInSettingsDialog withQueue = new CheckInSettingsDialog(true))
            {
                withQueue.SelectedPublishMethod = AbstractPublishOptionControl.PublishMethod.UseJobServer;
                Assert.NotNull(Ui.Find<PublishOptionControlWithJobServer>(withQueue));
                Assert.Equal(AbstractPublishOptionControl.PublishMethod.UseJobServer, withQueue.SelectedPublishMethod);
            }
            using (CheckInSettingsDialog withoutQueue = new CheckInSettingsDialog(false))
            {
                Assert.NotNull(Ui.Find<PublishOptionControlWithoutJobServer>(withoutQueue));
                withoutQueue.SelectedPublishMethod = AbstractPublishOptionControl.PublishMethod.LocallyCreateDwf;
                Assert.Equal(AbstractPublishOptionControl.PublishMethod.LocallyCreateDwf, withoutQueue.SelectedPublishMethod);
            }
        }

        [Fact]
        public void CheckInFolder_InvalidLocationDisablesOk()
        {
            using (CheckInFolder form = new CheckInFolder())
            {
                // This handler plays the host's check: a missing folder throws. The form is
                // expected to turn that into an Error on the location control and a disabled OK
                // button.
                form.FolderLocationValidating += (s, e) => { if (!Directory.Exists(form.FolderLocationText)) throw new DirectoryNotFoundException(); };
                form.VaultLocationText = "$/Designs";
                form.FolderLocationText = Path.GetTempPath();
                Button ok = Ui.Find<Button>(form, b => b.Name == "okButton");
                CheckInLocation folder = Ui.Find<CheckInLocation>(form, c => c.Name == "folderCheckInLocation");

                // OnValidating is protected, so reflection raises the location control's
                // Validating as leaving the control would.
                typeof(Control).GetMethod("OnValidating", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(folder, new object[] { new CancelEventArgs() });
                Assert.True(ok.Enabled);
                Assert.Null(folder.Error);

                // A GUID-named path that was never created, so the handler throws.
                form.FolderLocationText = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                typeof(Control).GetMethod("OnValidating", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(folder, new object[] { new CancelEventArgs() });
                Assert.False(ok.Enabled);
                Assert.False(string.IsNullOrEmpty(folder.Error));
            }
        }

        [Fact]
        public void SuppressSettings_AreStoredPerCategoryAndSurviveReload()
        {
            Ui.UsePreferencesFile();
            // Save and Load round-trip the file. Only the check-in category was set, so its
            // on-close counterpart stays false.
            SuppressCheckInDialog.SuppressSetting = true;
            Library.ApplicationPreferences.Save();
            Library.ApplicationPreferences.Load();

            Assert.True(SuppressCheckInDialog.SuppressSetting);
            Assert.False(SuppressCheckInDialogOnClose.SuppressSetting);
        }

        [Fact]
        public void IgnoreViewOnlyChanges_WhileHiddenGivesTheDefault()
        {
            Ui.UsePreferencesFile();
            IgnoreAutoCADViewOnlyChanges.Setting = true;
            // While hidden, Setting is expected to read as its default, false, although true is
            // stored. Visible is static and is restored in finally; otherwise a failed assert
            // would leave it off for later tests.
            IgnoreAutoCADViewOnlyChanges.Visible = false;
            try
            {
                Assert.False(IgnoreAutoCADViewOnlyChanges.Setting);
            }
            finally
            {
                IgnoreAutoCADViewOnlyChanges.Visible = true;
            }
            Assert.True(IgnoreAutoCADViewOnlyChanges.Setting);
        }
    }

    [Collection("ui")]
    public class PromptTests
    {
        [Fact]
        public void RegisteredPrompt_IsAnsweredFromItsStoredAnswer()
        {
            Ui.UsePreferencesFile();
            // Registering the host prompt id adds its definition to the prompt service and maps
            // the id to "checkOutGetLatest". Removing it takes the definition out, and the id then
            // maps to a single space.
            ACADAddInPromptManager.AddPromptItem((int)VaacPromptList.Prompts.PROMPT_CHECKOUT_GET_LATEST, ACADAddInPromptManager.Prompts.CheckOutGetLatest);
            PromptDefinition definition = ACADAddInPromptManager.GetPromptDef((int)VaacPromptList.Prompts.PROMPT_CHECKOUT_GET_LATEST);
            Assert.Contains(definition, Library.PromptService.GetPromptDefinitions());
            Assert.Equal("checkOutGetLatest", ACADAddInPromptManager.GetPromptStrId((int)VaacPromptList.Prompts.PROMPT_CHECKOUT_GET_LATEST));

            // With UseLastAnswer configured, GetAnswer returns the stored No without asking.
            Library.PromptService.SetConfiguration(definition, new PromptConfiguration { PromptInstruction = PromptInstruction.UseLastAnswer, LastAnswer = PromptAnswer.No });
            Assert.Equal(PromptAnswer.No, Library.GetAnswer(definition, new object[] { "a.dwg" }, null));

            ACADAddInPromptManager.RemovePromptItem((int)VaacPromptList.Prompts.PROMPT_CHECKOUT_GET_LATEST);
            Assert.DoesNotContain(definition, Library.PromptService.GetPromptDefinitions());
            Assert.Equal(" ", ACADAddInPromptManager.GetPromptStrId((int)VaacPromptList.Prompts.PROMPT_CHECKOUT_GET_LATEST));
        }

        [Fact]
        public void MutedPrompt_GivesItsDefaultAnswerWithoutAsking()
        {
            Ui.UsePreferencesFile();
            // Nothing is configured in the fresh preferences, yet this prompt is expected to
            // answer Yes.
            Assert.Equal(PromptAnswer.Yes, Library.GetAnswer(ACADAddInPromptManager.Prompts.AceAutoCheckInActiveFile, null, null));
        }

        [Fact]
        public void PromptList_TurnsPromptsOffByHostId()
        {
            VaacPromptList list = new VaacPromptList();
            // After add then remove, the status is off but the id still maps to its string. An id
            // this list never added maps to a single space.
            list.AddPrompt((int)VaacPromptList.Prompts.PROMPT_UNDO_CHECKOUT_GET_LATEST);
            list.RemovePrompt((int)VaacPromptList.Prompts.PROMPT_UNDO_CHECKOUT_GET_LATEST);

            Assert.False(list.GetPromptStatus((int)VaacPromptList.Prompts.PROMPT_UNDO_CHECKOUT_GET_LATEST));
            Assert.Equal("undoCheckOutGetLatest", list.GetVaacPromptStrId((int)VaacPromptList.Prompts.PROMPT_UNDO_CHECKOUT_GET_LATEST));
            Assert.Equal(" ", list.GetVaacPromptStrId((int)VaacPromptList.Prompts.PROMPT_FILES_NOT_SAVED));
        }

        [Fact]
        public void PromptList_KeepsItsPromptsWhenAnotherListIsMade()
        {
            VaacPromptList list = new VaacPromptList();
            list.AddPrompt((int)VaacPromptList.Prompts.PROMPT_FILES_NOT_SAVED);
            // A second list is built and dropped; the first must keep the prompt it added.
            new VaacPromptList();

            Assert.True(list.GetPromptStatus((int)VaacPromptList.Prompts.PROMPT_FILES_NOT_SAVED));
        }
    }

    [Collection("ui")]
    public class FileDependencyViewTests
    {
        [Fact]
        public void TreeCheck_ReachesTheModelAndChildren_ListGroupsByFile()
        {
            // Designs holds host.dwg, which holds xref.dwg. A second xref.dwg node with the same
            // file id 2 sits directly under Designs.
            TestModel root = new TestModel(0, "Designs", NodeType.Folder);
            TestModel host = new TestModel(1, "host.dwg", NodeType.File, root);
            TestModel xref = new TestModel(2, "xref.dwg", NodeType.File, host);
            new TestModel(2, "xref.dwg", NodeType.File, root);

            using (PropertyWritebackDlg dialog = new PropertyWritebackDlg(root))
            {
                dialog.Show();
                // Processes pending window messages before the tree is read.
                Application.DoEvents();
                TreeView tree = Ui.Find<TreeView>(dialog);
                Assert.Equal("Designs", tree.Nodes[0].Text);

                TreeNode hostNode = tree.Nodes[0].Nodes[0];
                // Checking the host node in the view is expected to set Checked on its model and
                // on its child xref.dwg.
                hostNode.Checked = true;
                Assert.True(host.Checked);
                Assert.True(xref.Checked);

                RadioButton listButton = Ui.Find<RadioButton>(dialog, b => b.Name == "m_displayListButton");
                listButton.PerformClick();
                Application.DoEvents();
                ListView list = Ui.Find<ListView>(dialog);
                // The list shows 2 items for the three file nodes, because the two xref.dwg nodes
                // share id 2.
                Assert.Equal(2, list.Items.Count);
                dialog.Close();
            }
        }
    }
}
