/*
 * Routes command validation for files under the "dwg" extension to one of two delegate validators,
 * picked on each call by file class. DwgFileClass.Inventor goes to a handler created for
 * FileOwner.Inventor, and every other class goes to one created for FileOwner.AutoCAD. Each
 * delegate is built on first need through one shared ExtenionHandlerUtil, registered under a
 * freshly generated Guid, and then reused. Dispose asks the util to remove both registrations by
 * those Guids.
 */
using System;
using System.Collections.Generic;

using Connectivity.Request.Document.Services;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Services.Document;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Runtime;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Request.ExtensionHandler.Dwg.Internal
{
    /// <summary>
    /// Overrides the three members of the same-named base validator; each override forwards its
    /// arguments unchanged and returns the delegate's result.
    /// </summary>
    [ExtensionHandler("dwg")]
    public class CommandValidatorExtensionHandler : Connectivity.Request.Document.Currency.ExtensionHandler.CommandValidatorExtensionHandler, IDisposable
    {
        /// <summary>
        /// Cached delegates, null until first use; once one is set, the matching Guid field holds
        /// the key it was registered under.
        /// </summary>
        ICommandValidatorExtensionHandler m_invHandler = null;
        ICommandValidatorExtensionHandler m_acadHandler = null;
        Guid m_invGuid = Guid.Empty;
        Guid m_acadGuid = Guid.Empty;
        /// <summary>
        /// Shared by both delegates and built with the RequestContext of whichever accessor runs
        /// first; contexts passed in later calls do not rebuild it.
        /// </summary>
        ExtenionHandlerUtil m_handlerUtil = null;

        /// <summary>
        /// RemoveHandler is only called for a Guid that ContainsHandler still reports, and nothing
        /// happens if no delegate was ever created; the cached delegate fields are not cleared.
        /// </summary>
        public void Dispose()
        {
            if (m_handlerUtil != null)
            {
                if (m_handlerUtil.ContainsHandler(m_invGuid))
                {
                    m_handlerUtil.RemoveHandler(m_invGuid);
                }

                if (m_handlerUtil.ContainsHandler(m_acadGuid))
                {
                    m_handlerUtil.RemoveHandler(m_acadGuid);
                }
            }
        }

        /// <summary>
        /// Creates the util if needed, then the delegate under a new Guid; once m_invHandler is
        /// set, rContext is ignored and the same instance comes back.
        /// </summary>
        ICommandValidatorExtensionHandler InventorHandler(RequestContext rContext)
        {
            if (m_invHandler == null)
            {
                if (m_handlerUtil == null)
                {
                    m_handlerUtil = new ExtenionHandlerUtil(rContext);
                }

                m_invGuid = Guid.NewGuid();
                m_invHandler = m_handlerUtil.CreateHandler<ICommandValidatorExtensionHandler>(FileOwner.Inventor, m_invGuid );
            }

            return m_invHandler;
        }

        ICommandValidatorExtensionHandler AcadHandler(RequestContext rContext)
        {
            if (m_acadHandler == null)
            {
                if (m_handlerUtil == null)
                {
                    m_handlerUtil = new ExtenionHandlerUtil(rContext);
                }

                m_acadGuid = Guid.NewGuid();
                m_acadHandler = m_handlerUtil.CreateHandler<ICommandValidatorExtensionHandler>(FileOwner.AutoCAD, m_acadGuid );
            }

            return m_acadHandler;
        }

        public override bool ValidateAddFile(RequestContext rContext, FileClassification fileClass, string localFilePath, string virtualRoot, DesignFileListModel designFileListModel, out string longResultMessage, out string shortResultMessage, out bool isBlocked)
        {
            // These defaults meet the out contract, but both branches pass the parameters on as
            // out arguments, so the delegate's values replace them.
            longResultMessage = String.Empty;
            shortResultMessage = String.Empty;
            isBlocked = false;

            // Example: fileClass equal to DwgFileClass.Inventor goes to InventorHandler; any other
            // class falls through to AcadHandler.
            if (DwgFileClass.Inventor == fileClass)
            {
                return InventorHandler(rContext).ValidateAddFile(rContext, fileClass, localFilePath, virtualRoot, designFileListModel, out longResultMessage, out shortResultMessage, out isBlocked);
            }

            return AcadHandler(rContext).ValidateAddFile(rContext, fileClass, localFilePath, virtualRoot, designFileListModel, out longResultMessage, out shortResultMessage, out isBlocked);
        }

        public override bool ValidateCheckinFile(RequestContext rContext, File file, string localFilePath, DesignFileListModel designFileListModel, out string longResultMessage, out string shortResultMessage, out bool isBlocked)
        {
            longResultMessage = String.Empty;
            shortResultMessage = String.Empty;
            isBlocked = false;

            // Routes by the file's stored version class, so file and file.FileVersion must be
            // non-null.
            if (DwgFileClass.Inventor == file.FileVersion.FileClass)
            {
                return InventorHandler(rContext).ValidateCheckinFile(rContext, file, localFilePath, designFileListModel, out longResultMessage, out shortResultMessage, out isBlocked);
            }

            return AcadHandler(rContext).ValidateCheckinFile(rContext, file, localFilePath, designFileListModel, out longResultMessage, out shortResultMessage, out isBlocked);
        }

        public override IList<ICommonProvider> GetProviders(RequestContext rContext, FileClassification fileClass, DesignFileListModel designFileListModel)
        {
            if (DwgFileClass.Inventor == fileClass)
            {
                return InventorHandler(rContext).GetProviders(rContext, fileClass, designFileListModel);
            }

            return AcadHandler(rContext).GetProviders(rContext, fileClass, designFileListModel);
        }
    }
}
