using Connectivity.Explorer.Framework;
using Xunit;

namespace BatchPlot.Tests
{
    public class PdfLikeHandler : IExtHandler
    {
        public object GetCommandHandler(string command, string filename, string fileClass)
        {
            return command == "document.batchplot" ? "pdf-print" : null;
        }

        public object GetDefaultCommandHandler(string command)
        {
            return command == "document.rename" ? "pdf-rename-default" : null;
        }
    }

    public class AnyFileHandler : IExtHandler
    {
        public object GetCommandHandler(string command, string filename, string fileClass)
        {
            return command == "document.batchplot" && fileClass == "print" ? "shell-print" : null;
        }

        public object GetDefaultCommandHandler(string command)
        {
            return command == "document.batchplot" ? "shell-print-default" : null;
        }
    }

    public class ExtHandlerMgrTests
    {
        private static ExtHandlerMgr Manager()
        {
            ExtHandlerMgr mgr = new ExtHandlerMgr();
            mgr.Register(".pdf", typeof(PdfLikeHandler).AssemblyQualifiedName);
            mgr.Register(ExtHandlerMgr.AnyExtension, typeof(AnyFileHandler).AssemblyQualifiedName);
            return mgr;
        }

        [Fact]
        public void TheExtensionsOwnHandlerComesFirstThenTheDefaultOnes()
        {
            object[] handlers = (object[])Manager().GetCommandHandler("document.batchplot", @"C:\w\Drawing.PDF", "print");
            // The installed .pdf handler (037) and default handler (031) are registered before the test's own.
            Assert.Collection(handlers,
                h => Assert.IsType<Connectivity.Explorer.ExtensionHandler.Pdf.PdfPrintHandler>(h),
                h => Assert.Equal("pdf-print", h),
                h => Assert.IsType<Connectivity.Explorer.BatchPlot.DefaultPrintHandler>(h),
                h => Assert.Equal("shell-print", h));
        }

        [Fact]
        public void AFileWithoutAHandlerGetsTheDefaultCommandHandler()
        {
            ExtHandlerMgr mgr = Manager();
            // The first default handler that has one answers: the batch plot's own (031), registered first.
            Assert.IsType<Connectivity.Explorer.BatchPlot.DefaultPrintHandler>(Assert.Single((object[])mgr.GetCommandHandler("document.batchplot", "notes.txt", null)));
            Assert.Equal(new object[] { "pdf-rename-default" }, (object[])mgr.GetCommandHandler("document.rename", "a.pdf", null));
            Assert.Empty((object[])mgr.GetCommandHandler("document.unknown", "a.pdf", null));
        }

        [Fact]
        public void HandlerPartsThatAreNotInstalledAreSkipped()
        {
            ExtHandlerMgr mgr = new ExtHandlerMgr();
            Assert.DoesNotContain(mgr.GetExtHandlers("a.nwd"), h => h == null);
            mgr.Register(".nwd", typeof(PdfLikeHandler).AssemblyQualifiedName);
            Assert.Contains(mgr.GetExtHandlers("a.nwd"), h => h is PdfLikeHandler);
        }
    }
}
