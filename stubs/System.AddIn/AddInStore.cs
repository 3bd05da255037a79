// Stand-in for System.AddIn.Hosting.AddInStore of the .NET Framework's System.AddIn, which Mono
// lacks. Rebuild/Update scan the pipeline folders (HostSideAdapters, Contracts, AddInSideAdapters,
// AddInViews, AddIns\<name>) for the pipeline attributes and write the store files
// PipelineSegments.store (pipeline root) and AddIns.store (each add-ins folder); FindAddIns reads
// them and joins host view → host adapter → contract → add-in adapter → add-in view → add-in.
// The segments are read as metadata (Mono.Cecil), as the real builder reads them without loading.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Mono.Cecil;

namespace System.AddIn.Hosting
{
    public static class AddInStore
    {
        internal const string HostSideAdaptersFolder = "HostSideAdapters";
        internal const string ContractsFolder = "Contracts";
        internal const string AddInSideAdaptersFolder = "AddInSideAdapters";
        internal const string AddInViewsFolder = "AddInViews";
        internal const string AddInsFolder = "AddIns";
        private const string PipelineStoreName = "PipelineSegments.store";
        private const string AddInStoreName = "AddIns.store";
        private static readonly object StoreLock = new object();

        public static string[] Rebuild(string pipelineRootFolderPath)
        {
            return Build(pipelineRootFolderPath, true);
        }

        /// <summary>
        /// Update writes PipelineSegments.store, and through BuildAddIns also AddIns.store, only
        /// where that file is absent, so segments copied in after the first build are never added;
        /// System.AddIn's Update adds newly installed segments to an existing store.
        /// </summary>
        public static string[] Update(string pipelineRootFolderPath)
        {
            return Build(pipelineRootFolderPath, false);
        }

        public static string[] RebuildAddIns(string addInsFolderPath)
        {
            return BuildAddIns(addInsFolderPath, true);
        }

        /// <summary>
        /// Like Update, this writes AddIns.store only when it is absent, unlike System.AddIn's
        /// UpdateAddIns, which adds newly installed add-ins to an existing store.
        /// </summary>
        public static string[] UpdateAddIns(string addInsFolderPath)
        {
            return BuildAddIns(addInsFolderPath, false);
        }

        public static Collection<AddInToken> FindAddIns(Type hostViewOfAddIn, string pipelineRootFolderPath, params string[] addInFolderPaths)
        {
            if (hostViewOfAddIn == null)
                throw new ArgumentNullException(nameof(hostViewOfAddIn));
            CheckFolder(pipelineRootFolderPath, nameof(pipelineRootFolderPath));
            var root = Path.GetFullPath(pipelineRootFolderPath);
            var segments = ReadStore(Path.Combine(root, PipelineStoreName), root);
            var addIns = new List<StoreEntry>(ReadStore(Path.Combine(root, AddInsFolder, AddInStoreName), Path.Combine(root, AddInsFolder)));
            foreach (var folder in addInFolderPaths ?? new string[0])
            {
                if (!string.IsNullOrEmpty(folder))
                    addIns.AddRange(ReadStore(Path.Combine(Path.GetFullPath(folder), AddInStoreName), Path.GetFullPath(folder)));
            }

            var result = new Collection<AddInToken>();
            var hostViewNames = new HashSet<string>(BaseNames(hostViewOfAddIn));
            foreach (var hostAdapter in segments.Where(s => s.Kind == SegmentKind.HostAdapter && s.Implements.Any(hostViewNames.Contains)))
            {
                foreach (var contractName in hostAdapter.Accepts)
                {
                    var contract = segments.FirstOrDefault(s => s.Kind == SegmentKind.Contract && s.TypeName == contractName);
                    if (contract == null)
                        continue;
                    foreach (var addInAdapter in segments.Where(s => s.Kind == SegmentKind.AddInAdapter && s.Implements.Contains(contractName)))
                    {
                        foreach (var viewName in addInAdapter.Accepts)
                        {
                            var view = segments.FirstOrDefault(s => s.Kind == SegmentKind.AddInView && s.TypeName == viewName);
                            if (view == null)
                                continue;
                            foreach (var addIn in addIns.Where(a => a.Implements.Contains(viewName)))
                            {
                                result.Add(new AddInToken(hostViewOfAddIn, hostAdapter, contract, addInAdapter, view, addIn));
                            }
                        }
                    }
                }
            }
            return result;
        }

        private static string[] Build(string root, bool rebuild)
        {
            CheckFolder(root, nameof(root));
            root = Path.GetFullPath(root);
            var warnings = new List<string>();
            foreach (var folder in new[] { HostSideAdaptersFolder, ContractsFolder, AddInSideAdaptersFolder, AddInViewsFolder })
            {
                if (!Directory.Exists(Path.Combine(root, folder)))
                    warnings.Add($"The pipeline folder '{Path.Combine(root, folder)}' does not exist.");
                else
                    AddInLoader.AddProbingFolder(Path.Combine(root, folder));
            }
            if (warnings.Count > 0)
                return warnings.ToArray();

            var storeFile = Path.Combine(root, PipelineStoreName);
            if (rebuild || !File.Exists(storeFile))
            {
                var entries = new List<StoreEntry>();
                entries.AddRange(Scan(root, HostSideAdaptersFolder, SearchOption.TopDirectoryOnly, warnings));
                entries.AddRange(Scan(root, ContractsFolder, SearchOption.TopDirectoryOnly, warnings));
                entries.AddRange(Scan(root, AddInSideAdaptersFolder, SearchOption.TopDirectoryOnly, warnings));
                entries.AddRange(Scan(root, AddInViewsFolder, SearchOption.TopDirectoryOnly, warnings));
                CheckSegments(entries, warnings);
                WriteStore(storeFile, root, entries);
            }

            var addInsFolder = Path.Combine(root, AddInsFolder);
            if (Directory.Exists(addInsFolder))
                warnings.AddRange(BuildAddIns(addInsFolder, rebuild));
            return warnings.ToArray();
        }

        private static string[] BuildAddIns(string addInsFolder, bool rebuild)
        {
            CheckFolder(addInsFolder, nameof(addInsFolder));
            addInsFolder = Path.GetFullPath(addInsFolder);
            var warnings = new List<string>();
            var storeFile = Path.Combine(addInsFolder, AddInStoreName);
            if (rebuild || !File.Exists(storeFile))
            {
                var entries = new List<StoreEntry>();
                foreach (var dir in Directory.GetDirectories(addInsFolder))
                    entries.AddRange(Scan(dir, string.Empty, SearchOption.TopDirectoryOnly, warnings).Where(e => e.Kind == SegmentKind.AddIn));
                WriteStore(storeFile, addInsFolder, entries);
            }
            return warnings.ToArray();
        }

        private static void CheckFolder(string path, string name)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException(name);
            if (!Directory.Exists(path))
                throw new DirectoryNotFoundException(path);
        }

        private static void CheckSegments(List<StoreEntry> entries, List<string> warnings)
        {
            foreach (var hostAdapter in entries.Where(e => e.Kind == SegmentKind.HostAdapter))
            {
                if (!hostAdapter.Accepts.Any(c => entries.Any(e => e.Kind == SegmentKind.Contract && e.TypeName == c)))
                    warnings.Add($"The host adapter {hostAdapter.TypeName} takes no known contract.");
            }
            foreach (var addInAdapter in entries.Where(e => e.Kind == SegmentKind.AddInAdapter))
            {
                if (!addInAdapter.Implements.Any(c => entries.Any(e => e.Kind == SegmentKind.Contract && e.TypeName == c)))
                    warnings.Add($"The add-in adapter {addInAdapter.TypeName} implements no known contract.");
            }
        }

        private static IEnumerable<StoreEntry> Scan(string root, string folder, SearchOption option, List<string> warnings)
        {
            var dir = Path.Combine(root, folder);
            var entries = new List<StoreEntry>();
            // Like the real store builder, the segments are read as metadata: nothing is loaded, and
            // a dependency (the host views of the host adapters) is looked up only to follow a base
            // type, in the folder read, the pipeline folders seen so far and the host's own folder.
            using (var resolver = new DefaultAssemblyResolver())
            {
                foreach (var folderSeen in AddInLoader.ProbingFolders().Concat(new[] { dir, AppDomain.CurrentDomain.BaseDirectory }))
                    resolver.AddSearchDirectory(folderSeen);
                foreach (var file in Directory.GetFiles(dir, "*.dll", option).Concat(Directory.GetFiles(dir, "*.exe", option)))
                {
                    ModuleDefinition module;
                    try
                    {
                        module = ModuleDefinition.ReadModule(file, new ReaderParameters { AssemblyResolver = resolver, InMemory = true });
                    }
                    catch (Exception ex) when (ex is BadImageFormatException || ex is IOException)
                    {
                        warnings.Add($"The file '{file}' could not be read as an assembly: {ex.Message}");
                        continue;
                    }

                    using (module)
                    {
                        foreach (var type in module.GetTypes())
                        {
                            var entry = Describe(type, file, folder);
                            if (entry != null)
                                entries.Add(entry);
                        }
                    }
                }
            }
            return entries;
        }

        private static CustomAttribute Attribute(TypeDefinition type, string attributeName)
        {
            return type.CustomAttributes.FirstOrDefault(a => a.AttributeType.FullName == attributeName);
        }

        private static bool Has(TypeDefinition type, string attributeName) => Attribute(type, attributeName) != null;

        private static StoreEntry Describe(TypeDefinition type, string file, string folder)
        {
            StoreEntry entry = null;
            var isClass = type.IsClass && !type.IsValueType;
            if (folder == HostSideAdaptersFolder && isClass && Has(type, "System.AddIn.Pipeline.HostAdapterAttribute"))
            {
                entry = new StoreEntry { Kind = SegmentKind.HostAdapter, Implements = BaseNames(type).ToList(), Accepts = CtorParameters(type) };
            }
            else if (folder == ContractsFolder && type.IsInterface && Has(type, "System.AddIn.Pipeline.AddInContractAttribute"))
            {
                entry = new StoreEntry { Kind = SegmentKind.Contract };
            }
            else if (folder == AddInSideAdaptersFolder && isClass && Has(type, "System.AddIn.Pipeline.AddInAdapterAttribute"))
            {
                entry = new StoreEntry { Kind = SegmentKind.AddInAdapter, Implements = BaseNames(type).ToList(), Accepts = CtorParameters(type) };
            }
            else if (folder == AddInViewsFolder && Has(type, "System.AddIn.Pipeline.AddInBaseAttribute"))
            {
                entry = new StoreEntry { Kind = SegmentKind.AddInView };
            }
            else if (folder == string.Empty && isClass && !type.IsAbstract && Has(type, "System.AddIn.AddInAttribute"))
            {
                var attribute = Attribute(type, "System.AddIn.AddInAttribute");
                entry = new StoreEntry { Kind = SegmentKind.AddIn, Implements = BaseNames(type).ToList() };
                entry.Name = (string)attribute.ConstructorArguments[0].Value;
                foreach (var named in attribute.Properties.Concat(attribute.Fields))
                    entry.Info[named.Name] = named.Argument.Value as string;
                foreach (var data in type.CustomAttributes.Where(a => a.AttributeType.FullName == "System.AddIn.Pipeline.QualificationDataAttribute"))
                    entry.Qualification[(string)data.ConstructorArguments[0].Value] = (string)data.ConstructorArguments[1].Value;
            }

            if (entry != null)
            {
                entry.TypeName = Name(type);
                entry.AssemblyFile = file;
                entry.AssemblyName = type.Module.Assembly.FullName;
            }
            return entry;
        }

        private static IEnumerable<string> BaseNames(Type type)
        {
            var names = new List<string>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                names.Add(t.FullName);
            names.AddRange(type.GetInterfaces().Select(i => i.FullName));
            return names;
        }

        /// <summary>The type, its base classes and interfaces, as far as their assemblies are found.</summary>
        private static IEnumerable<string> BaseNames(TypeReference type)
        {
            var names = new List<string>();
            var pending = new Queue<TypeReference>(new[] { type });
            while (pending.Count > 0)
            {
                var t = pending.Dequeue();
                var name = Name(t);
                if (name == "System.Object" || names.Contains(name))
                    continue;
                names.Add(name);
                TypeDefinition definition;
                try
                {
                    definition = t.Resolve();
                }
                catch (AssemblyResolutionException)
                {
                    continue;
                }
                if (definition == null)
                    continue;
                if (definition.BaseType != null)
                    pending.Enqueue(definition.BaseType);
                foreach (var contract in definition.Interfaces)
                    pending.Enqueue(contract.InterfaceType);
            }
            return names;
        }

        private static List<string> CtorParameters(TypeDefinition type)
        {
            return type.Methods
                .Where(m => m.IsConstructor && !m.IsStatic && m.IsPublic && m.Parameters.Count == 1)
                .Select(m => Name(m.Parameters[0].ParameterType))
                .ToList();
        }

        /// <summary>A type's name as reflection's <see cref="Type.FullName"/> gives it.</summary>
        private static string Name(TypeReference type) => type.FullName.Replace('/', '+');

        /// <summary>
        /// Each entry is written as one tab-separated text line, with its assembly path relative to
        /// baseFolder, not in the serialized form that System.AddIn writes, so the two cannot read
        /// each other's store files.
        /// </summary>
        private static void WriteStore(string storeFile, string baseFolder, IEnumerable<StoreEntry> entries)
        {
            lock (StoreLock)
            {
                using (var writer = new StreamWriter(storeFile, false))
                {
                    foreach (var entry in entries)
                        writer.WriteLine(entry.Write(baseFolder));
                }
            }
        }

        private static List<StoreEntry> ReadStore(string storeFile, string baseFolder)
        {
            lock (StoreLock)
            {
                if (!File.Exists(storeFile))
                    return new List<StoreEntry>();
                return File.ReadAllLines(storeFile).Where(l => l.Length > 0).Select(l => StoreEntry.Read(l, baseFolder)).ToList();
            }
        }
    }

    internal enum SegmentKind
    {
        HostAdapter,
        Contract,
        AddInAdapter,
        AddInView,
        AddIn
    }

    /// <summary>One line of a store file: a segment type and where it lives.</summary>
    internal sealed class StoreEntry
    {
        public SegmentKind Kind;
        public string TypeName;
        public string AssemblyName;
        public string AssemblyFile;
        public string Name;
        public List<string> Implements = new List<string>();
        public List<string> Accepts = new List<string>();
        public Dictionary<string, string> Info = new Dictionary<string, string>();
        public Dictionary<string, string> Qualification = new Dictionary<string, string>();

        public string Write(string baseFolder)
        {
            var relative = AssemblyFile.Substring(baseFolder.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return string.Join("\t", Kind, TypeName, AssemblyName, relative, Name ?? string.Empty,
                string.Join("|", Implements), string.Join("|", Accepts),
                string.Join("|", Info.Select(p => p.Key + "=" + p.Value)),
                string.Join("|", Qualification.Select(p => p.Key + "=" + p.Value)));
        }

        public static StoreEntry Read(string line, string baseFolder)
        {
            var f = line.Split('\t');
            return new StoreEntry
            {
                Kind = (SegmentKind)Enum.Parse(typeof(SegmentKind), f[0]),
                TypeName = f[1],
                AssemblyName = f[2],
                AssemblyFile = Path.Combine(baseFolder, f[3]),
                Name = f[4],
                Implements = Split(f[5]),
                Accepts = Split(f[6]),
                Info = Pairs(f[7]),
                Qualification = Pairs(f[8])
            };
        }

        private static List<string> Split(string value) => value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();

        private static Dictionary<string, string> Pairs(string value)
        {
            return Split(value).Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : string.Empty);
        }
    }
}
