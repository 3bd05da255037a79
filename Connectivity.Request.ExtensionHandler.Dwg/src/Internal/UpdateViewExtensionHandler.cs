/*
 * Forwards DWG view-update requests to a worker handler obtained through ExtenionHandlerUtil.
 * AutoCAD-class files get a Local-owned worker and any other class gets a Remote-owned one.
 * GetRestrictions builds the worker and must come first. GetChildDependents, DownloadDependents
 * and CreateDwfFile reach the worker through RealHandler, which throws InvalidOperationException
 * while none exists. CanUpdateView answers without a worker, and Dispose releases the worker under
 * the latest ID.
 */
using System;
using System.Collections.Generic;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.ExtensionHandler.Dwg;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.ExtensionHandler.Dwg.Internal;
using Connectivity.Request.Document.Internal;

namespace Connectivity.Request.ExtensionHandler.Dwg.Internal
{
    [ExtensionHandler("dwg")]
    public class UpdateViewExtensionHandler : IUpdateViewExtensionHandler, IDisposable
    {

        /// <summary>
        /// This is replaced on every GetRestrictions call, and the explicit interface members below
        /// use whichever worker that call left here.
        /// </summary>
        private IUpdateViewExtensionHandler _realHandler = null;
        private Guid _handlerID;
        private ExtenionHandlerUtil _handlerUtil;

        public void Dispose()
        {
            // No release is needed when GetRestrictions never ran, since the util only exists
            // after CreateRealHandler.
            if (_handlerUtil != null && _handlerUtil.ContainsHandler(_handlerID))
                _handlerUtil.RemoveHandler(_handlerID);
        }

        /// <summary>
        /// Reuses one util per instance but issues a new ID on each call; the previous worker is
        /// released here and Dispose releases the one under the latest ID.
        /// </summary>
        private IUpdateViewExtensionHandler CreateRealHandler(RequestContext rContext, FileVersion fv)
        {
            if (_handlerUtil == null)
                _handlerUtil = new ExtenionHandlerUtil(rContext);

            if (_handlerUtil.ContainsHandler(_handlerID))
                _handlerUtil.RemoveHandler(_handlerID);
            _handlerID = Guid.NewGuid();

            if (fv.FileClass == DwgFileClass.AutoCAD)
                _realHandler = _handlerUtil.CreateHandler<IUpdateViewExtensionHandler>(FileOwner.Local, _handlerID);
            else
                _realHandler = _handlerUtil.CreateHandler<IUpdateViewExtensionHandler>(FileOwner.Remote, _handlerID);


            return _realHandler;
        }

        private IUpdateViewExtensionHandler RealHandler
        {
            get
            {
                // Any member that reuses the worker instead of building one ends up here if it is
                // called before GetRestrictions.
                if (_realHandler == null)
                    throw new InvalidOperationException("You cannot use this method directly without calling the method that creates an instance of the handler.");
                return _realHandler;
            }
        }

        #region IUpdateViewExtensionHandler Members

        /// <summary>
        /// This returns true for every file version without consulting a worker, so it works even
        /// before GetRestrictions has run.
        /// </summary>
        bool IUpdateViewExtensionHandler.CanUpdateView(FileVersion fv)
        {
            return true;
        }

        public List<RestrictionReasonPair> GetRestrictions(RequestContext rContext, FileVersion fv, bool supportsRevision, bool includeHidden, long projectFileVersionId)
        {
            return CreateRealHandler(rContext, fv).GetRestrictions(rContext, fv, supportsRevision,includeHidden, projectFileVersionId);
        }

        /// <summary>
        /// Explicit interface members can only be called through an IUpdateViewExtensionHandler
        /// reference, and each one forwards its arguments unchanged to the current worker.
        /// </summary>
        List<FileOperationRecord> IUpdateViewExtensionHandler.GetChildDependents(RequestContext rContext, FileVersion fv, bool supportsRevision, bool includeHidden)
        {
            return RealHandler.GetChildDependents(rContext, fv, supportsRevision, includeHidden);            
        }

        /// <summary>
        /// No file version arrives here, so the Local or Remote choice made in the last
        /// GetRestrictions call decides which worker downloads into downloadPath.
        /// </summary>
        void IUpdateViewExtensionHandler.DownloadDependents(RequestContext rContext, string downloadPath)
        {
            RealHandler.DownloadDependents(rContext, downloadPath);
        }

        /// <summary>
        /// The file record is passed straight through and plays no part in picking the worker,
        /// which was already fixed by GetRestrictions.
        /// </summary>
        CreateDwfFileResult IUpdateViewExtensionHandler.CreateDwfFile(RequestContext rContext, FileOperationRecord file, string workingFolder)
        {
            return RealHandler.CreateDwfFile(rContext, file, workingFolder);    
        }
        #endregion
    }
}
