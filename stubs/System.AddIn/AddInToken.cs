// Stand-in for System.AddIn.Hosting.AddInToken of the .NET Framework's System.AddIn, which Mono
// lacks. Activate loads the segments of one pipeline, creates the add-in and wraps it in its
// add-in adapter (the contract) in the add-in's own application domain, and its host adapter (the
// host view) in the host's domain, inside the host's process.
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Linq;

namespace System.AddIn.Hosting
{
    public sealed class AddInToken
    {
        private readonly Type _hostView;
        private readonly StoreEntry _hostAdapter;
        private readonly StoreEntry _contract;
        private readonly StoreEntry _addInAdapter;
        private readonly StoreEntry _addInView;
        private readonly StoreEntry _addIn;

        internal AddInToken(Type hostView, StoreEntry hostAdapter, StoreEntry contract, StoreEntry addInAdapter, StoreEntry addInView, StoreEntry addIn)
        {
            _hostView = hostView;
            _hostAdapter = hostAdapter;
            _contract = contract;
            _addInAdapter = addInAdapter;
            _addInView = addInView;
            _addIn = addIn;
            // Only the add-in segment gets qualification data here, and every other segment keeps
            // an empty dictionary, whereas System.AddIn fills each one from the
            // QualificationDataAttribute on that pipeline segment.
            var qualificationData = new Dictionary<AddInSegmentType, IDictionary<string, string>>();
            foreach (AddInSegmentType segment in Enum.GetValues(typeof(AddInSegmentType)))
                qualificationData[segment] = new Dictionary<string, string>();
            qualificationData[AddInSegmentType.AddIn] = new Dictionary<string, string>(addIn.Qualification);
            QualificationData = qualificationData;
        }

        public string Name => _addIn.Name;

        public string Publisher => Info("Publisher");

        public string Version => Info("Version");

        public string Description => Info("Description");

        public string AddInFullName => _addIn.TypeName;

        public System.Reflection.AssemblyName AssemblyName => new System.Reflection.AssemblyName(_addIn.AssemblyName);

        public IDictionary<AddInSegmentType, IDictionary<string, string>> QualificationData { get; }

        private string Info(string key) => _addIn.Info.TryGetValue(key, out var value) ? value : null;

        public T Activate<T>(AddInSecurityLevel trustLevel)
        {
            return Activate<T>(new AddInProcess(), trustLevel);
        }

        /// <summary>
        /// The level is never used, because the domain is created without a permission set, unlike
        /// System.AddIn, which restricts the add-in to that trust level; the add-in also runs in a
        /// domain of the current process, not in the external process that an AddInProcess starts
        /// in System.AddIn.
        /// </summary>
        public T Activate<T>(AddInProcess process, AddInSecurityLevel level)
        {
            if (process == null)
                throw new ArgumentNullException(nameof(process));
            if (!typeof(T).IsAssignableFrom(_hostView))
                throw new InvalidOperationException($"{typeof(T)} is not the host view this token was found for.");

            // The add-in gets its own application domain, as in the real pipeline: its folder is the
            // application base and its .dll.config the configuration; the contract crosses back.
            var addInFolder = System.IO.Path.GetDirectoryName(_addIn.AssemblyFile);
            var setup = new AppDomainSetup { ApplicationBase = addInFolder, ConfigurationFile = _addIn.AssemblyFile + ".config" };
            var domain = AppDomain.CreateDomain(Name, null, setup);
            IContract contract;
            AddInActivator activator;
            try
            {
                var stub = typeof(AddInActivator);
                activator = (AddInActivator)domain.CreateInstanceFromAndUnwrap(stub.Assembly.Location, stub.FullName, false,
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, null, null, null);
                var folders = new[] { addInFolder, _contract.AssemblyFile, _addInView.AssemblyFile, _addInAdapter.AssemblyFile }
                    .Select(f => f == addInFolder ? f : System.IO.Path.GetDirectoryName(f)).ToArray();
                contract = activator.Activate(folders, _addIn.AssemblyFile, _addIn.TypeName, _addInAdapter.AssemblyFile, _addInAdapter.TypeName, _addInView.TypeName);
            }
            catch
            {
                AppDomain.Unload(domain);
                throw;
            }

            AddInLoader.AddProbingFolder(System.IO.Path.GetDirectoryName(_contract.AssemblyFile));
            AddInLoader.AddProbingFolder(System.IO.Path.GetDirectoryName(_hostAdapter.AssemblyFile));
            var hostAdapterType = AddInLoader.Load(_hostAdapter.AssemblyFile).GetType(_hostAdapter.TypeName, true);
            var hostCtor = hostAdapterType.GetConstructors().First(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.FullName == _contract.TypeName);
            var hostView = (T)hostCtor.Invoke(new object[] { contract });

            var controller = new AddInController(this, new AddInEnvironment(process, domain), new ContractHandle(contract), activator);
            AddInController.Attach(hostView, controller);
            process.Register(controller);
            return hostView;
        }

        public override string ToString() => Name;
    }
}
