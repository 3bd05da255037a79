/*
 * Gives Excel files a dedicated print handler for the batch plot command only, and passes default
 * command lookups to the batch-plot default handler.
 */
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ExtensionHandler.Office
{
    public class ExcelExtHandler : IExtHandler
    {
        #region IExtHandler Members

        public object GetCommandHandler(string command, string filename, string fileClass)
        {
            if (command == "document.batchplot")
                return new ExcelPrintHandler();

            // The filename and file class are ignored, and any other command gets null.
            return null;
        }

        public object GetDefaultCommandHandler(string command)
        {
            return new Connectivity.Explorer.BatchPlot.DefaultExtHandler().GetDefaultCommandHandler(command);
        }

        #endregion
    }
}
