/*
 * Acts as the add-in entry point found through System.AddIn attributes. It owns one reference
 * service and one property service, hands them to the framework, and returns a new configuration
 * object on each request. The constructor initializes the culture singleton and then prepares
 * native-library lookup in two steps. ResolveObjectDBXFolder prefers a local DBXEngine\ObjectDBX
 * folder and otherwise uses a registry location named in app settings. ResolveDBXEngineFolder
 * resolves the DBXEngine folder the same way and hooks AssemblyResolve so that unresolved
 * references are loaded from the resolved folders.
 */
using JALVIREX.AddIns.FileServices.Inventor;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.Addins.Common.Utils;
using JALVIREX.Common.Utils;
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace JALVIREX.AddIns.FileOperationProviders.Inventor
{
    [AddIn(Identity.ProviderName, Version = Identity.Version, Description = Identity.DescriptionProvider, Publisher = Identity.Publisher)]
    [System.AddIn.Pipeline.QualificationData("UniqueId", Identity.ProviderIdString)]
    public class InventorProvider : FileOperationProviderBase, IFileOperationProvider
    {
        //inner class
        internal class AssemblyCultureSingleton : Autodesk.Common.Globalize.AppDomainCultureSingletonBase<AssemblyCultureSingleton> { }

        private readonly FileReferenceService _fileReferenceService = new FileReferenceService();
        private readonly FilePropertyService _filePropertyService = new FilePropertyService();

        public InventorProvider()
        {
            AssemblyCultureSingleton.Initialize(null);
            ResolveObjectDBXFolder();
            ResolveDBXEngineFolder();
        }

        public override IFileReferenceService FileReferenceService => _fileReferenceService;

        public override IFilePropertyService FilePropertyService => _filePropertyService;

        public override IFileOperationProviderConfiguration GetProviderConfiguration() => new InventorProviderConfiguration();

        private static void ResolveObjectDBXFolder()
        {
            var registryLocationKey = ConfigurationManager.AppSettings["RealDWG.Registry.LocationKey"];
            var locationValueName = ConfigurationManager.AppSettings["RealDWG.Registry.LocationValueName"];

            // GetDirectoryName applied to a directory path without a trailing separator yields its
            // parent, so C:\app\bin\Provider gives C:\app\bin, and the DBXEngine folders are
            // looked for one level above this assembly's folder.
            var aDwgProviderBinPath = Path.GetDirectoryName(PathExtension.GetExecutingAssemblyDirectory());

            //Point to the folder where AutodeskInventorProvider expects to find RealDWG or ObjectDBX
            var realDwgDir = Path.Combine(aDwgProviderBinPath, @"DBXEngine\ObjectDBX");
            // Splitting the combined path on ';' gives a one-element array unless the path itself
            // contains a semicolon.
            if (Directory.Exists(realDwgDir))
            {
                //Set paths for RealDWG or ObjectDBX based on the AutodeskInventorProvider location
                ProviderLoaderExtension.Instance.ResolveFolders(realDwgDir.Split(';'));
                // Returning here skips the registry lookup when the local folder exists.
                return;
            }

            //Try to resolve RealDWG or ObjectDBX through the registry
            ProviderLoaderExtension.Instance.ResolveFolders(registryLocationKey, locationValueName, realDwgDir.Split(';'));
        }

        private static void ResolveDBXEngineFolder()
        {
            var aDwgProviderBinPath = Path.GetDirectoryName(PathExtension.GetExecutingAssemblyDirectory());

            var registryLocationKey = ConfigurationManager.AppSettings["DBXEngine.Registry.LocationKey"];
            var locationValueName = ConfigurationManager.AppSettings["DBXEngine.Registry.LocationValueName"];

            var dbxEngineFolder = Path.Combine(aDwgProviderBinPath, @"DBXEngine");
            // The handler below captures this result and enumerates it on every resolve request.
            IEnumerable<string> folders = ProviderLoaderExtension.Instance.ResolveFolders(registryLocationKey, locationValueName, dbxEngineFolder.Split(';'));

            // Hook the AssemblyResolve event that is raised if the loader cannot resolve a reference.
            AppDomain.CurrentDomain.AssemblyResolve +=
                (sender, args) =>
                {
                    // Try to load the referenced assembly...
                    Assembly aReturn = null;
                    var aFileName = new AssemblyName(args.Name).Name + ".dll";
                    foreach (var aFolder in folders)
                    {
                        var aPath = Path.Combine(aFolder, aFileName);
                        // The first folder in enumeration order that contains the file wins.
                        if (File.Exists(aPath))
                        {
                            aReturn = Assembly.LoadFrom(aPath);
                            break;
                        }
                    }
                    // Return the loaded assembly.
                    return aReturn;
                };
        }
    }
}
