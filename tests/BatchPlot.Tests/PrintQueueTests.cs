using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Connectivity.Common.BatchPlot;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;
using Xunit;

namespace BatchPlot.Tests
{
    /// <summary> Prints each page through the file device, as the shell print handlers do. </summary>
    internal class FileDevicePrintHandler : IPrintHandler
    {
        public Func<Page, bool> Fail = p => false;
        public ManualResetEvent Gate = new ManualResetEvent(true);

        public void Print(Page setup)
        {
            Gate.WaitOne();
            if (Fail(setup))
                throw new IOException("device error");
            PrinterUtil.ShellPrint(setup);
        }

        public bool Supports(PrintHandlerCapabilities cap) { return false; }
        public List<Page> Pages(FileInfo fi) { return new List<Page> { new Page(fi, string.Empty) }; }
        public Dictionary<FileVersion, List<FileVersion>> GetRelatedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings) { return null; }
        public Dictionary<FileVersion, List<FileVersion>> GetReferencedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings) { return null; }
        public Type GetPlotPreviewProvider(Page page) { return null; }
        public List<string> GetExtraDevices() { return null; }
        public List<string> GetPlotStyles() { return null; }
        public void PreDownload(FileResolutionSettings resolveSettings, Dictionary<string, string> virtualToLocalPathMap) { }
    }

    internal class SingleHandlerMgr : IPrintHandlerMgr
    {
        public readonly FileDevicePrintHandler Handler = new FileDevicePrintHandler();
        public IPrintHandler GetPrintHandler(string fileName) { return Handler; }
        public IPrintHandler CreateInstance(string fileName) { return Handler; }
        public IPrintHandler GetDefaultPrintHandler() { return Handler; }
    }

    public class PrintQueueTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "bp-tests-" + Guid.NewGuid().ToString("N"));

        public PrintQueueTests()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "in"));
            Environment.SetEnvironmentVariable("BATCHPLOT_OUTPUT", Path.Combine(m_dir, "out"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BATCHPLOT_OUTPUT", null);
            Directory.Delete(m_dir, true);
        }

        private PrintJob MakeJob(params string[] names)
        {
            PrintJob job = new PrintJob("job");
            uint order = 0;
            foreach (string name in names)
            {
                string path = Path.Combine(m_dir, "in", name);
                System.IO.File.WriteAllText(path, name);
                Page page = new Page(new FileInfo(path), "Sheet") { PrintOrder = order++ };
                page.Device = PrinterUtil.FileDevice;
                job.Pages.Add(page);
            }
            return job;
        }

        [Fact]
        public void QueuedJobPrintsEveryPageToTheFileDeviceAndReportsEachStep()
        {
            SingleHandlerMgr mgr = new SingleHandlerMgr();
            PrintQueue queue = new PrintQueue(mgr);
            PrintJob job = MakeJob("a.txt", "b.txt");
            job.Pages[1].Copies = 2;
            List<string> steps = new List<string>();
            queue.Started += (s, e) => steps.Add("started");
            queue.Stopped += (s, e) => steps.Add("stopped");
            queue.PageStatusChanged += (s, e) => { lock (steps) steps.Add(Path.GetFileName(e.Page.PlotData) + ":" + e.Page.Status); };
            queue.Add(job);
            queue.Execute();
            Assert.True(queue.Wait(10000));

            Assert.Equal(PrintJob.JobStatus.Complete, job.Status);
            Assert.All(job.Pages, p => Assert.Equal(Page.PageStatus.Processed, p.Status));
            string[] written = Directory.GetFiles(Path.Combine(m_dir, "out"));
            Array.Sort(written);
            Assert.Equal(new[] { "a-Sheet-1.txt", "b-Sheet-1.txt", "b-Sheet-2.txt" }, Array.ConvertAll(written, Path.GetFileName));
            Assert.Equal(new[] { "started", "a.txt:Processing", "a.txt:Processed", "b.txt:Processing", "b.txt:Processed", "stopped" }, steps);
            Assert.Empty(queue.QueueingJobs);
        }

        [Fact]
        public void AFailingPageIsMarkedFailedAndTheNextPageStillPrints()
        {
            SingleHandlerMgr mgr = new SingleHandlerMgr();
            mgr.Handler.Fail = p => p.PlotData.EndsWith("a.txt");
            PrintQueue queue = new PrintQueue(mgr);
            PrintJob job = MakeJob("a.txt", "b.txt");
            queue.Add(job);
            queue.Execute();
            Assert.True(queue.Wait(10000));

            Assert.Equal(Page.PageStatus.Failed, job.Pages[0].Status);
            Assert.Equal("device error", job.Pages[0].Detail);
            Assert.Equal(Page.PageStatus.Processed, job.Pages[1].Status);
        }

        [Fact]
        public void CancelStopsTheQueueAndDropsTheWaitingJobs()
        {
            SingleHandlerMgr mgr = new SingleHandlerMgr();
            mgr.Handler.Gate.Reset();
            PrintQueue queue = new PrintQueue(mgr);
            PrintJob first = MakeJob("a.txt", "b.txt");
            PrintJob second = MakeJob("c.txt");
            queue.Add(first);
            queue.Add(second);
            bool stopping = false;
            queue.Stopping += (s, e) => stopping = true;
            queue.Execute();
            queue.Cancel();
            mgr.Handler.Gate.Set();
            Assert.True(queue.Wait(10000));

            Assert.True(stopping);
            Assert.False(queue.Working);
            Assert.Empty(queue.QueueingJobs);
            Assert.Equal(Page.PageStatus.NotProcessed, first.Pages[1].Status);
            Assert.Equal(PrintJob.JobStatus.NotStarted, second.Status);
        }

        [Fact]
        public void PauseHoldsTheNextPageUntilResume()
        {
            SingleHandlerMgr mgr = new SingleHandlerMgr();
            mgr.Handler.Gate.Reset();
            PrintQueue queue = new PrintQueue(mgr);
            PrintJob job = MakeJob("a.txt", "b.txt");
            ManualResetEvent paused = new ManualResetEvent(false);
            queue.Paused += (s, e) => paused.Set();
            queue.Add(job);
            queue.Execute();
            queue.Pause();
            mgr.Handler.Gate.Set();
            Assert.True(paused.WaitOne(10000));
            Assert.True(queue.QueuePaused);
            Assert.Equal(Page.PageStatus.NotProcessed, job.Pages[1].Status);

            queue.Resume();
            Assert.True(queue.Wait(10000));
            Assert.Equal(Page.PageStatus.Processed, job.Pages[1].Status);
        }

        [Fact]
        public void PagesLeftAfterARemovalOrAMoveAreNumberedSoThatANewPageTakesAnOrderOfItsOwn()
        {
            PrintJob job = MakeJob("a.txt", "b.txt", "c.txt");
            job.Remove(new List<Page> { job.Pages[0] });
            job.MoveDown(new[] { 0 });
            Page added = new Page(new FileInfo(Path.Combine(m_dir, "in", "a.txt")), "Sheet");
            job.Pages.Add(added);
            added.PrintOrder = (uint)job.Pages.Count;

            Assert.Equal(new uint[] { 1, 2, 3 }, job.Pages.ConvertAll(p => p.PrintOrder).ToArray());
            Assert.Equal("c.txt", Path.GetFileName(job.Pages[0].Location));
        }
    }
}
