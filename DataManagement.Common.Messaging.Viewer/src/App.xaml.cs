using DataManagement.Common.Messaging.Utils;
using Ricciolo.Controls.TreeListView;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace DataManagement.Common.Messaging.Viewer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        #region Properties

        /// <summary>
        /// This is static and read only in App_Exit. It must be set before shutdown for the
        /// elevated relaunch to happen.
        /// </summary>
        internal static Boolean StartAsAdmin = false;

        internal String Machine_Port_CommKey { get; set; }

        /// <summary>
        /// Communication key that the message producers (viewer) and consumers must
        /// provide to send and receive messages.
        /// </summary>
        internal String CommunicationKey { get; set; }

        /// <summary>
        /// Port value provided by the user via app.config or the /port command-line argument.
        /// </summary>
        internal Int32 Port { get; set; }
        internal Boolean LocalOnly { get; set; }

        internal Boolean AutoTabsForNewProcesses { get; set; }
        internal Boolean SameTabForProcessNameAndMachine { get; set; }

        /// <summary>
        /// The value is taken as parsed, with no lower or upper bound applied here.
        /// </summary>
        internal Int32 MaximumMessagesToView { get; set; }
        internal Boolean IsShutdown { get; private set; }
        internal System.Windows.Threading.Dispatcher AppDispatcher { get; private set; }

        #endregion Properties

        #region Methods

        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.ToString());
            // Marking the exception handled keeps the application running after any unhandled
            // UI-thread exception, once the message is dismissed.
            e.Handled = true;
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Note: This method, if it reports an error, it vanishes without showing anything
            // to the user.  To account for this, I added the IsShutdown flag.
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            IsShutdown = false;

            try
            {
                // A configuration failure stops startup before the duplicate check. In that case
                // no tag file is written and no Exit handler is attached.
                InitializeConfigurationSettings(e);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
                IsShutdown = true;
                this.Shutdown();
                return;
            }

            // To prevent ourselves from opening more than one instance of the viewer,
            // search the list of existing processes for one that has the same exe 
            // name and port number.
            Process currProc = Process.GetCurrentProcess();
            Process dupProc = null;
            dupProc = DataManagement.Common.Messaging.Viewer.MessageViewer.GetProcessByNameAndKey(currProc.ProcessName, Machine_Port_CommKey, currProc.Id);

            // If dupProc is valid, a viewer was already open and we need to re-focus/bring it 
            // to front and close THIS one, then exit.
            if (dupProc != null)
            {
                // Try to bring the other process window to front
                DataManagement.Common.Messaging.Viewer.MessageViewer.BringProcessApplicationToFront(dupProc);
                // The Exit handler is not attached on this path, so this instance never removes
                // the running viewer's tag file.
                IsShutdown = true;
                this.Shutdown();
            }
            else
            {
                // We are the original viewer and need to write the unique exeName.pid.machinePortCommKey file so
                // any subsequently launched viewers know they have to relaunch.
                DataManagement.Common.Messaging.Viewer.MessageViewer.WriteViewerProcessTagFile(currProc, this.Machine_Port_CommKey);

                // Set up an exit event handler to remove the viewer tag file.
                this.Exit += App_Exit;
            }

            // This is reached on the duplicate path as well. It is not reached when configuration
            // fails, because that path returns first.
            AppDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
        }

        private void App_Exit(object sender, ExitEventArgs e)
        {
            // Purpose:
            // This is a part of the supervision piece to ensure one and only one viewer can 
            // be executing per Port.  The viewer creates a unique tag file during startup.  This tag file has the 
            // exe name, PID and machine_port_commKey.  During program exit, we must remove the 
            // tag file so any subsequently launch viewer knows there is not one already
            // running.
            DataManagement.Common.Messaging.Viewer.MessageViewer.RemoveViewerProcessTagFile(Process.GetCurrentProcess(), this.Machine_Port_CommKey);

            // This runs after the tag file is removed. Keep that order so the elevated copy starts
            // after this viewer's tag is gone.
            if (!StartAsAdmin)
                return;

            // On exit:
            // The user has indicated that the viewer needs to be restarted as an admin.
            String[] originalArgs = System.Environment.GetCommandLineArgs();
            ProcessStartInfo startInfo = new ProcessStartInfo(System.Reflection.Assembly.GetExecutingAssembly().Location)
            {
                Arguments = originalArgs.Length > 1 ? "\"" + String.Join("\" \"", originalArgs, 1, originalArgs.Length - 1) + "\"" : String.Empty,
                Verb = "runas"
            };

            try
            {
                // The "runas" verb asks Windows for elevation. If the user declines the prompt,
                // Process.Start throws, and the message below is shown instead.
                Process.Start(startInfo);
            }
            catch (Exception err)
            {
                System.Windows.MessageBox.Show(
                    "Launching the viewer as admin failed." + System.Environment.NewLine + err.ToString());
            }
        }

        internal Boolean ParseStringToBool(String stringBool, out String errorMsg)
        {
            errorMsg = String.Empty;
            Boolean boolVal = false;

            if (stringBool == null) // should never happen unless there are software issues
            {
                errorMsg = "NULL input arg.";
                return false;
            }

            // First approach is to use the .NET framework to parse to bool.  Even though our configuration is documented to require
            // values of 0 or 1 for false/true, we want to let the user enter whatever they want...this allows the user to put
            // true or false in the app.config file WITHOUT causing the application to throw an exception.
            if (!Boolean.TryParse(stringBool.Trim(), out boolVal))
            {
                // Second approach is to look for a 1 or 0 in the stringBool specified in the app.config setting.
                if (String.Compare(stringBool.Trim(), "1", true) == 0)
                    boolVal = true;
                else if (String.Compare(stringBool.Trim(), "0", true) == 0)
                    boolVal = false;
                else
                    errorMsg = "Failure to convert string to bool: " + stringBool;
            }

            return boolVal;
        }

        internal Int32 ParseStringToInt(String stringInt, out String errorMsg)
        {
            errorMsg = String.Empty;
            Int32 intVal = -1;

            if (stringInt == null) // should never happen unless there are software issues
            {
                errorMsg = "NULL input arg.";
                return -1;
            }

            // Int32.TryParse leaves intVal at 0 on failure, so a failed parse returns 0. Only null
            // input returns -1. Callers must test errorMsg, not the value. No range check is made,
            // so any Int32, including zero or a negative port, is accepted.
            if (!Int32.TryParse(stringInt.Trim(), out intVal))
                errorMsg = "Failure to convert string to int: " + stringInt;

            return intVal;
        }

        private void InitializeConfigurationSettings(StartupEventArgs e)
        {
            // Ok this is where we initialize the configuration settings for the viewer.  Values come from
            // app.config first and are then overridden by any command-line arguments.

            String configSettingAsString = System.Configuration.ConfigurationManager.AppSettings.Get("MessageReceptionServiceCfg_Port");
            String conversionError = String.Empty;
            Int32 intValue = this.ParseStringToInt(configSettingAsString, out conversionError);

            // AppSettings.Get returns null for a missing key, and the parser reports that as an
            // error. So every one of these settings must be present in app.config.
            if (!conversionError.IsNullOrWhiteSpace())
                throw new Exception("MessageReceptionServiceCfg_Port - " + conversionError);
            
            Port = intValue;
            configSettingAsString = System.Configuration.ConfigurationManager.AppSettings.Get("MessageReceptionServiceCfg_LocalOnly");
            conversionError = String.Empty;
            Boolean boolValue = this.ParseStringToBool(configSettingAsString, out conversionError);

            if (!conversionError.IsNullOrWhiteSpace())
                throw new Exception("MessageReceptionServiceCfg_LocalOnly - " + conversionError);
            
            LocalOnly = boolValue;
            configSettingAsString = System.Configuration.ConfigurationManager.AppSettings.Get("MessageReceptionServiceCfg_CommunicationKey");

            // A communication key is required in app.config even though /commKey may replace it. A
            // blank /commKey value keeps the config key.
            if (configSettingAsString.IsNullOrWhiteSpace())
                throw new Exception("MessageReceptionServiceCfg_CommunicationKey - required configuration value missing");

            CommunicationKey = configSettingAsString;
            conversionError = String.Empty;
            configSettingAsString = System.Configuration.ConfigurationManager.AppSettings.Get("AutoTabsForNewProcesses");
            boolValue = this.ParseStringToBool(configSettingAsString, out conversionError);

            if (!conversionError.IsNullOrWhiteSpace())
                throw new Exception("AutoTabsForNewProcesses - " + conversionError);

            AutoTabsForNewProcesses = boolValue;
            conversionError = String.Empty; 
            configSettingAsString = System.Configuration.ConfigurationManager.AppSettings.Get("SameTabForProcessNameAndMachine");
            boolValue = this.ParseStringToBool(configSettingAsString, out conversionError);

            if (!conversionError.IsNullOrWhiteSpace())
                throw new Exception("SameTabForProcessNameAndMachine - " + conversionError);

            SameTabForProcessNameAndMachine = boolValue;
            configSettingAsString = System.Configuration.ConfigurationManager.AppSettings.Get("MaximumMessagesToView");
            conversionError = String.Empty;
            intValue = this.ParseStringToInt(configSettingAsString, out conversionError);

            if (!conversionError.IsNullOrWhiteSpace())
                throw new Exception("MaximumMessagesToView - " + conversionError);
            
            MaximumMessagesToView = intValue;

            // Now that all the defaults are set from app.config, I look at any command line args and override
            // the defaults with what ever is there....this means command-line args take a higher hierarchy over
            // app.config...
            if (e != null && e.Args != null && e.Args.Length > 0)
            {
                foreach (var commandLineArg in e.Args)
                {
                    // Split('=') keeps only the text between the first and second '=', so
                    // "/commKey=a=b" yields "a". Arguments without '=' and unknown names are
                    // silently ignored.
                    String[] parsedArg = commandLineArg.Split('=');
                    if (parsedArg != null && parsedArg.Length > 1)
                    {
                        // Compare each known command-line argument as we parse through it....
                        if (String.Compare(parsedArg[0], "/port", true) == 0)
                        {
                            // The user has provided a command-line configuration option for /port that doesn't contain
                            // a value....this is not allowed.  Since input validation is so crucial....we throw an exeception here.
                            if (parsedArg[1].IsNullOrWhiteSpace())
                                throw new Exception("/port - value required.");

                            conversionError = String.Empty;
                            intValue = this.ParseStringToInt(parsedArg[1], out conversionError);

                            // Note that this parsing and validation happens AFTER every config item is checked out and validated.
                            if (!conversionError.IsNullOrWhiteSpace())
                                throw new Exception("/port - " + conversionError);

                            // Command-line values replace config values only after every config
                            // value has been validated. A bad or missing config setting still
                            // aborts startup even when its command-line override is supplied.
                            Port = intValue;
                        }
                        else if (String.Compare(parsedArg[0], "/localOnly", true) == 0)
                        {
                            conversionError = String.Empty;
                            boolValue = this.ParseStringToBool(parsedArg[1], out conversionError);

                            if (!conversionError.IsNullOrWhiteSpace())
                                throw new Exception("/localOnly - " + conversionError);

                            LocalOnly = boolValue;
                        }
                        else if (String.Compare(parsedArg[0], "/commKey", true) == 0)
                        {
                            // Set up the communication key when a value was given.
                            if (!parsedArg[1].IsNullOrWhiteSpace())
                                CommunicationKey = parsedArg[1];
                        }
                    }
                }
            }

            // Generate a key for the machine and port that resulted above....all that is required for our use
            // is the Machine Name...so that is what we use now.
            Machine_Port_CommKey = System.Environment.MachineName + "_" + Port.ToString();

            // Identifies this viewer for the one-per-machine check. With machine "HOST", port 9000
            // and key "abc" it is "HOST_9000_abc". A blank key gives just "HOST_9000".
            if (!CommunicationKey.IsNullOrWhiteSpace())
                Machine_Port_CommKey = Machine_Port_CommKey + "_" + CommunicationKey;

        }
        #endregion Methods
    }
}
