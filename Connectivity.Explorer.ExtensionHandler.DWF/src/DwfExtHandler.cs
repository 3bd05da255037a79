using Connectivity.Explorer.Framework;
using Connectivity.Explorer.BatchPlot;
using Connectivity.Common.Utils;

namespace Connectivity.Explorer.ExtensionHandler.DWF
{
    /// <summary>
    /// The .dwf and .dwfx extension handler
    /// </summary>
    public class DwfExtHandler : IExtHandler
    {
        /// <summary>
        /// See <see cref="IExtHandler"/>
        /// </summary>
        /// <param name="command"></param>
        /// <param name="filename">The file name with its extension</param>
        /// <param name="fileClass">The file class because some file types (i.e. .pdf) have more one than class of PRIRORIO data</param>
        /// <returns></returns>
        public object GetCommandHandler(string command, string filename, string fileClass)
        {
            // Only the batch plot command is handled here; any other command yields null so the
            // caller can fall back to the default handler.
            if (command == "document.batchplot")
            {
                // The plain .dwf check comes first, so each extension maps to its own print
                // handler and unknown extensions get no handler.
                if (Path.HasExtension(filename, ".dwf"))
                {
                    return new DwfPrintHandler();
                }
                if (Path.HasExtension(filename, ".dwfx"))
                {
                    return new DwfxPrintHandler();
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// See <see cref="IExtHandler"/>
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public object GetDefaultCommandHandler(string command)
        {
            // Return default handler
            return new DefaultExtHandler().GetDefaultCommandHandler(command);
        }
    }
}
