/*
 * Code-behind for the grid of provider properties on a file operation. Pressing Escape clears the
 * grid's selection. Double-clicking a row's content asks the view model to open the edit dialog
 * for that property, unless the property is read-only. Any exception raised while handling the
 * double-click is shown in a message box instead of propagating.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using JALVIREX.PresentationFramework;
using ViewBase = JALVIREX.PresentationFramework.ViewBase;
using JALVIREX.Testing.TestHarness.Models;
using JALVIREX.Testing.TestHarness.ViewModels;
using System;

namespace JALVIREX.Testing.TestHarness.Views
{
    public partial class FileOperationPropertiesView : ViewBase
    {
        public FileOperationPropertiesView()
        {          
            InitializeComponent();
        }                    
        
        private void PropertiesGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.PropertiesGrid.UnselectAll();
            }
        }        

        private void PropertiesGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DirectlyOver is the element under the mouse pointer. Only an element whose
                // parent is a DataGridCell or a StackPanel counts as a click on row content, so
                // clicks on other parts of the grid are ignored.
                IInputElement element = e.MouseDevice.DirectlyOver;

                if (element != null && element is FrameworkElement)
                {
                    //Check if selection happened on a DataGridCell
                    if ((((FrameworkElement)element).Parent is DataGridCell) || (((FrameworkElement)element).Parent is StackPanel))
                    {
                        DataGrid dgTemp = sender as DataGrid;

                        // Editing proceeds only when exactly one row is selected, so a
                        // double-click with several rows selected does nothing.
                        if ((dgTemp != null) && (dgTemp.SelectedItems != null) && dgTemp.SelectedItems.Count == 1)
                        {
                            ProviderPropertyModel model = dgTemp.SelectedItem as ProviderPropertyModel;

                            // Read-only properties never reach the edit dialog.
                            if (model != null && model.ReadOnly) 
                            {
                                return;
                            }
                            // Load selected property                            

                            if (model != null)
                            {
                                (this.DataContext as FileOperationPropertiesViewModel).ShowEditProviderPropertyDialog(model);                                
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
