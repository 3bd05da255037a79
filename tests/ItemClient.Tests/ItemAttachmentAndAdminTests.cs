/*
 * UI tests for items that drive the running client through Session and then check the outcome on
 * the server through m_app.Manager services. Clicks that open dialogs are posted with PostOnUi and
 * followed by a WaitForForm or WaitUntil, while reads that return a value go through OnUi. Each
 * test ends by closing every form it opened and waiting for that form to be disposed or hidden, so
 * the next test starts without stray windows. The admin page tests open ItemPropertyPage, change
 * one setting, and confirm that the server stored it, or that reopening the dialog shows it.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Item;
using Xunit;

namespace ItemClient.Tests
{
    /// <summary> Item attachments, file links, item properties and the items admin page (041). </summary>
    public partial class ItemTests
    {
        /// <summary> Presses the named button (at any depth) of the form or control. </summary>
        private void Press(Control parent, string name)
        {
            // The click is posted rather than run synchronously, so the test keeps going while any
            // modal dialog it opens is shown. Find must match exactly one button with that name.
            Session.PostOnUi(() => Find<Button>(parent, b => b.Name == name).PerformClick());
        }

        [Fact]
        public void Attachments_FromTheItemDialog_AttachTheFileChosenInTheVault()
        {
            EditCreateForm form = NewItemDialog();
            // The caption is read first; the later server check expects it to start with the item
            // number followed by a space.
            string caption = Session.OnUi(() => form.Text);
            Session.PostOnUi(() => form.CommandManager.FindBarItem("Item.Attachments").PerformClick());
            // Yes is queued before the attachments form is awaited.
            Answer(DialogResult.Yes);
            Form attachments = Session.WaitForForm("ItemAttachmentForm");
            Press(attachments, "m_btnAttach");
            Form picker = null;
            // The file picker is found as a visible open form with an empty Name that contains a
            // ListView. The assignment inside the lambda keeps the form for the steps that follow.
            Session.WaitUntil(() => (picker = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Name == "" && Find<ListView>(f) != null)) != null);
            Session.OnUi(() =>
            {
                ListView files = Find<ListView>(picker);
                // Single requires part.ipt to be listed exactly once in the picker.
                files.Items.Cast<ListViewItem>().Single(i => i.Text == "part.ipt").Selected = true;
                Find<Button>(picker, b => b.Text == "OK").PerformClick();
            });
            // The attachments form is confirmed only after the picker has closed.
            Session.WaitUntil(() => picker.IsDisposed);
            Press(attachments, "m_btnOk");
            // Waits until the server holds a committed item, matched by its number against the
            // caption, that has part.ipt linked as a Tertiary association.
            Session.WaitUntil(() => m_app.Manager.ItemService.GetAllLatestItems().Any(i => caption.StartsWith(i.ItemNum + " ") && i.Committed
                && m_app.Manager.ItemService.GetItemFileAssociationsByItemIds(new[] { i.Id }).Any(a => a.FileName == "part.ipt" && a.Typ == ItemFileLnkTyp.Tertiary)));
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
        }

        [Fact]
        public void Attachments_OfAnItemOpenForEdit_ActOnTheDialogThoughTheFocusIsInTheMainWindow()
        {
            SelectInItemMaster(CreateItem());
            Session.ClickMenu("ActionsHeader", "Item.Edit");
            EditCreateForm form = (EditCreateForm)Session.WaitForForm("EditCreateForm");
            // A dialog closed over the item dialog gives the focus back to the main window.
            Session.OnUi(() => Find<DevExpress.XtraGrid.GridControl>(Session.App.ExplorerForm.ViewControl.Control).Focus());
            Session.PostOnUi(() => form.CommandManager.FindBarItem("Item.Attachments").PerformClick());
            Press(Session.WaitForForm("ItemAttachmentForm"), "m_btnCancel");
            // After the cancel, the dialog must be back in edit mode and enabled before the next
            // step.
            Session.WaitUntil(() => Session.OnUi(() => form.Mode == ComponentMode.EDIT_MODE && form.Enabled));
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
        }

        [Fact]
        public void CancelEdit_AfterAttachmentsCancelled_EndsTheItemsEdit()
        {
            Item item = CreateItem();
            SelectInItemMaster(item);
            Session.ClickMenu("ActionsHeader", "Item.Edit");
            EditCreateForm form = (EditCreateForm)Session.WaitForForm("EditCreateForm");
            Session.PostOnUi(() => form.CommandManager.FindBarItem("Item.Attachments").PerformClick());
            Press(Session.WaitForForm("ItemAttachmentForm"), "m_btnCancel");
            Session.WaitUntil(() => Session.OnUi(() => form.Mode == ComponentMode.EDIT_MODE && form.Enabled));
            // Cancel Edit is found by caption, and Single requires exactly one bar item with that
            // caption.
            Session.PostOnUi(() => form.CommandManager.Manager.Items.Cast<DevExpress.XtraBars.BarItem>().Single(i => i.Caption == "Cancel Edit").PerformClick());
            Session.WaitUntil(() => form.Mode == ComponentMode.OPEN_READONLY_MODE);
            // A single history entry shows that the cancelled edit did not add a new version.
            Assert.Single(m_app.Manager.ItemService.GetItemHistoryByItemMasterId(item.MasterId));
            Session.PostOnUi(() => form.Close());
            Session.WaitUntil(() => form.IsDisposed);
        }

        [Fact]
        public void GoToItem_OfAFileAttachedToTwoItems_GoesToTheItemChosenInTheFileLinksDialog()
        {
            // The file is looked up by name among the latest files of the root folder.
            long fileId = m_app.Manager.DocumentService.GetLatestFilesByFolderId(m_app.Manager.DocumentService.GetFolderRoot().Id, false).Single(f => f.Name == "part.ipt").Id;
            // Two new items are each linked to the same file as Tertiary and committed, so the
            // file has two item links to choose between.
            for (int i = 0; i < 2; i++)
                m_app.Manager.ItemService.UpdateAndCommitItems(new[] { m_app.Manager.ItemService.AddItemFileAssociation(CreateItem().MasterId, fileId, ItemFileLnkTyp.Tertiary) });
            ShowGroup("VaultGroup");
            Session.WaitUntil(() => Session.App.ExplorerForm.ViewControl is FolderViewControl);
            // The first row of the folder view is focused, because the hot cell handler below acts
            // on the focused row.
            Session.OnUi(() => ((FolderViewControl)Session.App.ExplorerForm.ViewControl).View.FocusedRowHandle = 0);
            // The ItemLinked handler for FILE cells is called directly with null arguments instead
            // of by clicking the cell.
            Session.PostOnUi(() => FolderViewControl.GetHotCellHandlers("FILE")["ItemLinked"].OnHotCellClicked(null, null, true, false));
            ItemFileLinksForm links = (ItemFileLinksForm)Session.WaitForForm("ItemFileLinksForm");
            // The item number is read before OK is pressed, and the final wait requires the item
            // view to select a revision with that number.
            string chosen = Session.OnUi(() => links.SelectedItem.ItemNumber);
            Press(links, "m_btnOK");
            Session.WaitUntil(() => Session.App.ExplorerForm.ViewControl is ItemMasterControl
                && ((ItemMasterControl)Session.App.ExplorerForm.ViewControl).SelectionSet.GetSingleSelection() is ItemRevisionExplorerObject selected
                && selected.ItemRevision.ItemNumber == chosen);
        }

        [Fact]
        public void Properties_OfTheSelectedItem_ShowItsGeneralInformation()
        {
            Item item = CreateItem();
            SelectInItemMaster(item);
            Session.ClickMenu("ActionsHeader", "Item.Properties");
            Form properties = Session.WaitForForm("ItemPropertiesForm");
            // The label named m_itemNameLabel must show the item number of the selected item.
            Assert.Equal(item.ItemNum, Session.OnUi(() => Find<Control>(properties, l => l.Name == "m_itemNameLabel").Text));
            Press(properties, "m_okButton");
            Session.WaitUntil(() => properties.IsDisposed);
        }

        [Fact]
        public void AdminPage_EnablementSettings_SaveTheChangedSwitchOnTheServer()
        {
            Control page = Session.OpenAdminPage("ItemPropertyPage");
            Press(page, "m_enableButton");
            Form settings = Session.WaitForForm("EnablementSettings");
            Session.OnUi(() => Find<DevExpress.XtraEditors.CheckEdit>(settings, c => c.Name == "itemOverrideCheckBox").Checked = true);
            Press(settings, "closeButton");
            // Waits until the dialog is hidden and the vault option ItemOverride holds the string
            // "True".
            Session.WaitUntil(() => !settings.Visible && m_app.Manager.KnowledgeVaultService.GetVaultOption("ItemOverride") == "True");
            Session.Close(Session.OnUi(() => page.FindForm()), "m_closeButton");
        }

        [Fact]
        public void AdminPage_AssignItemSettings_ShowTheChoiceSavedBefore()
        {
            Control page = Session.OpenAdminPage("ItemPropertyPage");
            // The lambda is used twice, so the second opening shows whatever the first one saved.
            System.Func<Form> open = () =>
            {
                Session.PostOnUi(() => Find<Button>(Find<Connectivity.Explorer.Item.Admin.AssignItemControl>(page)).PerformClick());
                return Session.WaitForForm("ConfigureAssignItemDialog");
            };
            Form settings = open();
            Session.OnUi(() => typeof(CheckBox).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(Find<DevExpress.XtraEditors.CheckEdit>(settings, c => c.Name == "m_radioButtonNone"), new object[] { System.EventArgs.Empty }));
            Press(settings, "m_buttonOK");
            Session.WaitUntil(() => settings.IsDisposed);
            settings = open();
            // The reopened dialog must show None checked, which it can only do by reading the
            // stored choice.
            Assert.True(Session.OnUi(() => Find<DevExpress.XtraEditors.CheckEdit>(settings, c => c.Name == "m_radioButtonNone").Checked));
            Press(settings, "m_buttonCancel");
            Session.WaitUntil(() => settings.IsDisposed);
            Session.Close(Session.OnUi(() => page.FindForm()), "m_closeButton");
        }

        [Fact]
        public void AdminPage_LifecycleWatermarks_ChosenOnANewVault_AreSavedActive()
        {
            LfCycDef release = m_app.Manager.LifeCycleService.AddLifeCycleDefinition("Watermarked Release", "Watermarked Release", "");
            // The new definition has a single Draft state, whose id identifies its watermark
            // below.
            LfCycState draft = m_app.Manager.LifeCycleService.AddLifeCycleState(release.Id, "Draft", "Draft", "", true, false, false, 1);
            Control page = Session.OpenAdminPage("ItemPropertyPage");
            // The watermark choices are None, Lifecycle, Property and Custom.
            Session.OnUi(() => Find<DevExpress.XtraEditors.ComboBoxEdit>(Find<Connectivity.Explorer.Item.Admin.DwfWaterMarkControl>(page)).SelectedIndex = 1);
            System.Collections.Generic.List<Connectivity.Services.Item.WatermarkingParameter> saved = null;
            // Waits until the Draft state's watermark is active, and keeps the list of definitions
            // for the next assertion.
            Session.WaitUntil(() => (saved = Connectivity.Services.Item.ItemServices.Instance.GetAllWatermarkDefinitions(Session.App.GetVdfConnection()))
                .Single(w => w.StateId == draft.Id).Active);
            // The FreeText definition must stay inactive.
            Assert.False(saved.Single(w => w.Type == Connectivity.Services.Item.WaterMarkType.FreeText).Active);
            Session.Close(Session.OnUi(() => page.FindForm()), "m_closeButton");
        }

        [Fact]
        public void LifecycleWatermark_TextEdited_IsSavedOnTheServer()
        {
            LfCycDef release = m_app.Manager.LifeCycleService.AddLifeCycleDefinition("Stamped Release", "Stamped Release", "");
            LfCycState review = m_app.Manager.LifeCycleService.AddLifeCycleState(release.Id, "Review", "Review", "", true, false, false, 1);
            // A CustomText watermark with text REVIEW is seeded for the Review state directly
            // through the service, bypassing the UI.
            Connectivity.Services.Item.ItemServices.Instance.UpdateWatermarkDefinitions(Session.App.GetVdfConnection(), new System.Collections.Generic.List<Connectivity.Services.Item.WatermarkingParameter>
            {
                new Connectivity.Services.Item.WatermarkingParameter { Type = Connectivity.Services.Item.WaterMarkType.CustomText, StateId = review.Id, Text = "REVIEW", FontName = "Arial", Alpha = 255 }
            });
            Session.OnUi(() =>
            {
                Connectivity.Explorer.Item.Admin.WatermarkSetupController controller = new Connectivity.Explorer.Item.Admin.WatermarkSetupController();
                // The cache is refreshed first, so the controller sees the seeded definition.
                controller.RefreshWatermarkCache();
                // The release has only one state, so index 0 is the Review watermark.
                controller.GetLifecycleWatermarkDefinitions(release.Id)[0].Text = "FOR REVIEW";
                Assert.True(controller.UpdateWatermarkDefinitions());
            });
            // The edited text is read back from the server, not from the controller.
            Assert.Equal("FOR REVIEW", Connectivity.Services.Item.ItemServices.Instance.GetAllWatermarkDefinitions(Session.App.GetVdfConnection())
                .Single(w => w.StateId == review.Id).Text);
        }
    }
}
