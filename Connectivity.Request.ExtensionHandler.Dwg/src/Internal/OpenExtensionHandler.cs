/*
 * Routes open requests for "dwg" files to one of two delegate open handlers, created on demand,
 * one for FileOwner.Inventor and one for FileOwner.AutoCAD. A shared ExtenionHandlerUtil registers
 * each delegate under a new Guid. Unlike the copy router, no selection is stored: each call picks
 * its delegate from the class of the version it is given. Dispose removes both registrations.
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
    [ExtensionHandler("dwg")]
    public class OpenExtensionHandler : IOpenExtensionHandler, IDisposable
    {
        IOpenExtensionHandler m_invHandler = null;
        IOpenExtensionHandler m_acadHandler = null;
        Guid m_invGuid = Guid.Empty;
        Guid m_acadGuid = Guid.Empty;
        /// <summary>
        /// Shared by both delegates and built with the RequestContext of whichever accessor runs
        /// first.
        /// </summary>
        ExtenionHandlerUtil m_handlerUtil = null;

        /// <summary>
        /// RemoveHandler is only called for a Guid that ContainsHandler still reports; the cached
        /// delegates are not cleared.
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
        /// After the first call, rContext is ignored and the cached instance is returned.
        /// </summary>
        IOpenExtensionHandler InventorHandler(RequestContext rContext)
        {
            if (m_invHandler == null)
            {
                if (m_handlerUtil == null)
                {
                    m_handlerUtil = new ExtenionHandlerUtil(rContext);
                }

                m_invGuid = Guid.NewGuid();
                m_invHandler = m_handlerUtil.CreateHandler<IOpenExtensionHandler>(FileOwner.Inventor, m_invGuid );
            }

            return m_invHandler;
        }

        IOpenExtensionHandler AcadHandler(RequestContext rContext)
        {
            if (m_acadHandler == null)
            {
                if (m_handlerUtil == null)
                {
                    m_handlerUtil = new ExtenionHandlerUtil(rContext);
                }

                m_acadGuid = Guid.NewGuid();
                m_acadHandler = m_handlerUtil.CreateHandler<IOpenExtensionHandler>(FileOwner.AutoCAD, m_acadGuid );
            }

            return m_acadHandler;
        }

        public List<PluginOperationNode> GetProjectFiles(RequestContext rContext, FileVersion fv, Folder selectedFileFolder)
        {
            // Example: fv.FileClass equal to DwgFileClass.Inventor goes to InventorHandler, and
            // any other class goes to AcadHandler; the folder is forwarded unread.
            if (DwgFileClass.Inventor == fv.FileClass)
            {
                return InventorHandler(rContext).GetProjectFiles(rContext, fv, selectedFileFolder); 
            }

            return AcadHandler(rContext).GetProjectFiles(rContext,fv, selectedFileFolder);
        }

        public OpenResultData Open(RequestContext rContext, EditAbility editAbility, string fileOpenBehaviorKey, PluginOperationNode opNode, PluginOperationNode projNode)
        {
            // Routes by the node's version class, so opNode.FileVersion must be non-null; projNode
            // and fileOpenBehaviorKey are forwarded without being read here.
            if (DwgFileClass.Inventor == opNode.FileVersion.FileClass)
            {
                return InventorHandler(rContext).Open(rContext, editAbility, fileOpenBehaviorKey, opNode, projNode); 
            }

            return AcadHandler(rContext).Open(rContext,editAbility,fileOpenBehaviorKey,opNode, projNode);
        }
    }
}
