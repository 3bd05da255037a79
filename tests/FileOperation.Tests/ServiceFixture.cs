using System;
using System.AddIn.Hosting;
using System.IO;
using FileOperationProviders.Pipeline.Tests;
using JALVIREX.Client.SDK;
using JALVIREX.Common.Utils;
using JALVIREX.Logger;
using JALVIREX.Logger.Logging;
using JALVIREX.Service.Initializer;
using Xunit;

namespace FileOperation.Tests
{
    /// <summary>
    /// Starts the file-operation service once for the service tests, as the Windows service (part 138)
    /// does: the core over a pipeline folder holding the providers of .wire references (007), plain-text
    /// properties (110) and Office Open XML properties (113), and the WCF host; the tests
    /// then go through the client SDK's service API (part 121).
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        public ServiceFixture()
        {
            ApplicationState.Instance.JALVIREXInstanceId = "FileOperationTests";
            PipelineRoot = Pipeline.LayOut("AliasFOP", "JALVIREX.AddIns.FileOperationProviders.IFilter", "JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml");
            Assert.Empty(AddInStore.Rebuild(PipelineRoot));
            var configFolder = Path.Combine(PipelineRoot, "config", "{0}");
            var log = new RollingLogConfiguration(true, Path.Combine(PipelineRoot, "logs"), "fos", "yyyyMMdd", ".log", null, -1, true,
                EventTypes.Standard, LogMessageTypes.Standard, "General");
            var settings = new CoreInitSettings(PipelineRoot, null, false, JalvirexRollingLogConfiguration.CreateConfguration(log, new JalvirexLogNotifications()), configFolder);
            Api = new JalvirexWcfServiceApi();
            Api.InitializeAsync(settings).Wait();
            Api.StartJalvirexService().Wait();
        }

        public string PipelineRoot { get; private set; }

        public JalvirexWcfServiceApi Api { get; private set; }

        /// <summary>A file of the given name in a fresh folder, holding the given lines.</summary>
        public string NewFile(string name, params string[] lines)
        {
            var folder = Path.Combine(PipelineRoot, "files", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, name);
            File.WriteAllLines(file, lines);
            return file;
        }

        public void Dispose()
        {
            Api.StopJalvirexService().Wait();
            Directory.Delete(PipelineRoot, true);
        }
    }

    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
