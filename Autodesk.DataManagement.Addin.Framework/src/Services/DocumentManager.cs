/*
 * Keeps the open documents keyed by id, with one of them marked active, and announces openings and
 * closings through its events. Open, Close and Activate are driven by the application listener,
 * and IsFileReferenced answers across every open document.
 */
using System;
using System.Collections.Generic;

using Autodesk.DataManagement.Addin.Framework.Currency;
using Autodesk.DataManagement.Addin.Framework.Utilities;
namespace Autodesk.DataManagement.Addin.Framework.Services
{
    public class DocumentManager : IDocumentManager
    {
        public event EventHandler<SingleEventArg<IDocument>> DocumentOpened;
        public event EventHandler<SingleEventArg<IDocument>> DocumentClosed;

        SessionCacheManager _sessionCacheManager;
        ObjectMapWithOneActive<IDocumentId, IDocument> _documents = new ObjectMapWithOneActive<IDocumentId, IDocument>(false);

        public DocumentManager(IDataControllerManager dataCtrlMgr)
        {
            _sessionCacheManager = new SessionCacheManager(this, dataCtrlMgr);
        }

        /// <summary>
        /// When Add reports false for this id, no DocumentOpened event is raised and the new
        /// Document is discarded in favour of what Get returns for the id.
        /// </summary>
        public IDocument Open(IDocumentId docId, IFile file)
        {
            Document doc = new Document(docId, file);
            bool retVal = _documents.Add(docId, doc);

            if (DocumentOpened != null && retVal)
                DocumentOpened(this, new SingleEventArg<IDocument>(doc));

            return retVal ? doc : _documents.Get(docId);
        }
        public bool Close(IDocument doc)
        {
            // DocumentClosed fires only when Remove reports that an entry for the document's id
            // was removed.
            bool retVal = _documents.Remove(doc.Id);

            if (DocumentClosed != null && retVal)
                DocumentClosed(this, new SingleEventArg<IDocument>(doc));

            return retVal;
        }
        public bool Activate(IDocument doc)
        {
            return _documents.Activate(doc.Id);
        }
        public IDocument Get(IDocumentId docId)
        {
            return _documents.Get(docId);
        }
        public IDocument Active
        {
            get
            {
                return _documents.Active;
            }
        }

        /// <summary>
        /// Stops at the first open document whose graph contains the file; with no open documents
        /// it returns false.
        /// </summary>
        public bool IsFileReferenced(IFile file)
        {
            foreach (KeyValuePair<IDocumentId, IDocument> docPair in _documents.Entries)
            {
                if (docPair.Value.IsFileReferenced(file))
                    return true;
            }
            return false;
        }
    }
}
