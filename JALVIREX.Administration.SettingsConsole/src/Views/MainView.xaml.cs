using DevExpress.Xpf.Ribbon;
using JALVIREX.Administration.SettingsConsole.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace JALVIREX.Administration.SettingsConsole.Views
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();
            // Setting its own view model stops MainView from inheriting the window's
            // MainWindowViewModel.
            this.DataContext = new MainViewModel();
        }

        #region RIBBON EVENTS

        private void RibbonControl_RibbonPopupMenuShowing(object sender, RibbonPopupMenuShowingEventArgs e)
        {
            // Cancels every ribbon context menu, so right-clicking the ribbon shows nothing.
            e.Cancel = true;
        }

        #endregion

        #region NAVIGATION EVENTS

        //Event will call when expander will expand
        private void Expander_Expanded(object sender, System.Windows.RoutedEventArgs e)
        {
            //Setting width of columns when Expander is expanded
            rightColumn.Width = new GridLength(1, GridUnitType.Auto);
            // Both expander states use the same widths, because the Auto column follows the
            // expander's size; only the splitter's visibility differs.
            leftColumn.Width = new GridLength(1, GridUnitType.Star);
            //set visible to gridsplitter if required
            GridSplitter.Visibility = System.Windows.Visibility.Visible;
        }

        //Event will call when expander will collapse
        private void Expander_Collapsed(object sender, System.Windows.RoutedEventArgs e)
        {
            //Setting width of columns when Expander is collapsed
            rightColumn.Width = new GridLength(1, GridUnitType.Auto);
            leftColumn.Width = new GridLength(1, GridUnitType.Star);
            //set Hidden to grid splitter as required while collapsing
            GridSplitter.Visibility = System.Windows.Visibility.Hidden;
        }

        #endregion
    }
}
