using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Addin.Framework.Services;

namespace Autodesk.DataManagement.Addin.Framework.Currency
{
    /// <summary> Identifies a document open in the host (Services.StringDocumentId). </summary>
    public interface IDocumentId
    {
    }

    /// <summary> A document open in the host with the files it references (Services.Document). </summary>
    public interface IDocument
    {
        event EventHandler<SingleEventArg<IFile>> FileReferenced;
        event EventHandler<SingleEventArg<IFile>> FileDereferenced;

        IDocumentId Id { get; }
        IFile File { get; }
        IEnumerable<IFile> AllFiles { get; }
        bool AddAssociation(IAssociation ass);
        bool RemoveAssociation(IAssociation ass);
        IEnumerable<IAssociation> GetChildren(IFile file, bool recursive = false);
        IEnumerable<IFile> GetParents(IFile file, bool recursive = false);
        bool IsFileReferenced(IFile file);
    }

    /// <summary> The documents open in the host, one of them active (Services.DocumentManager). </summary>
    public interface IDocumentManager
    {
        event EventHandler<SingleEventArg<IDocument>> DocumentOpened;
        event EventHandler<SingleEventArg<IDocument>> DocumentClosed;

        IDocument Open(IDocumentId docId, IFile file);
        bool Close(IDocument doc);
        bool Activate(IDocument doc);
        IDocument Get(IDocumentId docId);
        IDocument Active { get; }
        bool IsFileReferenced(IFile file);
    }
}
