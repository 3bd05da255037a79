/*
 * Builds the add-in that serves drawing file references and properties, and prepares the folders
 * from which its engine DLLs are loaded. The constructor first initialises the per-AppDomain
 * culture, then resolves the ObjectDBX folder and then the DBXEngine folder. The field
 * initialisers create one reference provider and one property provider before the constructor body
 * runs, and both services are returned for the provider's whole life. ResolveDBXEngineFolder also
 * hooks AssemblyResolve, so an assembly the runtime cannot find is loaded by file name from the
 * resolved folders.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using System.Configuration;
using System.IO;
using System.Reflection;

using Autodesk.Common.Globalize;

using JALVIREX.AddIns.FileOperationProviders.AutoCAD;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.Addins.Common.Utils;
using JALVIREX.Common.Utils;

namespace JALVIREX.AddIns.FileOperationProviders.AutoCAD
{
    [AddIn("Autodesk AutoCAD® plugin", Version = "1.0.0.0", Description = Identity.DescriptionProvider, Publisher = Identity.Publisher)]
    [QualificationData("UniqueId", Identity.ProviderIdString)]
    public class AutoCADProvider : FileOperationProviderBase, IFileOperationProvider
    {
        private readonly FileReferenceProvider _fileReferenceProvider=new FileReferenceProvider();
        private readonly FilePropertyProvider _filePropertyProvider = new FilePropertyProvider();

        /// <summary>
        /// Every construction adds another AssemblyResolve handler to the current AppDomain.
        /// </summary>
        public AutoCADProvider()
        {
            // Set globalization culture
            AssemblyCultureSingleton.Initialize();

            // add each foldername to search for dlls
            ResolveObjectDBXFolder();
            ResolveDBXEngineFolder();
        }
        /// <summary>
        /// Returns the same instance on every access, so any state it holds is shared across calls.
        /// </summary>
        public override IFileReferenceService FileReferenceService => _fileReferenceProvider;

        public override IFilePropertyService FilePropertyService => _filePropertyProvider;

        public override IFileOperationProviderConfiguration GetProviderConfiguration()
        {
            // A new configuration object is made per call, but it reads the shared static
            // Configuration.
            return new AutoCADProviderConfiguration();
        }

        private static void ResolveObjectDBXFolder()
        {
            string objectDbxKeyLocation = ConfigurationManager.AppSettings["RealDWG.Registry.LocationKey"];
            string objectDbxValueName = ConfigurationManager.AppSettings["RealDWG.Registry.LocationValueName"];

            // The folder sits beside the assembly's directory, not inside it: for an assembly in
            // …\Plugins\X this gives …\Plugins\DBXEngine\ObjectDBX. Split(';') yields that single
            // path unless the path itself contains ';'.
            string localObjectDbxFolder = Path.Combine(Path.GetDirectoryName(PathExtension.GetExecutingAssemblyDirectory()), @"DBXEngine\ObjectDBX");

            // A local ObjectDBX folder wins; only when it is missing does the overload that is
            // given the configured key location and value name get called, with the local path
            // passed as well.
            if (Directory.Exists(localObjectDbxFolder))
                ProviderLoaderExtension.Instance.ResolveFolders(localObjectDbxFolder.Split(';'));
            else
                ProviderLoaderExtension.Instance.ResolveFolders(objectDbxKeyLocation, objectDbxValueName, localObjectDbxFolder.Split(';'));
        }

        private static void ResolveDBXEngineFolder()
        {
            string registryKeyLocation = ConfigurationManager.AppSettings["DBXEngine.Registry.LocationKey"];
            string registryValueName = ConfigurationManager.AppSettings["DBXEngine.Registry.LocationValueName"];

            string localFolder = Path.Combine(Path.GetDirectoryName(PathExtension.GetExecutingAssemblyDirectory()), "DBXEngine");
            // Unlike ObjectDBX, this always uses the overload taking the configured location, and
            // keeps its result for the resolve handler.
            var assemblyFolders = ProviderLoaderExtension.Instance.ResolveFolders(registryKeyLocation, registryValueName, localFolder.Split(';'));

            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                Assembly assembly = null;
                var assemblyName = new AssemblyName(args.Name).Name + ".dll";

                // Folders are checked in order and the first one containing the file wins.
                foreach (string assemblyFolder in assemblyFolders)
                {
                    var assemblyFile = Path.Combine(assemblyFolder, assemblyName);
                    if (File.Exists(assemblyFile))
                    {
                        assembly = Assembly.LoadFrom(assemblyFile);
                        break;
                    }
                }

                // Null when no folder has the file, which lets the runtime report the load
                // failure.
                return assembly;
            };
        }

        /// <summary>
        /// An empty subclass, so the generic base gets its own type argument; the constructor calls
        /// Initialize on it.
        /// </summary>
        internal class AssemblyCultureSingleton : AppDomainCultureSingletonBase<AssemblyCultureSingleton>
        {
        }
    }
}
