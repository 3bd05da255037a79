/*
 * Reads the RegisterSolidworksCOM setting when constructed. On initialization it places itself at
 * the App's stored start point or centers on screen, optionally runs an elevated COM registration
 * helper, makes closing it end the application and applies the theme through WindowsManager. On
 * load it builds the title from process bitness, configuration, version, the user's admin status
 * and the instance id held in ApplicationState. On closing it disposes the rolling log and, if the
 * helper ran for registration, runs it again to unregister; m_solidworksComRegisterSuccessfully
 * links those two runs.
 */
using System;
using System.Timers;
using System.ComponentModel;
using System.Security.Principal;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Input;
using JALVIREX.Client.SDK;
using JALVIREX.Common.Utils;
using JALVIREX.Logger;
using JALVIREX.PresentationFramework;
using JALVIREX.PresentationFramework.Input;
using DevExpress.Xpf.Core;
using System.IO;
using System.Diagnostics;
using System.Configuration;

namespace JALVIREX.Testing.TestHarness
{
    public partial class MainWindow
    {
        // Current UI thread dispatcher.
        private Dispatcher m_currDispatcher = Dispatcher.CurrentDispatcher;
        private static Timer m_statsTimer = new Timer();

        // If RegisterSolidworksCOM is true, atempt to register Solidworks COM before launching and unregister when closing.
        private bool m_solidworksComRegisterSuccessfully = false;
        private bool m_registerSolidworksCOM = false;
        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        public MainWindow()
        {
            // TryParse writes false when the setting is missing or is not a boolean, so COM
            // registration is then skipped; the flag is set before InitializeComponent runs.
            bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["RegisterSolidworksCOM"], out m_registerSolidworksCOM);
            this.InitializeComponent();
        }

        private string GetBuildInfo()
        {
            string architecture = "x86";
            // Pointer size gives the process bitness: 4 bytes means a 32-bit process, and any
            // other size is reported as x64.
            if (IntPtr.Size != 4)
            {
                architecture = "x64";
            }

            string configuraiton = global::JALVIREX.Testing.TestHarness.Properties.Resource.ProductConfigurationRelease;         
            // ProductVersion is a format string whose {0} receives the WinForms product version of
            // the running application.
            string version = string.Format(global::JALVIREX.Testing.TestHarness.Properties.Resource.ProductVersion, System.Windows.Forms.Application.ProductVersion);


            // For a 64-bit process this yields "(x64/<configuration>) <version>", which
            // SetPageTitle places in the title.
            return string.Format("({0}/{1}) {2}", architecture, configuraiton, version);
        }

        private string GetPrivilegeLevel()
        {
            bool isAdmin = false; // Not likely to indicate possible permissions issues

            try
            {
                WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                // The user counts as admin in either the local Administrators role or the domain
                // role id; any exception from building the principal or checking roles gives
                // "Non-Admin".
                isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator) ||
                          principal.IsInRole(0x200); //Domain Administrator
            }
            catch (UnauthorizedAccessException)
            {
                isAdmin = false;
            }
            catch (Exception)
            {
                isAdmin = false;
            }

            if (isAdmin)
                return "Admin";

            return "Non-Admin";
        }

        private void SetPageTitle()
        {
            try
            {
                this.Title = string.Format("File Operations Service - Test Harness {0} - {1} [{2}]",
                                               this.GetBuildInfo(), this.GetPrivilegeLevel(), ApplicationState.Instance.JALVIREXInstanceId);
                // The icon comes from a pack URI into this assembly's Images resources; any
                // failure here or in the title is rethrown to Window_Loaded, which shows it.
                this.Icon = new BitmapImage(new Uri(@"pack://application:,,,/JALVIREX.Testing.TestHarness;component/Images/ToolsSmall.png", UriKind.RelativeOrAbsolute));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Window_Initialized.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void Window_Initialized(object sender, EventArgs e)
        {
            // Calculate main window position.
            var mainWindowPosition = ((App)App.Current).StartAppPosition;
            // With no stored start position, the window centers on screen instead.
            if (mainWindowPosition != null)
            {
                this.Top = mainWindowPosition.Value.Y;
                this.Left = mainWindowPosition.Value.X;
            }
            else
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            if (m_registerSolidworksCOM)
            {
                // The helper is awaited synchronously, so window setup pauses until it exits.
                RegisterSolidworksCOM();
            }

            // From here on, closing this window ends the application.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;

            // WindowsManager is initialized with this window first; the theme name is then stored
            // on it and applied to this window.
            WindowsManager.Instance.Initialize(this); 
            WindowsManager.Instance.AppDefaultThemeName = GlobalConstants.UITheme;
            ThemeManager.SetThemeName(this, WindowsManager.Instance.AppDefaultThemeName);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Loaded"/> event.
        /// </summary>
        /// <param name="sender">The <see cref="T:System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The wait cursor stays until the using block ends, including when setting the title
            // throws.
            using (new OverrideCursor(Cursors.Wait))
            {
                try
                {
                    // Title text depends on JALVIREXInstanceId, which App sets during Startup before
                    // this window loads.
                    this.SetPageTitle();
                }catch(Exception excep)
                {
                    // Title errors are shown but not rethrown, so the window still finishes
                    // loading.
                    MessageBox.Show(excep.ToString());
                }
            }
        }

        /// <summary>
        /// window Closing. Clean up service to allow restart.
        /// </summary>
        /// <param name="sender">The Sender.</param>
        /// <param name="e">The e.</param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Flush logs before exiting.
            JalvirexRollingLog.Dispose();
            // Unregistration is attempted only when registration was requested, and
            // UnRegisterSolidworksCOM also requires the earlier helper run to have finished.
            if (m_registerSolidworksCOM)
            {
                UnRegisterSolidworksCOM();
            }
        }

        /// <summary>
        /// Invoke the ComRegistrastrationApp.exe
        /// </summary>
        /// <param name="register"></param>
        private void InvokeComRegistrationApp(string register)
        {
            try
            {
                // The relative path resolves against the process's current directory, two levels
                // up; if the helper is absent, nothing runs and the success flag keeps its value.
                var comRegistrationAppPath = Path.GetFullPath(@"..\..\Addins\SolidworksProvider\ComRegistrationApp.exe");
                if (File.Exists(comRegistrationAppPath))
                {
                    var args = register;
                    System.Diagnostics.Process comRegistrationProcess = new Process()
                    {
                        StartInfo = new ProcessStartInfo()
                        {
                            FileName = comRegistrationAppPath,
                            Arguments = args,
                            UseShellExecute = true,
                            Verb = "runas"
                        }
                    };

                    comRegistrationProcess.Start();
                    // UseShellExecute with the runas verb asks Windows to elevate the helper, and
                    // this call blocks until it exits.
                    comRegistrationProcess.WaitForExit();
                    comRegistrationProcess.Close();
                    // The flag is set once the helper exits, whatever its exit code; an exception,
                    // such as a declined elevation prompt, skips this line and is discarded below.
                    m_solidworksComRegisterSuccessfully = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Register Solidworks COM before launch.
        /// </summary>
        private void RegisterSolidworksCOM()
        {
            // "True" is the helper's only argument and requests registration; "False" requests
            // unregistration.
            InvokeComRegistrationApp("True");
        }

        /// <summary>
        /// UnRegister Solidworks COM after close.
        /// </summary>
        private void UnRegisterSolidworksCOM()
        {
            if(m_solidworksComRegisterSuccessfully)
            {
                InvokeComRegistrationApp("False");
            }
        }
    }
}
