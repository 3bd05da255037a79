/*
 * Forwards DWG publish requests to a worker handler obtained through ExtenionHandlerUtil.
 * AutoCAD-class files get a Local-owned worker and other classes get a Remote-owned one.
 * GetRestrictions builds that worker and so must run first. PublishToFormat and CanPublish reuse
 * it through RealHandler, which throws until a worker exists. Dispose removes the worker
 * registered under the latest ID.
 */
using System;
using System.Collections.Generic;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Common.Currency;
using Autodesk.Connectivity.WebServices;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Runtime;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Document.Internal.ExtensionHandlers;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.ExtensionHandler.Dwg;

namespace Connectivity.Request.ExtensionHandler.Dwg.Internal
{
    [ExtensionHandler("dwg")]
    public class PublishExtensionHandler : IPublishExtensionHandler, IDisposable
    {
        /// <summary>
        /// Only CreateRealHandler sets this, and it stays null until GetRestrictions runs, which is
        /// what RealHandler checks.
        /// </summary>
        private IPublishExtensionHandler _realHandler = null;
        private Guid _handlerID;
        private ExtenionHandlerUtil _handlerUtil;

        public void Dispose()
        {
            // The util is created lazily in CreateRealHandler, so if GetRestrictions never ran
            // there is nothing to release.
            if (_handlerUtil != null && _handlerUtil.ContainsHandler(_handlerID))
                _handlerUtil.RemoveHandler(_handlerID);
        }

        public IEnumerable<RestrictionReasonPair> GetRestrictions(RequestContext rContext, FileVersion fv)
        {
            // Each call builds a new worker, so the publish calls that follow use the worker
            // chosen for the file version passed here last.
            return CreateRealHandler(rContext, fv).GetRestrictions(rContext, fv);
        }

        public CreateDwfFileResult PublishToFormat(RequestContext rContext, FileVersion fv, string workingFolder, PublishFormatType formatType, bool supportsRevision, bool includeHidden)
        {
            return RealHandler.PublishToFormat(rContext, fv, workingFolder, formatType, supportsRevision, includeHidden);
        }

        public bool CanPublish(FileVersion fv, PublishFormatType formatType)
        {
            // CanPublish gets no request context and cannot build a worker, so it depends on an
            // earlier GetRestrictions call.
            return RealHandler.CanPublish(fv, formatType);
        }

        private IPublishExtensionHandler CreateRealHandler(RequestContext rContext, FileVersion fv)
        {
            if (_handlerUtil == null)
                _handlerUtil = new ExtenionHandlerUtil(rContext);

            // A fresh ID is issued on every call and replaces the previous one, so the previous
            // worker is released here and Dispose releases the most recent one.
            if (_handlerUtil.ContainsHandler(_handlerID))
                _handlerUtil.RemoveHandler(_handlerID);
            _handlerID = Guid.NewGuid();

            // Only the AutoCAD file class maps to FileOwner.Local, and every other class goes to
            // Remote.
            if (fv.FileClass == DwgFileClass.AutoCAD)
                _realHandler = _handlerUtil.CreateHandler<IPublishExtensionHandler>(FileOwner.Local, _handlerID);
            else
                _realHandler = _handlerUtil.CreateHandler<IPublishExtensionHandler>(FileOwner.Remote, _handlerID);


            return _realHandler;
        }

        private IPublishExtensionHandler RealHandler
        {
            get
            {
                if (_realHandler == null)
                    throw new InvalidOperationException("You cannot use this method directly without calling the method that creates an instance of the handler.");
                return _realHandler;
            }
        }
    }
}
