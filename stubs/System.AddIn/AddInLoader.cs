// Part of the System.AddIn stand-in (Mono lacks System.AddIn): loads pipeline assemblies once per
// process and resolves their dependencies from the pipeline folders that activation has used.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace System.AddIn.Hosting
{
    internal static class AddInLoader
    {
        private static readonly List<string> Folders = new List<string>();

        static AddInLoader()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                var name = new AssemblyName(e.Name).Name;
                var loaded = Loaded(e.Name);
                if (loaded != null)
                    return loaded;
                string[] folders;
                lock (Folders) folders = Folders.ToArray();
                foreach (var folder in folders)
                {
                    foreach (var ext in new[] { ".dll", ".exe" })
                    {
                        var file = Path.Combine(folder, name + ext);
                        if (File.Exists(file))
                            return Load(file);
                    }
                }
                return null;
            };
        }

        internal static void AddProbingFolder(string folder)
        {
            lock (Folders)
            {
                if (!Folders.Contains(folder, StringComparer.OrdinalIgnoreCase))
                    Folders.Add(folder);
            }
        }

        internal static string[] ProbingFolders()
        {
            lock (Folders) return Folders.ToArray();
        }

        /// <summary>
        /// An assembly already in the process (the host's own copy of a view or contract assembly,
        /// for example) is used instead of a second copy, so its types stay the same types.
        /// </summary>
        internal static Assembly Load(string file)
        {
            AddProbingFolder(Path.GetDirectoryName(Path.GetFullPath(file)));
            var name = AssemblyName.GetAssemblyName(file);
            return Loaded(name.FullName) ?? (OwnCopy(file) ? Assembly.Load(File.ReadAllBytes(file)) : Assembly.LoadFrom(file));
        }

        /// <summary>The add-in's folder, in an add-in's own application domain (null in the host's).</summary>
        internal static string AddInFolder { get; set; }

        /// <summary>
        /// In an add-in's domain, the pipeline's shared segments (views, adapters, contracts) are
        /// read into the domain as its own copies: Mono shares an assembly loaded from one file
        /// among all domains, bound to the dependencies the first domain gave it, whereas each
        /// add-in is to bind them to its own folder's assemblies.
        /// </summary>
        private static bool OwnCopy(string file)
        {
            return AddInFolder != null && !string.Equals(Path.GetDirectoryName(Path.GetFullPath(file)), AddInFolder, StringComparison.OrdinalIgnoreCase);
        }

        private static Assembly Loaded(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => string.Equals(a.FullName, fullName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
