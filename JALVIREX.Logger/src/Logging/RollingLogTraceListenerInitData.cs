/*
 * Mutable pair of a RollingLogConfiguration and an optional notifications interface, bundled so
 * both can be passed as one object; the interface defaults to null.
 */
namespace JALVIREX.Logger.Logging
{
    public class RollingLogTraceListenerInitData
    {
        public RollingLogTraceListenerInitData(RollingLogConfiguration cfg, IRollingLogNotifications iLogNotifications = null)
        {
            this.Configuration = cfg;
            this.LogNotificationInterface = iLogNotifications;
        }

        public RollingLogConfiguration Configuration { get; set; }
        public IRollingLogNotifications LogNotificationInterface { get; set; }
    }
}
