using System.Windows;
using System.Windows.Controls;
using Connectivity.Inventor.Forms.ViewModel;


namespace Connectivity.Inventor.Forms
{
    /// <summary>
    /// Interaction logic for ConfigureProperties.xaml
    /// </summary>
    public partial class ConfigurePropertiesDialog : Window
    {
        ConfigurePropertiesViewModel m_viewModel;

        /// <summary>
        /// Initializes a new instance of the ConfigurePropertiesDialog class.
        /// </summary>
        /// <param name="viewModel">The view model the dialog is bound to.</param>        
        public ConfigurePropertiesDialog(ConfigurePropertiesViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            m_viewModel = viewModel;
            new Autodesk.DataManagement.Addin.UI.CommonDialogBehaviorsAdaptor(this);
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult can only be set when the dialog was opened with ShowDialog; the caller
            // reads true as confirmation.
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// The dialog disposes the view model on unload, so callers must not reuse it after
        /// closing.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            if (m_viewModel != null)
            {
                m_viewModel.Dispose();
            }
        }

    }
}
