/*
 * Gives Word files a print handler for batch plotting: "document.batchplot" yields a new
 * WordPrintHandler on each call, other commands yield null, and default command lookups go to a
 * fresh DefaultExtHandler.
 */
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.BatchPlot;

namespace Connectivity.Explorer.ExtensionHandler.Office
{
    public class WordExtHandler : IExtHandler
    {
        #region IExtHandler Members

        public object GetCommandHandler(string command, string filename, string fileClass)
        {
            // The == match is exact and case-sensitive, so any other spelling of the command
            // returns null.
            if (command == "document.batchplot")
            {
                return new WordPrintHandler();
            }

            return null;
        }

        public object GetDefaultCommandHandler(string command)
        {
            // We don't know anything about word, so defer to the default handler
            DefaultExtHandler def = new DefaultExtHandler();
            return def.GetDefaultCommandHandler(command);
        }

        #endregion
    }
}
