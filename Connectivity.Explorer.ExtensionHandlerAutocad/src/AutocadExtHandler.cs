using System;

using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    /// <summary>
    /// Implememnts IExtHandler interface, because Connectivity Manager needs to use only this implementation to get handlers for clicked
    /// file AutoCAD drawings name/class. Then additional functionality is achieved by specific extention handlers
    /// </summary>
    public class AutocadExtHandler : IExtHandler
    {
        /// <summary>
        /// Runs once per handler instance, before any drawing command is routed, so the DBX engine
        /// is ready for every handler this class returns.
        /// </summary>
        public AutocadExtHandler()
        {
            // AutoCAD dll should be init at the beginig, because architecture that is reason for this call is specific for AutoCAD
            DwgDatabase.InitializeDbx();
        }

        #region IExtHandler Members

        /// <summary>
        /// Default action for clicked file, delegated to the default extension handler
        /// </summary>
        /// <param name="command">"default"</param>
        /// <returns>Handler provided by the default extension handler</returns>
        public object GetDefaultCommandHandler(string command)
        {
            // A new default handler is created on each call and nothing is cached, so this class
            // only forwards the call.
            IExtHandler defaultExtHadler = new DefaultExtHandler();

            return defaultExtHadler.GetDefaultCommandHandler(command);
        }


        /// <summary>
        /// File command specific routed to separate implementation.
        /// </summary>
        /// <param name="command">Command type (eg. document.rename)</param>
        /// <param name="filename">File on that specof the command is performed</param>
        /// <param name="fileClass">Class definition of the file, but it is not significant in this implementation</param>
        /// <returns>Specific implementation for the concrete command</returns>
        public object GetCommandHandler(string command, string filename, string fileClass)
        {
            try
            {
                // Matching is exact and case-sensitive. Any other command, including one that
                // differs only in case, gets null, and the caller must treat null as "not
                // handled".
                switch (command)
                {
                    case "document.batchplot":
                        return new AutocadPrintHandler();
                    case "document.rename":
                        return new RenameExtensionHandler();
                    case "document.replace":
                        return new ReplaceExtensionHandler();
                    case "document.filecopyandcut":
                        return new PastableFileExtensionHandler();
                    default:
                        return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
