/*
 * Code-behind for the add/edit property view. When the view loads, it focuses the value box if the
 * view model says the name cannot be edited, and the name box otherwise. Either box selects all
 * its text on gaining focus, so typing replaces the existing value.
 */
using System.Windows;
using System.Windows.Controls;

using JALVIREX.Testing.TestHarness.Common;
using JALVIREX.Testing.TestHarness.ViewModels;
using JALVIREX.Testing.TestHarness.Models;
using JALVIREX.PresentationFramework;
using ViewBase = JALVIREX.PresentationFramework.ViewBase;

namespace JALVIREX.Testing.TestHarness.Views
{
    public partial class AddEditPropertyView : ViewBase
    {
        public AddEditPropertyView()
        {    
            InitializeComponent();            
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The `as` cast assumes the DataContext is an AddEditPropertyViewModel by the time
            // Loaded fires.
            if (!(this.DataContext as AddEditPropertyViewModel).IsNameEditable)
            {                
                ValueText.Focus();
            }
            else
            {
                NameText.Focus();
            }
               
        }

        private void ValueText_GotFocus(object sender, RoutedEventArgs e)
        {
            ValueText.SelectAll();
        }

        private void NameText_GotFocus(object sender, RoutedEventArgs e)
        {
            NameText.SelectAll();
        }              
    }
}
