/*
 * Drives the client's administration dialogs through UiSession and checks what they save by
 * reading the server through a separate web service manager. One SignedInWorkgroup instance is
 * shared by every test in AdminPageTests, so the signed-in client and all server data created by
 * one test stay for the next; each test therefore uses its own definition, category or scheme
 * names. Press posts clicks to the UI thread without waiting and waits for a named form if asked,
 * PressToClose waits for a dialog to hide, and EditDefinition seeds a lifecycle definition through
 * the services before editing it in the dialogs. Each test ends by querying the server for the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using System.Reflection;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.DocumentPS.Admin;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.User.ViewModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using ExplorerClient.Tests;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using DevExpress.XtraEditors;
using Xunit;
using static ExplorerClient.Tests.UiSession;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace DocumentPSAdmin.Tests
{
    /// <summary> The signed-in Workgroup edition that the admin page tests share. </summary>
    public sealed class SignedInWorkgroup : IDisposable
    {
        /// <summary>
        /// Order matters here: sign in, wait for the client to be ready, and only then open the
        /// service connection used to seed and verify data.
        /// </summary>
        public SignedInWorkgroup()
        {
            Session = UiSession.Run(icon => new Workgroup(icon));
            Session.SignInWith("Administrator", "");
            // The constructor returns only once the client has a connection and its explorer view
            // control, which the admin-page helpers rely on.
            Session.WaitUntil(() => Session.App.GetVdfConnection() != null && Session.App.ExplorerForm.ViewControl != null);
            // This manager talks to the server directly, independent of the UI, so tests can add
            // data before a dialog opens and read back what a dialog saved.
            Manager = new WebServiceManager(new UserPasswordCredentials("localhost", "Vault", "Administrator", ""));
        }

        internal UiSession Session { get; private set; }

        public WebServiceManager Manager { get; private set; }

        public void Dispose()
        {
            // The manager is disposed before the UI session it was created alongside.
            Manager.Dispose();
            Session.Dispose();
        }
    }

    /// <summary> The document features' (033) Behaviors page of the signed-in client's administration dialog. </summary>
    public class AdminPageTests : IClassFixture<SignedInWorkgroup>
    {
        /// <summary>
        /// The fixture is shared, so any lifecycle definition, file or category a test adds remains
        /// on the server for later tests.
        /// </summary>
        private readonly SignedInWorkgroup m_app;

        public AdminPageTests(SignedInWorkgroup app)
        {
            m_app = app;
        }

        private UiSession Session
        {
            get { return m_app.Session; }
        }

        /// <summary> Opens Tools > Vault Settings (once for the shared session) on the Behaviors page that the plug-in registered. </summary>
        private Form OpenBehaviorsPage()
        {
            // OpenAdminPage locates the page by its registered name; FindForm runs on the UI
            // thread and gives the hosting form, which callers use as the root for finding
            // buttons.
            Control page = Session.OpenAdminPage("DocumentPSAdminPage");
            return Session.OnUi(() => page.FindForm());
        }

        private static ToolStripItem Item(Control root, string name)
        {
            // Tool strip items are not controls, so Press falls back here when no control has the
            // name; First throws if no tool strip item has it either.
            return Descendants(root).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Name == name);
        }

        /// <summary> Presses a button without waiting, as it may open a modal dialog, and returns the dialog it opens, if named. </summary>
        private Form Press(Control root, string name, string opens = null)
        {
            // The click is posted rather than run synchronously because a button may show a modal
            // dialog, which would block the test thread until it closed.
            Session.PostOnUi(() =>
            {
                // A standard Button is clicked directly; any other named control is clicked
                // through its public PerformClick found by reflection, as grid and editor buttons
                // from the UI library are not Button.
                Control button = Descendants(root).FirstOrDefault(c => c.Name == name);
                if (button is Button)
                    ((Button)button).PerformClick();
                else if (button != null)
                    button.GetType().GetMethod("PerformClick").Invoke(button, null);
                else
                    Item(root, name).PerformClick();
            });
            // When a form name is given the call waits for that form to appear and returns it;
            // otherwise it returns null at once, before the click may have run.
            return opens == null ? null : Session.WaitForForm(opens);
        }

        /// <summary> Presses a dialog's button and waits until the dialog has closed. </summary>
        private void PressToClose(Form dialog, string name)
        {
            Press(dialog, name);
            // Because Press only posts the click, the dialog closes later; waiting on Visible
            // keeps the next step from running against a dialog still on screen.
            Session.WaitUntil(() => !dialog.Visible);
        }

        /// <summary>
        /// Adds a definition with the states Draft and Approved and the transition between them to the server (assigned to the
        /// named file category, if any), opens it in
        /// the lifecycle definition dialog on Draft's tab of the given kind, makes the change there and saves (OK); the
        /// result is the two states.
        /// </summary>
        private LfCycState[] EditDefinition(string name, ActiveTabPageEnum tab, Action<Form> change, string category = null)
        {
            LifeCycleService service = m_app.Manager.LifeCycleService;
            // The same name serves as both the definition's name and its display name, which the
            // grid lookup below matches on.
            LfCycDef definition = service.AddLifeCycleDefinition(name, name, "");
            // Single requires exactly one file category with that name, and the definition becomes
            // its only lifecycle behavior.
            if (category != null)
                m_app.Manager.CategoryService.SetCategoryBehaviors(m_app.Manager.CategoryService.GetCategoriesByEntityClassId("FILE", false).Single(c => c.Name == category).Id,
                    LifeCycleService.LifecycleBehavior, new[] { definition.Id }, 0);
            // The returned states carry the server Ids that tests later use to find the transition
            // and reread the saved state.
            LfCycState draft = service.AddLifeCycleState(definition.Id, "Draft", "Draft", "", true, false, false, 0);
            LfCycState approved = service.AddLifeCycleState(definition.Id, "Approved", "Approved", "", false, true, false, 1);
            // This is the definition's only transition, which is why the tests open the first row
            // of the transition list.
            service.AddLifeCycleStateTransition(draft.Id, approved.Id);
            Form lifecycles = Press(OpenBehaviorsPage(), "m_lifecyclesButton", "AdminLifecycleDefinitionDialog");
            // Single makes the row lookup throw on zero or several matches, which the per-test
            // definition names avoid.
            Session.OnUi(() =>
            {
                GridView definitions = Named<GridControl>(lifecycles, "m_definitionGridControl").MainView as GridView;
                definitions.FocusedRowHandle = Enumerable.Range(0, definitions.RowCount).Single(i => ((LifecycleDefinition)definitions.GetRow(i)).DisplayName == name);
            });
            Form edit = Press(lifecycles, "m_editButton", "EditLCDefinitionDialog");
            Session.OnUi(() =>
            {
                // Draft is focused before the tab is chosen, so the given tab shows Draft's
                // settings when change runs.
                DefinitionDetailControl detail = Named<DefinitionDetailControl>(edit, "m_definitionDetailControl");
                detail.SetFocusState("Draft");
                detail.ActiveTabPage = tab;
            });
            // The change callback runs on the test thread and must marshal its own UI work through
            // OnUi or PostOnUi.
            change(edit);
            // The edit dialog is saved with OK before the list dialog is closed; the returned
            // states are the seeded objects, not reread from the server.
            PressToClose(edit, "m_btnOk");
            PressToClose(lifecycles, "m_btnClose");
            return new[] { draft, approved };
        }

        /// <summary> The message box shown, if any. </summary>
        private Form Question()
        {
            // Message boxes are found by their form type name among visible open forms; null lets
            // callers wait both for one to appear and for it to go.
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
        }

        /// <summary> The state as the server holds it. </summary>
        private LfCycState Saved(LfCycState state)
        {
            // The definition is reread by its Id and the state picked by its own Id, so the
            // assertions see what the server stored rather than the seeded object.
            return m_app.Manager.LifeCycleService.GetLifeCycleDefinitionsByIds(new[] { state.LfCycDefId }).Single().StateArray.Single(s => s.Id == state.Id);
        }

        [Fact]
        public void Lifecycles_CustomJobTypeOfATransition_IsSavedAndQueuedByAStateChange()
        {
            LfCycState[] states = EditDefinition("Review", ActiveTabPageEnum.TransitionTab, edit =>
            {
                // OnDoubleClick is protected, so it is invoked through reflection; posting keeps
                // the test thread free while the transition dialog opens modally.
                Session.PostOnUi(() =>
                {
                    ListView transitions = Descendants(edit).OfType<ListView>().Single();
                    transitions.Items[0].Selected = true;
                    typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(transitions, new object[] { EventArgs.Empty });
                });
                Form transition = Session.WaitForForm("EditTransitionDialog");
                Session.OnUi(() => Named<XtraTabControl>(transition, "m_tabControl").SelectedTabPageIndex = 2);
                // The job type dialog is modal, so the press waits for it by name before typing
                // the job type.
                Form jobType = Press(transition, "m_btnAdd", "AddCustomJobTypeDialog");
                Session.OnUi(() => Descendants(jobType).OfType<TextBox>().Single().Text = "Publish");
                PressToClose(jobType, "m_okButton");
                PressToClose(transition, "m_btnOK");
            });
            // Draft has only the one outgoing transition, so Single finds the edited one.
            LfCycTrans saved = m_app.Manager.LifeCycleService.GetAllowedFileLifeCycleStateTransitions().Single(t => t.FromId == states[0].Id);
            Assert.Equal(new[] { "Publish" }, m_app.Manager.LifeCycleService.GetJobTypesByLifeCycleStateTransitionIds(new[] { saved.Id }).Single().JobTypes);

            DocumentService documents = m_app.Manager.DocumentService;
            // A one-byte file in the root folder is enough to carry a lifecycle.
            File file = documents.AddFile(documents.GetFolderRoot().Id, "review.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
            m_app.Manager.DocumentServiceExtensions.UpdateFileLifeCycleDefinitions(new[] { file.MasterId }, new[] { states[0].LfCycDefId }, new[] { states[0].Id }, "");
            // Moving the file from Draft to Approved crosses the edited transition, which is what
            // should queue the Publish job.
            m_app.Manager.DocumentServiceExtensions.UpdateFileLifeCycleStates(new[] { file.MasterId }, new[] { states[1].Id }, "");
            // Single assumes only this test queues a Publish job on the shared server.
            Job job = m_app.Manager.JobService.GetJobsByDate(100, DateTime.MinValue).Single(j => j.Typ == "Publish");
            // The job's EntityId parameter must be the Id of the file's latest version, compared
            // as a string.
            Assert.Equal(documents.GetLatestFileByMasterId(file.MasterId).Id.ToString(), job.ParamArray.Single(p => p.Name == "EntityId").Val);
        }

        /// <summary> A state the host removes while the transition tab is shown drops from the tab's list at once. </summary>
        [Fact]
        public void Lifecycles_StateRemovedWhileTheTransitionTabIsShown_LeavesItsList()
        {
            string[] rows = null;
            EditDefinition("Pending", ActiveTabPageEnum.TransitionTab, edit => rows = Session.OnUi(() =>
            {
                DefinitionDetailControl detail = Named<DefinitionDetailControl>(edit, "m_definitionDetailControl");
                // Passing false for Approved takes it out of the control's states; the only
                // transition leads to Approved, so the list should then be empty.
                detail.UpdateDefinitionDetailControlStatus(detail.EditDefinition.States.Single(s => s.DisplayName == "Approved"), false);
                // The rows are read in the same UI call as the removal, so the check sees the list
                // right after the update.
                return Descendants(edit).OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            }));
            Assert.Empty(rows);
        }

        /// <summary> Cancel on the warning that transition security lists nobody keeps the transition dialog open and saves nothing. </summary>
        [Fact]
        public void Lifecycles_CancelOnTheEmptyTransitionSecurityWarning_SavesNothing()
        {
            bool keptOpen = false;
            LfCycState[] states = EditDefinition("Guarded", ActiveTabPageEnum.TransitionTab, edit =>
            {
                Session.PostOnUi(() =>
                {
                    ListView transitions = Descendants(edit).OfType<ListView>().Single();
                    transitions.Items[0].Selected = true;
                    typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(transitions, new object[] { EventArgs.Empty });
                });
                Form transition = Session.WaitForForm("EditTransitionDialog");
                Session.OnUi(() => Named<XtraTabControl>(transition, "m_tabControl").SelectedTabPageIndex = 3);
                // Checking the one box on the security tab turns on transition security with no
                // one listed, which makes OK raise the warning.
                Session.OnUi(() => Descendants(Named<Control>(transition, "m_securityTabControl")).OfType<CheckBox>().Single().Checked = true);
                Press(transition, "m_btnOK");
                Session.WaitUntil(() => Question() != null);
                // Setting DialogResult on the message box closes it with Cancel, as if the user
                // pressed that button.
                Session.OnUi(() => Question().DialogResult = DialogResult.Cancel);
                Session.WaitUntil(() => Question() == null);
                keptOpen = Session.OnUi(() => transition.Visible);
                // The dialog is cancelled only if it is still open, so a failed check does not
                // leave a modal dialog blocking the shared session.
                if (keptOpen)
                    PressToClose(transition, "m_btnCancel");
            });
            Assert.True(keptOpen);
            // UseTransBasedSec still false shows that the cancelled change never reached the
            // server.
            Assert.False(m_app.Manager.LifeCycleService.GetAllowedFileLifeCycleStateTransitions().Single(t => t.FromId == states[0].Id).UseTransBasedSec);
        }

        [Fact]
        public void Lifecycles_PurgeOptionOfAState_IsSavedOnTheServer()
        {
            // Index 0 of the returned pair is the Draft state edited on the control tab.
            LfCycState draft = EditDefinition("Purging", ActiveTabPageEnum.ControlTab,
                edit => Session.OnUi(() => Named<CheckEdit>(edit, "m_firstAndLastRadioButton").Checked = true))[0];
            // The server holds the purge option as the enum's name, so the expected value is
            // compared as a string.
            Assert.Equal(RestrictPurgeOption.FirstAndLastFileVersion.ToString(), Saved(draft).RestrictPurgeOption);
        }

        /// <summary> A definition that a category is assigned to opens in Edit (its assigned categories know their entity class). </summary>
        [Fact]
        public void Lifecycles_PurgeOptionOfADefinitionAssignedToACategory_IsSavedOnTheServer()
        {
            LfCycState draft = EditDefinition("Assigned", ActiveTabPageEnum.ControlTab,
                edit => Session.OnUi(() => Named<CheckEdit>(edit, "m_firstAndLastRadioButton").Checked = true), "Base")[0];
            Assert.Equal(RestrictPurgeOption.FirstAndLastFileVersion.ToString(), Saved(draft).RestrictPurgeOption);
        }

        [Fact]
        public void Lifecycles_StateBasedSecurityOfAState_IsSavedOnTheServer()
        {
            LfCycState draft = EditDefinition("Secured", ActiveTabPageEnum.SecurityTab, edit =>
            {
                Control security = Session.OnUi(() => Named<Control>(edit, "m_securityTabControl"));
                // Clearing this check box allows entries to be added to Draft's security list.
                Session.OnUi(() => Named<CheckEdit>(security, "m_noStateSecurityCheckEdit").Checked = false);
                Form users = Press(security, "m_btnAdd", "AddUsersForm");
                Session.OnUi(() =>
                {
                    CheckedListBox list = Descendants(users).OfType<CheckedListBox>().Single();
                    // Single requires exactly one listed entry named Administrator.
                    list.SetItemChecked(Enumerable.Range(0, list.Items.Count).Single(i => ((IAccessObject)list.Items[i]).Name == "Administrator"), true);
                });
                // The accept button is posted and then the form's hiding is awaited, as for
                // PressToClose.
                Session.PostOnUi(() => ((Button)users.AcceptButton).PerformClick());
                Session.WaitUntil(() => !users.Visible);
            })[0];
            // The saved state must carry exactly one access entry, and its user group Id must be
            // the Administrator user's Id.
            Assert.Equal(m_app.Manager.AdminService.GetAllUsers().Single(u => u.Name == "Administrator").Id, Saved(draft).ACEArray.Single().UserGrpId);
        }

        /// <summary> A new definition's two states get transitions, whose dialog opens before the definition is saved. </summary>
        [Fact]
        public void Lifecycles_NewDefinitionWithTwoStatesAndATransition_IsSavedOnTheServer()
        {
            Form page = OpenBehaviorsPage();
            Form lifecycles = Press(page, "m_lifecyclesButton", "AdminLifecycleDefinitionDialog");
            Form edit = Press(lifecycles, "m_newButton", "EditLCDefinitionDialog");
            Session.OnUi(() => Named<Control>(edit, "m_txtDesName").Text = "Release");
            foreach (string name in new[] { "Work in Progress", "Released" })
            {
                // Each pass opens a new state dialog, names the state and waits for it to close,
                // so the states are added in list order.
                Form state = Press(edit, "m_addToolStripButton", "NewLCStateDialog");
                Session.OnUi(() => Named<Control>(state, "m_stateNameTextBox").Text = name);
                PressToClose(state, "m_okBtn");
            }
            Session.OnUi(() => Named<DefinitionDetailControl>(edit, "m_definitionDetailControl").ActiveTabPage = ActiveTabPageEnum.TransitionTab);
            Session.PostOnUi(() =>
            {
                ListView transitions = Descendants(edit).OfType<ListView>().Single();
                transitions.Items[0].Selected = true;
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(transitions, new object[] { EventArgs.Empty });
            });
            // The new definition is saved first, once its warning is answered.
            Session.WaitUntil(() => Question() != null);
            // Answering OK lets the client save the new definition before it opens the transition
            // dialog.
            Session.OnUi(() => Question().DialogResult = DialogResult.OK);
            Form transition = Session.WaitForForm("EditTransitionDialog");
            PressToClose(transition, "m_btnOK");
            Press(edit, "m_btnOk");
            // Saving may or may not ask another question, so the wait ends on either the dialog
            // closing or a message box appearing.
            Session.WaitUntil(() => !edit.Visible || Question() != null);
            Session.OnUi(() => { if (Question() != null) Question().DialogResult = DialogResult.OK; });
            Session.WaitUntil(() => !edit.Visible);
            PressToClose(lifecycles, "m_btnClose");
            LfCycDef definition = m_app.Manager.LifeCycleService.GetAllLifeCycleDefinitions().Single(d => d.DispName == "Release");
            // The states must come back in the order they were added.
            Assert.Equal(new[] { "Work in Progress", "Released" }, definition.StateArray.Select(s => s.DispName).ToArray());
            // The transition must run from the first state to the second.
            Assert.Contains(m_app.Manager.LifeCycleService.GetAllowedFileLifeCycleStateTransitions(), t => t.FromId == definition.StateArray[0].Id && t.ToId == definition.StateArray[1].Id);
        }
        /// <summary> A state that a file is in cannot be deleted; the server's refusal leaves it in the edited definition. </summary>
        [Fact]
        public void Lifecycles_DeletingAStateAFileIsIn_FailsAndKeepsTheState()
        {
            LifeCycleService service = m_app.Manager.LifeCycleService;
            LfCycDef definition = service.AddLifeCycleDefinition("In Use", "In Use", "");
            LfCycState draft = service.AddLifeCycleState(definition.Id, "Draft", "Draft", "", true, false, false, 0);
            DocumentService documents = m_app.Manager.DocumentService;
            File file = documents.AddFile(documents.GetFolderRoot().Id, "inuse.ipt", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
            m_app.Manager.DocumentServiceExtensions.UpdateFileLifeCycleDefinitions(new[] { file.MasterId }, new[] { definition.Id }, new[] { draft.Id }, "");
            // The model is built directly on the UI thread without opening any dialog, so the
            // server's refusal can be observed on the model itself.
            EditLifecycleDefinition model = Session.OnUi(() =>
            {
                EditLifecycleDefinition edit = new EditLifecycleDefinition();
                // The definition is loaded through the client's own request wrapper, with no
                // assigned categories.
                edit.InitForEditDefinition(new LCDefinitionInfoWrapper(DocumentPSRequestWrappers.GetAllLifecycleDefinitionsRequestWrapper().Single(d => d.Id == definition.Id)), new List<EntityCategory>());
                // Draft is marked as removed; the file added above is in that state, so the server
                // should refuse to delete it.
                edit.AllRemovedStates.Add(edit.ChangedDefinition.States.Single(st => st.Id == draft.Id));
                return edit;
            });
            // Any exception type counts, as long as the update fails.
            Assert.ThrowsAny<Exception>(() => Session.OnUi(() => model.UpdateDefinitionAndStates()));
            // After the failure the model must still list Draft among its changed definition's
            // states.
            Assert.Contains(model.ChangedDefinition.States, st => st.Id == draft.Id);
        }

        [Fact]
        public void Categories_NewCategoryAndARuleAssigningIt_AreSavedOnTheServer()
        {
            Form page = OpenBehaviorsPage();
            Form categories = Press(page, "m_categoryButton", "ConfigureCategoriesForm");
            Form category = Press(categories, "m_newCategorybarButton", "EditCategoryForm");
            Session.OnUi(() => Named<Control>(category, "m_categoryNametextBox").Text = "Drawing");
            PressToClose(category, "m_okButton");
            PressToClose(categories, "m_closeButton");
            // The category is reread from the server so the rule's category Id can be compared
            // with it below.
            Cat drawing = m_app.Manager.CategoryService.GetCategoriesByEntityClassId("FILE", false).Single(c => c.Name == "Drawing");

            Form rules = Press(page, "m_ruleButton", "CategoryRulesDialog");
            Form rule = Press(rules, "m_newBarButtonItem", "EditCategoryRuleDialog");
            Session.OnUi(() =>
            {
                Named<Control>(rule, "m_ruleNameTextBox").Text = "Drawings";
                ImageComboBoxEdit target = Named<ImageComboBoxEdit>(rule, "m_categoryImageComboBoxEdit");
                // Items are checked for an EntityCategory value before the name is read, since the
                // list may hold items of other kinds.
                target.SelectedItem = target.Properties.Items.Single(i => i.Value is EntityCategory && ((EntityCategory)i.Value).Name == "Drawing");
            });
            PressToClose(rule, "m_okButton");
            PressToClose(rules, "m_okButton");
            CatRule saved = m_app.Manager.CategoryService.GetCategoryRuleConfiguration("FILE").Rules.Single(r => r.Name == "Drawings");
            // The saved rule must point at the category created above.
            Assert.Equal(drawing.Id, saved.CatId);
        }
        /// <summary> A new vault's scheme format is the one a new scheme starts on. </summary>
        [Fact]
        public void Revisions_NewSchemeOnTheVaultsFormat_IsSavedOnTheServer()
        {
            // The test expects the server's first sequence to be the format a new scheme starts
            // on.
            RevSeq letters = m_app.Manager.RevisionService.GetAllRevisionDefinitionInfo().RevSeqArray.First();
            Form page = OpenBehaviorsPage();
            Form schemes = Press(page, "m_revisionsButton", "RevisionManagerDialog");
            Form scheme = Press(schemes, "m_newRevisionSchemeCmd", "EditRevisionSchemeDialog");
            Session.OnUi(() => Named<Control>(scheme, "m_txtName").Text = "Standard");
            PressToClose(scheme, "m_btnOK");
            PressToClose(schemes, "m_closeButton");
            RevDef standard = m_app.Manager.RevisionService.GetAllRevisionDefinitionInfo().RevDefArray.Single(d => d.Name == "Standard");
            // The new scheme's primary sequence must be that first sequence.
            Assert.Equal(letters.Id, standard.PrimarySeqId);
        }

        /// <summary> OK on a new scheme format whose one value row was left blank saves nothing. </summary>
        [Fact]
        public void Revisions_NewFormatWithOnlyABlankValueRow_IsNotSaved()
        {
            Form page = OpenBehaviorsPage();
            Form schemes = Press(page, "m_revisionsButton", "RevisionManagerDialog");
            Form scheme = Press(schemes, "m_newRevisionSchemeCmd", "EditRevisionSchemeDialog");
            Form format = Press(scheme, "m_newFormatButton", "EditSchemeFormatDialog");
            Session.OnUi(() => Named<Control>(format, "m_txtBoxName").Text = "Blank");
            // A value row is added and left blank before OK is pressed.
            Press(format, "m_btnAdd");
            Press(format, "m_btnOK");
            // The format dialog is expected to still be open after OK, so it is cancelled here,
            // followed by the scheme and scheme list dialogs.
            PressToClose(format, "m_btnCancel");
            PressToClose(scheme, "m_btnCancel");
            PressToClose(schemes, "m_closeButton");
            // No sequence named Blank may exist on the server after this.
            Assert.DoesNotContain(m_app.Manager.RevisionService.GetAllRevisionDefinitionInfo().RevSeqArray, s => s.Name == "Blank");
        }
    }
}
