/*
 * Routes a batch-plot request to a print handler chosen by file class. The "print" class gets a
 * DefaultPrintHandler and "printto" gets a DefaultPrintToHandler. Any other class or command gets
 * null. When no class is given, the default lookup returns a DefaultPrintHandler for batch plot.
 */
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.BatchPlot {
    public class DefaultExtHandler : IExtHandler {
        public const string PRINT_FILE_CLASS = "print";
        public const string PRINTTO_FILE_CLASS = "printto";
        public const string BATCH_PLOT_COMMAND = "document.batchplot";

        #region IExtHandler Members
        public object GetCommandHandler(string command, string filename, string fileClass) {
            // String == is an ordinal, case-sensitive compare, so a class such as "Print" falls
            // through to null. The filename argument is not used.
            if (command == BATCH_PLOT_COMMAND) {
                if (fileClass == PRINT_FILE_CLASS)
                    return new DefaultPrintHandler();
                else if (fileClass == PRINTTO_FILE_CLASS)
                    return new DefaultPrintToHandler();
                else
                    return null;
            }

            return null;
        }

        public object GetDefaultCommandHandler(string command) {
            if (command == BATCH_PLOT_COMMAND)
                return new DefaultPrintHandler();

            return null;
        }

        #endregion
    }
}
