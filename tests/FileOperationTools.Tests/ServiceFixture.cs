using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using FileOperationProviders.Pipeline.Tests;
using JALVIREX.Client.SDK;
using JALVIREX.Testing.Common;
using Xunit;

namespace FileOperationTools.Tests
{
    /// <summary>
    /// Starts the file-operation service once, through the test base (part 130) as its assembly
    /// initialization does: the API in the mode of App.config (SelfHost: the service in this
    /// process over a pipeline folder holding the providers of .wire references (007) and plain-text
    /// properties (110)). Tears it down at the end.
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        public ServiceFixture()
        {
            Root = Pipeline.LayOut("AliasFOP", "JALVIREX.AddIns.FileOperationProviders.IFilter");
            Assert.Equal(0, Pipeline.RunBuilder(Root, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JALVIREX.Tools.PipelineBuilder.exe")));
            Environment.SetEnvironmentVariable("FOTOOLS_ROOT", Root);

            StartService();
            Api = JalvirexApiHelper.JalvirexApi;
        }

        public string Root { get; private set; }

        public IJalvirexApi Api { get; private set; }

        /// <summary>A file of the given name in a fresh folder, holding the given lines.</summary>
        public string NewFile(string name, params string[] lines)
        {
            var folder = Path.Combine(Root, "files", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, name);
            File.WriteAllLines(file, lines);
            return file;
        }

        /// <summary>
        /// Runs the test base's assembly initialization; when another run's service holds the
        /// port, waits for it and starts again.
        /// </summary>
        private static void StartService()
        {
            for (var attempt = 1; ; attempt++)
            {
                WaitForFreeServicePort();
                try
                {
                    TestAssemblyUtil.TestAssemblyInit(null);
                    return;
                }
                catch (AggregateException e) when (attempt < 10 && e.GetBaseException() is SocketException)
                {
                    JalvirexApiHelper.ClearJalvirexAPI();
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// The service listens on the one port of the file-operation service; another test run's
        /// service (FileOperation.Tests) may hold it for a while.
        /// </summary>
        private static void WaitForFreeServicePort()
        {
            for (var attempt = 0; attempt < 120; attempt++)
            {
                try
                {
                    using (new TcpClient("localhost", 809))
                    {
                    }
                }
                catch (SocketException)
                {
                    return;
                }
                Thread.Sleep(500);
            }
        }

        public void Dispose()
        {
            TestAssemblyUtil.TestAssemblyCleanup();
            ((JalvirexWcfServiceApi)Api).StopJalvirexService().Wait();
            new JalvirexApiHelper().Dispose();
            Directory.Delete(Root, true);
        }
    }

    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
