/*
 * Routes copy-operation callbacks for "dwg" files to one of two delegate copy handlers, created on
 * demand, one for FileOwner.Inventor and one for FileOwner.AutoCAD. A shared ExtenionHandlerUtil
 * registers each delegate under a new Guid. OperationIsSupportedForSelection records the selected
 * FileVersion. Every other routed member except GetAvailableOperations and
 * IsFileAffectedByChildDeps picks its delegate from that stored version's class rather than from
 * its own arguments, so the selection must be recorded first. Because each delegate is cached,
 * state it keeps across calls stays in one instance. Dispose removes both registrations.
 */
using System;
using System.Collections.Generic;

using Connectivity.Request.Document.Services;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Internal;
using Connectivity.Request.Document.Internal.Utils;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Runtime;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;


namespace Connectivity.Request.ExtensionHandler.Dwg.Internal
{
    /// <summary>
    /// Each member forwards its arguments unchanged to one delegate and returns that delegate's
    /// result.
    /// </summary>
    [ExtensionHandler("dwg")]
    public class CopyExtensionHandler: ICopyExtensionHandler, IDisposable
    {
        /// <summary>
        /// Cached delegates, null until first use; once one is set, the matching Guid field holds
        /// the key it was registered under.
        /// </summary>
        ICopyExtensionHandler m_invHandler = null;
        ICopyExtensionHandler m_acadHandler = null;
        Guid m_invGuid = Guid.Empty;
        Guid m_acadGuid = Guid.Empty;

        /// <summary>
        /// Set only by OperationIsSupportedForSelection. If that method is called again with a
        /// version of the other class, later selection-routed calls go to the other delegate, while
        /// the first delegate and any state in it stay cached.
        /// </summary>
        FileVersion m_selectedFileVersion;
        /// <summary>
        /// Shared by both delegates and built with the RequestContext of whichever accessor runs
        /// first.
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
        /// Creates the util if needed, then the delegate under a new Guid; after the first call,
        /// rContext is ignored and the same instance is returned.
        /// </summary>
        ICopyExtensionHandler InventorHandler(RequestContext rContext)
        {
            if (m_invHandler == null)
            {
                if (m_handlerUtil == null)
                {
                    m_handlerUtil = new ExtenionHandlerUtil(rContext);
                }
                m_invGuid = Guid.NewGuid();
                m_invHandler = m_handlerUtil.CreateHandler<ICopyExtensionHandler>(FileOwner.Inventor, m_invGuid );
            }

            return m_invHandler;
        }

        /// <summary>
        /// Same pattern for FileOwner.AutoCAD; since both accessors share m_handlerUtil, the first
        /// accessor to run decides the RequestContext it is built with.
        /// </summary>
        ICopyExtensionHandler AcadHandler(RequestContext rContext)
        {
            if (m_acadHandler == null)
            {
                if (m_handlerUtil == null)
                {
                    m_handlerUtil = new ExtenionHandlerUtil(rContext);
                }

                m_acadGuid = Guid.NewGuid();
                m_acadHandler = m_handlerUtil.CreateHandler<ICopyExtensionHandler>(FileOwner.AutoCAD, m_acadGuid );
            }

            return m_acadHandler;
        }

        public bool OperationIsSupportedForSelection(RequestContext rContext, FileVersion fv)
        {
	        //save off for later call backs
	        m_selectedFileVersion = fv;

            // This is the only member that routes by its own fv and also records the selection.
            // Example: a version whose FileClass is DwgFileClass.Inventor sends every later
            // selection-routed call to InventorHandler, and any other class sends them to
            // AcadHandler.
            if (DwgFileClass.Inventor == fv.FileClass)
            {
                return InventorHandler(rContext).OperationIsSupportedForSelection(rContext, fv); 
            }

            return AcadHandler(rContext).OperationIsSupportedForSelection(rContext, fv); 
        }

        /// <summary>
        /// The copy list is not inspected here, so its nodes go to the delegate chosen for the
        /// selected version, whatever their own class.
        /// </summary>
        public List<PluginOperationNode> RemoveDocumentation(RequestContext rContext, List<PluginOperationNode> copyList)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).RemoveDocumentation(rContext, copyList); 
            }

            return AcadHandler(rContext).RemoveDocumentation(rContext, copyList);

        }
        public List<PluginOperationNode> IncludeDocumentation(RequestContext rContext, List<PluginOperationNode> copyList)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).IncludeDocumentation(rContext, copyList); 
            }

            return AcadHandler(rContext).IncludeDocumentation(rContext, copyList);
        }

        public List<PluginOperationNode> IncludeAttachments(RequestContext rContext, List<PluginOperationNode> copyList)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).IncludeAttachments(rContext, copyList); 
            }

            return AcadHandler(rContext).IncludeAttachments(rContext, copyList);
        }
        public List<PluginOperationNode> ExcludeAttachments(RequestContext rContext, List<PluginOperationNode> copyList)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).ExcludeAttachments(rContext, copyList); 
            }

            return AcadHandler(rContext).ExcludeAttachments(rContext, copyList);
        }

        public List<PluginOperationNode> GetDependents(RequestContext rContext, FileVersion fileVersion, bool includeRelatedDocs, bool getLatest, CircularReferenceManager circularReferenceManager)
        {
            // Routes by the selected version, not by the fileVersion argument, so dependents of a
            // file of the other class are still gathered by the selection's delegate; the flags
            // and circularReferenceManager pass through untouched.
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).GetDependents(rContext, fileVersion, includeRelatedDocs, getLatest, circularReferenceManager); 
            }

            return AcadHandler(rContext).GetDependents(rContext,fileVersion,includeRelatedDocs,getLatest,circularReferenceManager);
            
        }

        public bool DoCopy(RequestContext rContext, IProgressNotifier iProgressNotifier, List<PluginOperationNode> depNodes, out List<PluginStatus> copyResults)
        {
            // The empty list only satisfies the out contract; both branches pass copyResults as an
            // out argument, so the caller receives the delegate's list.
            copyResults = new List<PluginStatus>();
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).DoCopy(rContext, iProgressNotifier, depNodes, out copyResults); 
            }

            return AcadHandler(rContext).DoCopy(rContext, iProgressNotifier, depNodes, out copyResults);
        }

        public bool PreCopy(RequestContext rContext, List<PluginOperationNode> copyFiles)
        {
            // PreCopy, DoCopy and PostCopy all route by the same stored selection, so if it is not
            // changed between them they reach the same cached delegate instance.
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).PreCopy(rContext, copyFiles); 
            }

            return AcadHandler(rContext).PreCopy(rContext,copyFiles);
        }

        public bool PostCopy(RequestContext rContext, IProgressNotifier iProgressNotifier, out List<PluginStatus> copyResults, out Dictionary<PluginOperationNode, string> mapProjectNodeUsed)
        {
            copyResults = new List<PluginStatus>();
            // Both defaults are likewise replaced by the delegate's out values on whichever branch
            // runs.
            mapProjectNodeUsed = new Dictionary<PluginOperationNode, string>();
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).PostCopy(rContext, iProgressNotifier,out copyResults, out mapProjectNodeUsed); 
            }

            return AcadHandler(rContext).PostCopy(rContext, iProgressNotifier, out copyResults, out mapProjectNodeUsed);

        }

        public string GetOperationStateRestriction(RequestContext rContext, PluginOperationNode.FileOperationType newOpType, PluginOperationNode opNode)
        {
            // The node and requested operation type are not read here; only the selection decides
            // the delegate.
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).GetOperationStateRestriction(rContext, newOpType, opNode); 
            }

            return AcadHandler(rContext).GetOperationStateRestriction(rContext,newOpType,opNode);
        }

        public void RecalculateAvailableOperations(RequestContext rContext, List<PluginOperationNode> copyFilesList, PluginOperationNode coneNode)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                InventorHandler(rContext).RecalculateAvailableOperations(rContext, copyFilesList, coneNode); 
                // Without this return, the AutoCAD delegate would also be called after the
                // Inventor one; MatchName and SetUpdatePartNumber use the same pattern.
                return;
            }

            AcadHandler(rContext).RecalculateAvailableOperations(rContext,copyFilesList,coneNode);          
        }

        public string GetCopyRestrictions(RequestContext rContext, string fullFileName, PluginOperationNode rootOpNode)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).GetCopyRestrictions(rContext, fullFileName, rootOpNode); 
            }

            return AcadHandler(rContext).GetCopyRestrictions(rContext,fullFileName,rootOpNode);
        }

        public PluginOperationNode.FileOperationType[] GetAvailableOperations(RequestContext rContext, PluginOperationNode opNode)
        {
            // Routes by the node's own version class rather than the selection, so it does not
            // depend on a recorded selection, and nodes of different classes in one copy list can
            // reach different delegates; opNode.FileVersion must be non-null.
            if ( DwgFileClass.Inventor == opNode.FileVersion.FileClass)
            {
                return InventorHandler(rContext).GetAvailableOperations(rContext, opNode); 
            }

            return AcadHandler(rContext).GetAvailableOperations(rContext,opNode);
        }

        public void MatchName(RequestContext rContext, PluginOperationNode opNode)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                InventorHandler(rContext).MatchName(rContext, opNode); 
                return;
            }

            AcadHandler(rContext).MatchName(rContext,opNode);   
        }

        public bool IsFileAffectedByChildDeps(RequestContext rContext, PluginOperationNode opNode)
        {
            // Like GetAvailableOperations, this is routed per node rather than by the stored
            // selection.
            if (DwgFileClass.Inventor == opNode.FileVersion.FileClass)
            {
                return InventorHandler(rContext).IsFileAffectedByChildDeps(rContext, opNode); 
            }

            return AcadHandler(rContext).IsFileAffectedByChildDeps(rContext,opNode);
        }

        public PluginStateChangeAction GetStateChangeAction(RequestContext rContext, PluginOperationNode.FileOperationType newOp, PluginOperationNode opNode)
        {   
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).GetStateChangeAction(rContext, newOp, opNode); 
            }

            return AcadHandler(rContext).GetStateChangeAction(rContext, newOp, opNode); 
        }

        public bool IsDocumentationAvailable(RequestContext rContext)
        {
            // This member and the later getters that take only rContext have nothing but the
            // stored selection to route by.
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).IsDocumentationAvailable(rContext); 
            }

            return AcadHandler(rContext).IsDocumentationAvailable(rContext);
        }
        public bool IsSupportingDocumentation(RequestContext rContext, FileVersion fv)
        {
            // Routes by the selection, not by fv.
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).IsSupportingDocumentation(rContext, fv); 
            }

            return AcadHandler(rContext).IsSupportingDocumentation(rContext,fv);
        }

        public bool IsProjectFile(RequestContext rContext, string fileName)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).IsProjectFile(rContext, fileName); 
            }

            return AcadHandler(rContext).IsProjectFile(rContext, fileName);     
        }

        public VirtualFolder GetRootFolderName(RequestContext rContext)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).GetRootFolderName(rContext); 
            }

            return AcadHandler(rContext).GetRootFolderName(rContext); 
        }

        public bool GetCopyToNewFolder(RequestContext rContext)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).GetCopyToNewFolder(rContext); 
            }

            return AcadHandler(rContext).GetCopyToNewFolder(rContext);
        }

        public VirtualFolder GetBaseFolderName(RequestContext rContext)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).GetBaseFolderName(rContext); 
            }

            return AcadHandler(rContext).GetBaseFolderName(rContext); 
        }

        public string GetDataLossWarnings(RequestContext rContext, List<PluginOperationNode> parentsList, out List<PluginStatus> warningsList)
        {
            // Unlike DoCopy and PostCopy, warningsList gets no default here; only the delegate
            // call on the chosen branch assigns it.
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).GetDataLossWarnings(rContext, parentsList, out warningsList); 
            }

            return AcadHandler(rContext).GetDataLossWarnings(rContext,parentsList,out warningsList);
        }

        public void SetUpdatePartNumber(RequestContext rContext, bool updatePartNumer)
        {
            // The flag is stored by the selection's delegate, and GetUpdatePartNumber reads it
            // back from the same delegate only while the selection's class is unchanged.
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                InventorHandler(rContext).SetUpdatePartNumber(rContext, updatePartNumer); 
                return;
            }

            AcadHandler(rContext).SetUpdatePartNumber(rContext,updatePartNumer);  
        }


        public bool GetUpdatePartNumber(RequestContext rContext)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).GetUpdatePartNumber(rContext); 
            }

            return AcadHandler(rContext).GetUpdatePartNumber(rContext);
        }

        public bool GetSupportsPartNumber(RequestContext rContext)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).GetSupportsPartNumber(rContext); 
            }

            return AcadHandler(rContext).GetSupportsPartNumber(rContext);
        }

        public bool GetHasCloakedFiles(RequestContext rContext)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).GetHasCloakedFiles(rContext); 
            }

            return AcadHandler(rContext).GetHasCloakedFiles(rContext);
        }

        public bool GetConifyChildren(RequestContext rContext)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).GetConifyChildren(rContext); 
            }

            return AcadHandler(rContext).GetConifyChildren(rContext);
        }

        public string ValidateReplaceFile(RequestContext rContext, File originalFile, File newFile)
        {
            // Routes by the selection, so neither originalFile's nor newFile's class affects which
            // delegate validates the replacement.
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).ValidateReplaceFile(rContext, originalFile, newFile); 
            }

            return AcadHandler(rContext).ValidateReplaceFile(rContext, originalFile, newFile);
        }

        public bool IsOutOfConeLibrary(RequestContext rContext, PluginOperationNode opNode)
        {
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).IsOutOfConeLibrary(rContext, opNode); 
            }

            return AcadHandler(rContext).IsOutOfConeLibrary(rContext, opNode);
        }

        public bool IsOperationSupported(RequestContext rContext, PluginOperationNode opNode, PluginOperationNode.FileOperationType opType, bool checkAdditional)
        {
            // Routes by the selection even though it receives opNode, unlike
            // GetAvailableOperations, which routes by the node.
            if (DwgFileClass.Inventor == m_selectedFileVersion.FileClass)
            {
                return InventorHandler(rContext).IsOperationSupported(rContext, opNode, opType, checkAdditional);
            }

            return AcadHandler(rContext).IsOperationSupported(rContext,opNode,opType,checkAdditional);
        }
    }
}
