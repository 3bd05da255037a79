/*
 * Service name, base endpoint path and default port shared by the configuration managers.
 */
namespace JALVIREX.Service.Config
{
    public static class ServiceConfigConstants
    {
        public const string FileOperationsServiceName = "FileOperationsService";

        internal const string Endpoint = "://localhost/Autodesk/JALVIREX/FileOperationsService";

        /// <summary>
        /// Default port for new configurations, and the net.tcp fallback when a configuration's
        /// port is null.
        /// </summary>
        public static readonly int JalvirexServiceDefaultPortNumber = 809;
    }
}
