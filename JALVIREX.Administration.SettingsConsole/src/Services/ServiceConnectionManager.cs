/*
 * Holds a single instance, created on the first read of Instance; Lazy's default mode makes that
 * creation thread-safe.
 */
using System;

namespace JALVIREX.Administration.SettingsConsole.Services
{
    internal class ServiceConnectionManager
    {
        private static readonly Lazy<ServiceConnectionManager> _lazy =
                    new Lazy<ServiceConnectionManager>(() => new ServiceConnectionManager());

        public static ServiceConnectionManager Instance { get { return _lazy.Value; } }

        private ServiceConnectionManager()
        {
        }
    }
}
