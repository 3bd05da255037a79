/*
 * Builds a throwaway pipeline folder from the test output folder. LayOut copies the segment
 * assemblies into their segment folders. It then gives each named provider a folder under AddIns
 * holding the provider's assembly, the referenced assemblies found in the output folder other than
 * the shared pipeline ones, its .dll.config, and the .so and .xml files that the config text
 * names. Callers own the returned folder and delete it. RunBuilder starts a given executable on
 * such a folder, and TestInitializationContext is the host context passed to Initialize on
 * activated providers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using HostViews = JALVIREX.AddInFramework.FileOperationProviders.HostViews;

namespace FileOperationProviders.Pipeline.Tests
{
    /// <summary>
    /// Deploys the providers as the service finds them: the pipeline segments at the root, each
    /// provider with its own assemblies, settings and native libraries in AddIns/&lt;Name&gt;/.
    /// </summary>
    internal static class Pipeline
    {
        /// <summary>
        /// Keys are the folder names that System.AddIn's pipeline layout expects for each segment.
        /// Every listed file must exist in the output folder, otherwise Copy throws.
        /// </summary>
        private static readonly Dictionary<string, string[]> Segments = new Dictionary<string, string[]>
        {
            ["HostSideAdapters"] = new[] { "JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.dll" },
            ["Contracts"] = new[] { "JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.dll" },
            ["AddInSideAdapters"] = new[] { "JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.dll", "JALVIREX.AddInFramework.Common.dll" },
            ["AddInViews"] = new[] { "JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.dll", "JALVIREX.SDK.Common.dll", "JALVIREX.Common.Utils.dll" },
        };

        /// <summary>
        /// Default list for LayOut. PipelineTests expects the add-in store to find exactly this
        /// many providers and configurations.
        /// </summary>
        public static readonly string[] Providers =
        {
            "3dsMaxJalvirexProvider", "AliasFOP", "FeatureCAMProvider", "JALVIREX.AddIns.FileOperationProviders.SolidWorks",
            "JALVIREX.AddIns.FileOperationProviders.IFilter", "JALVIREX.AddIns.FileOperationProviders.Outlook", "JALVIREX.AddIns.FileOperationProviders.MSOffice", "JALVIREX.AddIns.FileOperationProviders.Showcase",
            "FenviTro", "PowerInspectProvider", "PowerMillProvider",
            "JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml",
        };

        /// <summary>Lays out the pipeline with the given providers (all of <see cref="Providers"/> when none are named).</summary>
        public static string LayOut(params string[] providers)
        {
            // A call with no arguments gives an empty array rather than null, so it deploys every
            // provider.
            if (providers.Length == 0)
                providers = Providers;
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            // A fresh GUID-named root per call keeps layouts apart and means File.Copy never meets
            // an existing target.
            var root = Path.Combine(Path.GetTempPath(), "fop-pipeline-" + Guid.NewGuid().ToString("N"));
            foreach (var segment in Segments)
                Copy(bin, Path.Combine(root, segment.Key), segment.Value);
            // The common utilities also ship beside each provider, which finds its own files through them.
            var pipelineFiles = new HashSet<string>(Segments.Values.SelectMany(f => f).Concat(new[] { "System.AddIn.dll" }), StringComparer.OrdinalIgnoreCase);
            pipelineFiles.Remove("JALVIREX.Common.Utils.dll");
            foreach (var provider in providers)
            {
                var files = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                Collect(bin, provider + ".dll", pipelineFiles, files);
                var config = provider + ".dll.config";
                files.Add(config);
                // The native libraries and data files the settings name, laid beside the provider.
                var settings = File.ReadAllText(Path.Combine(bin, config));
                // Matching is a plain substring test on the whole config text. Any .so or .xml
                // file in the output folder whose name appears anywhere in the settings is copied
                // beside the provider.
                files.UnionWith(Directory.GetFiles(bin).Select(Path.GetFileName).Where(f => (f.EndsWith(".so") || f.EndsWith(".xml")) && settings.Contains(f)));
                Copy(bin, Path.Combine(root, "AddIns", provider), files);
            }
            return root;
        }

        private static void Collect(string bin, string file, HashSet<string> pipelineFiles, HashSet<string> files)
        {
            // Recursion stops for pipeline assemblies, for files not in the output folder (such as
            // framework assemblies), and for files already collected. Because files.Add returns
            // false on a repeat, cyclic references end there too.
            if (pipelineFiles.Contains(file) || !File.Exists(Path.Combine(bin, file)) || !files.Add(file))
                return;
            // Loads each assembly into the test's own domain to read its references, and looks for
            // each reference as its assembly name plus ".dll".
            foreach (var reference in Assembly.LoadFrom(Path.Combine(bin, file)).GetReferencedAssemblies())
                Collect(bin, reference.Name + ".dll", pipelineFiles, files);
        }

        /// <summary>Runs part 136 (the pipeline store builder) on the folder, as deployment does.</summary>
        public static int RunBuilder(string root, string exe)
        {
            // When the Mono.Runtime type exists, the executable is started through mono with its
            // path as the first argument.
            var info = Type.GetType("Mono.Runtime") != null
                ? new ProcessStartInfo("mono", $"\"{exe}\" \"{root}\"")
                : new ProcessStartInfo(exe, $"\"{root}\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (var process = Process.Start(info))
            {
                // Reads the output to the end before waiting, so a child that writes more than the
                // pipe can hold is not blocked while this side waits for it to exit.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit(60000);
                return process.ExitCode;
            }
        }

        private static void Copy(string from, string to, IEnumerable<string> files)
        {
            // File.Copy is called without overwrite, so a name listed twice for one folder would
            // throw. The HashSet and the fresh root keep that from happening.
            Directory.CreateDirectory(to);
            foreach (var file in files)
                File.Copy(Path.Combine(from, file), Path.Combine(to, file));
        }
    }

    /// <summary>The host's side of a provider's initialization (logger, configuration lookups).</summary>
    internal class TestInitializationContext : HostViews.IInitializationContext, HostViews.ICustomConfiguration, HostViews.IConfigurationService
    {
        /// <summary>
        /// Providers initialized with this context run with no host logger and no file-reference
        /// service configuration.
        /// </summary>
        public HostViews.ILogger Logger => null;
        public HostViews.ICustomConfiguration CustomConfiguration => this;
        public HostViews.IConfigurationService ConfigurationService => this;
        /// <summary>
        /// The temp folder stands as the location of provider custom configuration.
        /// </summary>
        public string ProviderCustomConfigurationFilePath => Path.GetTempPath();
        public HostViews.References.IFileReferenceServiceConfiguration GetFileRefServiceConfiguration(Guid providerId) => null;
    }
}
