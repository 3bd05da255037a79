using JALVIREX.PresentationFramework;

namespace JALVIREX.Administration.SettingsConsole.Views
{
    /// <summary>
    /// Interaction logic for AboutBoxView.xaml
    /// </summary>
    public partial class AboutBoxView : ViewBase
    {
        /// <summary>
        /// Holds an empty grid and sets no data context of its own.
        /// </summary>
        public AboutBoxView()
        {
            InitializeComponent();
        }
    }
}
