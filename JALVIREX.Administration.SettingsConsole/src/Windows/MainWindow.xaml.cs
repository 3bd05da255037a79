/*
 * Main window code-behind. It binds a MainWindowViewModel, registers with the shared
 * WindowsManager and applies the default theme once initialized. It forwards the Help command to
 * the view model and disposes the rolling log on closing.
 */
using JALVIREX.Administration.SettingsConsole.ViewModels;
using JALVIREX.Logger;
using JALVIREX.PresentationFramework;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace JALVIREX.Administration.SettingsConsole.Windows
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = new MainWindowViewModel();
        }

        #region OVERRIDE EVENTS

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Registration runs after base.OnInitialized, so the window's XAML content is already
            // loaded.
            WindowsManager.Instance.Initialize(this);
            WindowsManager.Instance.AppDefaultThemeName = GlobalConstants.UITheme;
        }

        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// The cast relies on DataContext still being the view model set in the constructor.
        /// </summary>
        private void OnHelpCommand(object sender, ExecutedRoutedEventArgs e)
        {
            (DataContext as MainWindowViewModel).OnHelpCommand(sender, e);
        }

        private void MainWindow_OnClosing(object sender, CancelEventArgs e)
        {
            // The shared log is shut down through a static call when this window closes, not at
            // application exit.
            JalvirexRollingLog.Dispose();
        }

        #endregion
    }
}
