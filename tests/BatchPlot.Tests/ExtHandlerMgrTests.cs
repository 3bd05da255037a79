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
            Assert.Equal(new object[] { "pdf-print", "shell-print" }, handlers);
        }

        [Fact]
        public void AFileWithoutAHandlerGetsTheDefaultCommandHandler()
        {
            ExtHandlerMgr mgr = Manager();
            Assert.Equal(new object[] { "shell-print-default" }, (object[])mgr.GetCommandHandler("document.batchplot", "notes.txt", null));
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
