/*
 * Drives the ERP export and import wizards of a running Professional client, as xUnit tests that
 * share one signed-in session through a class fixture. Each wizard test seeds items over the item
 * services and opens a wizard from a context menu. It raises the controls' protected mouse and
 * drag-drop handlers through reflection and steps pages with Next. It then checks the written CSV
 * file or the items read back from the server. The helpers find forms by polling
 * Application.OpenForms, and one test round-trips a preference file without the UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Services.Item;
using DevExpress.XtraBars;
using DevExpress.XtraNavBar;
using ExplorerClient.Tests;
using Xunit;
using File = System.IO.File;
using UnitOfMeasure = Connectivity.Services.Item.UnitOfMeasure;
using Professional = Connectivity.Application.Product.ApplicationClass;
using static ExplorerClient.Tests.UiSession;

namespace ErpClient.Tests
{
    /// <summary> The one signed-in Professional session of this process's wizard tests (as ItemClient.Tests holds its own). </summary>
    public sealed class SignedInProfessional : IDisposable
    {
        /// <summary>
        /// Starts the client, signs in and blocks until a connection and a main view exist. The
        /// tests call GetVdfConnection and ExplorerForm.ViewControl right away. xUnit builds this
        /// fixture once for the whole class, so wizard settings left by one test are seen by the
        /// next.
        /// </summary>
        public SignedInProfessional()
        {
            Session = UiSession.Run(icon => new Professional(icon));
            Session.SignInWith("Administrator", "");
            Session.WaitUntil(() => Session.App.GetVdfConnection() != null && Session.App.ExplorerForm.ViewControl != null);
        }

        internal UiSession Session { get; private set; }

        public void Dispose()
        {
            // Disposing the session ends the client that all tests of the class used.
            Session.Dispose();
        }
    }

    /// <summary> The ERP export and import wizards (052), opened from the item menus (041) of the signed-in Professional client. </summary>
    public class ErpWizardTests : IClassFixture<SignedInProfessional>
    {
        /// <summary>
        /// The shared fixture, injected by xUnit; it holds the only session these tests drive.
        /// </summary>
        private readonly SignedInProfessional m_app;
        /// <summary>
        /// Used to seed and read items on the server directly, apart from the UI.
        /// </summary>
        private readonly ItemServices m_items = ItemServices.Instance;

        public ErpWizardTests(SignedInProfessional app)
        {
            m_app = app;
        }

        private UiSession Session
        {
            get { return m_app.Session; }
        }

        [Fact]
        public void Export_FromTheItemMenu_WritesTheItemAndItsBomRowToThePackageFile()
        {
            // A GUID in the name keeps each run's package file apart from earlier runs and other
            // tests.
            string path = Path.Combine(Path.GetTempPath(), "erp-wizard-" + Guid.NewGuid().ToString("N") + ".csv");
            Connection connection = Session.App.GetVdfConnection();
            ItemRevision parent = NewItem(connection, "frame");
            ItemRevision child = NewItem(connection, "rail");
            // The BOM can only change on an edit copy: the row to the child, quantity 3, goes into
            // the working view, and the commit returns the committed parent that the grid
            // selection must refer to.
            ItemRevision edit = m_items.EditItemRevision(connection, parent);
            m_items.UpdateItemBOMAssociations(connection, edit.IterationID,
                new List<ItemAssocParam> { new ItemAssocParam { CldItemID = child.IterationID, Quant = 3, IsIncluded = true, BOMOrder = 1, EditAct = BOMEditAction.ADD } },
                BOMLinkAndRevisions.BOMViewEditOptions.WORKING);
            parent = m_items.UpdateAndCommitItems(connection, new List<ItemRevision> { edit }).Single();

            ShowGroup("ItemMasterGroup");
            Session.WaitUntil(() => Session.App.ExplorerForm.ViewControl is ItemMasterControl);
            // Retried by WaitUntil until SetSelection reports success, since the grid may not yet
            // hold the new parent.
            Session.WaitUntil(() => ((ItemMasterControl)Session.App.ExplorerForm.ViewControl).SetSelection(new List<ItemRevisionExplorerObject> { new ItemRevisionExplorerObject(parent) }));
            // The right-click goes to the first grid inside the view, and the item type's context
            // menu is expected to open from it.
            RightClick(Session.OnUi(() => Descendants(Session.App.ExplorerForm.ViewControl.Control).OfType<DevExpress.XtraGrid.GridControl>().First()));
            ClickMenuEntry(typeof(ItemRevisionExplorerObject), "Export...");

            ThemedWizardDialog wizard = WaitForWizard();
            DevExpress.XtraTreeList.TreeList tree = Session.OnUi(() => Named<DevExpress.XtraTreeList.TreeList>(wizard, "m_exportSpecifyItemsTreeList"));
            // One node is expected, for the selected parent only.
            Session.WaitUntil(() => tree.Nodes.Count == 1);
            // Unreleased items are exported only with the restriction to released ones turned off.
            Session.OnUi(() => Named<DevExpress.XtraEditors.CheckEdit>(wizard, "m_exportRestrictStateCheckBox").Checked = false);
            // Waits again after the check box change, so Next acts on the list as it stands after
            // the change.
            Session.WaitUntil(() => tree.Nodes.Count == 1);
            Next(wizard);
            // The wizard's next page takes the output file path.
            Session.OnUi(() => Named<Control>(wizard, "m_exportSpecifyFileFilePathTextBox").Text = path);
            Next(wizard);
            // The columns of the last export are offered again: the test starts from none.
            Session.OnUi(() => Named<Button>(wizard, "m_exportSpecifyAttributsClearButton").PerformClick());
            // The dropped properties give the file columns in this order. Level is not dropped but
            // is written first, as the expected header shows.
            foreach (string property in new[] { "Number", "Title(Item,CO)", "Quantity-41FF056B-8EEF-47E2-8F9E-490BC0C52C71" })
                DropProperty(wizard, property);
            Next(wizard);
            // Next returns only once the wizard has moved on or closed, so the file is complete
            // when it is read.
            Next(wizard);

            // The parent is level 1 with an empty quantity, and its BOM child is level 1.1 with
            // the quantity 3 set above.
            Assert.Equal(new[]
            {
                "Level,Number,Title,Quantity",
                "1," + parent.ItemNumber + ",frame,",
                "1.1," + child.ItemNumber + ",rail,3",
            }, File.ReadAllLines(path));
            File.Delete(path);
        }

        [Fact]
        public void Export_OfTwoSelectedItems_OffersBothInTheWizard()
        {
            Connection connection = Session.App.GetVdfConnection();
            ItemRevision bracket = NewItem(connection, "bracket");
            ItemRevision shaft = NewItem(connection, "shaft");

            ShowGroup("ItemMasterGroup");
            Session.WaitUntil(() => Session.App.ExplorerForm.ViewControl is ItemMasterControl);
            // Both items are selected at once; the wizard's item tree must then hold two root
            // nodes.
            Session.WaitUntil(() => ((ItemMasterControl)Session.App.ExplorerForm.ViewControl).SetSelection(new List<ItemRevisionExplorerObject> { new ItemRevisionExplorerObject(bracket), new ItemRevisionExplorerObject(shaft) }));
            RightClick(Session.OnUi(() => Descendants(Session.App.ExplorerForm.ViewControl.Control).OfType<DevExpress.XtraGrid.GridControl>().First()));
            ClickMenuEntry(typeof(ItemRevisionExplorerObject), "Export...");

            ThemedWizardDialog wizard = WaitForWizard();
            DevExpress.XtraTreeList.TreeList tree = Session.OnUi(() => Named<DevExpress.XtraTreeList.TreeList>(wizard, "m_exportSpecifyItemsTreeList"));
            Session.WaitUntil(() => tree.Nodes.Count == 2);
            // The wizard is closed without exporting, so no file is written.
            Session.OnUi(() => wizard.Close());
        }

        [Fact]
        public void Import_FromTheItemMasterMenu_CreatesTheItemsAndTheirBomRowFromThePackageFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "erp-wizard-" + Guid.NewGuid().ToString("N") + ".csv");
            // FR-7 is the level 1 parent, and RL-7 at 1.1 is its BOM child with quantity 4.
            // Neither exists beforehand; the import is to create both.
            File.WriteAllLines(path, new[] { "Level,Number,Title,Quantity", "1,FR-7,Frame,", "1.1,RL-7,Rail,4" });
            // Header positions 1 to 3 map to the three properties; position 0, Level, stays
            // unmapped.
            ThemedWizardDialog wizard = ImportToPreview(path, "Number", "Title(Item,CO)", "Quantity-41FF056B-8EEF-47E2-8F9E-490BC0C52C71");
            Next(wizard);
            Next(wizard);

            Connection connection = Session.App.GetVdfConnection();
            ItemRevision frame = m_items.GetLatestItemRevisionByItemNumber(connection, "FR-7");
            Assert.Equal("Frame", frame.Title);
            var rows = new List<ItemIterationDependency>();
            // Collects the frame's primary working BOM links as of now; exactly one row, to RL-7's
            // master with quantity 4, must come back.
            m_items.GetAllBOMLinksAndRevisionsByDate(connection, frame.IterationID, DateTime.Now, BOMLinkAndRevisions.BOMType.Primary, BOMLinkAndRevisions.BOMViewEditOptions.WORKING)
                .GetAllChildLinks(frame.IterationID, rows);
            Assert.Equal(4, rows.Single().Quantity);
            Assert.Equal(m_items.GetLatestItemRevisionByItemNumber(connection, "RL-7").MasterID, rows.Single().ChildItemMasterID);
            File.Delete(path);
        }

        [Fact]
        public void Import_OfAnExistingItemWithAnUnknownUnit_OverwritesItWithTheUnitChosenInTheConflictDialog()
        {
            Connection connection = Session.App.GetVdfConnection();
            ItemRevision bolt = NewItem(connection, "bolt");
            // The new unit Box is based on the one system unit; Single fails unless exactly one
            // unit has SystemName set.
            UnitOfMeasure box = m_items.AddUnitOfMeasure(connection, new UnitOfMeasure { Name = "Box", Abbreviation = "box",
                BaseUnitOfMeasureId = m_items.GetAllUnitsOfMeasure(connection).Values.Single(u => u.SystemName).Id, ConversionFactor = 1 });
            string path = Path.Combine(Path.GetTempPath(), "erp-wizard-" + Guid.NewGuid().ToString("N") + ".csv");
            // The row names an existing item with the unit crate, which is not defined, so the
            // preview is to show a conflict for it.
            File.WriteAllLines(path, new[] { "Level,Number,Title,Units", "1," + bolt.ItemNumber + ",bolt,crate" });
            ThemedWizardDialog wizard = ImportToPreview(path, "Number", "Title(Item,CO)", "Units");
            // The preview marks the item's conflict; a double-click on it opens the conflict dialog.
            DevExpress.XtraTreeList.TreeList preview = Session.OnUi(() => Named<DevExpress.XtraTreeList.TreeList>(wizard, "m_importPreviewResultsTreeList"));
            Session.WaitUntil(() => preview.Nodes.Count == 1);
            // Posted, not run synchronously, because the double-click opens the conflict dialog
            // and the call might not return while it is shown.
            Session.PostOnUi(() =>
            {
                preview.FocusedNode = preview.Nodes[0];
                TreeView rows = preview.Controls.OfType<TreeView>().Single();
                // The click point is two pixels into the first node, measured from the TreeList's
                // top through its inner TreeView. OnDoubleClick is protected, hence the
                // reflection.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(preview, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, rows.Top + rows.Nodes[0].Bounds.Y + 2, 0) });
            });
            Form conflict = null;
            // The assignment inside the predicate keeps the found dialog for the steps below.
            Session.WaitUntil(() => (conflict = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Name == "ConflictResolutionForm")) != null);
            Session.OnUi(() =>
            {
                Named<RadioButton>(conflict, "m_conflictResolutionOverwriteRadioBox").Checked = true;
                Named<ComboBox>(conflict, "m_conflictResolutionUOMReplaceComboBox").SelectedItem = "Box";
                Named<Button>(conflict, "m_conflictResolutionDoneButton").PerformClick();
            });
            // The dialog must be gone before Next, or Next's check for no form above the wizard
            // would not pass.
            Session.WaitUntil(() => conflict.IsDisposed);
            Next(wizard);
            Next(wizard);

            // Overwrite with Box replaced the unknown unit, so the committed revision carries
            // Box's id.
            Assert.Equal(box.Id, m_items.GetLatestItemRevisionByItemNumber(connection, bolt.ItemNumber).UnitOfMeasureId);
            File.Delete(path);
        }

        [Fact]
        public void UserPreferences_SavedWithAddressesAndNoMapping_LoadTheAddresses()
        {
            string path = Path.Combine(Path.GetTempPath(), "erp-preference-" + Guid.NewGuid().ToString("N") + ".xml");
            // Saves an empty Mapping entry next to an Email entry with one location, then loads
            // the file into a fresh instance. The Email entry must survive with its single
            // address.
            var saved = new Connectivity.Explorer.Package.ImportExport.Util.UserPreferenceInfo();
            saved.PropertyMappingFileType = "Export";
            saved.Set("Mapping", new Connectivity.Explorer.Package.ImportExport.Util.UserPreInfo());
            var addresses = new Connectivity.Explorer.Package.ImportExport.Util.UserPreInfo();
            addresses.Locations.Add(new Connectivity.Explorer.Package.ImportExport.Util.UserPreEmail { Email = "buyer@localhost" });
            saved.Set("Email", addresses);
            saved.Save(path);

            var loaded = new Connectivity.Explorer.Package.ImportExport.Util.UserPreferenceInfo();
            loaded.Load(path);
            Assert.True(loaded.UserPreference.ContainsKey("Email"));
            Assert.Equal("buyer@localhost", ((Connectivity.Explorer.Package.ImportExport.Util.UserPreEmail)((Connectivity.Explorer.Package.ImportExport.Util.UserPreInfo)loaded.UserPreference["Email"]).Locations.Single()).Email);
            File.Delete(path);
        }

        /// <summary> Opens the import wizard from the Item Master tree's menu on the package file, maps its columns in order to the properties and goes on to the preview. </summary>
        private ThemedWizardDialog ImportToPreview(string path, params string[] properties)
        {
            ShowGroup("ItemMasterGroup");
            RightClick(Session.OnUi(() => Descendants(Session.App.ExplorerForm.NavigationControl).OfType<ExplorerTreeView>().First(t => t.Visible).Controls.OfType<TreeView>().Single()));
            ClickMenuEntry(typeof(ItemMaster), "Import...");

            ThemedWizardDialog wizard = WaitForWizard();
            Session.OnUi(() => Named<Control>(wizard, "m_importSpecifyFilePathTextBox").Text = path);
            Next(wizard);
            // The mapping of the last import is offered again: the test starts from none.
            Session.OnUi(() => Named<Button>(wizard, "m_importSpecifyMappingClearButton").PerformClick());
            // Column is one-based against the header: properties[0] maps to position 1, so
            // position 0 (Level in these files) is left unmapped.
            for (int column = 1; column <= properties.Length; column++)
                MapColumn(wizard, column, properties[column - 1]);
            Next(wizard);
            return wizard;
        }

        private ItemRevision NewItem(Connection connection, string title)
        {
            // The new revision only gets its title here; UpdateAndCommitItems returns the
            // committed revision, which the callers use from then on.
            ItemRevision item = m_items.CreateItemRevision(connection, 0);
            item.Title = title;
            return m_items.UpdateAndCommitItems(connection, new List<ItemRevision> { item }).Single();
        }

        /// <summary> Drags the property of the wizard's property list into its file column list (raising the drop as the grid does). </summary>
        private void DropProperty(ThemedWizardDialog wizard, string systemName)
        {
            Session.OnUi(() =>
            {
                DevExpress.XtraGrid.GridControl properties = Named<DevExpress.XtraGrid.GridControl>(wizard, "m_exportSpecifyAttributsGridControl");
                DevExpress.XtraGrid.GridControl columns = Named<DevExpress.XtraGrid.GridControl>(wizard, "m_exportSpecifyAttributsFileGridControl");
                // Single throws if no row, or more than one, has the system name.
                object row = ((IList)properties.DataSource).Cast<object>().Single(r => (string)r.GetType().GetProperty("Tag").GetValue(r) == systemName);
                // The drop point is five pixels above the bottom edge of the file column grid, in
                // screen coordinates as DragEventArgs carries them.
                System.Drawing.Point below = columns.PointToScreen(new System.Drawing.Point(5, columns.Height - 5));
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(columns,
                    new object[] { new DragEventArgs(new DataObject(row), 0, below.X, below.Y, DragDropEffects.Move, DragDropEffects.Move) });
            });
        }

        /// <summary> Drags the file column (its position in the header) onto the property's row of the import wizard's property list (raising the drop as the grid does). </summary>
        private void MapColumn(ThemedWizardDialog wizard, int column, string systemName)
        {
            // The row is found by the index of its Tag in the grid's data source. That index is
            // then used as the row's position in the inner DataGridView.
            Session.OnUi(() =>
            {
                DevExpress.XtraGrid.GridControl properties = Named<DevExpress.XtraGrid.GridControl>(wizard, "m_importSpecifyMappingPSGridControl");
                int row = ((IList)properties.DataSource).Cast<object>().ToList().FindIndex(r => (string)r.GetType().GetProperty("Tag").GetValue(r) == systemName);
                DataGridView rows = properties.Controls.OfType<DataGridView>().Single();
                // Scrolled to the top of the rows on show, under the column headers.
                rows.FirstDisplayedScrollingRowIndex = row;
                System.Drawing.Point onRow = rows.PointToScreen(new System.Drawing.Point(5, rows.ColumnHeadersHeight + rows.Rows[row].Height / 2));
                // The dragged data is the text "column:" with the header position, raised on the
                // grid control itself.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(properties,
                    new object[] { new DragEventArgs(new DataObject("column:" + column), 0, onRow.X, onRow.Y, DragDropEffects.Move, DragDropEffects.Move) });
            });
        }

        private ThemedWizardDialog WaitForWizard()
        {
            ThemedWizardDialog wizard = null;
            // A wizard counts as open only once it is visible and shows a page. The assignment in
            // the predicate keeps it for the return.
            Session.WaitUntil(() => (wizard = Application.OpenForms.OfType<ThemedWizardDialog>().FirstOrDefault(f => f.Visible && f.CurrentPage != null)) != null);
            return wizard;
        }

        /// <summary> Presses the wizard's Next button and waits until it shows another page, with no dialog (progress) over it, or has closed. </summary>
        private void Next(ThemedWizardDialog wizard)
        {
            // The page before the press, compared below to tell when the wizard has moved on.
            string page = Session.OnUi(() => wizard.CurrentPage);
            // Posted so the test thread can keep polling while the press runs, for example during
            // a progress dialog.
            Session.PostOnUi(() => wizard.Next());
            // OpenForms lists forms in the order they opened, so the wizard being the last visible
            // one means no later form is shown over it. Last cannot fail here, since the wizard
            // itself is visible in that branch.
            Session.WaitUntil(() => wizard.IsDisposed || !wizard.Visible || (wizard.CurrentPage != page && Application.OpenForms.Cast<Form>().Last(f => f.Visible) == wizard));
        }

        /// <summary> A right-click on the control, as the mouse raises it. </summary>
        private void RightClick(Control control)
        {
            // Only the mouse-up is raised, with the right button at (5, 5) in client coordinates.
            // It is posted because it opens the context menu.
            Session.PostOnUi(() => typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) }));
        }

        /// <summary> Clicks the entry of the context menu registered for the object type, once the menu has opened. </summary>
        private void ClickMenuEntry(Type objectType, string caption)
        {
            // Takes the first default menu configuration for the type. The same menu object is the
            // one that becomes visible after the right-click.
            ExplorerContextMenu menu = Connectivity.Common.CommonApp.Instance.ContextManager.GetDefaultConfiguration<ExplorerContextMenu>(objectType)[0];
            Session.WaitUntil(() => menu.Visible);
            // First throws if no entry has the caption. The click is posted because the entry
            // opens a wizard.
            Session.PostOnUi(() => menu.LinksPersistInfo.Cast<LinkPersistInfo>().First(l => l.Item.Caption == caption).Item.PerformClick());
        }

        /// <summary> Shows the root of the navigation group's tree in the main view. </summary>
        private void ShowGroup(string name)
        {
            Session.OnUi(() =>
            {
                ExplorerNavBarControl navigation = Session.App.ExplorerForm.NavigationControl;
                // Loops over every group, so each group with the name is activated in turn.
                IEnumerator groups = navigation.Groups;
                while (groups.MoveNext())
                {
                    NavBarGroup group = (NavBarGroup)groups.Current;
                    if (group.Name == name)
                    {
                        // The nav bar group's Tag holds the explorer's own group object, which
                        // ActiveGroup expects.
                        navigation.ActiveGroup = (ExplorerNavBarControl.Group)group.Tag;
                        ExplorerTreeView tree = Descendants(group.ControlContainer).OfType<ExplorerTreeView>().First();
                        // Clearing focus first makes setting the root a change even when the root
                        // was already focused.
                        tree.FocusedNode = null;
                        tree.FocusedNode = tree.Nodes[0];
                    }
                }
            });
        }
    }
}
