using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using HostViews = JALVIREX.AddInFramework.FileOperationProviders.HostViews;

namespace FileOperation.Tests
{
    /// <summary>
    /// Lays out a pipeline folder (segments + the test provider) from the test's output folder.
    /// </summary>
    internal static class Pipeline
    {
        private static readonly Dictionary<string, string[]> Segments = new Dictionary<string, string[]>
        {
            ["HostSideAdapters"] = new[] { "JALVIREX.AddInFramework.FileOperationProviders.HostAdapters.dll" },
            ["Contracts"] = new[] { "JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.dll" },
            ["AddInSideAdapters"] = new[] { "JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters.dll", "JALVIREX.AddInFramework.Common.dll" },
            ["AddInViews"] = new[] { "JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.dll", "JALVIREX.SDK.Common.dll", "JALVIREX.Common.Utils.dll" },
            [Path.Combine("AddIns", "TestProvider")] = new[] { "FileOperation.TestProvider.dll", "FileOperation.TestProvider.dll.config" },
        };

        public static string LayOut()
        {
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            var root = Path.Combine(Path.GetTempPath(), "fo-pipeline-" + Guid.NewGuid().ToString("N"));
            foreach (var segment in Segments)
            {
                Directory.CreateDirectory(Path.Combine(root, segment.Key));
                foreach (var file in segment.Value)
                    File.Copy(Path.Combine(bin, file), Path.Combine(root, segment.Key, file));
            }
            return root;
        }

        /// <summary>Runs part 136 (the pipeline store builder) on the folder, as deployment does.</summary>
        public static int RunPipelineBuilder(string root, string toolFolder = null)
        {
            var exe = Path.Combine(toolFolder ?? AppDomain.CurrentDomain.BaseDirectory, "JALVIREX.Tools.PipelineBuilder.exe");
            var info = Type.GetType("Mono.Runtime") != null
                ? new ProcessStartInfo("mono", $"\"{exe}\" \"{root}\"")
                : new ProcessStartInfo(exe, $"\"{root}\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (var process = Process.Start(info))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit(60000);
                return process.ExitCode;
            }
        }
    }

    /// <summary>The host's side of a provider's initialization (logger, configuration lookups).</summary>
    internal class TestInitializationContext : HostViews.IInitializationContext, HostViews.ICustomConfiguration, HostViews.IConfigurationService
    {
        public HostViews.ILogger Logger => null;
        public HostViews.ICustomConfiguration CustomConfiguration => this;
        public HostViews.IConfigurationService ConfigurationService => this;
        public string ProviderCustomConfigurationFilePath => Path.GetTempPath();
        public HostViews.References.IFileReferenceServiceConfiguration GetFileRefServiceConfiguration(Guid providerId) => null;
    }
}
