/*
 * Decides which handler answers an explorer command for an Inventor file, based on the command
 * name, the file's extension and the installed Inventor version. The version is read through
 * Apprentice once and cached in static fields shared by all instances. A failed read is also
 * cached, and from then on version-dependent commands get no handler.
 */
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Connectivity.Request.Document;
using Autodesk.Connectivity.WebServices;
using System;
using System.IO;
using Connectivity.Request.Util.Apprentice;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    public class InventorExtHandler : IExtHandler
    {
        private static long m_inventorVersion = -1;
        private static bool m_inventorVersionInitialized = false;
        private static bool m_inventorVersionError = false;

        public InventorExtHandler()
        {
        }

        /// <summary>
        /// Commands without Inventor-specific handling are delegated to the framework's default
        /// extension handler.
        /// </summary>
        public object GetDefaultCommandHandler(string command)
        {
            IExtHandler extHandler = new Document.DefaultExtHandler();
            return extHandler.GetDefaultCommandHandler(command);
        }

        public object GetCommandHandler(string command, string filename, string fileClass)
        {
            try
            {
                // Detection runs only until it either succeeds or fails once. After that the
                // cached result is reused for every call.
                if (!m_inventorVersionError && !m_inventorVersionInitialized)
                {
                    using (var apprentice = new Apprentice())
                    {
                        m_inventorVersion = apprentice.InventorVersion;
                    }
                    m_inventorVersionInitialized = true;
                }
            }
            catch (Exception)
            {
                m_inventorVersionError = true;
                return null; // so that we won't allow any commands if inventor is not installed
            }
            switch (command)
            {
                case "document.rename":
                    // Renaming needs Inventor version 9 or later; otherwise control falls out of
                    // the switch and null is returned.
                    if (m_inventorVersionError || m_inventorVersion < 9)
                        break;
                    return new RenameExtensionHandler();
                case "document.replace":
                    if (m_inventorVersionError)
                        break;
                    return new ReplaceExtensionHandler();
                case "document.filecopyandcut":
                    // support cut/paste (move) of inventor fc designs
                    return new PastableFileExtensionHandler();
                // Batch plot picks a handler by extension, compared case-insensitively: .idw gets
                // the drawing handler and .ipn the presentation handler. Any extension not listed
                // gets the default Inventor handler.
                case "document.batchplot":
                    if (m_inventorVersionError)
                        return null;

                    var file = new FileInfo(filename);

                    if (string.Compare(file.Extension, ".idw", true) == 0)
                        return new InventorDrawingPrintHandler();

                    if (string.Compare(file.Extension, ".ipn", true) == 0)
                        return new InventorPresentationPrintHandler();

                    // A .dwg is treated as an Inventor drawing only if Apprentice confirms it when
                    // the local file exists, or, without a local file, if its file class is
                    // DesignDocument. Any error during the check yields no handler.
                    if (string.Compare(file.Extension, ".dwg", true) == 0)
                    {
                        if (file.Exists)
                        {
                            try
                            {
                                using (var apprentice = new Apprentice())
                                {
                                    if (apprentice.IsInventorDWG(filename))
                                    {
                                        return new InventorDrawingPrintHandler();
                                    }
                                    return null;
                                }
                            }
                            catch
                            {
                                return null;
                            }
                        }
                        else if (string.Compare(fileClass, "DesignDocument", true) == 0)
                        {
                            // We don't want to display inventor presentation print option for inventor fc designs.
                            return new InventorDrawingPrintHandler();
                        }
                        return null;
                    }

                    return new InventorDefaultPrintHandler();
            }
            return null;
        }
    }
}
