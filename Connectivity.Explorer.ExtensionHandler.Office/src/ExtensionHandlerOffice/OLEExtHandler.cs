/*
 * Provides handlers for OLE and OpenOffice files that supply no file-specific command handlers.
 * Both pass every default command lookup to a new document default handler on each call.
 */
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ExtensionHandlerOffice
{
    public class OLEExtHandler : IExtHandler
    {
        #region IExtHandler Members

        public object GetCommandHandler(string command, string filename, string fileClass)
        {
            // No command gets a file-specific handler, and the arguments are unused.
            return null;
        }

        public object GetDefaultCommandHandler(string command)
        {
            return new Connectivity.Explorer.Document.DefaultExtHandler().GetDefaultCommandHandler(command);
        }

        #endregion
    }

    public class OpenOfficeExtHandler : IExtHandler
    {
        #region IExtHandler Members

        public object GetCommandHandler(string command, string filename, string fileClass)
        {
            // This works like the OLE handler: no command gets a file-specific handler.
            return null;
        }

        public object GetDefaultCommandHandler(string command)
        {
            return new Connectivity.Explorer.Document.DefaultExtHandler().GetDefaultCommandHandler(command);
        }

        #endregion
    }
}
