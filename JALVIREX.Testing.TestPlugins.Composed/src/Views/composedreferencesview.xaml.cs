/*
 * Code-behind that passes data grid input on ComposedReference rows to the
 * ComposedReferencesViewModel held in DataContext. Escape clears the selection. A double-click on
 * a row asks the view model to show its edit dialog. Selection changes are copied onto each item's
 * IsSelected flag before the view model is notified. The mouse and selection handlers catch
 * exceptions and show them through MessageBoxService instead of letting them propagate.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALVIREX.PresentationFramework.Services;
using JALVIREX.Testing.TestPlugins.Composed.Data;
using JALVIREX.Testing.TestPlugins.Composed.ViewModels;

namespace JALVIREX.Testing.TestPlugins.Composed.Views
{
   /////////////////////////////////////////////////////////////////////////////////////////////////
   // ComposedReferencesView - UI for editing composed references
   /////////////////////////////////////////////////////////////////////////////////////////////////
   public partial class ComposedReferencesView : UserControl
   {
      public ComposedReferencesView()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Handler for preview key event
      /// </summary>
      private void FileReferencesGrid_PreviewKeyDown(object sender, KeyEventArgs e)
      {
         // UnselectAll raises SelectionChanged, so the handler below also clears the removed
         // items' IsSelected flags.
         if (e.Key == Key.Escape)
            FileReferencesGrid.UnselectAll();
      }

      /// <summary>
      /// Handler for double-click in data grid event
      /// </summary>
      private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
      {
         try
         {
            // The element under the pointer must carry a ComposedReference, so double-clicks
            // outside the rows, such as on headers, are ignored.
            if (e.MouseDevice.DirectlyOver is FrameworkElement fe && fe.DataContext is ComposedReference)
            {
               // The dialog opens only when exactly one row is selected, so a double-click during
               // a multi-row selection does nothing.
               if (sender is DataGrid dataGrid && dataGrid.SelectedItems != null && dataGrid.SelectedItems.Count == 1)
                  if (dataGrid.SelectedItem is ComposedReference composedReference)
                     (DataContext as ComposedReferencesViewModel).ShowEditFileReferenceDialog(composedReference);
            }
         }
         catch (Exception ex)
         {
            MessageBoxService.ShowError(ex);
         }
      }

      /// <summary>
      /// SelectionChanged handler for file reference data grid
      /// </summary>
      private void FileReferencesGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
         try
         {
            if (e.AddedItems.Count > 0 || e.RemovedItems.Count > 0)
            {
               // Removed items are cleared before added ones are set, so an item listed in both
               // ends up selected.
               foreach (var item in e.RemovedItems.Cast<ComposedReference>())
                  item.IsSelected = false;
               // After this block the view model is notified on every selection event, even when
               // both lists are empty.
               foreach (var item in e.AddedItems.Cast<ComposedReference>())
                  item.IsSelected = true;
            }
            (DataContext as ComposedReferencesViewModel).SelectedFileReferencesChanged();
         }
         catch (Exception ex)
         {
            MessageBoxService.ShowError(ex);
         }
      }
   }
}
