/*
 * Code-behind for the provider details view; it only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace JALVIREX.Administration.SettingsConsole.Views
{
    /// <summary>
    /// Interaction logic for ProviderDetailsView.xaml
    /// </summary>
    public partial class ProviderDetailsView : UserControl
    {
        public ProviderDetailsView()
        {
            InitializeComponent();
        }
    }
}
