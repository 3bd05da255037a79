namespace JALVIREX.Logger
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    using JALVIREX.Logger.Logging;

    public class JalvirexRollingLogConfiguration

    {
        private JalvirexRollingLogConfiguration()
        {

        }

        public static JalvirexRollingLogConfiguration CreateConfgurationFromFile(string rollingLogCfgFile, IRollingLogNotifications iLogNotifications)
        {
            return new JalvirexRollingLogConfiguration
            { 
                RollingLogCfgFile = (string.IsNullOrWhiteSpace(rollingLogCfgFile)) ? rollingLogCfgFile : Environment.ExpandEnvironmentVariables(rollingLogCfgFile),
                RollingLogNotificationsInterface = iLogNotifications
            };
        }

        public static JalvirexRollingLogConfiguration CreateConfguration(
                RollingLogConfiguration rollingLogCfg,
                IRollingLogNotifications iLogNotifications)
        {
            return new JalvirexRollingLogConfiguration
            {
                RollingLogCfg = rollingLogCfg,
                RollingLogNotificationsInterface = iLogNotifications
            };
        }

        public string RollingLogCfgFile { get; private set; }

        public RollingLogConfiguration RollingLogCfg { get; private set; }

        public IRollingLogNotifications RollingLogNotificationsInterface { get; private set; }
    }

    public class JalvirexRollingLog : RollingLogSingleton
    {
        private JalvirexRollingLog()
        {

        }

        private JalvirexRollingLog(Exception initEx) : base(initEx)
        {

        }

        public static bool SetConfguration(JalvirexRollingLogConfiguration cfg)
        {
            bool rc = RollingLogSingleton._SetConfguration(cfg.RollingLogCfgFile, cfg.RollingLogCfg, cfg.RollingLogNotificationsInterface);
            if (rc)
            {
                string architecture = "x86";
                if (IntPtr.Size != 4) { architecture = "x64"; }
                string buildType = "Release";
#if DEBUG
                buildType = "Debug";
#endif
                string jalvirexVersion = "======== ";
                string jalvirexDotNetDllVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
                jalvirexVersion += string.Format("JALVIREX Version {0} {1} {2}", jalvirexDotNetDllVersion, architecture, buildType);
                jalvirexVersion += " ========";

                Instance.LogInformation(jalvirexVersion);
            }
            return rc;
        }

        public static RollingLogSingleton Instance
        {
            get
            {
                return RollingLogSingleton._Instance;
            }
        }

        public static void LogServiceMethod(string serviceName, string method, JALVIREX.Logger.Logging.EventType eventType, IDictionary<string, object> properties = null,
                                            [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Instance.LogMessage(method, "Service", serviceName, eventType, properties, memberName, sourceFilePath, sourceLineNumber);
        }

        public static void Dispose()
        {
            try { RollingLogSingleton._Instance.Dispose(); }
            catch { }
        }

    }

    public static class JalvirexRollingLogExtensions
    {
        public static JalvirexRollingLogConfiguration InitializeRollingLogConfig(this IRollingLogNotifications source, string rollingLogCnfgFile = ".")
        {
            JalvirexRollingLogConfiguration cfg = JalvirexRollingLogConfiguration.CreateConfgurationFromFile(rollingLogCnfgFile, source);

            JalvirexRollingLog.SetConfguration(cfg);
            return cfg;
        }
    }


}
