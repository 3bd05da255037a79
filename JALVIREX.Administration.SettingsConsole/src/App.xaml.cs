/*
 * Starts the settings console. It sets default cultures and hooks handlers for unhandled
 * exceptions on the UI dispatcher and in the AppDomain. It then requires an instance id as the
 * first command-line argument, stores it in the shared ApplicationState, takes a named mutex built
 * from that id, and sets MainWindow.xaml as the startup window. OnExit releases the mutex. Both
 * exception handlers log the error, show it and end the process with code 1.
 */
using JALVIREX.Common.Utils;
using Autodesk.Common.Globalize;
using JALVIREX.Logger;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace JALVIREX.Administration.SettingsConsole
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        //mutex owned by this application instance
        private Mutex appMutexObj = null;

        protected override void OnStartup(StartupEventArgs e)
        {
            //Initialize AppDomain's CultureSingleton with default cultures
            AssemblyCultureSingleton.Initialize(null, null);

            //adding the App.DispatcherUnhandledException event
            this.DispatcherUnhandledException += App_DispatcherUnhandledException;

            // Covers exceptions raised off the UI dispatcher, which the handler above does not
            // receive.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            string jalvirexInstanceId = string.Empty;
            // Only the first argument is read and any others are ignored; with none, the app
            // reports the error and exits with code 1 before any mutex or window exists.
            if(e != null && e.Args != null && e.Args.Length != 0)
            {
                jalvirexInstanceId = e.Args[0];
            }
            else
            {
                string message = string.Format("{0}. {1}", Resource.SettingsConsoleLaunchFailed, Resource.InvalidStartUpArugument);
                MessageBox.Show(message, Resource.Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                Environment.Exit(1);
                return;
            }
            //set start up argument as JalvirexInstanceId
            ApplicationState.Instance.JALVIREXInstanceId = jalvirexInstanceId;

            //need to create a unique mutex for each instance of application
            string appName = String.Concat(Process.GetCurrentProcess().ProcessName, '_', jalvirexInstanceId.ToLower(), '_', Process.GetCurrentProcess().Id.ToString());

            // The name joins process name, lowercased id and process id, e.g. a process Foo with
            // pid 4200 and argument ABC gives Foo_abc_4200.
            appMutexObj = new Mutex(true, appName);

            appMutexObj.WaitOne();

            // Set only after the id is stored, so the main window never loads without one.
            this.StartupUri = new Uri(@"Windows/MainWindow.xaml", UriKind.RelativeOrAbsolute);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Null when startup exited before the mutex was created.
            if (null != appMutexObj)
                appMutexObj.ReleaseMutex();

            base.OnExit(e);
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Logging failures are swallowed so the message box still appears.
            try
            {
                JalvirexRollingLog.Instance.LogError(e.Exception.ToString());
            }
            catch { }
            MessageBox.Show(e.Exception.ToString(), Resource.Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            // Marking it handled stops WPF from rethrowing; the process still exits with code 1.
            e.Handled = true;
            Environment.Exit(1);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, hence the cast.
            var exception = e.ExceptionObject as Exception;
            try
            {
                JalvirexRollingLog.Instance.LogError(exception.ToString());
            }
            catch { }
            MessageBox.Show(exception.ToString(), Resource.Title_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            Environment.Exit(1);
        }

        internal class AssemblyCultureSingleton : AppDomainCultureSingletonBase<AssemblyCultureSingleton>
        {

        }
    }
}
