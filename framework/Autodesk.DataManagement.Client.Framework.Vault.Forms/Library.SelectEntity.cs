/*
 * Builds and runs a modal picker over a vault connection. A list fills from the current location
 * of a navigation model, and every navigation, filter change, typed search or selection updates
 * the list, the view model and the buttons through event handlers that are wired before the first
 * navigation. The view model is shared with any sidebar or button-bar extension, which can
 * navigate the picker or set its selection. When the dialog closes with OK, the result holds the
 * view model's last selection, the current location, the filter and the pressed option button; a
 * cancelled dialog gives null. ProviderOf finds the operation provider used to browse entities
 * that are not folders.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Models;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.ViewModels;

namespace Autodesk.DataManagement.Client.Framework.Vault.Forms
{
    public static partial class Library
    {
        /// <summary>
        /// The vault entity picker: lists the folders and files of a folder (a folder opens with a
        /// double-click, ".." goes up), filtered by the chosen filter, or what the settings' search
        /// finds for the typed text; another entity (a file its provider can browse, or one a sidebar
        /// navigates to) lists the children its class's provider gives; returns the entities chosen
        /// with the action button or an option's button, null when cancelled.
        /// </summary>
        public static SelectEntityResults SelectEntity(Connection connection, SelectEntitySettings settings)
        {
            // The view model carries the navigation model that drives browse and the selection
            // copied in on each list change; extensions receive this same instance.
            var viewModel = new SelectEntityExtensionViewModel();
            BrowseVaultNavigationModel navigation = viewModel.NavigationModel;
            using (Form form = new Form { Name = "SelectEntityDialog", Text = settings.DialogCaption, Width = 640, Height = 480, StartPosition = FormStartPosition.CenterParent })
            {
                ListView list = new ListView { Name = "Entities", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = settings.MultipleSelect };
                list.Columns.Add("Name", 400);
                TextBox search = new TextBox { Name = "Search", Dock = DockStyle.Top };
                ComboBox filter = new ComboBox { Name = "Filter", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "DisplayName" };
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                // The action button starts disabled until the selection handler finds only
                // entities that may be chosen.
                Button ok = new Button { Name = "Action", Text = settings.ActionButtonLabel ?? "OK", DialogResult = DialogResult.OK, Enabled = false };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                // An option button's click sets this, and it is read after the dialog closes; it
                // stays null when the plain action button closes the dialog, which tells the two
                // apart in the result.
                SelectEntitySettings.ActionButtonOption selectedButton = null;
                var optionButtons = new Dictionary<Button, SelectEntitySettings.ActionButtonOption>();
                foreach (SelectEntitySettings.ActionButtonOption option in settings.ActionButtonOptions)
                {
                    Button button = new Button { Text = option.Label, AutoSize = true, Enabled = false };
                    // Setting the form's DialogResult closes the modal dialog with OK, just as the
                    // action button does; each closure keeps its own option.
                    button.Click += (s, e) => { selectedButton = option; form.DialogResult = DialogResult.OK; };
                    optionButtons.Add(button, option);
                    buttons.Controls.Add(button);
                }
                // WinForms docks the last added control first, so the button bar takes the bottom,
                // the search box and then the filter take the top, and the list, added first,
                // fills what is left; a sidebar added later docks at the left over the full
                // height.
                form.Controls.Add(list);
                form.Controls.Add(filter);
                form.Controls.Add(search);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                filter.Items.AddRange(settings.Filters.ToArray());
                // The filter is chosen here, before its SelectedIndexChanged handler is attached
                // below, so choosing it does not start a browse while no entity is current.
                filter.SelectedItem = settings.SelectedFilter;
                if (settings.SidebarControl != null)
                {
                    settings.SidebarControl.ExtensionControl.Dock = DockStyle.Left;
                    form.Controls.Add(settings.SidebarControl.ExtensionControl);
                    settings.SidebarControl.SelectEntityViewModel = viewModel;
                }
                if (settings.ButtonBarControl != null)
                {
                    buttons.Controls.Add(settings.ButtonBarControl.ExtensionControl);
                    settings.ButtonBarControl.SelectEntityViewModel = viewModel;
                }

                var documents = connection.WebServiceManager.DocumentService;
                System.Action<IEnumerable<IEntity>> show = entities =>
                {
                    list.Items.Clear();
                    foreach (IEntity entity in entities)
                        list.Items.Add(new ListViewItem(entity.EntityName) { Tag = entity });
                };
                System.Action browse = () =>
                {
                    var folder = navigation.CurrentEntity as Folder;
                    if (folder == null)
                    {
                        // Another entity lists the children that the provider of its class gives.
                        show(ProviderOf(navigation.CurrentEntity)?.GetBrowseChildren(connection, navigation.CurrentEntity) ?? new IEntity[0]);
                        return;
                    }
                    var entities = new List<IEntity>();
                    // The root has no parent, so only other folders get a ".." row for their
                    // parent, which is fetched before the list is filled.
                    var parent = folder.IsVaultRoot ? null : documents.GetFolderById(folder.ServerFolder.ParId);
                    // Only a regular-expression filter narrows the list; any other selected
                    // filter, or none, leaves every file shown, and folders are never filtered.
                    var filterShown = filter.SelectedItem as SelectEntitySettings.EntityRegularExpressionFilter;
                    // A null answer from the service counts as no subfolders; folders are sorted
                    // by their server name and listed before the files.
                    entities.AddRange((documents.GetFoldersByParentId(folder.Id, false) ?? new Autodesk.Connectivity.WebServices.Folder[0])
                        .OrderBy(f => f.Name).Select(f => (IEntity)new Folder(connection, f)));
                    // Files are matched as the "FILE" class before they are sorted by name;
                    // ShowHiddenChildren is passed on to the service call.
                    entities.AddRange((documents.GetLatestFilesByFolderId(folder.Id, settings.ShowHiddenChildren) ?? new Autodesk.Connectivity.WebServices.File[0])
                        .Select(f => new FileIteration(connection, f)).Where(f => filterShown == null || filterShown.IsMatch("FILE", f)).OrderBy(f => f.EntityName));
                    show(entities);
                    // The ".." row is inserted after show, so it stays at the top; its tag is the
                    // parent folder, so double-clicking it navigates up like any folder.
                    if (parent != null)
                        list.Items.Insert(0, new ListViewItem("..") { Tag = new Folder(connection, parent) });
                };
                // Folders are never actionable, files only when "FILE" is in
                // ActionableEntityClassIds, and any other entity always; for example, selecting
                // two files while "FILE" is absent leaves the action button disabled.
                System.Func<IEntity, bool> actionable = entity => !(entity is Folder)
                    && (!(entity is FileIteration) || settings.ActionableEntityClassIds.Contains("FILE"));

                // Every navigation, including the first one at the end, rebuilds the list for the
                // new current entity.
                navigation.Navigated += (s, e) => browse();
                navigation.SelectedContentSet += (s, e) =>
                {
                    // Setting Selected raises the list's SelectedIndexChanged, so the view model
                    // and the buttons follow; Contains compares by the entities' own equality.
                    foreach (ListViewItem item in list.Items)
                        item.Selected = e.Contents.Contains((IEntity)item.Tag);
                };
                filter.SelectedIndexChanged += (s, e) => browse();
                search.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Enter && settings.OptionsExtensibility.DoSearch != null)
                        show(settings.OptionsExtensibility.DoSearch(search.Text));
                };
                list.SelectedIndexChanged += (s, e) =>
                {
                    // The view model's selection is replaced on every change, so the result
                    // reflects the last selection made, even an empty one.
                    IEntity[] selected = list.SelectedItems.Cast<ListViewItem>().Select(i => (IEntity)i.Tag).ToArray();
                    viewModel.SelectedEntities = selected;
                    ok.Enabled = selected.Length > 0 && selected.All(actionable);
                    foreach (var pair in optionButtons)
                        pair.Key.Enabled = ok.Enabled && (pair.Value.IsEnabled == null || pair.Value.IsEnabled(pair.Value, new SelectEntityResults(selected)));
                };
                list.DoubleClick += (s, e) =>
                {
                    // Only a single selected item is opened: a folder always, and another entity
                    // only when its class's provider says it can browse children.
                    if (list.SelectedItems.Count == 1 && (list.SelectedItems[0].Tag is Folder
                        || ProviderOf((IEntity)list.SelectedItems[0].Tag)?.CanBrowseChildren(connection, (IEntity)list.SelectedItems[0].Tag) == true))
                        navigation.Navigate((IEntity)list.SelectedItems[0].Tag, NavigationContext.FW_BROWSE_VAULT);
                };
                list.MouseUp += (s, e) =>
                {
                    ListViewItem item = list.GetItemAt(e.X, e.Y);
                    // Only a right-click on an item opens a menu, and only when the program
                    // supplies GetContextMenu.
                    if (e.Button != MouseButtons.Right || item == null || settings.OptionsExtensibility.GetContextMenu == null)
                        return;
                    var args = new GetContextMenuArgs((IEntity)item.Tag);
                    settings.OptionsExtensibility.GetContextMenu(list, args);
                    // A new menu is built on each click from the items the program added to args;
                    // each entry runs its item's Action with the Enabled state.
                    var menu = new ContextMenuStrip();
                    foreach (var menuItem in args.MenuContents)
                        menu.Items.Add(menuItem.Text, null, (ms, me) => menuItem.Action(menuItem, Autodesk.DataManagement.Client.Framework.Forms.Currency.MenuItem.MenuItemState.Enabled));
                    menu.Show(list, e.Location);
                };

                // The first navigation fills the list before the dialog shows; without a start
                // location the picker opens at the vault root.
                navigation.Navigate(settings.InitialBrowseLocation ?? new Folder(connection, documents.GetFolderRoot()), NavigationContext.New);
                if (form.ShowDialog() != DialogResult.OK)
                    return null;
                // IsLatest is always true here, and ReleaseBiased keeps its default.
                return new SelectEntityResults(viewModel.SelectedEntities)
                {
                    ParentEntity = navigation.CurrentEntity,
                    SelectedButton = selectedButton,
                    CurrentFilter = filter.SelectedItem as SelectEntitySettings.EntityFilter,
                    IsLatest = true
                };
            }
        }

        /// <summary> The provider of the entity's class: FILE for a file, else the class the entity names. </summary>
        private static Autodesk.DataManagement.Client.Framework.Vault.Interfaces.IEntityOperationProvider ProviderOf(IEntity entity)
        {
            // A file maps to "FILE"; any other entity is asked through reflection for an
            // EntityClass property, and an entity with no such property, or with a null class,
            // yields no provider, which browse treats as having no children.
            string entityClassId = entity is FileIteration ? "FILE"
                : (entity.GetType().GetProperty("EntityClass")?.GetValue(entity) as EntityClass)?.Id;
            return entityClassId == null ? null : Autodesk.DataManagement.Client.Framework.Vault.Library.EntityOperationRegistration.GetProvider(entityClassId);
        }
    }
}
