/*
 * Hosts the file operations system as a Windows service. The constructor registers an event log
 * source, then writes a startup entry and the environment details. OnStart reads the instance id
 * and file provider settings from the app config and builds core init settings with a rolling log
 * config and a status callback. It then blocks until the service manager has started. OnStop
 * blocks until the manager stops and then disposes the rolling log. Exceptions in start and stop
 * are written to the event log as errors instead of propagating to the service controller.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.ServiceProcess;
using System.Text;
using System.Threading.Tasks;
using JALVIREX.Common.Utils;
using JALVIREX.Logger;
using JALVIREX.Service.Initializer;
using Utils = JALVIREX.Service.Initializer.Utils;

namespace JALVIREX.WindowsService
{
    public partial class JalvirexWindowsService : ServiceBase
    {
        /// <summary>
        /// OnStart runs initialization only while this is false.
        /// </summary>
        private bool _isServiceInitialized;

        internal class Constants
        {
            internal static string SvcSourceName => "ADSKFOS";
            internal static string ServiceNameLog => "File Operations System Service";
        }

        public JalvirexWindowsService()
        {
            InitializeComponent();
            InitializeEventLogging();
        }

        private static void WriteLogEntry(string message, EventLogEntryType entryType)
        {
            try
            {
                // A new EventLog is opened per call and disposed after writing. Any failure is
                // swallowed, so logging never throws into the constructor or into OnStart and
                // OnStop's catch blocks.
                using (var evenLog = new EventLog(Constants.ServiceNameLog)
                {
                    Source = Constants.SvcSourceName
                })
                {
                    evenLog.WriteEntry(message, entryType);
                }
            }
            catch (Exception)
            {
                //This should not happen usually. This may happen due to permission issue.
            }
        }

        private void InitializeEventLogging()
        {
            // The source must be registered under the log name before WriteLogEntry can use it;
            // once it exists, later starts skip creation.
            if (!EventLog.SourceExists(Constants.SvcSourceName))
            {
                EventLog.CreateEventSource(Constants.SvcSourceName, Constants.ServiceNameLog);
            }

            WriteLogEntry(Resource.JALVIREXWinServiceInit, EventLogEntryType.Information);
            var envInfo = string.Empty;
            // envInfo is written either way; only the entry type changes, Error when retrieval
            // fails.
            var result = EnvironmentExtension.TryGetEnvironmentInfo(out envInfo) ? EventLogEntryType.Information : EventLogEntryType.Error;
            WriteLogEntry(envInfo, result);
        }

        /// <summary>
        /// Callback from CoreServices usually on issues during Initialization
        /// </summary>
        private void JalvirexInitializationStatusCallback(InitializationStatusArgs status)
        {
            JalvirexRollingLog.Instance.LogInformation($"Initializing JALVIREX : {status.Information}");
            Trace.WriteLine(status.Status + " = " + status.Information);

            var sb = new StringBuilder();
            // Only SucceededWithWarning reaches the event log; other statuses go just to the
            // rolling log and trace. For example, warnings "A" and "B" give "A", newline, "B",
            // newline.
            if (status.Status == InitializationStatus.SucceededWithWarning)
            {
                foreach (var ex in status.WarningExceptions)
                {
                    sb.Append(ex.Message + Environment.NewLine);
                }

                JalvirexRollingLog.Instance.LogError("Initialization Warning : " + sb);
                WriteLogEntry(sb.ToString(), EventLogEntryType.Warning);
            }
        }

        private async Task InitializeFileOperationSystemAsync()
        {
            var jalvirexInstanceId = ConfigurationManager.AppSettings["JALVIREXInstanceId"];
            // A missing or blank setting is stored as an empty string, never null.
            ApplicationState.Instance.JALVIREXInstanceId = string.IsNullOrWhiteSpace(jalvirexInstanceId) ? string.Empty : jalvirexInstanceId;

            var rollOverLogFileConfig = JalvirexRollingLogExtensions.InitializeRollingLogConfig(new JalvirexLogNotifications(), ".");
            var providerConfigName = string.Empty;
            List<string> fileProvidersConfigsList = null;
            // Both values start empty or null and are filled by reference from the config.
            Utils.ParseFileProviderConfigSettings(ref providerConfigName, ref fileProvidersConfigsList);
            var customConfigurationFile = ConfigurationManager.AppSettings["JALVIREX.Core.Configuration.ConfigFileLocation"];
            var coreInitSettings = new CoreInitSettings(providerConfigName, fileProvidersConfigsList, false
                , rollOverLogFileConfig
                , customConfigurationFile: customConfigurationFile
                , callback: JalvirexInitializationStatusCallback);
            
            await JalvirexServiceManager.Instance.StartJalvirexService(coreInitSettings);
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                if (!_isServiceInitialized)
                {
                    // Asks the service control manager for 60000 ms (60 s) more before the start
                    // times out, because initialization runs synchronously here.
                    RequestAdditionalTime(60000);
                    // Wait blocks until startup finishes; a failure arrives wrapped in an
                    // AggregateException and is logged below, while OnStart still returns
                    // normally.
                    InitializeFileOperationSystemAsync().Wait();
                }
            }
            catch (Exception ex)
            {
                WriteLogEntry(ex.ToString(), EventLogEntryType.Error);
            }
        }

        protected override void OnStop()
        {
            try
            {
                // The rolling log is disposed only after the stop completes, so it stays available
                // during shutdown.
                JalvirexServiceManager.Instance.StopJalvirexService().Wait();
                JalvirexRollingLog.Dispose();
            }
            catch (Exception ex)
            {
                WriteLogEntry(ex.ToString(), EventLogEntryType.Error);
            }
        }
    }
}
