// Stand-in for System.AddIn.Hosting (AddInProcess, AddInSecurityLevel, AddInController,
// AddInEnvironment) of the .NET Framework's System.AddIn, which Mono lacks.
// Out-of-process isolation is not rebuilt: an AddInProcess is a logical process inside the host's
// process (each add-in in its own application domain, unloaded at shutdown); it reports the host's
// process id while it runs, and -1 before Start and after Shutdown.
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace System.AddIn.Hosting
{
    public enum AddInSecurityLevel
    {
        Internet,
        Intranet,
        FullTrust,
        Host
    }

    public enum Platform
    {
        Host,
        AnyCpu,
        X86,
        X64,
        ARM
    }

    public sealed class AddInProcess
    {
        private readonly object _lock = new object();
        private readonly List<AddInController> _controllers = new List<AddInController>();
        private bool _running;

        public AddInProcess() : this(Platform.Host)
        {
        }

        public AddInProcess(Platform platform)
        {
            Platform = platform;
        }

        /// <summary>
        /// Stored but never read here, while the library uses the platform to choose the bitness of
        /// the external process it starts.
        /// </summary>
        public Platform Platform { get; }

        /// <summary>
        /// Stored but never read here, while in the library it decides whether the external process
        /// outlives its last add-in.
        /// </summary>
        public bool KeepAlive { get; set; }

        public bool IsCurrentProcess => false;

        public int ProcessId
        {
            get { lock (_lock) return _running ? Process.GetCurrentProcess().Id : -1; }
        }

        /// <summary>
        /// Never read here because nothing is launched, while in the library it limits the wait for
        /// the external process to start.
        /// </summary>
        public TimeSpan StartupTimeout { get; set; } = TimeSpan.FromSeconds(10);

        public event EventHandler<EventArgs> ShuttingDown;

        public bool Start()
        {
            lock (_lock)
            {
                if (_running)
                    return false;
                _running = true;
                return true;
            }
        }

        public bool Shutdown()
        {
            AddInController[] controllers;
            lock (_lock)
            {
                if (!_running)
                    return false;
                _running = false;
                controllers = _controllers.ToArray();
                _controllers.Clear();
            }
            ShuttingDown?.Invoke(this, EventArgs.Empty);
            foreach (var controller in controllers)
                controller.Release();
            return true;
        }

        internal void Register(AddInController controller)
        {
            lock (_lock)
            {
                if (!_running)
                    _running = true;
                _controllers.Add(controller);
            }
        }
    }

    public sealed class AddInEnvironment
    {
        public AddInEnvironment(AppDomain appDomain)
        {
            AppDomain = appDomain ?? throw new ArgumentNullException(nameof(appDomain));
        }

        internal AddInEnvironment(AddInProcess process, AppDomain appDomain)
        {
            AppDomain = appDomain;
            Process = process;
        }

        internal AppDomain AppDomain { get; }

        public AddInProcess Process { get; }
    }

    public sealed class AddInController
    {
        private static readonly ConditionalWeakTable<object, AddInController> Controllers = new ConditionalWeakTable<object, AddInController>();
        private IDisposable _addInHandle;
        private AddInActivator _activator;

        internal AddInController(AddInToken token, AddInEnvironment environment, IDisposable addInHandle, AddInActivator activator)
        {
            Token = token;
            AddInEnvironment = environment;
            _addInHandle = addInHandle;
            _activator = activator;
        }

        public AddInToken Token { get; }

        public AddInEnvironment AddInEnvironment { get; }

        public static AddInController GetAddInController(object addInView)
        {
            if (addInView == null)
                throw new ArgumentNullException(nameof(addInView));
            if (Controllers.TryGetValue(addInView, out var controller))
                return controller;
            throw new ArgumentException("The object is not an activated add-in view.", nameof(addInView));
        }

        internal static void Attach(object hostView, AddInController controller)
        {
            Controllers.Add(hostView, controller);
        }

        public void Shutdown()
        {
            Release();
        }

        internal void Release()
        {
            var handle = _addInHandle;
            _addInHandle = null;
            var activator = _activator;
            _activator = null;
            handle?.Dispose();
            if (activator == null)
                return;
            activator.Shutdown();
            try
            {
                AppDomain.Unload(AddInEnvironment.AppDomain);
            }
            catch (CannotUnloadAppDomainException)
            {
            }
        }
    }
}
