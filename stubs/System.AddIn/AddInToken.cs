// Stand-in for System.AddIn.Hosting.AddInToken of the .NET Framework's System.AddIn, which Mono
// lacks. Activate loads the segments of one pipeline, creates the add-in and wraps it in its
// add-in adapter (the contract) and host adapter (the host view), inside the host's process.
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

        public T Activate<T>(AddInProcess process, AddInSecurityLevel level)
        {
            if (process == null)
                throw new ArgumentNullException(nameof(process));
            if (!typeof(T).IsAssignableFrom(_hostView))
                throw new InvalidOperationException($"{typeof(T)} is not the host view this token was found for.");

            var addInFolder = System.IO.Path.GetDirectoryName(_addIn.AssemblyFile);
            AddInLoader.AddProbingFolder(System.IO.Path.GetDirectoryName(_contract.AssemblyFile));
            AddInLoader.AddProbingFolder(System.IO.Path.GetDirectoryName(_addInView.AssemblyFile));
            AddInLoader.AddProbingFolder(System.IO.Path.GetDirectoryName(_addInAdapter.AssemblyFile));
            AddInLoader.AddProbingFolder(System.IO.Path.GetDirectoryName(_hostAdapter.AssemblyFile));
            AddInLoader.AddProbingFolder(addInFolder);

            var addInType = AddInLoader.Load(_addIn.AssemblyFile).GetType(_addIn.TypeName, true);
            var addInAdapterType = AddInLoader.Load(_addInAdapter.AssemblyFile).GetType(_addInAdapter.TypeName, true);
            var hostAdapterType = AddInLoader.Load(_hostAdapter.AssemblyFile).GetType(_hostAdapter.TypeName, true);

            var addIn = Activator.CreateInstance(addInType);
            var adapterCtor = addInAdapterType.GetConstructors().First(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.FullName == _addInView.TypeName);
            var contract = (IContract)adapterCtor.Invoke(new[] { addIn });
            var hostCtor = hostAdapterType.GetConstructors().First(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.FullName == _contract.TypeName);
            var hostView = (T)hostCtor.Invoke(new object[] { contract });

            var controller = new AddInController(this, new AddInEnvironment(process), new ContractHandle(contract), addIn);
            AddInController.Attach(hostView, controller);
            process.Register(controller);
            return hostView;
        }

        public override string ToString() => Name;
    }
}
