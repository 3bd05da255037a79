// Plain stand-in for the Autodesk.Revit.* host API: document event arguments
// (Autodesk.Revit.DB.Events), raised by the stand-in Application as it opens, saves and closes
// models.
using System;

namespace Autodesk.Revit.DB.Events
{
    public enum RevitAPIEventStatus { Cancelled = -1, Succeeded = 0, Failed = 1 }

    public class RevitAPIEventArgs : EventArgs
    {
        public bool Cancellable { get; internal set; }
        /// <summary>
        /// The status starts as Succeeded, and Cancel leaves it unchanged, whereas in Revit a
        /// post-event's Status tells whether the operation failed or was cancelled.
        /// </summary>
        public RevitAPIEventStatus Status { get; internal set; } = RevitAPIEventStatus.Succeeded;
        public bool IsCancelled() { return Cancelled; }
        internal bool Cancelled { get; private set; }

        /// <summary>Stops the operation; only a pre-event (Cancellable) can be stopped.</summary>
        public void Cancel()
        {
            if (!Cancellable)
            {
                throw new Exceptions.InvalidOperationException("This event cannot be cancelled.");
            }
            Cancelled = true;
        }
    }

    public class RevitAPIPreDocEventArgs : RevitAPIEventArgs
    {
        internal RevitAPIPreDocEventArgs(Document document) { Document = document; Cancellable = true; }
        public Document Document { get; }
    }

    public class RevitAPIPostDocEventArgs : RevitAPIEventArgs
    {
        internal RevitAPIPostDocEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentOpenedEventArgs : RevitAPIPostDocEventArgs { internal DocumentOpenedEventArgs(Document d) : base(d) { } }
    public class DocumentCreatedEventArgs : RevitAPIPostDocEventArgs { internal DocumentCreatedEventArgs(Document d) : base(d) { } }
    public class DocumentSavedEventArgs : RevitAPIPostDocEventArgs { internal DocumentSavedEventArgs(Document d) : base(d) { } }
    public class DocumentSynchronizedWithCentralEventArgs : RevitAPIPostDocEventArgs { internal DocumentSynchronizedWithCentralEventArgs(Document d) : base(d) { } }
    public class DocumentClosingEventArgs : RevitAPIPreDocEventArgs { internal DocumentClosingEventArgs(Document d) : base(d) { } }

    public class DocumentSavingAsEventArgs : RevitAPIPreDocEventArgs
    {
        internal DocumentSavingAsEventArgs(Document d, string pathName) : base(d) { PathName = pathName; }
        public string PathName { get; }
    }

    public class DocumentSavedAsEventArgs : RevitAPIPostDocEventArgs
    {
        internal DocumentSavedAsEventArgs(Document d, string originalPath) : base(d) { OriginalPath = originalPath; }
        public string OriginalPath { get; }
    }

    /// <summary>Raised after a document has closed, so it carries only the document's id.</summary>
    public class DocumentClosedEventArgs : RevitAPIEventArgs
    {
        internal DocumentClosedEventArgs(int documentId) { DocumentId = documentId; }
        public int DocumentId { get; }
    }

    /// <summary>
    /// This carries only the document, whereas Revit's version also gives the added, modified and
    /// deleted element ids and the transaction names.
    /// </summary>
    public class DocumentChangedEventArgs : RevitAPIEventArgs
    {
        private readonly Document _document;
        internal DocumentChangedEventArgs(Document document) { _document = document; }
        public Document GetDocument() { return _document; }
    }
}
