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
            return Loaded(name.FullName) ?? Assembly.LoadFrom(file);
        }

        private static Assembly Loaded(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => string.Equals(a.FullName, fullName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
