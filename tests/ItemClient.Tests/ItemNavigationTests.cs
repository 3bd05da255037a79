/*
 * Drives the signed-in explorer through its UI thread to check item navigation: jumping to an item
 * by number, the commands of an item master row's context menu, and the BOM, compare and file-list
 * menus of the item dialog. Each test builds its data through the dialog helpers of the shared
 * partial class (CreateItem, SelectInItemMaster, SavedItemWithARow) or directly through the
 * fixture's web service manager. It then posts UI actions with Session.PostOnUi, which leaves the
 * test thread free, and polls with Session.WaitUntil until the view or the server shows the
 * result. All tests share one session, and most close the dialogs they opened before they end.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Xunit;

namespace ItemClient.Tests
{
    /// <summary> Opening items, the item context menu's commands, and the BOM and file-list menus of the item dialog (041). </summary>
    public partial class ItemTests
    {
        /// <summary> Right-clicks the item master's grid and presses the entry of the selected item's context menu. </summary>
        private void ChooseOnSelectedItem(string entry)
        {
            // OnMouseUp is protected on Control, so reflection raises it on the item master's grid
            // with a right-button event at (5, 5), which opens the context menu of the selected
            // row. The call is posted rather than awaited, so the test thread can go on to poll
            // for the menu.
            Session.PostOnUi(() => typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(Find<DevExpress.XtraGrid.GridControl>(Session.App.ExplorerForm.ViewControl.Control), new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) }));
            // Takes the first default context-menu configuration registered for item revision
            // objects. The wait below watches this same menu instance's Visible flag to learn that
            // the right-click has opened it.
            ExplorerContextMenu menu = Connectivity.Common.CommonApp.Instance.ContextManager.GetDefaultConfiguration<ExplorerContextMenu>(typeof(ItemRevisionExplorerObject))[0];
            Session.WaitUntil(() => menu.Visible);
            // Presses the first link whose caption equals entry exactly. First throws if the menu
            // has no such entry, which fails the calling test.
            Session.PostOnUi(() => menu.LinksPersistInfo.Cast<DevExpress.XtraBars.LinkPersistInfo>().First(l => l.Item.Caption == entry).Item.PerformClick());
        }

        [Fact]
        public void GoToItem_NumberTypedInTheToolbarBox_SelectsTheItemInTheItemMaster()
        {
            // The wanted item is created first and a second item is selected, so Go To must move
            // the selection away from the current row rather than find it already selected.
            Item wanted = CreateItem();
            SelectInItemMaster(CreateItem());
            Session.OnUi(() =>
            {
                // Single throws unless exactly one combo box named "Item.GoTo" exists across all
                // the main form's toolbars.
                ToolStripComboBox box = Session.App.ExplorerForm.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripComboBox>()).Single(i => i.Name == "Item.GoTo");
                box.Text = wanted.ItemNum;
                // Setting Text only fills the box. The protected OnKeyDown of the hosted ComboBox
                // is called with Enter, as a typed Enter key would be.
                typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(box.ComboBox, new object[] { new KeyEventArgs(Keys.Enter) });
            });
            // Keeps polling until the item master's single selection is an item revision whose
            // number equals the wanted item's number.
            Session.WaitUntil(() => ((ItemMasterControl)Session.App.ExplorerForm.ViewControl).SelectionSet.GetSingleSelection() is ItemRevisionExplorerObject selected
                && selected.ItemRevision.ItemNumber == wanted.ItemNum);
        }

        [Fact]
        public void GoToItemBox_IsShownOnlyInTheItemMaster()
        {
            // Each call re-reads the box's Available flag, so both waits below see the current
            // state and not a value captured once.
            System.Func<bool> shown = () => Session.App.ExplorerForm.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripComboBox>()).Single(i => i.Name == "Item.GoTo").Available;
            ShowGroup("AllFoldersGroup");
            // The wait needs both a view other than the item master and a hidden box. It therefore
            // can't pass on a state where the view has not yet switched.
            Session.WaitUntil(() => !(Session.App.ExplorerForm.ViewControl is ItemMasterControl) && !shown());
            ShowGroup("ItemMasterGroup");
            Session.WaitUntil(() => Session.App.ExplorerForm.ViewControl is ItemMasterControl && shown());
        }

        [Fact]
        public void ItemDialogBars_ViewGoToAndAddRow_OpenTheirEntries()
        {
            EditCreateForm form = NewItemDialog();
            // Concatenates, in order, the names of the entries under the three submenus. The
            // expected array checks both membership and order: GotoMenu gives the first two names,
            // AddRow the next two and CompareRevisions the last.
            string[] entries = Session.OnUi(() => new[] { "ItemEdit.GotoMenu", "Item.AddRow", "Item.CompareRevisions" }
                .SelectMany(id => ((DevExpress.XtraBars.BarSubItem)form.CommandManager.FindBarItem(id)).LinksPersistInfo.Cast<DevExpress.XtraBars.LinkPersistInfo>().Select(l => l.Item.Name)).ToArray());
            Assert.Equal(new[] { "ItemEdit.GoToItem", "ItemEdit.GoToFolder", "Item.InsertBOM", "Item.AddRowFromNewItem", "ItemEdit.BomCompare" }, entries);
            // The dialog lists the BOM views in its View box.
            Assert.Contains("Mechanical BOM", Session.OnUi(() => ((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)((DevExpress.XtraBars.BarEditItem)form.CommandManager.FindBarItem("ItemEdit.ViewSelector")).Edit)
                .Items.Cast<object>().Select(i => i.ToString()).ToList()));
            // Save and Close commits the new item as the dialog closes. It is posted, and the
            // form's disposal marks the end of the save.
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
        }

        [Fact]
        public void GoToItem_OfABomRowInTheItemDialog_SelectsItsItemInTheItemMaster()
        {
            EditCreateForm form;
            // SavedItemWithARow leaves the dialog open in edit mode with one saved BOM row under
            // the root node.
            DevExpress.XtraTreeList.TreeList tree = SavedItemWithARow(out form);
            string number = Session.OnUi(() =>
            {
                tree.Focus();
                // Nodes[0] is the edited item itself and Nodes[0].Nodes[0] is its only row.
                // Focusing the row makes it the target of Go To Item.
                tree.FocusedNode = tree.Nodes[0].Nodes[0];
                // A BOM node's Tag holds its ItemUIObject. The nested ItemRevision chain gives the
                // row's item number, which the wait below compares against.
                return ((ItemUIObject)tree.FocusedNode.Tag).ItemRevision.ItemRevision.ItemNumber;
            });
            Session.PostOnUi(() => form.CommandManager.FindBarItem("ItemEdit.GoToItem").PerformClick());
            // The dialog stays open while the main window switches to the item master and selects
            // the row's item there.
            Session.WaitUntil(() => Session.App.ExplorerForm.ViewControl is ItemMasterControl view
                && view.SelectionSet.GetSingleSelection() is ItemRevisionExplorerObject selected && selected.ItemRevision.ItemNumber == number);
            // Closing the dialog saves it again before the next test runs in the shared session.
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
        }

        [Fact]
        public void BomCompare_ComparesTheBomWithTheRevisionInTheBoxBesideIt()
        {
            EditCreateForm form;
            SavedItemWithARow(out form);
            EditCreateForm dialog = form;
            // Compare is pressed only after the revision box beside it holds a value and the
            // command reports itself enabled.
            Session.WaitUntil(() => ((DevExpress.XtraBars.BarEditItem)dialog.CommandManager.FindBarItem("ItemEdit.BomCompareRevisionsEditor")).EditValue != null);
            // Enabled is read on the UI thread, inside the outer poll.
            Session.WaitUntil(() => Session.OnUi(() => dialog.CommandManager.FindBarItem("ItemEdit.BomCompare").Enabled));
            Session.PostOnUi(() => dialog.CommandManager.FindBarItem("ItemEdit.BomCompare").PerformClick());
            // CompareMode turns true once the BOM control shows the comparison.
            Session.WaitUntil(() => dialog.TabControl.BomControl.CompareMode);
            // The same command ends the comparison.
            Session.PostOnUi(() => dialog.CommandManager.FindBarItem("ItemEdit.BomCompare").PerformClick());
            Session.WaitUntil(() => !dialog.TabControl.BomControl.CompareMode);
            Session.PostOnUi(() => dialog.SaveAndClose());
            Session.WaitUntil(() => dialog.IsDisposed);
        }

        [Fact]
        public void BomCompare_WithTheSavedVersion_CountsTheRowsTheEditChanged()
        {
            EditCreateForm form;
            DevExpress.XtraTreeList.TreeList tree = SavedItemWithARow(out form);
            EditCreateForm dialog = form;
            // A left click selects the only row, so Remove Row applies to it.
            Click(tree, MouseButtons.Left);
            Session.WaitUntil(() => Session.OnUi(() => dialog.CommandManager.FindBarItem("Item.RemoveRow").Enabled));
            Session.PostOnUi(() => dialog.CommandManager.FindBarItem("Item.RemoveRow").PerformClick());
            // Remove Row asks for confirmation in a PromptDialog, and Yes confirms it.
            Answer("PromptDialog", "Yes");
            // The row leaves the tree at once, but only in the unsaved edit.
            Session.WaitUntil(() => tree.Nodes[0].Nodes.Count == 0);
            // The box lists the saved version (the edit, unsaved, is no version of its own).
            Session.OnUi(() => ((DevExpress.XtraBars.BarEditItem)dialog.CommandManager.FindBarItem("ItemEdit.BomCompareRevisionsEditor")).EditValue = dialog.EffectiveRevisions.Keys.Last());
            Assert.True(Session.OnUi(() => dialog.EffectiveRevisions.Values.Last().ServerState.Committed));
            Session.PostOnUi(() => dialog.CommandManager.FindBarItem("ItemEdit.BomCompare").PerformClick());
            // In compare mode the removed row is shown again (one child node). The diff
            // navigator's label ends in " of 1", meaning the comparison counts exactly one changed
            // row.
            Session.WaitUntil(() => Session.OnUi(() => tree.Nodes[0].Nodes.Count == 1
                && dialog.TabControl.BomDiffNavigator.Controls.OfType<System.Windows.Forms.Label>().Any(l => l.Text.EndsWith(" of 1"))));
            // The first press of the compare command starts the comparison and this second press
            // ends it.
            Session.PostOnUi(() => dialog.CommandManager.FindBarItem("ItemEdit.BomCompare").PerformClick());
            Session.WaitUntil(() => !dialog.TabControl.BomControl.CompareMode);
            Session.PostOnUi(() => dialog.SaveAndClose());
            Session.WaitUntil(() => dialog.IsDisposed);
        }

        [Fact]
        public void BomCompare_WithTheVersionBeforeARowWasTurnedOffAndSaved_CountsTheRow()
        {
            // ShowAllItemVersions is a static setting shared by every test in the process. It is
            // switched on so that two versions of one revision can be listed in the box, and it is
            // switched back off near the end.
            Session.OnUi(() => ItemSettingsCache.ShowAllItemVersions = true);
            EditCreateForm form;
            DevExpress.XtraTreeList.TreeList tree = SavedItemWithARow(out form);
            EditCreateForm dialog = form;
            // Here the revision box is a ToolStripComboBox hosted in a toolstrip. It is found by
            // the same name as the bar item used by the other compare tests.
            ToolStripComboBox box = Session.OnUi(() => Find<ToolStrip>(dialog, s => s.Items.OfType<ToolStripComboBox>().Any(b => b.Name == "ItemEdit.BomCompareRevisionsEditor"))
                .Items.OfType<ToolStripComboBox>().Single(b => b.Name == "ItemEdit.BomCompareRevisionsEditor"));
            // Calls the host's protected OnEnter, as focus entering the box would. It runs once
            // before the save and once after, so the box's list includes the version just saved.
            System.Action enter = () => Session.OnUi(() => typeof(ToolStripControlHost).GetMethod("OnEnter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(box, new object[] { System.EventArgs.Empty }));
            enter();
            // Clicking the Included cell of the saved row turns the row off.
            Click(tree, MouseButtons.Left, "ItemIncluded_BomRow");
            // Save keeps the dialog open and stores the turned-off row as a new version.
            Session.PostOnUi(() => dialog.CommandManager.FindBarItem("ItemEdit.SaveNotVisibleWhenNotAvailable").PerformClick());
            // Waits for an entry ending in "version 2", a re-enabled tree, and the row still
            // present: the row stays in the BOM, turned off, and is not removed.
            Session.WaitUntil(() => Session.OnUi(() => dialog.EffectiveRevisions.Keys.Any(k => k.EndsWith("version 2"))) && tree.Enabled && tree.Nodes[0].Nodes.Count == 1);
            // The box lists the version just saved beside the earlier one.
            enter();
            Assert.Contains(Session.OnUi(() => box.Items.Cast<object>().Select(i => i.ToString()).ToList()), i => i.EndsWith("version 2"));
            // Picks version 1, the state before the row was turned off. Single fails if no entry,
            // or more than one, ends that way.
            Session.OnUi(() => box.SelectedItem = box.Items.Cast<object>().Single(i => i.ToString().EndsWith("version 1")));
            Session.PostOnUi(() => dialog.CommandManager.FindBarItem("ItemEdit.BomCompare").PerformClick());
            // Against version 1 the row keeps its place and is marked PROPCHANGED. It is the only
            // difference the navigator counts.
            Session.WaitUntil(() => Session.OnUi(() => tree.Nodes[0].Nodes.Count == 1 && tree.Nodes[0].Nodes[0].Tag is ItemUIObject row && row.DiffState == ItemUIObject.ItemUIDiffStates.PROPCHANGED
                && dialog.TabControl.BomDiffNavigator.Controls.OfType<System.Windows.Forms.Label>().Any(l => l.Text.EndsWith(" of 1"))));
            Session.PostOnUi(() => dialog.CommandManager.FindBarItem("ItemEdit.BomCompare").PerformClick());
            Session.WaitUntil(() => !dialog.TabControl.BomControl.CompareMode);
            // Restores the static setting before the dialog closes.
            Session.OnUi(() => ItemSettingsCache.ShowAllItemVersions = false);
            Session.PostOnUi(() => dialog.SaveAndClose());
            Session.WaitUntil(() => dialog.IsDisposed);
        }

        [Fact]
        public void Open_FromTheItemsMenu_ShowsTheItemReadOnly()
        {
            Item item = CreateItem();
            SelectInItemMaster(item);
            ChooseOnSelectedItem("Open");
            // WaitForForm finds the dialog by its type name, and the cast gives access to its
            // item-specific members.
            EditCreateForm form = (EditCreateForm)Session.WaitForForm("EditCreateForm");
            // The caption begins with the item number and a space. CreateItem uses the same
            // convention to match a caption to its item.
            Assert.StartsWith(item.ItemNum + " ", Session.OnUi(() => form.Text));
            // Opening from the context menu shows the item read-only, not in edit mode.
            Assert.Equal(ComponentMode.OPEN_READONLY_MODE, Session.OnUi(() => form.Mode));
            Session.OnUi(() => form.Close());
        }

        [Fact]
        public void RollbackLifecycle_FromTheItemsMenu_ReturnsTheItemToItsEarlierState()
        {
            Item item = CreateItem();
            // Creates the lifecycle definition and its two states directly through the web
            // services. No UI is involved in the setup.
            LfCycDef release = m_app.Manager.LifeCycleService.AddLifeCycleDefinition("Rollback Release", "Rollback Release", "");
            LfCycState work = m_app.Manager.LifeCycleService.AddLifeCycleState(release.Id, "Work in Progress", "Work in Progress", "", true, false, false, 1);
            LfCycState released = m_app.Manager.LifeCycleService.AddLifeCycleState(release.Id, "Released", "Released", "", false, true, false, 2);
            // Assigns the definition with work as the item's state, then moves the item straight
            // to released. This leaves a state change that Rollback can undo.
            m_app.Manager.ItemService.UpdateItemLifeCycleDefinitions(new[] { item.MasterId }, new[] { release.Id }, new[] { work.Id }, "");
            m_app.Manager.ItemService.UpdateItemLifeCycleStates(new[] { item.MasterId }, new[] { released.Id }, "");
            SelectInItemMaster(item);
            ChooseOnSelectedItem("Rollback Lifecycle State Change");
            Session.WaitUntil(() => Application.OpenForms.OfType<RollbackLifecycleForm>().Any(f => f.Visible));
            // Setting DialogResult on a shown modal form closes it with that result. OK confirms
            // the rollback.
            Session.PostOnUi(() => Application.OpenForms.OfType<RollbackLifecycleForm>().Single().DialogResult = DialogResult.OK);
            // Polls the server until the item's latest version is back in the work state.
            Session.WaitUntil(() => m_app.Manager.ItemService.GetLatestItemsByItemMasterIds(new[] { item.MasterId }).Single().LfCycStateId == work.Id);
        }

        [Fact]
        public void Update_OfAnItemFromItsPrimaryFile_SavesANewVersionFromTheItemDialog()
        {
            Item item = CreateItem();
            long root = m_app.Manager.DocumentService.GetFolderRoot().Id;
            File shaft = m_app.Manager.DocumentService.AddFile(root, "shaft.ipt", null, System.DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
            // AddItemFileAssociation returns the item edited to hold shaft as its primary file.
            // UpdateAndCommitItems commits that edit.
            m_app.Manager.ItemService.UpdateAndCommitItems(new[] { m_app.Manager.ItemService.AddItemFileAssociation(item.MasterId, shaft.Id, ItemFileLnkTyp.Primary) });
            // The version number before the update, which the check after the dialog closes
            // compares against.
            long version = m_app.Manager.ItemService.GetLatestItemsByItemMasterIds(new[] { item.MasterId }).Single().VerNum;
            SelectInItemMaster(item);
            // Update from the Actions menu opens the item dialog. Its Save and Close then commits
            // the updated item.
            Session.ClickMenu("ActionsHeader", "Item.Update");
            EditCreateForm form = (EditCreateForm)Session.WaitForForm("EditCreateForm");
            Session.PostOnUi(() => form.SaveAndClose());
            Session.WaitUntil(() => form.IsDisposed);
            Item updated = m_app.Manager.ItemService.GetLatestItemsByItemMasterIds(new[] { item.MasterId }).Single();
            // The update must leave a committed version whose number is above the earlier one.
            Assert.True(updated.Committed && updated.VerNum > version);
            // The item master lists the item once, and another item's preview shows its own file alone.
            GridDriver rows = Session.OnUi(() => (GridDriver)((ItemMasterControl)Session.App.ExplorerForm.ViewControl).CurrentGridView.GridControl.Tag);
            // Single fails if the updated item appears in more than one row or in none.
            Assert.Single(Session.OnUi(() => rows.GetObjects().Cast<ItemRevisionExplorerObject>().Where(i => i.ItemRevision.MasterId == item.MasterId).ToList()));
            File washer = m_app.Manager.DocumentService.AddFile(root, "washer.ipt", null, System.DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { 1 });
            // Creates a third item, links washer to it as the primary file and commits it in one
            // call. Single takes the one committed item returned.
            Item other = m_app.Manager.ItemService.UpdateAndCommitItems(new[] { m_app.Manager.ItemService.AddItemFileAssociation(CreateItem().MasterId, washer.Id, ItemFileLnkTyp.Primary) }).Single();
            SelectInItemMaster(other);
            // Waits until the preview's associated-files list holds exactly washer.ipt. An entry
            // for shaft.ipt from the earlier selection would break the sequence match.
            Session.WaitUntil(() => Session.OnUi(() => Find<ItemAssocFilesControl>(Session.App.ExplorerForm.PreviewControl.Control).FileList.Select(f => f.FileVersion.Name).SequenceEqual(new[] { "washer.ipt" })));
        }

        [Fact]
        public void BomReport_FromTheOpenedItemsBomTab_ListsItsRowsWithTheTemplateChosen()
        {
            EditCreateForm form;
            NewItemWithARow(out form);
            // The saved dialog's item has exactly one BOM association, and Single asserts that.
            ItemAssoc row = SaveAndCloseRows(form).Single();
            // Fetches the parent and the child of that row. The final assertion expects the
            // report's rows in this same parent-then-child order.
            Item[] items = m_app.Manager.ItemService.GetItemsByIds(new[] { row.ParItemID, row.CldItemID });
            SelectInItemMaster(items[0]);
            ChooseOnSelectedItem("Open");
            EditCreateForm opened = (EditCreateForm)Session.WaitForForm("EditCreateForm");
            DevExpress.XtraTreeList.TreeList tree = Session.OnUi(() =>
            {
                DevExpress.XtraTab.XtraTabControl tabs = Find<DevExpress.XtraTab.XtraTabControl>(opened);
                // Selects the BOM tab page by its name. This loads the opened item's BOM into the
                // tree.
                tabs.SelectedTabPage = tabs.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Single(p => p.Name == "m_BomPage");
                return Find<DevExpress.XtraTreeList.TreeList>(opened.TabControl.BomControl);
            });
            // One root node, the item, with its one row beneath it.
            Session.WaitUntil(() => tree.Nodes.Count == 1 && tree.Nodes[0].Nodes.Count == 1);
            // The focus stays on the tab headers, as a click on the BOM tab leaves it.
            Session.OnUi(() => Find<DevExpress.XtraTab.XtraTabControl>(opened).Focus());
            // Writes a minimal report definition into the session's data folder. It has one
            // dataset named Items with a single Number field, which the report grid's column is
            // read by.
            string template = System.IO.Path.Combine(Session.DataFolder, "Bom.rdlc");
            System.IO.File.WriteAllText(template, "<Report><DataSets><DataSet Name=\"Items\"><Fields><Field Name=\"Number\"><DataField>Number</DataField></Field></Fields></DataSet></DataSets></Report>");
            Session.PostOnUi(() => opened.CommandManager.FindBarItem("Item.BOMReport").PerformClick());
            // The BOM report command first asks for a template in a FolderReportDialog, where the
            // path is typed and OK pressed.
            Form dialog = Session.WaitForForm("FolderReportDialog");
            Session.OnUi(() =>
            {
                Find<DevExpress.XtraEditors.TextEdit>(dialog, t => t.Name == "ctlReportLocationTextBox").Text = template;
                Find<DevExpress.XtraEditors.SimpleButton>(dialog, b => b.Name == "okButton").PerformClick();
            });
            Form report = null;
            // The assignment inside the lambda keeps the first visible report viewer for the
            // assertion and for closing.
            Session.WaitUntil(() => (report = Application.OpenForms.OfType<Connectivity.Explorer.Document.ReportViewForm>().FirstOrDefault(f => f.Visible)) != null);
            // The tree's rows at all levels: the item and its row's item.
            Assert.Equal(items.Select(i => i.ItemNum), Session.OnUi(() => Find<DataGridView>(report).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Number"].Value).ToArray()));
            Session.OnUi(() => report.Close());
            Session.OnUi(() => opened.Close());
        }

        [Fact]
        public void ShowAllVersions_FromTheFilesMenuOfTheOpenedItem_ListsEveryVersionInItsHistory()
        {
            // Starts with the static setting off, so the history tab lists only revisions and
            // shows one row.
            Session.OnUi(() => ItemSettingsCache.ShowAllItemVersions = false);
            Item item = CreateItem();
            // Editing and committing the item adds a second version of the same revision.
            m_app.Manager.ItemService.UpdateAndCommitItems(new[] { m_app.Manager.ItemService.EditItem(item.MasterId) });
            SelectInItemMaster(item);
            ChooseOnSelectedItem("Open");
            EditCreateForm opened = (EditCreateForm)Session.WaitForForm("EditCreateForm");
            DevExpress.XtraGrid.Views.Grid.GridView history = Session.OnUi(() =>
            {
                DevExpress.XtraTab.XtraTabControl tabs = Find<DevExpress.XtraTab.XtraTabControl>(opened);
                tabs.SelectedTabPage = tabs.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Single(p => p.Name == "m_RevHistoryPage");
                // The revision history tab's grid view is kept so its RowCount can be polled.
                return (DevExpress.XtraGrid.Views.Grid.GridView)Find<DevExpress.XtraGrid.GridControl>(Find<ItemRevHistoryControl>(opened)).MainView;
            });
            Session.WaitUntil(() => history.RowCount == 1);
            // The associated-files grid inside the opened dialog.
            DataGridView files = Session.OnUi(() => Find<DataGridView>(Find<ItemAssocFilesControl>(opened)));
            Session.PostOnUi(() =>
            {
                files.Focus();
                // A right-button OnMouseUp on the focused files grid opens its context menu, which
                // holds Show All Versions.
                typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(files, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
            });
            // Choose presses the last bar item with this caption, which is the entry of the menu
            // just opened.
            Choose("Show All Versions");
            // One row for the revision before, one for each version now.
            Session.WaitUntil(() => history.RowCount > 1);
            // Leaves the static setting off for later tests, since Show All Versions may have
            // switched it.
            Session.OnUi(() => ItemSettingsCache.ShowAllItemVersions = false);
            Session.OnUi(() => opened.Close());
        }

        [Fact]
        public void InsertBom_FromTheBomMenu_AddsTheItemPickedInTheFindWindowAsARow()
        {
            Item child = CreateItem();
            EditCreateForm form = NewItemDialog();
            DevExpress.XtraTreeList.TreeList tree = Session.OnUi(() =>
            {
                DevExpress.XtraTab.XtraTabControl tabs = Find<DevExpress.XtraTab.XtraTabControl>(form);
                tabs.SelectedTabPage = tabs.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().Single(p => p.Name == "m_BomPage");
                return Find<DevExpress.XtraTreeList.TreeList>(form.TabControl.BomControl);
            });
            // Waits until the BOM tree is enabled and shows the new item's root node.
            Session.WaitUntil(() => tree.Enabled && tree.Nodes.Count == 1);
            Session.OnUi(() =>
            {
                tree.Focus();
                tree.FocusedNode = tree.Nodes[0];
                // The right-click is placed 2 pixels inside the selected node's bounds, so it
                // lands on the root and opens the root's context menu.
                TreeView view = Find<TreeView>(tree);
                typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Right, 1, view.SelectedNode.Bounds.X + 2, view.SelectedNode.Bounds.Y + 2, 0) });
            });
            Choose("Insert Bill of Materials...");
            AdvancedSearchForm find = null;
            // The assignment inside the lambda captures the first visible find window for the
            // steps below.
            Session.WaitUntil(() => (find = Application.OpenForms.OfType<AdvancedSearchForm>().FirstOrDefault(f => f.Visible)) != null);
            Session.OnUi(() =>
            {
                ListBox results = Find<ListBox>(find);
                // Selects the result whose master id is the child's. Single fails if the result is
                // missing or listed twice.
                results.SelectedItem = results.Items.OfType<ItemRevisionExplorerObject>().Single(i => i.ItemRevision.MasterId == child.MasterId);
                ((Button)find.AcceptButton).PerformClick();
            });
            // The picked item appears as the root's single row.
            Session.WaitUntil(() => tree.Nodes[0].Nodes.Count == 1);
            // After Save and Close, the one saved BOM row must point to the child's item master.
            Assert.Equal(child.MasterId, SaveAndCloseRows(form).Single().CldItemMasterID);
        }

        [Fact]
        public void ChangeStateGatherer_OfTwoVersionsOfOneItem_KeepsTheItemOnce()
        {
            Item first = CreateItem();
            // Editing and committing gives a second version with its own iteration id but the same
            // master id as first.
            Item second = m_app.Manager.ItemService.UpdateAndCommitItems(new[] { m_app.Manager.ItemService.EditItem(first.MasterId) }).Single();
            var connection = Session.App.GetVdfConnection();
            // Both versions are looked up by iteration id and passed as the selection.
            var selected = new System.Collections.Generic.List<Connectivity.Request.Foundation.Currency.IEntity>
            {
                Connectivity.Services.Item.ItemServices.Instance.GetItemRevisionByItemIterationId(connection, first.Id),
                Connectivity.Services.Item.ItemServices.Instance.GetItemRevisionByItemIterationId(connection, second.Id),
            };
            // The gatherer's initial selection holds one entity for the two versions of one item.
            Assert.Single(new Connectivity.Explorer.Item.ViewModel.ItemRevisionRelationshipGatherer(selected).InitialSelectedEntities);
        }
    }
}
