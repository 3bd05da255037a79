using System;
using System.Threading.Tasks;
using JALVIREX.Common.Utils;
using JALVIREX.Core;
using JALVIREX.Logger;

namespace JALVIREX.Service.Initializer
{
    /// <summary>
    /// Starts the file-operation core once per process.
    /// </summary>
    public sealed class JalvirexCoreInitializer
    {
        private static readonly Lazy<JalvirexCoreInitializer> _lazy = new Lazy<JalvirexCoreInitializer>(() => new JalvirexCoreInitializer());

        private JalvirexCoreInitializer()
        {
        }

        public static JalvirexCoreInitializer Instance => _lazy.Value;

        /// <summary>
        /// Applies the rolling-log configuration and starts the core with the settings; throws
        /// <see cref="AlreadyInitializedException"/> when the core already runs in this process.
        /// </summary>
        public Task InitializeFileOperationSystem(InitializationSettings settings, Action<InitializationStatusArgs> statusCallback)
        {
            return Task.Run(() =>
            {
                if (FileOperationManager.IsInitialized)
                {
                    throw new AlreadyInitializedException();
                }
                if (settings?.RollingLogConfig != null)
                {
                    JalvirexRollingLog.SetConfguration(settings.RollingLogConfig);
                }
                FileOperationManager.Initialize(settings, statusCallback);
            });
        }
    }
}
