using System;
using System.IO;
using System.Reflection;

namespace Connectivity.Resolve
{
    /// <summary> The program's assembly resolver (ResolveHelper.Resolver). </summary>
    public static class ResolveHelper
    {
        private static readonly AssemblyResolver s_resolver = new AssemblyResolver();

        public static AssemblyResolver Resolver
        {
            get { return s_resolver; }
        }
    }

    /// <summary>
    /// Resolves the program's assemblies for a host that loads it from another folder (an add-in):
    /// once ConfigFileName names the add-in's configuration file, an assembly the runtime cannot
    /// find is loaded from that file's folder.
    /// </summary>
    public class AssemblyResolver
    {
        private string m_configFileName;

        public string ConfigFileName
        {
            get { return m_configFileName; }
            set
            {
                if (m_configFileName == null && value != null)
                    AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
                else if (m_configFileName != null && value == null)
                    AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
                m_configFileName = value;
            }
        }

        private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(m_configFileName));
            string path = Path.Combine(folder, new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }
    }
}
