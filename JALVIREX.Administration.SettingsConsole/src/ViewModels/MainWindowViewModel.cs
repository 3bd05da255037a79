/*
 * Supplies the main window's title and help handling. The constructor sets the help product name
 * on the shared HelpManager, so it is in place before OnHelpCommand redirects to the help topic.
 * The title is rebuilt from the resource application name and the current instance id each time it
 * is read.
 */
using System;
using System.Windows.Input;
using JALVIREX.Administration.SettingsConsole.Properties;
using JALVIREX.Common.Utils;
using JALVIREX.Logger;
using JALVIREX.PresentationFramework;
using Autodesk.PresentationCore.ComponentModel;

namespace JALVIREX.Administration.SettingsConsole.ViewModels
{
    /// <summary>
    ///     View Model implementation of MainWindow.
    /// </summary>
    internal class MainWindowViewModel : ViewModelBase
    {
        #region Class Members

        #endregion Class Members

        #region Ctors
        public MainWindowViewModel()
        {
            HelpManager.Instance.HelpProductName = GlobalConstants.HelpProductName;
        }

        #endregion Ctors

        #region Properties
        /// <summary>
        /// Raises no change notification, so a later change of the instance id appears only when
        /// the binding reads the property again.
        /// </summary>
        public string WindowTitle
        {
            get
            {
                // The title combines the application name with the instance id, e.g. "Name [3]"
                // when JALVIREXInstanceId is 3.
                return string.Format("{0} [{1}]", m_ApplicationName, ApplicationState.Instance.JALVIREXInstanceId);
            }
        }

        readonly string m_ApplicationName = Resource.ApplicationName;

        #endregion

        #region Methods

        internal void OnHelpCommand(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                HelpManager.Instance.RedirectHelp(GlobalConstants.HelpId, null);
            }
            catch (Exception ex)
            {
                // Help failures go to HandleException instead of escaping the routed command
                // handler.
                HandleException(ex);
            }
        }
        #endregion Methods
    }
}
