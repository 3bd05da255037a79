using Connectivity.Explorer.Framework;
using Microsoft.Office.Interop.PowerPoint;
using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;
using Connectivity.Explorer.BatchPlot;

namespace Connectivity.Explorer.ExtensionHandler.Office
{
    /// <summary>
    /// Extension handler for presentation files; only the batch plot command gets a specific
    /// handler, every other command falls through to null or the default handler.
    /// </summary>
    public class PowerPointExtHandler : IExtHandler
    {
        #region IExtHandler Members

        public object GetCommandHandler(string command, string filename, string fileClass)
        {
            // Office components are only of use when printing (providing we are printing on windows!)
            // Therefore we only provide a handler if the command maps to print.
            if (command == "document.batchplot")
            {
                // A new print handler is created per call, so each one starts its own PowerPoint
                // instance lazily and must be disposed to quit it.
                return new PowerPointPrintHandler();
            }

            return null;
        }

        /// <summary>
        /// Commands with no specific handler use the framework default handler.
        /// </summary>
        public object GetDefaultCommandHandler(string command)
        {
            // We don't know anything about powerpoint here so defer to the default handler.
            DefaultExtHandler def = new DefaultExtHandler();
            return def.GetDefaultCommandHandler(command);
        }

        #endregion
    }
}
