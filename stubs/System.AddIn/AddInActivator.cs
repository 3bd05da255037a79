// Part of the System.AddIn stand-in (Mono lacks System.AddIn): the add-in's side of activation. It
// runs in the add-in's own application domain (its folder as application base, its .dll.config as
// configuration, as the real pipeline gives it), creates the add-in and its add-in adapter there
// and hands the contract to the host across the domain boundary.
using System.AddIn.Contract;
using System.IO;
using System.Linq;
using System.Reflection;

namespace System.AddIn.Hosting
{
    internal sealed class AddInActivator : MarshalByRefObject
    {
        private object _addIn;

        internal IContract Activate(string[] probingFolders, string addInFile, string addInType, string adapterFile, string adapterType, string viewType)
        {
            AddInLoader.AddInFolder = Path.GetDirectoryName(Path.GetFullPath(addInFile));
            foreach (var folder in probingFolders)
                AddInLoader.AddProbingFolder(folder);
            // The add-in's folder is the application base, probed before the pipeline's folders:
            // its own copies of shared assemblies are the ones it uses.
            foreach (var file in Directory.GetFiles(AddInLoader.AddInFolder, "*.dll"))
            {
                try
                {
                    Assembly.Load(AssemblyName.GetAssemblyName(file));
                }
                catch (Exception ex) when (ex is BadImageFormatException || ex is FileLoadException || ex is FileNotFoundException)
                {
                }
            }
            _addIn = Activator.CreateInstance(AddInLoader.Load(addInFile).GetType(addInType, true));
            var adapterCtor = AddInLoader.Load(adapterFile).GetType(adapterType, true).GetConstructors()
                .First(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.FullName == viewType);
            return (IContract)adapterCtor.Invoke(new[] { _addIn });
        }

        internal void Shutdown()
        {
            (_addIn as IDisposable)?.Dispose();
            _addIn = null;
        }

        public override object InitializeLifetimeService() => null;
    }
}
