/*
 * Code-behind for a DevExpress tree list of file references that maps clicks and context-menu
 * actions to expand, collapse and navigation steps. Double-click and the go-to-reference menu
 * share one handler. That handler jumps from a repeated entry to the row it links to, toggles a
 * node with children, or opens exception detail through the view model. Context-menu items act on
 * the focused node. When the items source changes in downline-only state, the whole tree is
 * expanded.
 */
using DevExpress.Xpf.Grid;
using JALVIREX.PresentationFramework.Services;
using JALVIREX.Testing.TestPlugins.Core.Data;
using JALVIREX.Testing.TestPlugins.ReferencesTree.Models;
using JALVIREX.Testing.TestPlugins.ReferencesTree.ViewModels;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace JALVIREX.Testing.TestPlugins.ReferencesTree.Views
{
    /// <summary>
    /// Interaction logic for FileReferencesView.xaml
    /// </summary>
    public partial class FileReferencesView : UserControl
    {
        public FileReferencesView()
        {
            InitializeComponent();
        }

        private void btnTreeOutlineToggle_Click(object sender, RoutedEventArgs e)
        {
            // If any node in view.Nodes is expanded, the toggle collapses everything; the tree is
            // expanded only when none of these nodes is.
            if (view.Nodes.Any(x => x.IsExpanded))
                view.CollapseAllNodes();
            else view.ExpandAllNodes();
        }

        private void view_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            WhenRowDoubleClick();
        }

        private void GoToReferenceMenu_Click(object sender, RoutedEventArgs e)
        {
            WhenRowDoubleClick();
        }

        /// <summary>
        /// The branches are tried in order, so a repeated entry navigates even if it has children,
        /// and exception detail opens only when neither earlier branch applies.
        /// </summary>
        private void WhenRowDoubleClick()
        {
            FileReferenceExt selItem = treeList.SelectedItem as FileReferenceExt;
            if (selItem != null && selItem.Repeated)
            {
                FileReferencesViewModel vm = DataContext as FileReferencesViewModel;
                // A repeated entry links to another row through LinkedRefId, matched against
                // InternalId across the view model's FileReferences, taking the first match.
                FileReferenceExt targetRef = vm.FileReferences.FirstOrDefault(x => x.InternalId == selItem.LinkedRefId);
                if (targetRef == null)
                {
                    MessageBoxService.ShowError("Failed to find reference in the result set.");
                }
                vm.SelectedReference = targetRef;
            }
            else if (view.FocusedNode != null && view.FocusedNode.HasChildren)
            {
                //expand node on double-click
                view.FocusedNode.IsExpanded = !view.FocusedNode.IsExpanded;
            }
            else if (selItem?.Status == StatusEnum.exception)
            {
                //view exception detail.
                ((DataContext as FileReferencesViewModel).SelectedReference.OpenRefItemException).Execute(null);
            }
        }

        private void ContextMenu_Loaded(object sender, RoutedEventArgs e)
        {
            if (view.FocusedNode != null)
            {
                // The header is set each time the menu loads, so it names the action the
                // selected-node item will perform on the focused node.
                expandCollapseMenu.Header = view.FocusedNode.IsExpanded? "Collapse": "Expand";
            }
        }

        private void expandCollapseSelectedMenu_Click(object sender, RoutedEventArgs e)
        {
            if (view.FocusedNode != null)
            {
                if (view.FocusedNode.IsExpanded)
                    view.FocusedNode.CollapseAll();
                else
                    view.FocusedNode.ExpandAll();
            }
        }

        /// <summary>
        /// The item applies to the whole tree, but the focused node's expanded state picks the
        /// direction; without a focused node it does nothing.
        /// </summary>
        private void expandCollapseAllMenu_Click(object sender, RoutedEventArgs e)
        {
            if (view.FocusedNode != null)
            {
                if (view.FocusedNode.IsExpanded)
                    view.CollapseAllNodes();
                else
                    view.ExpandAllNodes();
            }
        }

        public static void LoadInstance()
        {
            new FileReferencesView();
        }

        private void treeList_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            try
            {
                var vm = DataContext as FileReferencesViewModel;
                if (vm != null && vm.ViewState == TreeViewState.DownlineOnly)
                {
                    view.ExpandAllNodes();
                }
            }
            catch (Exception ex)
            {
                // Errors from expanding are shown in a message box instead of leaving the event
                // handler.
                MessageBoxService.ShowError(ex);
            }
        }
    }
}
